/*
 * Models an ordinate dimension as a single leader drawn from an offset point near EndPoint out to
 * the text, with an optional jog, plus optional chain arrows that link the texts of one ordinate
 * group. The factory methods fix the axis orientation before placing the points. The private
 * generateFigure then works out, in a required order, whether the text lies between start and end,
 * the extension base point, the extension end point at a line break, and the two jog points. It
 * stores the resulting lines for later gap generation. The owning block definition supplies group
 * members and the base dimension by the absolute group ID, and these drive negative-value display
 * and text alignment across the group.
 */
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace com.renvonix.engineering
{
  public sealed class OrdinateDimensionUV : CartesianDimensionUV
  {
    /// <summary>
    /// Cached by generateFigure before any jog geometry is read; AdjustedExtensionLineAngle flips
    /// the leader by half a turn while it is true.
    /// </summary>
    private bool isTextBetweenStartAndEndPointInternal;
    private com.renvonix.geometry.PointUV extensionLineEndPoint;
    private int groupID;
    private bool bReversePositiveNegative;
    private bool bIsNotAligned;
    [NonSerialized]
    private int extensionLineAlignmentStatus;
    [NonSerialized]
    private IBlockDimension? previewBaseBlockDim;
    [NonSerialized]
    private List<com.renvonix.geometry.FigureUV>? chainArrowHeadFigures;
    /// <summary>
    /// Gap lines in front of each chain arrowhead, rebuilt by generateChainFigure;
    /// GapGeneratingArrowLines copies them from here.
    /// </summary>
    private List<com.renvonix.geometry.LineUV>? gapGeneratingChainArrowLines;
    private com.renvonix.geometry.LineUV? gapGeneratingChainLine;
    /// <summary>
    /// Nullable copies of the base dimension's negative-value settings. getNegativeDimProps uses
    /// them when no base dimension can be resolved and clears them once one is found.
    /// </summary>
    private bool? serializedBaseDimShowNegativeValues;
    private bool? serializedBaseDimReversePositiveNegative;
    public OrdinateDimensionUV(DimensionStyle dimStyle, EntityHeaderProperties? headerProperties)
      : base(dimStyle, headerProperties)
    {
    }

    public OrdinateDimensionUV(
      DimensionStyle dimStyle,
      DimensionAnnotation? measurementAnnotation,
      EntityHeaderProperties? headerProperties)
      : base(dimStyle, measurementAnnotation, headerProperties)
    {
    }

    /// <summary>
    /// Placement is pinned to 1: the getter always reports 1, and the setter passes only the value
    /// 1 on to the base.
    /// </summary>
    public override int AnnotationPlacement
    {
      get => 1;
      set
      {
        if (value != 1)
          return;
        base.AnnotationPlacement = value;
      }
    }

    public override AngleUV TextOrientationAngle
    {
      // The text is turned perpendicular to the dimension line, then normalized through
      // getViewableAngle.
      get
      {
        return this.getViewableAngle(this.DimensionLineAngle.add(AngleUV.HALF_PI));
      }
    }

    public override bool Degenerate => false;

    public int AlignmentStatus
    {
      // Only the first nonzero status sticks; later sets are ignored until generateFigure or
      // setAlignedBaseTextPoint overwrites the field.
      set
      {
        if (this.extensionLineAlignmentStatus != 0)
          return;
        this.extensionLineAlignmentStatus = value;
      }
    }

    private PointUV ExtensionLineBasePoint
    {
      // The leader starts ExtensionGap (scaled to paper space) back from EndPoint, opposite the
      // leader direction, and is clipped like the other points.
      get
      {
        return this.getClippedPoint(this.EndPoint.getRadialPoint(this.AdjustedExtensionLineAngle, -this.ExtensionGap * this.getPaperSpaceScale()));
      }
    }

    public void updateExtensionLineEndPoint()
    {
      this.extensionLineEndPoint = this.getExtensionLineEndPoint();
    }

    private PointUV? getExtensionLineEndPoint()
    {
      // A probe line from the text toward the far assumed jog point supplies the direction for
      // getLineBreaks. The break closest to the clipped EndPoint becomes the leader end. TextPoint
      // is used when there is none.
      LineUV textToJogLine = new LineUV(this.TextPoint, this.AssumedOuterJogPoint);
      Sequence lineBreaks = this.getLineBreaks(textToJogLine.Angle, true);
      return this.getClippedPoint(this.EndPoint).getClosestPoint(lineBreaks) ?? this.TextPoint;
    }

    private PointUV InnerJogPoint
    {
      // Reads extensionLineEndPoint, so it must be called after that field is set in
      // generateFigure.
      get
      {
        double shoulderLength = this.ShoulderLength * this.getPaperSpaceScale();
        if (shoulderLength == 0.0)
          return this.extensionLineEndPoint;
        AngleUV extensionLineAngle = this.AdjustedExtensionLineAngle;
        // Stepping twice the shoulder length from the leader end and projecting back onto the line
        // through the clipped EndPoint puts the inner jog on EndPoint's leader line. The jog
        // segment therefore runs diagonally from there to the outer jog one shoulder length out.
        PointUV endPoint = this.extensionLineEndPoint.getRadialPoint(extensionLineAngle, shoulderLength * 2.0);
        AxisUV axis = new AxisUV(this.getClippedPoint(this.EndPoint), extensionLineAngle);
        return axis.getPointProjection(endPoint);
      }
    }

    private PointUV? OuterJogPoint
    {
      get
      {
        double shoulderLength = this.ShoulderLength * this.getPaperSpaceScale();
        return shoulderLength == 0.0 ? this.extensionLineEndPoint : this.extensionLineEndPoint.getRadialPoint(this.AdjustedExtensionLineAngle, shoulderLength);
      }
    }

    private AngleUV ExtensionLineAngle
    {
      get
      {
        // The leader is perpendicular to the dimension line. It turns +90 degrees when the
        // quadrant of (dimension angle minus start-to-text angle) is below 3, and −90 degrees
        // otherwise.
        AngleUV dimensionLineAngle = this.DimensionLineAngle;
        AngleUV angleUv = this.StartPoint.findAngle(this.TextPoint);
        return dimensionLineAngle.subtract(angleUv).Quadrant < 3 ? dimensionLineAngle.add(AngleUV.HALF_PI) : dimensionLineAngle.subtract(AngleUV.HALF_PI);
      }
    }

    private AngleUV AdjustedExtensionLineAngle
    {
      get
      {
        return !this.isTextBetweenStartAndEndPointInternal ? this.ExtensionLineAngle : this.ExtensionLineAngle.add(AngleUV.PI);
      }
    }

    private PointUV AssumedOuterJogPoint
    {
      get
      {
        AngleUV extensionLineAngle = this.AdjustedExtensionLineAngle;
        double startDistance = this.TextPoint.distance(this.StartPoint) * 20.0;
        double endDistance = this.TextPoint.distance(this.EndPoint) * 20.0;
        double largerDistance = startDistance;
        if (endDistance > largerDistance)
          largerDistance = endDistance;
        return this.TextPoint.getRadialPoint(extensionLineAngle, largerDistance);
      }
    }
    private bool TextBetweenStartAndEndPoint
    {
      get
      {
        // Projects StartPoint and EndPoint onto the axis through TextPoint perpendicular to the
        // probe line. The text counts as between them when the start–end segment meets the segment
        // joining those two projections.
        LineUV textToJogLine = new LineUV(this.TextPoint, this.AssumedOuterJogPoint);
        LineUV startToEndLine = new LineUV(this.StartPoint, this.EndPoint);
        AxisUV axisUv = new AxisUV(this.TextPoint, textToJogLine.Angle.add(AngleUV.HALF_PI));
        PointUV parameterA = axisUv.getPointProjection(this.StartPoint);
        PointUV parameterB = axisUv.getPointProjection(this.EndPoint);
        LineUV b = new LineUV(parameterA, parameterB);
        return startToEndLine.findSegmentIntersection(b) != null;
      }
    }

    public static OrdinateDimensionUV newHorizontalDimension(
      DimensionStyle dimStyle,
      DimensionAnnotation measurementAnnotation,
      EntityHeaderProperties headerProperties,
      PointUV startPoint,
      PointUV endPoint,
      PointUV textPoint)
    {
      // Each factory sets the orientation before modifyDimension, so the points are placed against
      // the final axis.
      OrdinateDimensionUV ordinateDimensionUv = new OrdinateDimensionUV(dimStyle, measurementAnnotation, headerProperties);
      ordinateDimensionUv.setHorizontal();
      ordinateDimensionUv.modifyDimension(startPoint, endPoint, textPoint);
      return ordinateDimensionUv;
    }

    public static OrdinateDimensionUV newParallelDimension(
      DimensionStyle dimStyle,
      DimensionAnnotation measurementAnnotation,
      EntityHeaderProperties headerProperties,
      PointUV startPoint,
      PointUV endPoint,
      PointUV textPoint,
      AxisUV parallelAxis)
    {
      OrdinateDimensionUV ordinateDimensionUv = new OrdinateDimensionUV(dimStyle, measurementAnnotation, headerProperties);
      ordinateDimensionUv.setParallel(parallelAxis);
      ordinateDimensionUv.modifyDimension(startPoint, endPoint, textPoint);
      return ordinateDimensionUv;
    }

    public static OrdinateDimensionUV newRotatedDimension(
      DimensionStyle dimStyle,
      DimensionAnnotation measurementAnnotation,
      EntityHeaderProperties headerProperties,
      PointUV startPoint,
      PointUV endPoint,
      PointUV textPoint,
      AxisUV axis)
    {
      OrdinateDimensionUV ordinateDimensionUv = new OrdinateDimensionUV(dimStyle, measurementAnnotation, headerProperties);
      ordinateDimensionUv.setAxis(axis, false);
      ordinateDimensionUv.modifyDimension(startPoint, endPoint, textPoint);
      return ordinateDimensionUv;
    }

    public static OrdinateDimensionUV newVerticalDimension(
      DimensionStyle dimStyle,
      DimensionAnnotation measurementAnnotation,
      EntityHeaderProperties headerProperties,
      PointUV startPoint,
      PointUV endPoint,
      PointUV textPoint)
    {
      OrdinateDimensionUV ordinateDimensionUv = new OrdinateDimensionUV(dimStyle, measurementAnnotation, headerProperties);
      ordinateDimensionUv.setVertical();
      ordinateDimensionUv.modifyDimension(startPoint, endPoint, textPoint);
      return ordinateDimensionUv;
    }

    public override DimensionUV? copyTransform(
      TransformUV transform,
      DimensionStyle targetDimStyle,
      DimensionAnnotation sourceDimAnnotation)
    {
      DimensionStyle transformedDimStyle = this.getTransformedDimStyle(targetDimStyle);
      // Start and end are read from their value holders rather than the properties, and all four
      // inputs are mapped through the same transform.
      PointUV transformedStart = transform.transform(this.getStartHolder().getPoint());
      PointUV transformedEnd = transform.transform(this.getEndHolder().getPoint());
      PointUV transformedText = transform.transform(this.TextPoint);
      AxisUV? transformedAxis = transform.transform(this.getAxis(false));
      // A fresh zero-valued measurement reuses a copy of the current format, then is brought in
      // line with the target style before the new annotation is built around it.
      Measurement measurement1 = new Measurement(0.0, this.MeasurementAnnotation.PrimaryMeasurement.Format.exactCopy());
      DimensionAnnotation.updateForModifiedDimensionStyle(measurement1, 0, default(UnitOptions), false, transformedDimStyle, false);
      DimensionAnnotation primaryAnnotation = new DimensionAnnotation(transformedDimStyle, sourceDimAnnotation.getUnitOptions(), this.HeaderProperties.copy(), measurement1, new TextBundle(transformedDimStyle.dimTextFont));
      // With a transformed axis that is not perpendicular, the copy is a rotated dimension on that
      // axis. Otherwise it is parallel to the axis's perpendicular, or to no axis when the
      // transform yields null.
      OrdinateDimensionUV ordinateDimensionUv = transformedAxis != null && !this.AxisHolderLocal.Perpendicular ? OrdinateDimensionUV.newRotatedDimension(transformedDimStyle, primaryAnnotation, this.HeaderProperties.copy(), transformedStart, transformedEnd, transformedText, transformedAxis) : OrdinateDimensionUV.newParallelDimension(transformedDimStyle, primaryAnnotation, this.HeaderProperties.copy(), transformedStart, transformedEnd, transformedText, transformedAxis == null ? null : transformedAxis.perpendicular());
      ordinateDimensionUv.copyTransformGappedForeshortenedLineSuppressionStates(this, transform);
      // The group ID and sign and alignment flags are carried over, so the copy stays in the same
      // ordinate group with the same display.
      ordinateDimensionUv.groupID = this.groupID;
      ordinateDimensionUv.bReversePositiveNegative = this.bReversePositiveNegative;
      ordinateDimensionUv.bIsNotAligned = this.bIsNotAligned;
      if (transformedDimStyle.showDualDimensions)
      {
        DimensionAnnotation dualAnnotation = primaryAnnotation.createDualDimensionAnnotation(primaryAnnotation.getUnitOptions(), ordinateDimensionUv);
        ordinateDimensionUv.setDualAnnotation(dualAnnotation);
        dualAnnotation.updateForModifiedDimensionStyle(ordinateDimensionUv, null, false);
      }
      // Text strings and unit display are copied after the dual annotation is set up, so the copy
      // shows the source's text.
      primaryAnnotation.setTextStrings(sourceDimAnnotation);
      primaryAnnotation.ShowDimensionUnits = sourceDimAnnotation.ShowDimensionUnits;
      return ordinateDimensionUv;
    }

    public override com.renvonix.geometry.ExtentUV getExtents(bool includeReferencePoints, double? overrideScaleFactor = null)
    {
      // The extents cover only the clipped EndPoint and the text point; they are empty when the
      // end point is clipped away.
      PointUV point = this.getClippedPoint(this.EndPoint);
      return point == null ? ExtentUV.EMPTY_UV : ExtentUV.fromPoints(new com.objectspace.jgl.Array(new PointUV[2]
      {
        point,
        this.TextPoint
      }));
    }

    public override Sequence getOwnedValueHolders()
    {
      // Owns the end holder and the axis holders; the start holder is not included here.
      Sequence target = new com.objectspace.jgl.Array();
      target.add(this.getEndHolder());
      Copying.copy(this.AxisHolders, target);
      return target;
    }

    public void setAlignedBaseTextPoint(int extensionLineAlignmentStatus, PointUV textPoint)
    {
      // Writes the status directly, bypassing the AlignmentStatus setter, which only accepts a
      // value while the status is 0.
      this.extensionLineAlignmentStatus = extensionLineAlignmentStatus;
      this.TextPoint = textPoint;
    }

    public bool SerializedBaseDimShowNegativeValues
    {
      set => this.serializedBaseDimShowNegativeValues = new bool?(value);
    }

    public bool SerializedBaseDimReversePositiveNegative
    {
      set => this.serializedBaseDimReversePositiveNegative = new bool?(value);
    }

    public void getNegativeDimProps(out bool bShowNegativeValues, out bool bReversePositiveNegative)
    {
      // When the base dimension resolves, its style and reverse flag are authoritative and the
      // serialized fallbacks are discarded. Otherwise the fallbacks apply, reading false when
      // unset.
      if (this.BaseBlockDimension is IBlockDimension baseBlockDimension)
      {
        OrdinateDimensionUV dimension = baseBlockDimension.getDimension() as OrdinateDimensionUV;
        DimensionStyle dimensionStyle = dimension.getDimensionStyle();
        bShowNegativeValues = dimensionStyle.showNegativeOrdinateValues;
        bReversePositiveNegative = dimension.bReversePositiveNegative;
        this.serializedBaseDimShowNegativeValues = new bool?();
        this.serializedBaseDimReversePositiveNegative = new bool?();
      }
      else
      {
        bShowNegativeValues = this.serializedBaseDimShowNegativeValues.HasValue && this.serializedBaseDimShowNegativeValues.Value;
        bReversePositiveNegative = this.serializedBaseDimReversePositiveNegative.HasValue && this.serializedBaseDimReversePositiveNegative.Value;
      }
    }

    public override void resetCachedData()
    {
      DimensionAnnotation measurementAnnotation = this.MeasurementAnnotation;
      // Nothing is reset, including the base cache, while there is no measurement annotation.
      if (measurementAnnotation != null)
      {
        bool bShowNegativeValues = false;
        bool bReversePositiveNegative = false;
        this.getNegativeDimProps(out bShowNegativeValues, out bReversePositiveNegative);
        bool showNegative = false;
        if (bShowNegativeValues)
        {
          AxisUV axis = this.getAxis(false);
          PointUV pointProjection1 = axis.getPointProjection(this.StartPoint);
          PointUV pointProjection2 = axis.getPointProjection(this.EndPoint);
          // Direction of the measured span along the axis, from the projected start to the
          // projected end.
          AngleUV angle = pointProjection2.subtract(pointProjection1).asVector().asAngle();
          // The range runs from 135 to 315 degrees. For example, start at (0,0) and end at (−5,0)
          // give 180 degrees, so the value is shown negative; with ReversePositiveNegative set it
          // is shown positive instead.
          if (angle.radians > 2.3561944901923448 && angle.radians < 5.4977871437821382)
            showNegative = true;
          if (bReversePositiveNegative)
            showNegative = !showNegative;
          // A span shorter than one millionth never gets a minus sign, whatever the direction or
          // reversal.
          if (showNegative && pointProjection1.distance(pointProjection2) < 1.0 / 1000000.0)
            showNegative = false;
        }
        if (showNegative)
          measurementAnnotation.ensureNegativePrefixedValue();
        else
          measurementAnnotation.cleanFormat();
        base.resetCachedData();
      }
    }

    public override FigureUV[] generateArrowHeadFigures(Sequence clipperSet)
    {
      // Chain arrowheads are returned only when a chain was built and the first arrowhead is
      // filled. Otherwise the result is a two-element array whose entries are null.
      return this.chainArrowHeadFigures != null && this.FirstArrowHead.Filled ? this.chainArrowHeadFigures.ToArray() : new FigureUV[2];
    }

    protected override void clearCachedFigureData()
    {
      // Dropping extensionLineEndPoint also makes InnerJogPoint and OuterJogPoint unusable until
      // generateFigure or updateExtensionLineEndPoint sets it again.
      base.clearCachedFigureData();
      this.gapGeneratingChainArrowLines = null;
      this.gapGeneratingChainLine = null;
      this.extensionLineEndPoint = null;
    }

    public override FigureUV generateFigure(Sequence? clipperSet, bool checkForValidFigure)
    {
      // The clipper set is stored even when no figure is produced.
      this.ClipperSet = clipperSet;
      return this.StartPoint == null || this.EndPoint == null ? new CompositeFigureUV() : this.generateFigure();
    }

    private FigureUV generateFigure()
    {
      // Every generation starts from cleared caches, including the chain arrowheads, so stale
      // chain data cannot leak into a new figure.
      this.clearCachedFigureData();
      this.chainArrowHeadFigures = null;
      if (this.SuppressFirstExtensionLine)
        return new CompositeFigureUV();
      CompositeFigureUV compositeFigureUv = new CompositeFigureUV();
      PointUV clippedStart = this.getClippedPoint(this.StartPoint);
      if (clippedStart == null || this.getClippedPoint(this.EndPoint) == null)
        return new CompositeFigureUV();
      // Must come first: every jog and end-point property below reads this flag through
      // AdjustedExtensionLineAngle.
      this.isTextBetweenStartAndEndPointInternal = this.TextBetweenStartAndEndPoint;
      PointUV endPoint = this.ExtensionLineBasePoint;
      this.extensionLineEndPoint = this.getExtensionLineEndPoint();
      // The jog points are taken from the line-break end point before the status-1 shift below
      // replaces it.
      PointUV outerJogPoint = this.OuterJogPoint;
      PointUV innerJogPoint = this.InnerJogPoint;
      if (this.extensionLineAlignmentStatus == 1)
      {
        // The text moves away from the clipped start by half the gapped text box width. For
        // example, with a width of 4 and the text 10 units straight right of the start, the leader
        // ends at the old text point and the text moves 2 units further right.
        VectorUV towardText = new VectorUV(clippedStart, this.TextPoint).normalize();
        PointUV textPoint = this.TextPoint.offset(towardText.scale(this.GappedTextBox.Width * 0.5));
        this.extensionLineEndPoint = this.TextPoint;
        this.TextPoint = textPoint;
      }
      if (this.groupID > 0 && this.getDimensionStyle().chainedOrdiante)
      {
        FigureUV chainFigure = this.generateChainFigure();
        if (chainFigure != null)
          compositeFigureUv.addFigure(chainFigure);
      }
      LineUV lineUv4 = new LineUV(endPoint, innerJogPoint);
      LineUV lineUv5 = new LineUV(innerJogPoint, outerJogPoint);
      LineUV lineUv6 = new LineUV(outerJogPoint, this.extensionLineEndPoint);
      // Marking the status as 2 keeps the text shift above from repeating on later generations.
      this.extensionLineAlignmentStatus = 2;
      compositeFigureUv.addFigure(lineUv4);
      compositeFigureUv.addFigure(lineUv5);
      compositeFigureUv.addFigure(lineUv6);
      // For tolerance type 3 the guide box is rotated about the text point to the text orientation
      // before being added.
      if (this.MeasurementAnnotation != null && this.MeasurementAnnotation.DimensionStyle.toleranceType == 3)
      {
        FigureUV basicToleranceGuideBox = this.BasicToleranceGuideBox;
        TransformUV transform = TransformUV.newRotationAboutPoint(this.TextOrientationAngle, this.TextPoint);
        basicToleranceGuideBox.applyTransform(transform);
        compositeFigureUv.addFigure(basicToleranceGuideBox);
      }
      // These references feed the base class's gap and association handling after generation.
      this.dimensionLine1 = lineUv4;
      this.dimensionLine2 = lineUv6;
      this.dimensionLineJogRemainder = lineUv5;
      this.updateAssociativeEntityFiguresMap();
      return compositeFigureUv;
    }

    private FigureUV? generateChainFigure()
    {
      // Yields null unless the group ID is positive, a block definition exists and the group is
      // non-empty. chainArrowHeadFigures is still allocated when members exist but none survives
      // clipping.
      if (this.OrdinateGroupID <= 0)
        return null;
      CompositeFigureUV compositeFigureUv = null;
      if (this.BlockDefinition is IBlockDefinition blockDefinition)
      {
        List<OrdinateDimensionUV> ordinateDimensionGroup = blockDefinition.getOrdinateDimensionGroup(this, false, true);
        if (ordinateDimensionGroup.Count >= 1)
        {
          this.chainArrowHeadFigures = new List<FigureUV>();
          List<KeyValuePair<double, PointUV>> offsetTextPoints = new List<KeyValuePair<double, PointUV>>();
          AngleUV angle = this.getAxis(false).findAngle().add(AngleUV.HALF_PI);
          VectorUV v = new VectorUV(this.EndPoint, this.EndPoint.getRadialPoint(angle, 1.0));
          // The unit normal is oriented so that its dot product with the text-to-EndPoint vector
          // is not negative; the chain direction is that normal turned a quarter turn.
          if ((double) new VectorUV(this.TextPoint, this.EndPoint).dotProduct(v) < 0.0)
            v = v.reverse();
          VectorUV unitNormal = v.normalize();
          VectorUV chainDirection = new VectorUV(-unitNormal.v, unitNormal.u);
          foreach (OrdinateDimensionUV ordinateDimensionUv in ordinateDimensionGroup)
          {
            // Each member's points are clipped with this dimension's clipping; a member with
            // either point clipped away is left out of the chain.
            PointUV? clippedStart = this.getClippedPoint(ordinateDimensionUv.StartPoint);
            PointUV? clippedEnd = null;
            if (clippedStart != null)
              clippedEnd = this.getClippedPoint(ordinateDimensionUv.EndPoint);
            if (clippedStart != null && clippedEnd != null)
            {
              PointUV textPoint = ordinateDimensionUv.TextPoint;
              // Each member is keyed by its text's signed offset from this text along the chain
              // direction. This dimension joins at offset 0, and the list is sorted ascending.
              double offset = new VectorUV(this.TextPoint, textPoint).dotProduct(chainDirection);
              KeyValuePair<double, PointUV> keyValuePair = new KeyValuePair<double, PointUV>(offset, textPoint);
              offsetTextPoints.Add(keyValuePair);
            }
          }
          if (offsetTextPoints.Count > 0)
          {
            KeyValuePair<double, PointUV> keyValuePair = new KeyValuePair<double, PointUV>(0.0, this.TextPoint);
            offsetTextPoints.Add(keyValuePair);
            OrdinateDimensionUV.DistancePointPairComparer comparer = new OrdinateDimensionUV.DistancePointPairComparer();
            offsetTextPoints.Sort(comparer);
            ArrowHead firstArrowHead = this.FirstArrowHead;
            double endpointOffsetLength = firstArrowHead.getEndpointOffsetLength(this.getPaperSpaceScale());
            double arrowHeadWidth = firstArrowHead.Width * this.getPaperSpaceScale();
            // The chain runs along an axis one paper-space unit out from this leader's end along
            // the normal; a dot of the arrowhead's width marks this point.
            PointUV chainOrigin = this.extensionLineEndPoint.add(unitNormal.scale(this.getPaperSpaceScale()).asPoint());
            AxisUV? axisUv = new AxisUV(chainOrigin, chainDirection);
            compositeFigureUv = new CompositeFigureUV();
            PointUV? chainStart = null;
            PointUV? chainEnd = null;
            for (int index = 0; index < offsetTextPoints.Count - 1; ++index)
            {
              PointUV segmentStart = offsetTextPoints[index].Value;
              PointUV segmentEnd = offsetTextPoints[index + 1].Value;
              bool swapped = false;
              // Segments whose first key is negative are reversed, so arrows always point away
              // from this dimension. For example, keys −4, 0, 3 give arrowheads at −4 and 3.
              if ((double) offsetTextPoints[index].Key < 0.0)
              {
                swapped = true;
                PointUV pointUv2 = segmentStart;
                segmentStart = segmentEnd;
                segmentEnd = pointUv2;
              }
              PointUV pointProjection1 = axisUv.getPointProjection(segmentStart);
              PointUV pointProjection2 = axisUv.getPointProjection(segmentEnd);
              // chainStart and chainEnd end up at the lowest and highest projected offsets, so the
              // chain gap line spans the whole chain.
              if (index == 0)
                chainStart = swapped ? pointProjection2 : pointProjection1;
              if (index == offsetTextPoints.Count - 2)
                chainEnd = swapped ? pointProjection1 : pointProjection2;
              AngleUV angle1 = pointProjection2.findAngle(pointProjection1);
              FigureUV figure = firstArrowHead.getFigure(pointProjection2, angle1, this.getPaperSpaceScale());
              compositeFigureUv.addFigure(figure);
              // A line of arrow length times ARROW_GAP_GENERATION_EXPANSION_FACTOR, running back
              // from each arrow tip, is kept for gap generation.
              double gapLineLength = firstArrowHead.Length * this.getPaperSpaceScale() * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
              PointUV radialPoint = pointProjection2.getRadialPoint(angle1, gapLineLength);
              LineUV line = new LineUV(pointProjection2, radialPoint);
              if (this.gapGeneratingChainArrowLines == null)
                this.gapGeneratingChainArrowLines = new List<LineUV>();
              this.gapGeneratingChainArrowLines.Add(line);
              this.chainArrowHeadFigures.Add(figure);
              // The connecting line stops short of the tip by the arrowhead's endpoint offset, and
              // is left out when the segment is no longer than that offset.
              if (pointProjection1.distance(pointProjection2) > endpointOffsetLength)
              {
                PointUV pointUv2 = pointProjection2.getRadialPoint(angle1, endpointOffsetLength);
                LineUV lineUv = new LineUV(pointProjection1, pointUv2);
                compositeFigureUv.addFigure(lineUv);
              }
            }
            CircleUV circleUv = new CircleUV(chainOrigin, arrowHeadWidth * 0.5);
            compositeFigureUv.addFigure(circleUv);
            this.gapGeneratingChainLine = new LineUV(chainStart, chainEnd);
          }
        }
      }
      return compositeFigureUv;
    }

    public override List<LineUV> GapGeneratingLines
    {
      get
      {
        // The chain gap line is appended to the list returned by the base getter only on a call
        // that finds the cache unset.
        if (this.gapGeneratingLines == null)
        {
          List<LineUV> gapGeneratingLines = base.GapGeneratingLines;
          if (this.gapGeneratingChainLine != null)
            gapGeneratingLines.Add(this.gapGeneratingChainLine);
        }
        return this.gapGeneratingLines;
      }
    }

    public override List<LineUV> GapGeneratingArrowLines
    {
      get
      {
        if (this.gapGeneratingArrowLines == null)
        {
          if (this.gapGeneratingChainArrowLines == null)
          {
            this.gapGeneratingArrowLines = new List<LineUV>();
          }
          else
          {
            // Copies the chain arrow lines, so later changes to this list do not touch
            // gapGeneratingChainArrowLines.
            this.gapGeneratingArrowLines = new List<LineUV>(this.gapGeneratingChainArrowLines);
          }
        }
        return this.gapGeneratingArrowLines;
      }
    }

    public KeyValuePair<PointUV, PointUV> alignTextPointWithBaseDimension(
      OrdinateDimensionUV baseDimension)
    {
      // The base dimension's leader end is computed on demand if it has not been generated yet.
      PointUV parameter = baseDimension.extensionLineEndPoint;
      if (parameter == null)
      {
        baseDimension.updateExtensionLineEndPoint();
        parameter = baseDimension.extensionLineEndPoint;
      }
      AxisUV? axisUv = this.getAxis(false);
      // An axis through the base leader end, parallel to this dimension's axis, gives the line the
      // texts are aligned on.
      AxisUV axis = new AxisUV(parameter, axisUv.direction);
      PointUV textPoint = this.TextPoint;
      PointUV pointProjection1 = axis.getPointProjection(textPoint);
      LineUV textToJogLine = new LineUV(baseDimension.TextPoint, baseDimension.AssumedOuterJogPoint);
      Sequence lineBreaks = this.getLineBreaks(textToJogLine.Angle, false);
      PointUV? firstBreakPoint = lineBreaks.front() as PointUV;
      if (firstBreakPoint == null)
        return new KeyValuePair<PointUV, PointUV>(textPoint, textPoint);
      // The text keeps its offset from the first line break. For example, text (10,5), first break
      // (10,3) and projection (12,8) give a new text point of (12,10).
      VectorUV vectorUv = textPoint.subtract(firstBreakPoint).asVector();
      PointUV pointUv = pointProjection1.add(vectorUv.asPoint());
      this.TextPoint = pointUv;
      // The pair returned is (old text point, new text point), and is unchanged when no line break
      // is found.
      return new KeyValuePair<PointUV, PointUV>(textPoint, pointUv);
    }

    internal void updateDimensionLinePlacement(AngleUV angle)
    {
    }

    private void setParallel(AxisUV axis)
    {
      // Cached data is reset right after the axis changes, so derived values follow the new axis.
      this.setAxis(axis, false);
      this.resetCachedData();
    }

    public int OrdinateGroupID
    {
      get => this.groupID;
      set => this.groupID = value;
    }

    public bool ReversePositiveNegative
    {
      get => this.bReversePositiveNegative;
      set => this.bReversePositiveNegative = value;
    }

    public bool Aligned
    {
      // Stored inverted so the default false field means aligned.
      get => !this.bIsNotAligned;
      set => this.bIsNotAligned = !value;
    }

    public IBlockDimension? BaseBlockDimension
    {
      get
      {
        IBlockDimension blockDimension = null;
        if (this.BlockDefinition is IBlockDefinition blockDefinition)
          blockDimension = blockDefinition.getBaseOrdinateDimensionForID(Math.Abs(this.groupID));
        if (blockDimension != null)
          this.previewBaseBlockDim = null;
        return blockDimension;
      }
    }

    public List<KeyValuePair<OrdinateDimensionUV, KeyValuePair<PointUV, PointUV>>>? updateAlignmentWithBase(
      IBlockDefinition? owningBlockDef)
    {
      List<KeyValuePair<OrdinateDimensionUV, KeyValuePair<PointUV, PointUV>>> dimentionAlignmentMoves = new List<KeyValuePair<OrdinateDimensionUV, KeyValuePair<PointUV, PointUV>>>();
      // Group 0 produces no moves and an empty list is returned.
      if (Math.Abs(this.groupID) > 0)
      {
        if (owningBlockDef == null)
          owningBlockDef = this.BlockDefinition;
        if (owningBlockDef != null)
        {
          IBlockDimension alignmentOrdinateDimensionForId = owningBlockDef.getBaseAlignmentOrdinateDimensionForID(Math.Abs(this.groupID));
          List<OrdinateDimensionUV> ordinateDimensionGroup;
          OrdinateDimensionUV? ordinateDimensionUv1 = null;
          // When this is the group's alignment base, every member of the group is realigned to it;
          // otherwise only this dimension is realigned.
          if (this == alignmentOrdinateDimensionForId.getDimension())
          {
            ordinateDimensionUv1 = this;
            ordinateDimensionGroup = owningBlockDef.getOrdinateDimensionGroup(this, false, false);
          }
          else
          {
            ordinateDimensionGroup = new List<OrdinateDimensionUV>();
            ordinateDimensionGroup.Add(this);
            ordinateDimensionUv1 = alignmentOrdinateDimensionForId.getDimension() as OrdinateDimensionUV;
          }
          foreach (OrdinateDimensionUV ordinateDimensionUv2 in ordinateDimensionGroup)
          {
            KeyValuePair<PointUV, PointUV> keyValuePair = ordinateDimensionUv2.alignTextPointWithBaseDimension(ordinateDimensionUv1);
            dimentionAlignmentMoves.Add(new KeyValuePair<OrdinateDimensionUV, KeyValuePair<PointUV, PointUV>>(ordinateDimensionUv2, keyValuePair));
          }
        }
      }
      return dimentionAlignmentMoves;
    }

    public IBlockDimension? PreviewBaseBlockDimension
    {
      set => this.previewBaseBlockDim = value;
    }

    public override void debugDump(string prefix)
    {
      // A null prefix is treated as empty; the base dump is indented three more spaces.
      if (prefix == null)
        prefix = "";
      Console.WriteLine(prefix + "OrdinateDimensionUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
      Console.WriteLine(prefix + "groupID                  = " + this.groupID.ToString());
      Console.WriteLine(prefix + "bReversePositiveNegative = " + this.bReversePositiveNegative.ToString());
      base.debugDump(prefix + "   ");
    }

    public class DistancePointPairComparer : IComparer<KeyValuePair<double, PointUV>>
    {
      /// <summary>
      /// Orders pairs by ascending key; equal keys compare as 0, so their relative order after
      /// List.Sort is not guaranteed.
      /// </summary>
      public int Compare(
        KeyValuePair<double, PointUV> pairA,
        KeyValuePair<double, PointUV> pairB)
      {
        if (pairA.Key > pairB.Key)
          return 1;
        return pairB.Key > pairA.Key ? -1 : 0;
      }
    }
  }
}
