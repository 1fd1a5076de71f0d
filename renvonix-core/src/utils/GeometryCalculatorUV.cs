using System;
using System.Collections.Generic;
using System.Globalization;
using com.objectspace.jgl;

using com.renvonix.geometry;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.utils
{
  /// <summary>
  /// The 2D calculator the client installs through CalculatorUV.initializeClass. Intersections
  /// of lines, axes, circles and ellipses are solved in closed form; other figures fall back to
  /// their display meshes. B-spline evaluation uses the curve's own spline math.
  /// </summary>
  [Serializable()]
  public class GeometryCalculatorUV : CalculatorUV
  {
    private const double TOLERANCE = 1e-6;

    /// <summary>
    /// A parsed arithmetic value: + - * / ^, parentheses, unary signs, pi, e and the functions
    /// sin cos tan asin acos atan sqrt abs exp ln log (angles in radians). Null when the text is
    /// not a complete expression or has no finite value.
    /// </summary>
    public override double? evaluateExpression (string expression)
    {
      if (expression == null)
        return null;
      ExpressionReader reader = new ExpressionReader(expression);
      try {
        double value = reader.readSum();
        reader.skipBlanks();
        // Trailing text such as "2 3" gives null, as do a NaN such as "sqrt(-1)" and an infinity
        // such as "1/0".
        if (!reader.AtEnd || double.IsNaN(value) || double.IsInfinity(value))
          return null;
        return value;
      } catch (FormatException) {
        return null;
      }
    }

    /// <summary>
    /// Points where first and second cross. Either may be an AxisUV (an infinite line) or a
    /// FigureUV (bounded by its ends).
    /// </summary>
    public override IntersectionHolderUV findIntersectionPoints (object first, object second)
    {
      Sequence triplets = new Array();
      foreach (PointUV point in intersect(first, second))
        triplets.add(new IntersectionTriplet(point));
      return new IntersectionHolderUV(triplets);
    }

    /// <summary>
    /// Joins consecutive offset figures. codes[i] tells which ends of figures i and i+1 met before
    /// the offset; those two ends are moved to the crossing of the two figures' carriers (lines
    /// and circles extended) nearest to them, or bridged with a line where the carriers do not
    /// cross. A closing copy of the first figure at the end is dropped from the result.
    /// </summary>
    public override Sequence getConnectedFigures (Sequence offsets, Sequence codes)
    {
      Array result = new Array();
      int count = offsets.size();
      for (int i = 0; i < count; i++) {
        FigureUV figure = (FigureUV) offsets.at(i);
        // The closing copy is recognized by reference, not by geometry.
        if (i == count - 1 && count > 1 && figure == offsets.at(0))
          break;
        result.add(figure);
        // When codes is shorter than offsets, the remaining figures are added unjoined.
        if (i >= codes.size() || i + 1 >= count)
          continue;

        int code = Convert.ToInt32(codes.at(i));
        if (code == SINGLETON || code == FIRST_SECOND_DISJOINT)
          continue;
        FigureUV next = (FigureUV) offsets.at(i + 1);
        bool firstAtStart = code == FIRST_START_SECOND_START || code == FIRST_START_SECOND_END;
        bool secondAtStart = code == FIRST_START_SECOND_START || code == FIRST_END_SECOND_START;
        IPointHolderUV firstHolder = firstAtStart ? figure.getStartHolder() : figure.getEndHolder();
        IPointHolderUV secondHolder = secondAtStart ? next.getStartHolder() : next.getEndHolder();
        PointUV firstEnd = firstHolder.getPoint();
        PointUV secondEnd = secondHolder.getPoint();
        if (firstEnd.distance(secondEnd) < TOLERANCE)
          continue;

        // The midpoint of the gap picks the nearer of two carrier crossings. For example, ends at
        // (0,0) and (2,0) compare candidates against (1,0).
        PointUV middle = new PointUV((firstEnd.u + secondEnd.u) / 2, (firstEnd.v + secondEnd.v) / 2);
        PointUV corner = null;
        foreach (PointUV candidate in intersectCarriers(figure, next))
          if (corner == null || candidate.distance(middle) < corner.distance(middle))
            corner = candidate;

        if (corner != null) {
          // Both ends are set to the same point, and cached data is reset because the figures'
          // geometry has changed.
          firstHolder.setPoint(corner);
          secondHolder.setPoint(corner);
          figure.resetCachedData();
          next.resetCachedData();
        } else {
          // The bridging line goes between figure and next in the result.
          result.add(new LineUV(firstEnd, secondEnd));
        }
      }
      return result;
    }

    public override bool hasConstantTerms (string expression)
    {
      throw new NotSupportedException("GeometryCalculatorUV.hasConstantTerms");
    }

    public override CircularArcUV getFillet (AxisUV axisA, AxisUV axisB, double radius,
        PointUV indicator1, PointUV indicator2, PointUV[] help1, PointUV[] help2, int[] startPointIndicator)
    {
      throw new NotSupportedException("GeometryCalculatorUV.getFillet");
    }

    public override BSplineCurveUV createBSplineByInterpolation(double[] points, int degree,
      VectorUV slopeAtStart, VectorUV slopeAtEnd, VectorUV curvatureAtStart, VectorUV curvatureAtEnd)
    {
      throw new NotSupportedException("GeometryCalculatorUV.createBSplineByInterpolation");
    }

    public override BSplineCurveUV createBSplineByInterpolation(int degree, int periodicity,
      int rationality, int rigidity, double[] ipVectors, double[] ipParameters, int[] ipTypes,
      double[] ipWeights, int[] ipDurations)
    {
      throw new NotSupportedException("GeometryCalculatorUV.createBSplineByInterpolation");
    }

    public override bool changeBSplineSlopeAtParameter(BSplineCurveUV curve, double parameter, VectorUV slope)
    {
      throw new NotSupportedException("GeometryCalculatorUV.changeBSplineSlopeAtParameter");
    }

    /// <summary>
    /// results gets the point (u, v), then each derivative (du, dv) up to numDerivatives.
    /// </summary>
    public override bool evaluateBSplineAtParameter(BSplineCurveUV curve,
      double parameter, int numDerivatives, bool evaluateAtUpperSide, double[] results)
    {
      return curve.evaluate(parameter, numDerivatives, evaluateAtUpperSide, results);
    }

    private static List<PointUV> intersect(object first, object second)
    {
      List<PointUV> points = new List<PointUV>();
      // Analytic carriers are crossed first, then filtered to the bounded parts of both shapes. A
      // null result means no analytic carrier, and the mesh search below is used instead.
      List<PointUV> carrierPoints = intersectCarriers(first, second);
      if (carrierPoints != null) {
        foreach (PointUV point in carrierPoints)
          if (isOn(first, point) && isOn(second, point))
            points.Add(point);
        return points;
      }

      Sequence found;
      if (first is AxisUV)
        found = ((FigureUV) second).getInfiniteLineIntersections(across((AxisUV) first, (FigureUV) second), TOLERANCE);
      else if (second is AxisUV)
        found = ((FigureUV) first).getInfiniteLineIntersections(across((AxisUV) second, (FigureUV) first), TOLERANCE);
      else
        found = ((FigureUV) first).getIntersections((FigureUV) second);
      for (int i = 0; i < found.size(); i++)
        points.Add((PointUV) found.at(i));
      return points;
    }

    /// <summary>
    /// The stretch of the axis that spans the figure's extents (the mesh search skips a line whose
    /// own extents miss the figure).
    /// </summary>
    private static LineUV across(AxisUV axis, FigureUV figure)
    {
      ExtentUV extents = figure.Extents;
      VectorUV direction = axis.direction.normalize();
      // low and high start at 0, so the segment always contains the axis origin. The extra 1 on
      // each side goes past the farthest corner. For example, an axis at (0,0) along (1,0) with
      // extents from (2,−1) to (5,1) gives a line from (−1,0) to (6,0).
      double low = 0, high = 0;
      foreach (PointUV corner in new PointUV[] { extents.lower, extents.upper, new PointUV(extents.lower.u, extents.upper.v), new PointUV(extents.upper.u, extents.lower.v) }) {
        double along = (corner.u - axis.origin.u) * direction.u + (corner.v - axis.origin.v) * direction.v;
        low = Math.Min(low, along);
        high = Math.Max(high, along);
      }
      return new LineUV(new PointUV(axis.origin.u + (low - 1) * direction.u, axis.origin.v + (low - 1) * direction.v),
        new PointUV(axis.origin.u + (high + 1) * direction.u, axis.origin.v + (high + 1) * direction.v));
    }

    private static bool isOn(object shape, PointUV point)
    {
      if (!(shape is FigureUV))
        return true;
      FigureUV figure = (FigureUV) shape;
      // On a closed figure, every point of its carrier lies on the figure, so no projection is
      // needed.
      if (figure.isClosed())
        return true;
      // The point is projected back through the figure's parameter. The tolerance grows with the
      // distance from the origin, with a minimum of 1, so a point at (1000,0) may be off by up to
      // 1e-3.
      PointUV back = figure.getParametricPoint(figure.getParameterAtPoint(point));
      return back != null && back.distance(point) < TOLERANCE * Math.Max(1.0, point.distance(PointUV.ORIGIN_UV));
    }

    /// <summary>
    /// Crossings of the unbounded carriers (line, circle or ellipse) of both shapes; null when one
    /// of them has no analytic carrier.
    /// </summary>
    private static List<PointUV> intersectCarriers(object first, object second)
    {
      Carrier a = Carrier.of(first), b = Carrier.of(second);
      if (a == null || b == null)
        return null;
      if (a.IsLine && b.IsLine) {
        List<PointUV> points = new List<PointUV>();
        PointUV point = AxisUV.findIntersection(new AxisUV(a.origin, a.direction), new AxisUV(b.origin, b.direction));
        if (point != null)
          points.Add(point);
        return points;
      }
      if (a.IsLine)
        return b.crossLine(a.origin, a.direction);
      if (b.IsLine)
        return a.crossLine(b.origin, b.direction);
      // Any pairing with an ellipse that is not a line returns null, which sends intersect to the
      // mesh-based search.
      if (a.IsCircle && b.IsCircle)
        return crossCircles(a.origin, a.radiusA, b.origin, b.radiusA);
      return null;
    }

    private static List<PointUV> crossCircles(PointUV c1, double r1, PointUV c2, double r2)
    {
      List<PointUV> points = new List<PointUV>();
      double du = c2.u - c1.u, dv = c2.v - c1.v;
      double d = Math.Sqrt(du * du + dv * dv);
      // Concentric circles, including identical ones, give no points. Circles that are too far
      // apart, or where one lies inside the other, also give none.
      if (d < TOLERANCE || d > r1 + r2 + TOLERANCE || d < Math.Abs(r1 - r2) - TOLERANCE)
        return points;
      // along is the distance from c1 to the foot of the common chord. For example, circles at
      // (0,0) and (8,0), both with radius 5, give along = (64 + 25 − 25) / 16 = 4 and h = 3, so
      // the points are (4,3) and (4,−3).
      double along = (d * d + r1 * r1 - r2 * r2) / (2 * d);
      double h2 = r1 * r1 - along * along;
      // Near tangency, rounding can push h2 slightly below zero, so it is clamped to 0 instead of
      // taking the root of a negative.
      double h = h2 > 0 ? Math.Sqrt(h2) : 0;
      PointUV foot = new PointUV(c1.u + along * du / d, c1.v + along * dv / d);
      if (h < TOLERANCE) {
        points.Add(foot);
        return points;
      }
      points.Add(new PointUV(foot.u - h * dv / d, foot.v + h * du / d));
      points.Add(new PointUV(foot.u + h * dv / d, foot.v - h * du / d));
      return points;
    }

    /// <summary>
    /// A line (origin, direction), or an ellipse (origin = centre, radii, major axis angle) of
    /// which a circle is the equal-radii case.
    /// </summary>
    private sealed class Carrier
    {
      internal PointUV origin;
      internal VectorUV direction;
      internal double radiusA, radiusB, cosine = 1, sine = 0;

      internal bool IsLine { get { return direction != null; } }

      internal bool IsCircle { get { return direction == null && radiusA == radiusB; } }

      internal static Carrier of(object shape)
      {
        Carrier carrier = new Carrier();
        if (shape is AxisUV) {
          carrier.origin = ((AxisUV) shape).origin;
          carrier.direction = ((AxisUV) shape).direction;
        } else if (shape is LineUV) {
          LineUV line = (LineUV) shape;
          carrier.origin = line.Start;
          // The direction runs from Start to End without normalizing, so t in crossLine is
          // measured in multiples of the segment length.
          carrier.direction = new VectorUV(line.Start, line.End);
        } else if (shape is CircularFigureUV) {
          CircularFigureUV circle = (CircularFigureUV) shape;
          carrier.origin = circle.Center;
          carrier.radiusA = carrier.radiusB = circle.Radius;
        } else if (shape is EllipticalFigureUV) {
          EllipticalFigureUV ellipse = (EllipticalFigureUV) shape;
          carrier.origin = ellipse.Center;
          carrier.radiusA = ellipse.MajorRadius;
          carrier.radiusB = ellipse.MinorRadius;
          carrier.cosine = ellipse.MajorAxisAngle.Cosine;
          carrier.sine = ellipse.MajorAxisAngle.Sine;
        } else
          return null;
        return carrier;
      }

      /// <summary>
      /// Solves |local(p + t·d)| = 1 on the unit-scaled conic; a touching line gives one point.
      /// </summary>
      internal List<PointUV> crossLine(PointUV p, VectorUV d)
      {
        List<PointUV> points = new List<PointUV>();
        double ru = p.u - origin.u, rv = p.v - origin.v;
        // The line is moved into the ellipse's frame, rotated by the major axis angle and scaled
        // by the radii, which turns the conic into the unit circle. For a circle of radius 2 at
        // the origin with p = (−4,0) and d = (1,0), this gives a = 0.25, b = −2, c = 3, and t = 2
        // and 6, i.e. (−2,0) and (2,0).
        double ox = (ru * cosine + rv * sine) / radiusA, oy = (-ru * sine + rv * cosine) / radiusB;
        double dx = (d.u * cosine + d.v * sine) / radiusA, dy = (-d.u * sine + d.v * cosine) / radiusB;
        double a = dx * dx + dy * dy, b = 2 * (ox * dx + oy * dy), c = ox * ox + oy * oy - 1;
        // A zero-length direction has no crossing to solve.
        if (a == 0)
          return points;
        double discriminant = b * b - 4 * a * c;
        // The tolerance is scaled by a, so the tangency test does not depend on the length of the
        // direction vector.
        if (discriminant < -TOLERANCE * a)
          return points;
        if (discriminant <= TOLERANCE * a) {
          double t = -b / (2 * a);
          points.Add(new PointUV(p.u + t * d.u, p.v + t * d.v));
          return points;
        }
        double root = Math.Sqrt(discriminant);
        foreach (double t in new double[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
          points.Add(new PointUV(p.u + t * d.u, p.v + t * d.v));
        return points;
      }
    }

    private sealed class ExpressionReader
    {
      private readonly string text;
      private int position;

      internal ExpressionReader(string text)
      {
        this.text = text;
      }

      internal bool AtEnd { get { return position >= text.Length; } }

      internal void skipBlanks()
      {
        while (position < text.Length && char.IsWhiteSpace(text[position]))
          position++;
      }

      private bool take(char c)
      {
        skipBlanks();
        if (position < text.Length && text[position] == c) {
          position++;
          return true;
        }
        return false;
      }

      internal double readSum()
      {
        double value = readProduct();
        while (true) {
          if (take('+'))
            value += readProduct();
          else if (take('-'))
            value -= readProduct();
          else
            return value;
        }
      }

      private double readProduct()
      {
        double value = readPower();
        while (true) {
          if (take('*'))
            value *= readPower();
          else if (take('/'))
            value /= readPower();
          else
            return value;
        }
      }

      private double readPower()
      {
        double value = readUnary();
        // The recursion makes ^ right-associative, so 2^3^2 is 2^9 = 512.
        if (take('^'))
          return Math.Pow(value, readPower());
        return value;
      }

      private double readUnary()
      {
        // A sign binds tighter than ^, because readPower reads its base through readUnary, so
        // "-2^2" evaluates to 4.
        if (take('-'))
          return -readUnary();
        if (take('+'))
          return readUnary();
        return readAtom();
      }

      private double readAtom()
      {
        skipBlanks();
        if (take('(')) {
          double inner = readSum();
          if (!take(')'))
            throw new FormatException();
          return inner;
        }
        int start = position;
        if (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.')) {
          while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.'))
            position++;
          // An exponent is taken only when digits follow it, so "2e3" is 2000. In "2e", the e is
          // backed off and left as trailing text, which makes the whole expression null.
          if (position < text.Length && (text[position] == 'e' || text[position] == 'E')) {
            int mark = position++;
            if (position < text.Length && (text[position] == '+' || text[position] == '-'))
              position++;
            if (position < text.Length && char.IsDigit(text[position])) {
              while (position < text.Length && char.IsDigit(text[position]))
                position++;
            } else
              position = mark;
          }
          // A literal such as "1.2.3" or "." fails to parse and throws FormatException, which
          // makes the result null.
          return double.Parse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        while (position < text.Length && char.IsLetter(text[position]))
          position++;
        string name = text.Substring(start, position - start).ToLowerInvariant();
        switch (name) {
          case "pi": return Math.PI;
          // A bare "e" is Euler's number; it is read as an exponent only directly after digits.
          case "e": return Math.E;
          // An empty name means the next character starts no atom at all.
          case "":
            throw new FormatException();
        }
        // Functions require parentheses, so "sin 1" is rejected; blanks before the parenthesis are
        // allowed.
        if (!take('('))
          throw new FormatException();
        double argument = readSum();
        if (!take(')'))
          throw new FormatException();
        switch (name) {
          case "sin": return Math.Sin(argument);
          case "cos": return Math.Cos(argument);
          case "tan": return Math.Tan(argument);
          case "asin": return Math.Asin(argument);
          case "acos": return Math.Acos(argument);
          case "atan": return Math.Atan(argument);
          case "sqrt": return Math.Sqrt(argument);
          case "abs": return Math.Abs(argument);
          case "exp": return Math.Exp(argument);
          // ln is the natural logarithm and log is base 10.
          case "ln": return Math.Log(argument);
          case "log": return Math.Log10(argument);
        }
        throw new FormatException();
      }
    }
  }
}
