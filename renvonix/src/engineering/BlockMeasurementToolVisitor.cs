/*
 * Builds measurement summaries for selected 2D block subjects (reference points and block
 * primitives) as sequences of name/value pairs, and records preview geometry (linear segments and
 * angle marks) in a MeasurementPreviewData. setMeasurementSummary clears the preview and then
 * takes one of two paths: a single subject gets a property list from a static SponsoredFactory
 * whose sponsors are registered in the static constructor, while several subjects are walked by
 * getMeasurements according to the mode and type fields. Each compared subject is wrapped in a
 * MeasurementTarget, and getMeasurement picks a geometric routine for the axis, point or figure
 * combination. These routines call one another with addPreview false to compare candidates, then
 * once more with true so that only the chosen segment is previewed.
 */
using com.renvonix.topology;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using Array = com.objectspace.jgl.Array;

#nullable disable
namespace com.renvonix.engineering;

public sealed class BlockMeasurementToolVisitor : MeasurementToolVisitor
{
  /// <summary>
  /// Shared by all instances and filled once by the static constructor; newInstance takes a subject
  /// and returns the Sequence of name/value pairs built by a registered sponsor.
  /// </summary>
  private static readonly SponsoredFactory propertyFactory;
  /// <summary>
  /// 1 pairs each subject with the one before it, 2 measures exactly two subjects, and 3 measures
  /// the first subject against each later one; any other value leaves only the length and area
  /// totals in the summary.
  /// </summary>
  private int mode = 2;
  /// <summary>
  /// 1 puts distances into the summary and 2 puts angles; only a MeasurementData whose format
  /// equals this value updates the current distance or angle.
  /// </summary>
  private int type = 1;
  /// <summary>
  /// Only appended to by the measurement routines, so it is cleared at the start of each
  /// setMeasurementSummary call.
  /// </summary>
  private MeasurementPreviewData measurementPreviewData = new MeasurementPreviewData();
  /// <summary>
  /// Stays null after an empty selection; otherwise it holds either a single subject's property
  /// list or the list built by getMeasurements.
  /// </summary>
  private Sequence measurementSummary;

  public override int Mode
  {
    get => this.mode;
    set => this.mode = value;
  }

  public override int Type
  {
    get => this.type;
    set => this.type = value;
  }

  public override MeasurementPreviewData MeasurementPreviewData => this.measurementPreviewData;

  public override Sequence getMeasurementSummary() => this.measurementSummary;

  public override void setMeasurementSummary(
    Sequence subjects,
    bool isProjected,
    PlaneXYZ plane)
  {
    // Clearing first keeps preview segments from an earlier selection from mixing with the new
    // ones, because every measurement routine below only adds to the preview.
    this.measurementPreviewData.removeAll();
    int subjectCount = subjects.size();
    if (subjectCount == 0)
    {
      this.measurementSummary = null;
    }
    else
    {
      // A lone subject is not checked with isValidSubject; its property list comes straight from
      // the factory and is cast to Sequence.
      if (subjectCount == 1)
        this.measurementSummary = (Sequence) BlockMeasurementToolVisitor.propertyFactory.newInstance(subjects.front());
      else
        this.measurementSummary = this.getMeasurements(subjects);
    }
  }

  /// <summary>
  /// Restores the defaults set in the field initialisers: two-subject measuring of distances.
  /// </summary>
  public override void populate()
  {
    this.mode = 2;
    this.type = 1;
  }

  /// <summary>
  /// Text primitives are rejected even when they also implement IBlockPrimitive.
  /// </summary>
  public override bool isValidSubject(object candidate)
  {
    return (candidate is IBlockPrimitive || candidate is IReferencePointUV) && !(candidate is ITextPrimitive);
  }

  /// <summary>
  /// The one-element arrays act as running totals shared with getMeasurements. A subject that is
  /// neither a figure nor a block primitive, such as a reference point, adds nothing. Circles and
  /// ellipses also add their area, while all other figures add only their length.
  /// </summary>
  private void cumulate(object subject, double[] totalLength, double[] totalArea)
  {
    FigureUV figure;
    if (subject is FigureUV)
      figure = (FigureUV) subject;
    else if (subject is IBlockPrimitive)
      figure = ((IBlockPrimitive) subject).Figure;
    else
      return;
    totalLength[0] += figure.getLength();
    if (figure is CircleUV)
      totalArea[0] += ((CircleUV) figure).Area;
    if (!(figure is EllipseUV))
      return;
    totalArea[0] += ((EllipseUV) figure).Area;
  }

  /// <summary>
  /// distance and angle keep the value of the last counted measurement, and the totals add up every
  /// counted one. For example, in mode 1 with type 1 and points A(0,0), B(3,4) and C(3,0), the
  /// pairs A–B and B–C give 5 and 4, so DISTANCE is 4, TOTAL_DISTANCE is 9, and the deltas of B–C
  /// are 0 and 4.
  /// </summary>
  private Sequence getMeasurements(Sequence subjects)
  {
    Array summary = new Array();
    double[] totalLength = new double[1]{ 0.0 };
    double[] totalArea = new double[1]{ 0.0 };
    double distance = 0.0;
    double totalDistance = 0.0;
    AngleUV angle = AngleUV.ZERO;
    AngleUV totalAngle = AngleUV.ZERO;
    BlockMeasurementToolVisitor.MeasurementData measurement = null;
    bool hasDelta = false;
    double deltaU = 0.0;
    double deltaV = 0.0;
    // The first subject is the anchor. If the anchor is not a valid subject, nothing is measured
    // and every total stays at zero.
    if (this.mode == 3)
    {
      object subject1 = subjects.front();
      if (this.isValidSubject(subject1))
      {
        this.cumulate(subject1, totalLength, totalArea);
        BlockMeasurementToolVisitor.MeasurementTarget primaryTarget = new BlockMeasurementToolVisitor.MeasurementTarget(subject1);
        // Invalid later subjects are skipped entirely, including their length and area.
        for (int index = 1; index < subjects.size(); ++index)
        {
          object subject2 = subjects.at(index);
          if (this.isValidSubject(subject2))
          {
            BlockMeasurementToolVisitor.MeasurementTarget secondaryTarget = new BlockMeasurementToolVisitor.MeasurementTarget(subject2);
            measurement = this.getMeasurement(primaryTarget, secondaryTarget);
            this.cumulate(subject2, totalLength, totalArea);
            if (measurement != null)
            {
              // Deltas are reported only when both targets resolved to points (reference points or
              // nodes). They are the absolute coordinate differences of those points, not of the
              // nearest points that were measured.
              if (this.type == 1 && measurement.format == 1)
              {
                angle = AngleUV.ZERO;
                distance = measurement.measureValue;
                if (primaryTarget.point != null && secondaryTarget.point != null)
                {
                  hasDelta = true;
                  deltaU = Math.Abs(secondaryTarget.point.u - primaryTarget.point.u);
                  deltaV = Math.Abs(secondaryTarget.point.v - primaryTarget.point.v);
                }
                else
                  hasDelta = false;
              }
              else if (this.type == 2 && measurement.format == 2)
              {
                angle = AngleUV.fromDegrees(measurement.measureValue);
                distance = 0.0;
              }
              // Totals are updated for every non-null measurement, using whatever distance and
              // angle currently hold.
              totalAngle = totalAngle.add(angle);
              totalDistance += distance;
            }
          }
        }
      }
    }
    else if (this.mode == 2)
    {
      // Any other subject count leaves distance, angle and both totals at zero, so only the length
      // and area pairs carry values.
      if (subjects.size() == 2)
      {
        object subject1 = subjects.at(0);
        object subject2 = subjects.at(1);
        if (this.isValidSubject(subject1) && this.isValidSubject(subject2))
        {
          this.cumulate(subject1, totalLength, totalArea);
          this.cumulate(subject2, totalLength, totalArea);
          BlockMeasurementToolVisitor.MeasurementTarget primaryTarget = new BlockMeasurementToolVisitor.MeasurementTarget(subject1);
          BlockMeasurementToolVisitor.MeasurementTarget secondaryTarget = new BlockMeasurementToolVisitor.MeasurementTarget(subject2);
          measurement = this.getMeasurement(primaryTarget, secondaryTarget);
          if (measurement != null)
          {
            if (this.type == 1 && measurement.format == 1)
            {
              angle = AngleUV.ZERO;
              distance = measurement.measureValue;
              if (primaryTarget.point != null && secondaryTarget.point != null)
              {
                hasDelta = true;
                deltaU = Math.Abs(secondaryTarget.point.u - primaryTarget.point.u);
                deltaV = Math.Abs(secondaryTarget.point.v - primaryTarget.point.v);
              }
            }
            else if (this.type == 2 && measurement.format == 2)
            {
              angle = AngleUV.fromDegrees(measurement.measureValue);
              distance = 0.0;
            }
            totalAngle = totalAngle.add(angle);
            totalDistance += distance;
          }
        }
      }
    }
    else if (this.mode == 1)
    {
      // For the first element previousSubject is null, so its target has no axis, point or figure
      // and getMeasurement returns null. The first element therefore contributes only its length
      // and area.
      ForwardIterator forwardIterator = subjects.start();
      object previousSubject = null;
      while (forwardIterator.hasMoreElements())
      {
        object subject2 = forwardIterator.nextElement();
        this.cumulate(subject2, totalLength, totalArea);
        BlockMeasurementToolVisitor.MeasurementTarget target1 = new BlockMeasurementToolVisitor.MeasurementTarget(previousSubject);
        BlockMeasurementToolVisitor.MeasurementTarget target2 = new BlockMeasurementToolVisitor.MeasurementTarget(subject2);
        measurement = this.getMeasurement(target1, target2);
        if (measurement != null)
        {
          if (this.type == 1 && measurement.format == 1)
          {
            angle = AngleUV.ZERO;
            distance = measurement.measureValue;
            if (target1.point != null && target2.point != null)
            {
              hasDelta = true;
              deltaU = Math.Abs(target2.point.u - target1.point.u);
              deltaV = Math.Abs(target2.point.v - target1.point.v);
            }
            else
              hasDelta = false;
          }
          else if (this.type == 2 && measurement.format == 2)
          {
            angle = AngleUV.fromDegrees(measurement.measureValue);
            distance = 0.0;
          }
          totalAngle = totalAngle.add(angle);
          totalDistance += distance;
        }
        // Unlike modes 2 and 3, subjects are not checked with isValidSubject here; a subject that
        // gives no geometry just yields a null measurement.
        previousSubject = subject2;
      }
    }
    // Pairs are added in a fixed order: current value, total, optional deltas, then TOTAL LENGTH
    // and SURFACE AREA last for both types.
    if (this.type == 1)
    {
      summary.add(new NameValuePair("DISTANCE", distance));
      summary.add(new NameValuePair("TOTAL_DISTANCE", totalDistance));
      if (hasDelta)
      {
        summary.add(new NameValuePair("DOM_DELTA_U", deltaU));
        summary.add(new NameValuePair("DOM_DELTA_V", deltaV));
      }
    }
    if (this.type == 2)
    {
      summary.add(new NameValuePair("ANGLE", angle));
      summary.add(new NameValuePair("TOTAL_ANGLE", totalAngle));
    }
    summary.add(new NameValuePair("TOTAL LENGTH", totalLength[0]));
    // The area is stored as float, matching the SURFACE AREA values the circle and ellipse
    // sponsors produce.
    summary.add(new NameValuePair("SURFACE AREA", (float) totalArea[0]));
    return summary;
  }

  /// <summary>
  /// Tries the primary axis first, then the primary point, and falls back to the primary figure
  /// only if neither produced a result. A line primitive carries both axis and figure, and a node
  /// carries both point and figure, so a pairing the axis branch cannot handle (for example a line
  /// against an ellipse) is still measured by the figure branch. Null is returned when the primary
  /// target has no geometry at all.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getMeasurement(
    BlockMeasurementToolVisitor.MeasurementTarget primaryTarget,
    BlockMeasurementToolVisitor.MeasurementTarget secondaryTarget)
  {
    BlockMeasurementToolVisitor.MeasurementData measurement = null;
    if (primaryTarget.axis != null)
    {
      if (secondaryTarget.axis != null)
        measurement = this.getAxisAxisMeasurement(primaryTarget.axis, secondaryTarget.axis);
      else if (secondaryTarget.figure != null)
      {
        if (secondaryTarget.figure is CircularFigureUV)
          measurement = this.getCircularAxisMeasurement((CircularFigureUV) secondaryTarget.figure, primaryTarget.axis);
      }
      else if (secondaryTarget.point != null)
        measurement = this.getAxisPointMeasurement(primaryTarget.axis, secondaryTarget.point, true);
    }
    else if (primaryTarget.point != null)
    {
      if (secondaryTarget.point != null)
        measurement = this.getPointPointMeasurement(primaryTarget.point, secondaryTarget.point, true);
      else if (secondaryTarget.axis != null)
        measurement = this.getAxisPointMeasurement(secondaryTarget.axis, primaryTarget.point, true);
      else if (secondaryTarget.figure != null)
      {
        if (secondaryTarget.figure is CircularFigureUV)
          measurement = this.getCircularPointMeasurement((CircularFigureUV) secondaryTarget.figure, primaryTarget.point, true);
        else
          measurement = this.getFigureUVPointMeasurement(secondaryTarget.figure, primaryTarget.point, true);
      }
    }
    // When the primary figure is circular and the secondary target has no axis, point or circular
    // figure, the helper-based figure distance is used.
    if (measurement == null && primaryTarget.figure != null)
    {
      if (primaryTarget.figure is CircularFigureUV)
      {
        if (secondaryTarget.figure is CircularFigureUV)
          measurement = this.getCircularCircularMeasurement((CircularFigureUV) primaryTarget.figure, (CircularFigureUV) secondaryTarget.figure);
        else if (secondaryTarget.axis != null)
          measurement = this.getCircularAxisMeasurement((CircularFigureUV) primaryTarget.figure, secondaryTarget.axis);
        else if (secondaryTarget.point != null)
          measurement = this.getCircularPointMeasurement((CircularFigureUV) primaryTarget.figure, secondaryTarget.point, true);
        else
          measurement = this.getFigureUVFigureUVMeasurement(primaryTarget.figure, secondaryTarget.figure, true);
      }
      else if (secondaryTarget.point != null)
        measurement = this.getFigureUVPointMeasurement(primaryTarget.figure, secondaryTarget.point, true);
      else
        measurement = this.getFigureUVFigureUVMeasurement(primaryTarget.figure, secondaryTarget.figure, true);
    }
    return measurement;
  }

  /// <summary>
  /// The nearest points lie on the line between the centres. For centres (0,0) and (5,0) with radii
  /// 1 and 2, the centre distance is 5, nearest1 is (1,0), nearest2 is (3,0), and the result is 2.
  /// Concentric circles return the difference of the radii with no preview segment.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getCircularCircularMeasurement(
    CircularFigureUV circle1,
    CircularFigureUV circle2)
  {
    double radius1 = circle1.Radius;
    double radius2 = circle2.Radius;
    double length = circle1.Center.distance(circle2.Center);
    if (length < 1E-06)
      return this.makeMeasurement(Math.Abs(radius1 - radius2), 1);
    PointUV nearest1 = circle1.Center.add(circle2.Center.subtract(circle1.Center).scale(radius1 / length));
    PointUV nearest2 = circle2.Center.add(circle1.Center.subtract(circle2.Center).scale(radius2 / length));
    // If the nearest point falls outside an arc, the arc endpoint closer to the other circle is
    // measured instead. On a tie the End point is used, and only the winning call adds a preview.
    if (circle1 is CircularArcUV && !((CircularArcUV) circle1).isPointOnArc(nearest1))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement1 = this.getCircularPointMeasurement(circle2, circle1.Start, false);
      BlockMeasurementToolVisitor.MeasurementData measurement2 = this.getCircularPointMeasurement(circle2, circle1.End, false);
      return measurement1.measureValue >= measurement2.measureValue ? this.getCircularPointMeasurement(circle2, circle1.End, true) : this.getCircularPointMeasurement(circle2, circle1.Start, true);
    }
    if (circle2 is CircularArcUV && !((CircularArcUV) circle2).isPointOnArc(nearest2))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement3 = this.getCircularPointMeasurement(circle1, circle2.Start, false);
      BlockMeasurementToolVisitor.MeasurementData measurement4 = this.getCircularPointMeasurement(circle1, circle2.End, false);
      return measurement3.measureValue >= measurement4.measureValue ? this.getCircularPointMeasurement(circle1, circle2.End, true) : this.getCircularPointMeasurement(circle1, circle2.Start, true);
    }
    return this.getPointPointMeasurement(nearest1, nearest2, true);
  }

  private BlockMeasurementToolVisitor.MeasurementData getCircularAxisMeasurement(
    CircularFigureUV circle,
    LineUV line)
  {
    // The projection may land beyond the segment, which is why it is checked with isPointOnSegment
    // below.
    PointUV projection = line.getProjection(circle.Center);
    double length = circle.Center.distance(projection);
    // Scales the centre-to-projection direction to the radius, giving the circle point that faces
    // the line. If the centre lies on the segment, the length is zero and the radius is returned
    // without a preview segment, as for a point at the centre.
    if (length < 1E-06 && line.isPointOnSegment(projection))
      return this.makeMeasurement(circle.Radius, 1);
    PointUV nearest = circle.Center.add(projection.subtract(circle.Center).scale(circle.Radius / length));
    // An arc whose facing point lies outside its sweep is measured from its nearer endpoint to the
    // line segment instead.
    if (circle is CircularArcUV && !((CircularArcUV) circle).isPointOnArc(nearest))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement1 = this.getAxisPointMeasurement(line, circle.Start, false);
      BlockMeasurementToolVisitor.MeasurementData measurement2 = this.getAxisPointMeasurement(line, circle.End, false);
      return measurement1.measureValue >= measurement2.measureValue ? this.getAxisPointMeasurement(line, circle.End, true) : this.getAxisPointMeasurement(line, circle.Start, true);
    }
    // If the foot of the perpendicular is off the segment, the segment endpoint nearer to the
    // circle is measured instead. A tie picks End.
    if (!line.isPointOnSegment(projection))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement3 = this.getCircularPointMeasurement(circle, line.Start, false);
      BlockMeasurementToolVisitor.MeasurementData measurement4 = this.getCircularPointMeasurement(circle, line.End, false);
      return measurement3.measureValue >= measurement4.measureValue ? this.getCircularPointMeasurement(circle, line.End, true) : this.getCircularPointMeasurement(circle, line.Start, true);
    }
    // The result is the gap between the circle and the line. For a centre at (0,0) with radius 1
    // and a segment from (-5,3) to (5,3), the projection is (0,3) and nearest is (0,1), giving 2.
    return this.getPointPointMeasurement(projection, nearest, true);
  }

  /// <summary>
  /// Moves from the centre toward the point by one radius. For centre (0,0), radius 2 and point
  /// (6,8), the centre distance is 10, nearest is (1.2,1.6), and the result is 8. A point at the
  /// centre returns the radius with no preview.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getCircularPointMeasurement(
    CircularFigureUV circle,
    PointUV point,
    bool addPreview)
  {
    double length = circle.Center.distance(point);
    if (length < 1E-06)
      return this.makeMeasurement(circle.Radius, 1);
    PointUV nearest = circle.Center.add(point.subtract(circle.Center).scale(circle.Radius / length));
    // For an arc, the nearer arc endpoint replaces the facing point; a tie picks End.
    if (circle is CircularArcUV && !((CircularArcUV) circle).isPointOnArc(nearest))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement1 = this.getPointPointMeasurement(point, circle.Start, false);
      BlockMeasurementToolVisitor.MeasurementData measurement2 = this.getPointPointMeasurement(point, circle.End, false);
      return measurement1.measureValue >= measurement2.measureValue ? this.getPointPointMeasurement(point, circle.End, addPreview) : this.getPointPointMeasurement(point, circle.Start, addPreview);
    }
    return this.getPointPointMeasurement(nearest, point, addPreview);
  }

  /// <summary>
  /// The helper returns the distance and writes the nearest figure point into the one-element
  /// array. Without a helper the distance is 0 and the array keeps ORIGIN_UV, which the preview
  /// then starts from.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getFigureUVPointMeasurement(
    FigureUV figure,
    PointUV point,
    bool addPreview)
  {
    IHelperXYZ helperXyz = MeasurementToolVisitor.getHelperXYZ();
    double distance = 0.0;
    PointUV[] calculationPointArrayUV = new PointUV[1]
    {
      PointUV.ORIGIN_UV
    };
    if (helperXyz != null)
      distance = helperXyz.getFigurePointDistance(figure, point, calculationPointArrayUV);
    if (addPreview)
      this.measurementPreviewData.addLinearUV(calculationPointArrayUV[0], point);
    return this.makeMeasurement(distance, 1);
  }

  /// <summary>
  /// Takes the absolute difference of the two line angles and brings it down to at most PI, then
  /// applies reverse().add(PI) above HALF_PI. The reported value is in degrees with format 2.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getAngleMeasurement(
    LineUV src,
    LineUV dst)
  {
    AngleUV angleUv = src.Angle.subtract(dst.Angle);
    if (angleUv.isLessThan(AngleUV.ZERO))
      angleUv = AngleUV.ZERO.subtract(angleUv);
    if (angleUv.isGreaterThan(AngleUV.PI))
      angleUv = angleUv.subtract(AngleUV.PI);
    if (angleUv.isGreaterThan(AngleUV.HALF_PI))
      angleUv = angleUv.reverse().add(AngleUV.PI);
    // Only non-parallel lines are passed here by getAxisAxisMeasurement, so the lines cross. The
    // preview rays run from the crossing toward each line's Start, or toward its End when Start is
    // the crossing point itself.
    PointUV point = src.findIntersection(dst);
    PointUV srcMidPoint = point.midPoint(src.Start);
    PointUV dstMidPoint = point.midPoint(dst.Start);
    if (srcMidPoint.Equals(point))
      srcMidPoint = point.midPoint(src.End);
    if (dstMidPoint.Equals(point))
      dstMidPoint = point.midPoint(dst.End);
    // A negative dot product means the two preview rays open away from each other, so the angle is
    // replaced again and the number matches the arc drawn between the rays.
    if ((double) srcMidPoint.subtract(point).asVector().dotProduct(dstMidPoint.subtract(point).asVector()) < 0.0)
      angleUv = angleUv.reverse().add(AngleUV.PI);
    this.measurementPreviewData.addAngularUV(srcMidPoint, dstMidPoint, point);
    return this.makeMeasurement(angleUv.Degrees, 2);
  }

  /// <summary>
  /// With type 1, or with parallel lines, the result is the shortest distance from any of the four
  /// endpoints to the other segment. For example, segments (0,0)–(4,0) and (0,3)–(4,3) give 3 four
  /// times; the strict comparison keeps index 0, so the preview runs from (0,3) to (0,0).
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getAxisAxisMeasurement(
    LineUV src,
    LineUV dst)
  {
    if (this.type != 1 && !src.isParallel(dst))
      return this.getAngleMeasurement(src, dst);
    PointUV[] pointUvArray = new PointUV[4]
    {
      src.Start,
      src.End,
      dst.Start,
      dst.End
    };
    LineUV[] lineUvArray = new LineUV[4]
    {
      dst,
      dst,
      src,
      src
    };
    double minDistance = 0.0;
    int bestIndex = 0;
    for (int index = 0; index < 4; ++index)
    {
      // Candidates are compared without preview, and only the winner is measured again with
      // preview below.
      double distance = this.getAxisPointMeasurement(lineUvArray[index], pointUvArray[index], false).measureValue;
      if (index == 0 || (double) distance < (double) minDistance)
      {
        minDistance = distance;
        bestIndex = index;
      }
    }
    return this.getAxisPointMeasurement(lineUvArray[bestIndex], pointUvArray[bestIndex], true);
  }

  /// <summary>
  /// The projection is clamped to the nearer endpoint when it falls off the segment. For a segment
  /// from (0,0) to (4,0) and the point (6,3), the projection (6,0) lies outside, Start is about
  /// 6.71 away and End about 3.61, so End is used. A tie also picks End.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getAxisPointMeasurement(
    LineUV src,
    PointUV dst,
    bool addPreview)
  {
    PointUV pointUv = src.getProjection(dst);
    if (!src.isPointOnSegment(pointUv))
    {
      BlockMeasurementToolVisitor.MeasurementData measurement1 = this.getPointPointMeasurement(src.Start, dst, false);
      BlockMeasurementToolVisitor.MeasurementData measurement2 = this.getPointPointMeasurement(src.End, dst, false);
      pointUv = measurement1.measureValue < measurement2.measureValue ? src.Start : src.End;
    }
    return this.getPointPointMeasurement(pointUv, dst, addPreview);
  }

  private BlockMeasurementToolVisitor.MeasurementData makeMeasurement(
    double value,
    int format)
  {
    return new BlockMeasurementToolVisitor.MeasurementData(value, format);
  }

  /// <summary>
  /// Every point-based routine above ends here, so this is where their linear preview segments are
  /// added.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getPointPointMeasurement(
    PointUV src,
    PointUV dst,
    bool addPreview)
  {
    if (addPreview)
      this.measurementPreviewData.addLinearUV(src, dst);
    return this.makeMeasurement(src.distance(dst), 1);
  }

  /// <summary>
  /// The helper writes the nearest point on each figure into its array, and the preview joins those
  /// two points. Without a helper the distance is 0 and both ends stay at ORIGIN_UV.
  /// </summary>
  private BlockMeasurementToolVisitor.MeasurementData getFigureUVFigureUVMeasurement(
    FigureUV figure1,
    FigureUV figure2,
    bool addPreview)
  {
    IHelperXYZ helperXyz = MeasurementToolVisitor.getHelperXYZ();
    double distance = 0.0;
    PointUV[] calculationPointArrayUV1 = new PointUV[1]
    {
      PointUV.ORIGIN_UV
    };
    PointUV[] calculationPointArrayUV2 = new PointUV[1]
    {
      PointUV.ORIGIN_UV
    };
    if (helperXyz != null)
      distance = helperXyz.getDistance(figure1, figure2, calculationPointArrayUV1, calculationPointArrayUV2);
    if (addPreview)
      this.measurementPreviewData.addLinearUV(calculationPointArrayUV1[0], calculationPointArrayUV2[0]);
    return this.makeMeasurement(distance, 1);
  }

  /// <summary>
  /// BlockPrimitiveSponsor asks the same factory for its figure's properties, so the figure
  /// sponsors registered here are what make block-primitive summaries work.
  /// </summary>
  static BlockMeasurementToolVisitor()
  {
    BlockMeasurementToolVisitor.propertyFactory = new SponsoredFactory();
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.ReferencePointSponsor(typeof (IReferencePointUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.BlockPrimitiveSponsor(typeof (IBlockPrimitive)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.CompositeFigureSponsor(typeof (CompositeFigureUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.LineSponsor(typeof (LineUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.CircleSponsor(typeof (CircleUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.CircularArcSponsor(typeof (CircularArcUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.EllipseSponsor(typeof (EllipseUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.EllipticalArcSponsor(typeof (EllipticalArcUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.SplineSponsor(typeof (SplineUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.BSplineCurveSponsor(typeof (BSplineCurveUV)));
    BlockMeasurementToolVisitor.propertyFactory.registerSponsor(new BlockMeasurementToolVisitor.NodeSponsor(typeof (NodeUV)));
  }

  /// <summary>
  /// Pairs a value with its format: 1 is a linear distance, and 2 is an angle in degrees.
  /// </summary>
  private class MeasurementData
  {
    public const int LINEAR_MEASURE = 1;
    public const int ANGULAR_MEASURE = 2;
    public readonly double measureValue;
    public readonly int format;

    internal MeasurementData(double measureValue, int format)
    {
      this.measureValue = measureValue;
      this.format = format;
    }
  }

  /// <summary>
  /// Resolves a subject into the geometry the measurement routines use. A reference point gives
  /// only a point; a line primitive gives axis and figure; a node primitive gives point (its
  /// centroid) and figure; any other block primitive gives only a figure. Anything else, null
  /// included, gives nothing and isValid is false.
  /// </summary>
  private class MeasurementTarget
  {
    internal readonly object original;
    internal readonly LineUV axis;
    internal readonly PointUV point;
    internal readonly FigureUV figure;
    internal readonly bool isValid;

    internal MeasurementTarget(object original)
    {
      LineUV lineUv = null;
      PointUV pointUv = null;
      FigureUV figureUv = null;
      bool valid = false;
      if (original is IReferencePointUV)
      {
        pointUv = ((IReferencePointUV) original).Point;
        valid = true;
      }
      else if (original is IBlockPrimitive)
      {
        figureUv = ((IBlockPrimitive) original).Figure;
        if (figureUv is LineUV)
          lineUv = (LineUV) figureUv;
        else if (figureUv is NodeUV)
          pointUv = figureUv.Centroid;
        valid = true;
      }
      this.original = original;
      this.axis = lineUv;
      this.point = pointUv;
      this.figure = figureUv;
      this.isValid = valid;
    }

    /// <summary>
    /// Two targets are equal when their original subjects are equal, whatever geometry was resolved
    /// from them.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is BlockMeasurementToolVisitor.MeasurementTarget))
        return false;
      return this.original.Equals(((BlockMeasurementToolVisitor.MeasurementTarget) obj).original);
    }

    /// <summary>
    /// Reference equality is tested first, so a null original matches a null argument without
    /// calling Equals.
    /// </summary>
    public bool targets(object obj)
    {
      if (this.original == obj)
        return true;
      return this.original != null && this.original.Equals(obj);
    }

    public override int GetHashCode() => base.GetHashCode();
  }

  private class ReferencePointSponsor : FactorySponsor
  {
    public ReferencePointSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// A reference point's summary holds a single POINT pair.
    /// </summary>
    public override object newInstance(object argument)
    {
      PointUV point = ((IReferencePointUV) argument).Point;
      return new Array(new NameValuePair("POINT", point));
    }
  }

  private class BlockPrimitiveSponsor : FactorySponsor
  {
    public BlockPrimitiveSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// Builds the figure's own property list and then replaces the value of its first pair with the
    /// primitive, keeping the name. This relies on the figure sponsors listing the identifying pair
    /// first, as each sponsor below does.
    /// </summary>
    public override object newInstance(object argument)
    {
      IBlockPrimitive blockPrimitive = (IBlockPrimitive) argument;
      FigureUV figure = blockPrimitive.Figure;
      Sequence sequence = (Sequence) BlockMeasurementToolVisitor.propertyFactory.newInstance(figure);
      NameValuePair nameValuePair = (NameValuePair) sequence.front();
      sequence.put(0, new NameValuePair(nameValuePair.Name, blockPrimitive));
      return sequence;
    }
  }

  private class CompositeFigureSponsor : FactorySponsor
  {
    public CompositeFigureSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// Reports the composite figure and its overall length.
    /// </summary>
    public override object newInstance(object argument)
    {
      CompositeFigureUV compositeFigureUv = (CompositeFigureUV) argument;
      return new Array(new NameValuePair("COMPOSITE FIGURE", compositeFigureUv), new NameValuePair("LENGTH", compositeFigureUv.getLength()));
    }
  }

  private class LineSponsor : FactorySponsor
  {
    public LineSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// Reports the line, its two endpoints and its length.
    /// </summary>
    public override object newInstance(object argument)
    {
      LineUV lineUv = (LineUV) argument;
      return new Array(new NameValuePair("LINE", lineUv), new NameValuePair("START", lineUv.Start), new NameValuePair("END", lineUv.End), new NameValuePair("LENGTH", lineUv.getLength()));
    }
  }

  private class CircleSponsor : FactorySponsor
  {
    public CircleSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// The diameter is twice the radius, for example 4 for radius 2; the area is narrowed to float.
    /// </summary>
    public override object newInstance(object argument)
    {
      CircleUV circleUv = (CircleUV) argument;
      return new Array(new NameValuePair("CIRCLE", circleUv), new NameValuePair("CENTER", circleUv.Center), new NameValuePair("DIAMETER", circleUv.Radius * 2.0), new NameValuePair("CIRCUMFERENCE", circleUv.getLength()), new NameValuePair("SURFACE AREA", (float) circleUv.Area));
    }
  }

  private class CircularArcSponsor : FactorySponsor
  {
    public CircularArcSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// Unlike the full circle, an arc reports its radius, its endpoints and the arc length, with no
    /// area.
    /// </summary>
    public override object newInstance(object argument)
    {
      CircularArcUV circularArcUv = (CircularArcUV) argument;
      return new Array(new NameValuePair("CIRCULARARC", circularArcUv), new NameValuePair("CENTER", circularArcUv.Center), new NameValuePair("RADIUS", circularArcUv.Radius), new NameValuePair("START", circularArcUv.Start), new NameValuePair("END", circularArcUv.End), new NameValuePair("LENGTH", circularArcUv.getLength()));
    }
  }

  private class EllipseSponsor : FactorySponsor
  {
    public EllipseSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// The perimeter comes from the figure's getLength, and the area is narrowed to float as for
    /// circles.
    /// </summary>
    public override object newInstance(object argument)
    {
      EllipseUV ellipseUv = (EllipseUV) argument;
      return new Array(new NameValuePair("ELLIPSE", ellipseUv), new NameValuePair("CENTER", ellipseUv.Center), new NameValuePair("MAJOR RADIUS", ellipseUv.MajorRadius), new NameValuePair("MINOR RADIUS", ellipseUv.MinorRadius), new NameValuePair("PERIMETER", ellipseUv.getLength()), new NameValuePair("SURFACE AREA", (float) ellipseUv.Area));
    }
  }

  private class EllipticalArcSponsor : FactorySponsor
  {
    public EllipticalArcSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// The arc length comes from the shared helper rather than from the figure itself.
    /// </summary>
    public override object newInstance(object argument)
    {
      EllipticalArcUV ellipticalArcUv = (EllipticalArcUV) argument;
      double length = MeasurementToolVisitor.getHelperXYZ().getLength(ellipticalArcUv);
      return new Array(new NameValuePair("ELLIPTICALARC", ellipticalArcUv), new NameValuePair("CENTER", ellipticalArcUv.Center), new NameValuePair("MAJOR RADIUS", ellipticalArcUv.MajorRadius), new NameValuePair("MINOR RADIUS", ellipticalArcUv.MinorRadius), new NameValuePair("START", ellipticalArcUv.Start), new NameValuePair("END", ellipticalArcUv.End), new NameValuePair("LENGTH", length));
    }
  }

  private class SplineSponsor : FactorySponsor
  {
    public SplineSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// The length is taken from the shared helper.
    /// </summary>
    public override object newInstance(object argument)
    {
      SplineUV splineUv = (SplineUV) argument;
      return new Array(new NameValuePair("SPLINE", splineUv), new NameValuePair("START", splineUv.Start), new NameValuePair("END", splineUv.End), new NameValuePair("LENGTH", MeasurementToolVisitor.getHelperXYZ().getLength(splineUv)));
    }
  }

  private class BSplineCurveSponsor : FactorySponsor
  {
    public BSplineCurveSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// B-spline curves are listed under the same SPLINE name as splines, with the length again from
    /// the helper.
    /// </summary>
    public override object newInstance(object argument)
    {
      BSplineCurveUV bsplineCurveUv = (BSplineCurveUV) argument;
      return new Array(new NameValuePair("SPLINE", bsplineCurveUv), new NameValuePair("START", bsplineCurveUv.Start), new NameValuePair("END", bsplineCurveUv.End), new NameValuePair("LENGTH", MeasurementToolVisitor.getHelperXYZ().getLength(bsplineCurveUv)));
    }
  }

  private class NodeSponsor : FactorySponsor
  {
    public NodeSponsor(Type sponsorClass)
      : base(sponsorClass)
    {
    }

    /// <summary>
    /// A node reports its centroid as CENTER, the same point MeasurementTarget uses when measuring
    /// it.
    /// </summary>
    public override object newInstance(object argument)
    {
      NodeUV nodeUv = (NodeUV) argument;
      return new Array(new NameValuePair("NODE", nodeUv), new NameValuePair("CENTER", nodeUv.Centroid));
    }
  }
}
