using com.objectspace.jgl;
using System;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{

	/// <summary>This class manages the common operations and properties shared by ellipses and elliptical arcs
	/// in the UV space of a geometric surface.  
	/// 
	/// It is not intended to be instantiated directly. It implements or overrides the public API defined by 
	/// FigureUV for use by an ellipse or an elliptical arc. It is a "topological" figure in 2-space with 
	/// position and measurement independent of (outside of) this class. That allows instances of this class 
	/// to be created without being owned by an instance of TopoEdgePod.
	/// </summary>

	public abstract class EllipticalFigureUV : SimpleFigureUV, IDataAlongPathUV
	{
		private OwnedPointHolderUV centerHolder;
		private OwnedPointHolderUV majorRadiusHolder;
		private OwnedPointHolderUV minorRadiusHolder;
		protected float[] lengthData = null;
		private double totalMeshLength = 0.0;
		/// <summary>This constructor creates an instance with no default specification. The created 
		/// instance has empty center, major-axis and minor-axis point holders.
		/// </summary>
		public EllipticalFigureUV ()
		{
			InitBlock ();
		}
		/// <summary>This constructor validates and stores the input values and sets up the center-point and
		/// the two radius-point holders.
		/// </summary>
		/// <param name="center">The center point of the figure.  </param>
		/// <param name="majorRadius">The major-axis radius of the figure.</param>
		/// <param name="minorRadius">The minor-axis radius of the figure.</param>
		/// <param name="majorAxisAngle">The angle from the positive x-axis along the major axis.</param>
		public EllipticalFigureUV (PointUV center, double majorRadius, double minorRadius, AngleUV majorAxisAngle)
		{
			InitBlock ();
			modifyEllipticalFigure (center, majorRadius, minorRadius, majorAxisAngle);
		}
		/// <summary>This constructor validates and stores the input values and sets up the center-point and
		/// the two radius-point holders.
		/// </summary>
		/// <param name="center">The center point of the figure.</param>
		/// <param name="majorAxisPoint">A point along the positive end of the major radius.</param>
		/// <param name="minorAxisPoint">A point along the positive end of the minor radius.</param>
		public EllipticalFigureUV (PointUV center, PointUV majorAxisPoint, PointUV minorAxisPoint)
		{
			InitBlock ();
			modifyEllipticalFigure (center, majorAxisPoint, minorAxisPoint);
		}
		private void  InitBlock ()
		{
			centerHolder = new OwnedPointHolderUV (this);
			majorRadiusHolder = new OwnedPointHolderUV (this);
			minorRadiusHolder = new OwnedPointHolderUV (this);
		}
		/// <summary> Gets the center point.</summary>
		/// <returns>The center point of the figure in the UV space of the corresponding surface.
		/// </returns>
		public virtual PointUV Center
		{
			get
			{
				return centerHolder.getPoint ();
			}
			
		}
		/// <summary> Gets the major axis angle.</summary>
		/// <returns>The angle from the positive x-axis in the UV space of the corresponding surface.
		/// </returns>
		public virtual AngleUV MajorAxisAngle
		{
			get
			{
				return centerHolder.getPoint ().findAngle (majorRadiusHolder.getPoint ());
			}
			
		}
		/// <summary> Gets the major axis line.</summary>
		/// <returns>A LineUV object defined by the center of the
		/// figure and the major radius holder point.
		/// </returns>
		public virtual LineUV MajorAxis
		{
			get
			{
				return new LineUV (centerHolder.getPoint (), majorRadiusHolder.getPoint ());
			}
			
		}
		/// <summary> Gets the radius of the long axis of the ellipse.</summary>
		/// <returns>The long-axis radius of the figure in the UV space of the corresponding surface.
		/// </returns>
		public virtual double MajorRadius
		{
			get
			{
				return centerHolder.getPoint ().distance (majorRadiusHolder.getPoint ());
			}
			
		}
		/// <summary> Gets the major radius point of the ellipse.</summary>
		/// <returns>The point on the major radius axis of the ellipse.
		/// </returns>
		public override PointUV MajorRadiusPoint
		{
			get
			{
				return majorRadiusHolder.getPoint ();
			}
			
		}
		/// <summary> Gets the minor axis line.
		/// </summary>
		/// <returns>A LineUV object defined by the center of the figure and the
		/// minor radius holder point.
		/// </returns>
		public virtual LineUV MinorAxis
		{
			get
			{
				return new LineUV (centerHolder.getPoint (), minorRadiusHolder.getPoint ());
			}
			
		}
		/// <summary> Gets the radius of the short axis of the ellipse.
		/// </summary>
		/// <returns>The short-axis radius of the figure in the UV space of the corresponding surface.
		/// </returns>
		public virtual double MinorRadius
		{
			get
			{
				// The minor point need not lie exactly perpendicular to the major axis, so only
				// its component perpendicular to the major axis counts as the minor radius.
				AngleUV angle = centerHolder.getPoint ().findAngle (minorRadiusHolder.getPoint ()).subtract (MajorAxisAngle);
				double rad = centerHolder.getPoint ().distance (minorRadiusHolder.getPoint ());
				return System.Math.Abs (angle.Sine * rad);
			}
			
		}
		/// <summary> Gets the minor radius point of the ellipse.
		/// </summary>
		/// <returns>The point on the minor radius axis of the ellipse.
		/// </returns>
		public override PointUV MinorRadiusPoint
		{
			get
			{
				return minorRadiusHolder.getPoint ();
			}
			
		}
		/// <summary> Generates the ends and sweep of an arc (counter-clockwise from ends).
		/// </summary>
		/// <returns> Array of doubles representing values relative to the UV space of the
		/// corresponding surface:
		/// <br/><c>[0] + [1]</c> are the start and end angles of the arc
		/// <br/><c>[2]</c> is the sweep of the arc.
		/// </returns>
		private double[] RangeAngles
		{
			get
			{
				double[] ret = new double[3];
				// Raw angles in [0..2*PI). The sweep is unwrapped across the 0/2*PI seam in the
				// direction of travel; for example, start 5.5 and end 0.5 counter-clockwise give
				// sweep 0.5 + 2*PI - 5.5.
				double start = getParameterAtPoint (Start, false);
				ret[0] = start;
				double end = getParameterAtPoint (End, false);
				ret[1] = end;
				double sweep = 0;
				if (isRightHandRule ())
				{
					if (end < start)
						end += 2 * System.Math.PI;
					sweep = (end - start); // Angle from start to end ccw:
				}
				else
				{
					if (start < end)
						start += 2 * System.Math.PI;
					sweep = (start - end);
				}
				ret[2] = sweep;
				return ret;
			}
			
		}
		///<summary>Ellipse parametric range.</summary>
		public override double[] ParametricRange
		{
			get
			{
				return new double[]{0, 1};
			}
		}
		///<summary>The center point of the ellipse.</summary>
		public override PointUV ReferencePoint
		{
			get
			{
				return Center;
			}
		}
		///<summary>An empty collection since ellipse self-intersection is not currently supported.</summary>
		public override Sequence SelfIntersections
		{
			get
			{
				return new Array();
			}
		}
		/// <summary>Returns whether or not the figure is degenerate, that is, whether
		/// both radii are near zero.</summary>
		///<returns><b>true</b> if the figure is degenerate, <b>false</b> otherwise.</returns>
		public override bool Degenerate
		{
			get
			{
				// An ellipse shrunk to a line is still useful, so only ellipses
				// with both radii near zero are treated as degenerate.
				bool rtn = true;
				rtn = (rtn && (MajorRadius < 1e-06));
				rtn = (rtn && (MinorRadius < 1e-06));
				return rtn;
			}
		}
		/// <summary>Sets a new major radius for the figure without changing other dimensional properties.</summary>
		public virtual double EllipticalFigureMajorRadius
		{
			set
			{
				// Rebuilds from the current centre and angle; a value below the minor radius swaps
				// the axes in modifyEllipticalFigure.
				modifyEllipticalFigure (Center, value, MinorRadius, MajorAxisAngle);
				resetCachedData ();
			}
		}
		/// <summary>Sets a new minor radius for the figure without changing other dimensional properties.</summary>
		public virtual double EllipticalFigureMinorRadius
		{
			set
			{
				modifyEllipticalFigure (Center, MajorRadius, value, MajorAxisAngle);
				resetCachedData ();
			}
		}
		/// <summary>
		/// All three points are transformed before rebuilding, so a transform with shear or uneven
		/// scale is re-squared to a perpendicular minor axis.
		/// </summary>
		public override void applyTransform(TransformUV transform)
		{
			PointUV cpt = centerHolder.getPoint ();
			PointUV pt1 = majorRadiusHolder.getPoint ();
			PointUV pt2 = minorRadiusHolder.getPoint ();
			modifyEllipticalFigure (transform.transform (cpt), transform.transform (pt1), transform.transform (pt2));
		}
		/// <summary>The main accessor for the figure's center point.</summary>
		///<returns>The requested center-point holder.</returns>
		public virtual IPointHolderUV getCenterHolder()
		{
			return centerHolder;
		}
		/// <summary>Returns the four critical parameters (2 pairs of family 0 and pi) which will 
		/// cause a curve like an ellipse (which can be rotated) to have bounding points on the 
		/// X-extreme and Y-extreme planes relative to the block-alignment of an ellipse
		/// with no rotation.
		/// </summary>
		public double[] getBoundingPointParameters()
		{
			// Angles where x(t) or y(t) of the rotated ellipse has zero derivative. With
			// tan(theta) the x extremes satisfy tan t = -B tan(theta)/A and the y extremes tan t =
			// B cot(theta)/A.
			double A = MajorRadius;
			double B = MinorRadius;
			double M1rad = MajorAxisAngle.Radians;
			// Folds the axis angle into [0..PI], because an ellipse rotated by PI is the same
			// shape.
			double Mx = AngleUV.normalizeRadians (M1rad);
			if (Mx < 0)
				Mx += 2 * System.Math.PI;
			if (Mx > System.Math.PI)
				Mx -= System.Math.PI;
			double A15 = 0.5 * System.Math.PI / 180; // half a degree
			bool bFlat = false;
			// Within half a degree of 0, 90 or 180 degrees the Tan or Cot above blows up, so the
			// quarter-turn parameters are used instead.
			if (System.Math.Abs (Mx) < A15)
				bFlat = true;
			if (System.Math.Abs (System.Math.PI - Mx) < A15)
				bFlat = true;
			if (System.Math.Abs (System.Math.PI / 2 - Mx) < A15)
				bFlat = true;

			double[] ret = new double[4];

			if (!bFlat)
			{
				double alphaX1 = System.Math.Atan (-1 * B * System.Math.Tan (M1rad) / A);
				double alphaX2 = alphaX1 + System.Math.PI;
				double alphaY1 = System.Math.Atan ((B * (1 / System.Math.Tan (M1rad))) / A);
				double alphaY2 = alphaY1 + System.Math.PI;
				ret[0] = alphaX1;
				ret[1] = alphaX2;
				ret[2] = alphaY1;
				ret[3] = alphaY2;
			}
			else
			{
				// Really flat angle - no need for the Atan calculations:
				ret[0] = 0.0;
				ret[1] = System.Math.PI / 2;
				ret[2] = System.Math.PI;
				ret[3] = 3 * System.Math.PI / 2;
			}
			return ret;
		}
		/// <summary>Returns the four critical points which are X and Y extremes for the
		/// given ellipse equation (with rotation).</summary>
		public PointUV[] getBoundingPoints()
		{
			double A = MajorRadius;
			double B = MinorRadius;
			double M1rad = MajorAxisAngle.Radians;
			double M1sin = System.Math.Sin (M1rad);
			double M1cos = System.Math.Cos (M1rad);
			double x0 = Center.u;
			double y0 = Center.v;
			double[] alpha = getBoundingPointParameters ();
			PointUV[] ret = new PointUV[4];
			for (int i = 0; i < 4; i++)
			{
				double alpha1 = alpha[i];
				// Parametric ellipse (A cos t, B sin t), rotated by the major axis angle and moved
				// to the centre.
				double X1 = x0 + A * System.Math.Cos (alpha1) * M1cos - B * System.Math.Sin (alpha1) * M1sin;
				double Y1 = y0 + B * System.Math.Sin (alpha1) * M1cos + A * System.Math.Cos (alpha1) * M1sin;
				ret[i] = new PointUV (X1, Y1);
			}
			return ret;
		}
		/// <summary>Returns the four critical points which are X and Y extremes for the
		/// given ellipse equation (with rotation), each paired with its parameter.</summary>
		public Sequence getBoundingPointsAndParameters()
		{
			double A = MajorRadius;
			double B = MinorRadius;
			double M1rad = MajorAxisAngle.Radians;
			double M1sin = System.Math.Sin (M1rad);
			double M1cos = System.Math.Cos (M1rad);
			double x0 = Center.u;
			double y0 = Center.v;
			double[] alpha = getBoundingPointParameters ();
			Array ret = new Array();
			for (int i = 0; i < 4; i++)
			{
				double alpha1 = alpha[i];
				double X1 = x0 + A * System.Math.Cos (alpha1) * M1cos - B * System.Math.Sin (alpha1) * M1sin;
				double Y1 = y0 + B * System.Math.Sin (alpha1) * M1cos + A * System.Math.Cos (alpha1) * M1sin;
				// Same points as getBoundingPoints, each paired with its raw angle rather than a
				// [0..1] parameter.
				ret.pushBack (new Pair (alpha[i], new PointUV (X1, Y1)));
			}
			return ret;
		}
		public override double getLengthFromExtentsToCenter(ExtentUV figureExtents)
		{
			// Dividing by MajorRadius makes the result relative to the figure's size; a zero major
			// radius gives infinity or NaN.
			return figureExtents.Center.distance (Center) / MajorRadius;
		}
		/// <summary>The main accessor for the figure's major radius point.</summary>
		///<returns>The requested major radius point holder.</returns>
		public virtual IPointHolderUV getMajorRadiusHolder()
		{
			return majorRadiusHolder;
		}
		/// <summary>The main accessor for the figure's minor radius point.</summary>
		///<returns>The requested minor radius point holder.</returns>
		public virtual IPointHolderUV getMinorRadiusHolder()
		{
			return minorRadiusHolder;
		}
		/// <summary>Returns the parameter value with normalization applied of the requested point 
		/// assuming it is on the figure.</summary>
		///<param name="candidatePoint">Must be on the ellipse but it is not yet verified.</param>
		///<returns>The normalized parameter [0..1] of the requested ellipse-point.</returns>
		///<seealso name="getParameterAtPoint(PointUV, boolean)"/>
		public override double getParameterAtPoint(PointUV candidatePoint)
		{
			return getParameterAtPoint (candidatePoint, true);
		}
		/// <summary>Returns the parameter value of the requested point assuming it is on the figure.
		/// Without normalization the implied angle is returned in the range 0.0 &lt;= `alpha` &lt; 2 * `Pi`;
		/// with normalization, figure orientation controls the increase or decrease of sequential values.</summary>
		///<param name="candidatePoint">Must be on the ellipse but it is not yet verified.</param>
		///<param name="normalize">A <b>true</b> value normalizes the value down into the range [0..1]</param>
		///<returns>The implied angle or the normalized parameter of the requested ellipse-point.</returns>
		public virtual double getParameterAtPoint(PointUV candidatePoint, bool normalize)
		{
			// Calculation steps:
			// 1: Translate working copy of point over to center of ellipse (vector math) relcenpoint

			PointUV center = Center;
			AngleUV majorAxisAngle = MajorAxisAngle;
			PointUV relcenpoint = candidatePoint.subtract (center);
			// 2: Rotate result back along MajorAxis for horizontal axis reference ellmappoint
			relcenpoint = TransformUV.newRotation (majorAxisAngle.reverse ()).transform (relcenpoint);
			// 3: Determine parameter along x-axis
			double rawMajRad = MajorRadius;
			double rawMinRad = MinorRadius;
			// Dividing by each radius turns the ellipse into a unit circle, so Atan2 gives the
			// eccentric angle, not the polar angle. With a zero minor radius this divides by zero.
			double sinReferenceValue = relcenpoint.v / rawMinRad;
			double cosReferenceValue = relcenpoint.u / rawMajRad;
			double fr = System.Math.Atan2 (sinReferenceValue, cosReferenceValue);
			if (fr < 0)
				fr += 2 * System.Math.PI;
			if (!normalize)
				return fr;
			// A closed figure maps the full turn onto [0..1] from the major-axis point, ignoring
			// Start.
			if (isClosed ())
				return (fr / (System.Math.PI * 2));
			double[] rangeAngles = RangeAngles;
			double low = rangeAngles[0];
			double sweep = rangeAngles[2];
			double param = 0;
			if (isRightHandRule ())
			{
				// Unwraps across the seam the same way as RangeAngles, so a point past 2*PI from
				// the start still maps into [0..1].
				if (fr < low)
					fr += 2 * System.Math.PI;
				param = (fr - low) / sweep;
			}
			else
			{
				if (low < fr)
					low += 2 * System.Math.PI;
				param = (low - fr) / sweep;
			}
			return param;
		}
		/// <summary>Returns a point on the parametric curve from [0..1] (inclusive).</summary>
		///<param name="param">Values [0..1] inclusive, fractional angular measure.</param>
		///<returns>The point matching the requested fractional-parameter [0..1], or null outside that range.</returns>
		public override PointUV getParametricPoint(double param)
		{
			// Outside [0..1] this returns null, so callers must check for it.
			if (param < 0d || param > 1d)
				return null;
			double fr = 0.0;
			PointUV ret;
			if (isClosed ())
				fr = (2 * System.Math.PI) * param;
			else
			{
				double[] rangeAngles = RangeAngles;
				double low = rangeAngles[0];
				double sweep = rangeAngles[2];
				double incr = param * sweep;
				if (isRightHandRule ())
					fr = (low + incr);
				else
					fr = (low - incr);
			}

			double rawMajRad = MajorRadius;
			double rawMinRad = MinorRadius;
			ret = new PointUV (rawMajRad * System.Math.Cos (fr), rawMinRad * System.Math.Sin (fr));
			ret = TransformUV.newRotation (MajorAxisAngle).transform (ret);
			ret = ret.add (Center);
			return ret;
		}
		/// <summary>This is an accessor for all point holders on the figure. Useful in relink operations.</summary>
		public override Sequence getPointHolders()
		{
			Array ret = new Array();
			ret.add(centerHolder);
			ret.add(majorRadiusHolder);
			ret.add(minorRadiusHolder);
			return ret;
		}
		/// <summary>Used for comparing geometries to see if two different surface pod edges are 
		/// functionally equivalent, which allows some optimizations and some undo operations.</summary>
		///<param name="figure">Figure to compare for functional equivalence.</param>
		public override bool isEquivalent(FigureUV figure)
		{
			if (!(figure is EllipticalFigureUV))
				return false;
			EllipticalFigureUV ellipse = (EllipticalFigureUV)figure;
			PointUV c1 = Center;
			PointUV p11 = MajorRadiusPoint;
			PointUV p21 = MinorRadiusPoint;
			PointUV c2 = ellipse.Center;
			PointUV p12 = ellipse.MajorRadiusPoint;
			PointUV p22 = ellipse.MinorRadiusPoint;
			// Exact point equality: the same ellipse stored with a swapped or mirrored axis point
			// does not count as equivalent.
			return (c1.Equals (c2) && p11.Equals (p12) && p21.Equals (p22));
		}
		/// <summary>Augments the holder with a pointer to this figure, needed for cache management.</summary>
		/// <param name="centerHolder">Input holder decorated and stored as the center of the figure.</param>
		public virtual void setCenterHolder(OwnedPointHolderUV centerHolder)
		{
			// Owner is set so that moving the holder's point can invalidate this figure's caches.
			this.centerHolder = centerHolder;
			centerHolder.Owner = this;
			resetCachedData ();
		}
		/// <summary>Augments the holder with a pointer to this figure, needed for cache management.</summary>
		/// <param name="majorRadiusHolder">Input holder decorated and stored as the major radius measure of the figure.</param>
		public virtual void setMajorRadiusHolder(OwnedPointHolderUV majorRadiusHolder)
		{
			this.majorRadiusHolder = majorRadiusHolder;
			majorRadiusHolder.Owner = this;
			resetCachedData ();
		}
		/// <summary>Augments the holder with a pointer to this figure, needed for cache management.</summary>
		/// <param name="minorRadiusHolder">Input holder decorated and stored as the minor radius measure of the figure.</param>
		public virtual void setMinorRadiusHolder(OwnedPointHolderUV minorRadiusHolder)
		{
			this.minorRadiusHolder = minorRadiusHolder;
			minorRadiusHolder.Owner = this;
			resetCachedData ();
		}
		/// <summary>Updates point-holder values according to the input. The larger radius always becomes 
		/// the major radius, rotating the major axis angle by 90 degrees if the radii are swapped.</summary>
		///<param name="center">New center point of the ellipse.</param>
		///<param name="majorRadius">New major radius of the ellipse.</param>
		///<param name="minorRadius">New minor radius of the ellipse.</param>
		///<param name="majorAxisAngle">New major radius angle for the ellipse.</param>
		///<seealso cref="modifyEllipticalFigure(PointUV, PointUV, PointUV)">modifyEllipticalFigure(PointUV, PointUV, PointUV)</seealso>
		public virtual void modifyEllipticalFigure(PointUV center, double majorRadius, double minorRadius, AngleUV majorAxisAngle)
		{
			// swap major and minor radii and rotate the major axis angle 90d if necessary...
			if (majorRadius < minorRadius)
			{
				double dTemp = majorRadius;
				majorRadius = minorRadius;
				minorRadius = dTemp;
				majorAxisAngle = majorAxisAngle.add (AngleUV.HALF_PI);
			}
			AngleUV crossAxisAngle = majorAxisAngle.add (AngleUV.HALF_PI);
			centerHolder.setPoint (center);
			// Radii are taken as absolute values, so a negative radius gives the same figure as a
			// positive one.
			majorRadiusHolder.setPoint (new PointUV (center.u + majorAxisAngle.Cosine * System.Math.Abs (majorRadius), center.v + majorAxisAngle.Sine * System.Math.Abs (majorRadius)));
			minorRadiusHolder.setPoint (new PointUV (center.u + crossAxisAngle.Cosine * System.Math.Abs (minorRadius), center.v + crossAxisAngle.Sine * System.Math.Abs (minorRadius)));
		}
		/// <summary>Updates point-holder values according to the input. This version uses two points 
		/// (radius-end points) to specify the shape and angle rotation of the figure.</summary>
		///<param name="center">New center point for the ellipse.</param>
		///<param name="majorAxisPoint">New major axis point for the ellipse.</param>
		///<param name="minorAxisPoint">New minor axis point for the ellipse.</param>
		///<seealso cref="modifyEllipticalFigure(PointUV, double, double, AngleUV)">modifyEllipticalFigure(PointUV, double, double, AngleUV)</seealso>
		public virtual void modifyEllipticalFigure(PointUV center, PointUV majorAxisPoint, PointUV minorAxisPoint)
		{
			centerHolder.setPoint (center);
			majorRadiusHolder.setPoint (majorAxisPoint);
			minorRadiusHolder.setPoint (minorAxisPoint);
			// Stores the raw points first because MajorAxisAngle and MinorRadius read from the
			// holders.
			AngleUV a1 = MajorAxisAngle.add (AngleUV.HALF_PI);
			// Angles are measured counter-clockwise from 3 o'clock.
			// The minor radius point is always placed perpendicular to the major axis:
			double rad = MinorRadius; // is a hard linear-algebra calc
			// Moves the minor point onto the perpendicular, keeping only its perpendicular
			// distance.
			minorRadiusHolder.setPoint (new PointUV (center.u + rad * a1.Cosine, center.v + rad * a1.Sine)); // raw 360-handling
			// If the perpendicular distance exceeds the major radius the roles swap. The new minor
			// point is the raw input point, not one projected onto the perpendicular.
			if (rad > MajorRadius)
			{
				majorRadiusHolder.setPoint (minorRadiusHolder.getPoint ());
				minorRadiusHolder.setPoint (majorAxisPoint);
			}
		}
		/// <summary>Ensures that the largest radius point is also the major-axis point.</summary>
		public override void normalize()
		{
			// Swaps the stored points only; the minor point is not re-projected onto the
			// perpendicular.
			if ((centerHolder.getPoint ().distance (majorRadiusHolder.getPoint ())) < (centerHolder.getPoint ().distance (minorRadiusHolder.getPoint ())))
			{
				// need to swap so we have MajorRadiusPoint as the longest radius value (at majorRadiusHolder)
				PointUV tmp = majorRadiusHolder.getPoint ();
				majorRadiusHolder.setPoint (minorRadiusHolder.getPoint ());
				minorRadiusHolder.setPoint (tmp);
			}
		}
		private double ellipticArcLength(double start, double end, double ratio)
		{
			// sqrt(3/5), the outer node of three-point Gauss-Legendre quadrature; its weights 5/9,
			// 8/9 and 5/9 appear in the return line below.
			double integFact = 0.774596669241480; // Look-up constant for three-point Gauss quadrature
			double middle = (start + end) / 2;
			double width = (integFact * (end - start)) / 2;
			double x1 = middle - width;
			double x0 = System.Math.Sin (x1);
			double y0 = ratio * System.Math.Cos (x1);
			double L1 = System.Math.Sqrt ((x0 * x0) + (y0 * y0));
			double x = middle;
			double x2 = System.Math.Sin (x);
			y0 = ratio * System.Math.Cos (x);
			double L2 = System.Math.Sqrt ((x2 * x2) + (y0 * y0));
			double x3 = middle + width;
			double x4 = System.Math.Sin (x3);
			y0 = ratio * System.Math.Cos (x3);
			double L3 = System.Math.Sqrt ((x4 * x4) + (y0 * y0));
			// Integral ('width' accounts for difference between [start..end] and [-1..+1])
			return ((5 * L1 + 8 * L2 + 5 * L3) / (9)) * (((end - start) / 2));
		}

		/// <summary>
		/// Quadratic q(t) = a*t^2 + b*t with q(0)=0, q(0.5)=f1 and q(1)=f2. Near t=0 or t=1 the
		/// endpoint values are returned directly.
		/// </summary>
		private double evalQuadr(double f1, double f2, double tval)
		{
			if (System.Math.Abs (tval) < .001)
				return 0;
			if (System.Math.Abs (tval - 1) < .001)
				return (f2);
			double qtr_a = 2 * f2 - 4 * f1;
			double qtr_b = f2 - qtr_a;
			return ((qtr_a * tval + qtr_b) * tval);
		}

		/// <summary>
		/// Works in the ellipse's own frame (centre at origin, major axis along u). The point is
		/// folded into the first quadrant and the result is unfolded by the signs of the input.
		/// </summary>
		private PointUV getNearestPointOnEllipticalFigureAtOrigin(PointUV dstPoint)
		{
			double rx = System.Math.Abs (dstPoint.u);
			double ry = System.Math.Abs (dstPoint.v);
			double major = MajorRadius;
			double minor = MinorRadius;

			/* use newton iteration to find roots */
			double dx = 0.70710678118;
			double dy = 0.70710678118;
			double d0, d1;
			double iX, iY, jX, jY;
			double magnitude = 0;
			for (int x = 0; x < 3; x++)
			{
				d0 = major * dx;
				d1 = minor * dy;
				// Centre of curvature (evolute point) of the ellipse at the current guess; the
				// guess moves to where the line from this centre towards the target meets the
				// ellipse.
				iX = ((major * major) - (minor * minor)) * ((dx * dx * dx) / major);
				iY = ((minor * minor) - (major * major)) * ((dy * dy * dy) / minor);
				jX = d0 - iX;
				jY = d1 - iY;
				double qX = rx - iX;
				double qY = ry - iY;
				d0 = System.Math.Sqrt ((jX * jX) + (jY * jY));
				d1 = System.Math.Sqrt ((qX * qX) + (qY * qY));

				// Clamped to [0..1] so the guess stays in the first quadrant, then renormalised to
				// a unit vector below.
				dx = (System.Math.Min (1.0, System.Math.Max (0.0, (((qX * d0) / d1) + iX) / major)));
				dy = (System.Math.Min (1.0, System.Math.Max (0.0, (((qY * d0) / d1) + iY) / minor)));
				magnitude = System.Math.Sqrt ((dx * dx) + (dy * dy));
				dx /= magnitude;
				dy /= magnitude;
			}
			// Signs come back from the input point, so a point on an axis (u or v zero) maps to
			// the positive side.
			return new PointUV (major * ((dstPoint.u < 0) ? -dx : dx), minor * ((dstPoint.v < 0) ? -dy : dy));
		}

		private VectorUV getTangentOnEllipticalFigureAtOrigin(PointUV pointOnEllipse)
		{
			double rawMajRad = MajorRadius;
			double rawMinRad = MinorRadius;
			double x = pointOnEllipse.u;
			double y = pointOnEllipse.v;
			// Near the major-axis ends y is about zero and the slope below would divide by it, so
			// the tangent there is taken as vertical.
			if (System.Math.Abs (y) < (1e-06))
			{
				// not enough precision for sharp corners these days, so we encounter this issue.
				if (x > 0)
					return new VectorUV (0.0, 1.0);
				else
					return new VectorUV (0.0, -1.0);
			}
			else
			{
				// Slope dy/dx of x^2/a^2 + y^2/b^2 = 1, which is -b^2 x / (a^2 y). Only its size
				// is used; the signs are set per quadrant so the tangent always runs
				// counter-clockwise.
				double ymod = (-1 * rawMinRad * rawMinRad * x) / (rawMajRad * rawMajRad * y);
				if (x >= 0)
				{
					if (y >= 0)
					{
						VectorUV vec = new VectorUV (-1.0, System.Math.Abs (ymod));
						return (vec.normalize ());
					}
					else
					{
						VectorUV vec = new VectorUV (1.0, System.Math.Abs (ymod));
						return (vec.normalize ());
					}
				}
				else
				{
					if (y >= 0)
					{
						VectorUV vec = new VectorUV (-1.0, -System.Math.Abs (ymod));
						return (vec.normalize ());
					}
					else
					{
						VectorUV vec = new VectorUV (1.0, -System.Math.Abs (ymod));
						return (vec.normalize ());
					}
				}
			}
		}

		protected VectorUV getTangentOnEllipticalFigure(PointUV pointOnEllipse, bool bAccountForHandedness = false)
		{
			PointUV center = Center;
			AngleUV majorAxisAngle = MajorAxisAngle;
			PointUV relcenpoint = pointOnEllipse.subtract (center);
			TransformUV rev = TransformUV.newRotation (majorAxisAngle.reverse ());
			relcenpoint = rev.transform (relcenpoint);

			VectorUV retval = getTangentOnEllipticalFigureAtOrigin (relcenpoint);
			retval = rev.invert ().transform (retval);

			if (bAccountForHandedness)
			{
				if (isReversed ())
					retval = retval.reverse ();
				else if (!isRightHandRule ())
					retval = retval.reverse ();
			}
			return retval;
		}

		/// <summary>Returns the sum of all segments along the parametric curve.</summary>
		public double TotalLength
		{
			get
			{
				// lengthData acts as the "computed" flag; totalMeshLength is only valid once
				// lengthData is non-null.
				if (lengthData != null)
					return totalMeshLength;
				// Try getting it again:
				getLengthData (out totalMeshLength, out lengthData);
				return totalMeshLength;
			}

		}
		/// <summary>Returns the closest point path data at a given percentage along the curve.</summary>
		///<param name="percentAlong">Percentage along the curve the desired point is.
		/// Clamped between 0 and 100 always returns a point if the topoedge is valid.</param>
		///<param name="paramAt">Out parameter: the accurate parametric representative of the
		/// the input `percAlong`.</param>
		///<param name="pointAt">Out parameter: the calculated point given the input `percAlong`.</param>
		///<param name="tangentAt">Out parameter: the curve tangent at `pointAt`. Always a unit vector.</param>
		///<param name="bIsAtTerminalPoint">Out parameter: Returns a <b>true</b> value if percAlong = 0 or 100 
		/// or if the closest point within the lookup tolerance is `getStart()` or `getEnd()`. Otherwise 
		/// returns a <b>false</b> value.
		/// </param>
		///<returns><b>true</b> if the calculations succeed, <b>false</b> otherwise.</returns>
		public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint)
		{
			bIsAtTerminalPoint = false;
			pointAt = null;

			// clamp the input percentAlong if needed...
			percentAlong = (percentAlong > 100.0) ? 100.0 : percentAlong;
			percentAlong = (percentAlong < 0.0) ? 0.0 : percentAlong;

			double dParam = -1;
            // The exact ends skip the mesh walk, so the terminal points come back exactly.
            if (percentAlong == 0.0)
			{
				pointAt = Start;
				dParam = ParametricRange[0];
				bIsAtTerminalPoint = true;
			}
			else if (percentAlong == 100.0)
			{
				pointAt = End;
				dParam = ParametricRange[1];
				bIsAtTerminalPoint = true;
			}
			else
			{
				double dTotal = TotalLength;
				double dIt = 0.0;
				double targetLength = (percentAlong / 100.0) * dTotal; // target length as a raw length in XYZ

				// lengthData holds one length per mesh segment, and VertexDataInternal holds 3
				// floats per vertex, with u and v first, so segment i runs from vertex i to vertex
				// i+1.
				for (int i = 0; i < lengthData.Length; i++)
				{
					double dLastIt = dIt;
					dIt += lengthData[i]; // Distance from "start" or last feature to current end...
					if (targetLength > dIt)
						continue;
					else
					{
						// match found: estimate the point by interpolating along the segment
						double intervalFraction = (targetLength - dLastIt) / (double)(lengthData[i]);
						float[] vData = VertexDataInternal;
						int fIdx = i * 3;
						int e3Idx = fIdx + 3;
						int fIdy = fIdx + 1;
						int e3Idy = fIdx + 4;
						PointUV ptEst = new PointUV (((1.0 - intervalFraction) * vData[fIdx]) + (intervalFraction * vData[e3Idx]), ((1.0 - intervalFraction) * vData[fIdy]) + (intervalFraction * vData[e3Idy]));
						// The interpolated point lies on a chord, inside the curve, so it is
						// projected back onto the ellipse.
						pointAt = getNearestPointOnFigure (ptEst, isClosed (), null); // attaches the estimate to the ellipse
						dParam = getParameterAtPoint(pointAt, true);
						break;
					}
				}
			}
			// Convert measure into parameter
			if (dParam == -1)
			{
				paramAt = 0.0;
				pointAt = null;
				tangentAt = null;
				bIsAtTerminalPoint = null;
				return false; // very unlikely to get here but just in case the code changes later
			}
			paramAt = dParam;
			tangentAt = getTangentOnEllipticalFigure(pointAt, false);
			if (!(bool)bIsAtTerminalPoint)
            {
				double[] pRange = ParametricRange; // paraunit

				// Snaps to the nearer end when the projected point lands within 1e-06 of it, so
				// callers get the exact terminal point.
				if (percentAlong < 50.0)
				{
					if (pointAt.distance (Start) < 1e-06)
					{
						bIsAtTerminalPoint = true;
						paramAt = pRange[0];
						pointAt = Start;
						tangentAt = getTangentOnEllipticalFigure(pointAt, false);
					}
				}
				else if (pointAt.distance (End) < 1e-06)
				{
					bIsAtTerminalPoint = true;
					paramAt = pRange[1];
					pointAt = End;
					tangentAt = getTangentOnEllipticalFigure(pointAt, false);
				}
			}
			return true;
		}
		/// <summary>Returns the closest point path data at a given distance along this curve.</summary>
		///<param name="distanceAlong">Distance along the curve the desired point is. Can be negative or
		/// slightly larger than the curve length. This mode assures you will always get a point on 
		/// or off of the curve, what that means for extended structures is your responsibility.</param>
		///<param name="paramAt">Out parameter: the accurate parametric representative of the
		/// the input `distAlong`.</param>
		///<param name="pointAt">Out parameter: the calculated point given the input `distAlong`.</param>
		///<param name="tangentAt">Out parameter: the curve tangent at `pointAt`. Always a unit vector.</param>
		///<param name="bIsAtTerminalPoint">Out parameter: Returns a <b>true</b> value if distAlong = 0 or TotalLength
		/// or if the closest point within the lookup tolerance is `getStart()` or `getEnd()`. Otherwise 
		/// returns a <b>false</b> value.
		/// </param>
		///<param name="bIsBeyondTerminalPoints">Out parameter: Returns a <b>true</b> value if the point
		/// is calculated as linear extension beyond END or START of this path. Parameters will then refer to 
		/// a virtual extension of the path.</param> 
		///<returns><b>true</b> if the calculations succeed, <b>false</b> otherwise.</returns>
		public bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint, out bool? bIsBeyondTerminalPoints)
		{
			bIsAtTerminalPoint = false;
			bIsBeyondTerminalPoints = false;
            pointAt = null;
            tangentAt = null;
			// This is a distance along method which might generate an off-figure result...

			double dTotal = TotalLength; // derived from parent
			// Parameter as a length fraction, only an estimate until replaced by the projected
			// point's parameter below.
			paramAt = distanceAlong / dTotal;

			if (isClosed ())
			{
				// A closed figure wraps distance into a single turn. A negative distance keeps its
				// sign under C# %, so it falls to the extension branch below.
				paramAt = paramAt % 1;
				distanceAlong = distanceAlong % dTotal;
			}
			if (paramAt == 0.0)
			{
				pointAt = Start;
				bIsAtTerminalPoint = true;
			}
			else if (paramAt == 1.0)
			{
				pointAt = End;
				bIsAtTerminalPoint = true;
			}
			else if (0d < paramAt && paramAt < 1d)
			{
				double dDistSoFar = 0.0;
				double targetLength = distanceAlong; // target length as a raw length in XYZ

				for (int i = 0; i < lengthData.Length; i++)
				{
					double dLastIt = dDistSoFar;
					int intval = i;
					// A reversed figure walks the segment lengths from the end, and each segment's
					// vertices are swapped so the interpolation starts at the walking end.
					if (isReversed ())
						intval = lengthData.Length - 1 - i;
					dDistSoFar += lengthData[intval]; // Distance from "start" or last feature to current end...
					if (targetLength > dDistSoFar)
						continue;
					else
					{
						// match found: estimate the point by interpolating along the segment
						double intervalFraction = (targetLength - dLastIt) / (double)(lengthData[intval]);
						float[] vData = VertexDataInternal;
						int fIdx;
						int e3Idx;
						if (isReversed ())
						{
							fIdx = (intval + 1) * 3;
							e3Idx = fIdx - 3;
						}
						else
						{
							fIdx = intval * 3;
							e3Idx = fIdx + 3;
						}
						int fIdy = fIdx + 1;
						int e3Idy = e3Idx + 1;

						PointUV ptEst = new PointUV (((1.0 - intervalFraction) * vData[fIdx]) + (intervalFraction * vData[e3Idx]), ((1.0 - intervalFraction) * vData[fIdy]) + (intervalFraction * vData[e3Idy]));
						pointAt = getNearestPointOnFigure (ptEst, isClosed (), null);
						paramAt = getParameterAtPoint(pointAt, true);
						break;
					}
				}
			}
			else if (paramAt < 0d)
			{
				// Re-calc in the direction of the start tangent if
				//  the parameter value (fraction) was less than 0.

				tangentAt = getTangentOnEllipticalFigure(Start, true); // different with respect to orientation
				tangentAt = tangentAt.normalize(); // probably already is but covering bases
				double dxtra = distanceAlong;
				// Beyond the start the point extends linearly along the start tangent;
				// distanceAlong is negative here, which steps back from Start.
				pointAt = (PointUV)((Start.asVector()).add (tangentAt.scale(dxtra))).asPoint();

				bIsBeyondTerminalPoints = true;
			}
			else
			{
				// Re-calc in the direction of the end tangent if
				//  the parameter value (fraction) was more than 1d.

				tangentAt = getTangentOnEllipticalFigure(End, true); // different with respect to orientation
				tangentAt = tangentAt.normalize(); // probably already is but covering bases
				// Only the overshoot past the total length is added along the end tangent.
				double dxtra = distanceAlong - TotalLength;
				pointAt = (PointUV)((End.asVector()).add (tangentAt.scale(dxtra))).asPoint();

				bIsBeyondTerminalPoints = true;
			}
			// Only the in-range and exact-end cases reach here without a tangent; this one follows
			// the figure's orientation, unlike evaluateAtPercentAlong.
			if (tangentAt == null)
			{
				// default case is to account for orientation
				tangentAt = getTangentOnEllipticalFigure(pointAt, true);
			}
			if (!(bool)bIsAtTerminalPoint)
			{
				double[] pRange = ParametricRange; // paraunit

				if (paramAt < 0.5)
				{
					if (pointAt.distance (Start) < 1e-06)
					{
						bIsAtTerminalPoint = true;
						paramAt = pRange[0];
						pointAt = Start;
						tangentAt = getTangentOnEllipticalFigure(pointAt, true);
						bIsBeyondTerminalPoints = false;
					}
				}
				else if (pointAt.distance (End) < 1e-06)
				{
					bIsAtTerminalPoint = true;
					paramAt = pRange[1];
					pointAt = End;
					tangentAt = getTangentOnEllipticalFigure(pointAt, true);
					bIsBeyondTerminalPoints = false;
				}
			}
			return true;
		}
		/// <summary>Returns the curve length between the two given angles.</summary>
		///<param name="startAngle">Angle of the leading edge of the ellipse.</param>
		///<param name="endAngle">Angle of the trailing edge of the ellipse.</param>
		public virtual double getLength(double startAngle, double endAngle)
		{
			// Integration Parameters:
			int INTEGRATE_N = 150;

			double rawMajRad = MajorRadius;
			double rawMinRad = MinorRadius;
			// A zero major radius would divide by zero in the ratio below, so the length is 0.
			if (rawMajRad == 0.0)
				return 0.0;
			double ratio = rawMinRad / rawMajRad;
			// Equal radii form a circle, so the length is just radius times angle and needs no
			// integration.
			if (ratio == 1.0)
				return ((endAngle - startAngle) * rawMajRad);

			// Shift both angles into the integrated quarter range,
			//  counting the half turns crossed:
			int cycleCount = 0;
			// Each angle is moved by whole half turns into (-pi/2..pi/2]. The arc length per half
			// turn is the same, so only the count of half turns crossed is kept, with opposite
			// signs for start and end.
			while (startAngle < (System.Math.PI / 2.0))
			{
				startAngle += System.Math.PI;
				cycleCount++;
			}
			while (startAngle > (System.Math.PI / 2.0))
			{
				startAngle -= System.Math.PI;
				cycleCount--;
			}
			while (endAngle < (System.Math.PI / 2.0))
			{
				endAngle += System.Math.PI;
				cycleCount--;
			}
			while (endAngle > (System.Math.PI / 2.0))
			{
				endAngle -= System.Math.PI;
				cycleCount++;
			}
			// The ellipse is symmetric about its major axis, so a negative angle is measured as
			// its mirror and the length is negated afterwards.
			bool revStart = startAngle < 0;
			if (revStart)
				startAngle = -startAngle;
			bool revEnd = endAngle < 0;
			if (revEnd)
				endAngle = -endAngle;


			// Integration loop
			double Sum = 0.0;
			double shifter = ((System.Math.PI / 2.0) / (double)INTEGRATE_N);
			double x1 = 0, x2;
			int i;
			double L1;
			double startVal = 0.0;
			double endVal = 0.0;
			Boolean bReachedStart = false;
			Boolean bReachedEnd = false;
			for (i = 1; i <= INTEGRATE_N; i++)
			{
				x2 = (i) * shifter;
				x1 = (x2 - shifter);
				// Gauss quadrature of sqrt(sin^2 + (ratio*cos)^2) over one slice of the quarter
				// turn [0..pi/2], split into 150 equal slices; the running Sum reaches the
				// quarter-ellipse length divided by the major radius.
				L1 = ellipticArcLength (x1, x2, ratio);
				Sum += L1;
				if (!bReachedStart)
				{
					if (startAngle < x2)
					{
						// Inside the slice holding the target angle, the partial length is taken
						// from a quadratic through zero, the half-slice length and the full-slice
						// length, rather than a straight-line share of L1.
						double xm2 = (x1 + x2) / 2.0;
						double L2 = ellipticArcLength (x1, xm2, ratio);
						// Fraction of the slice already covered, in [0..1); for example, slices of
						// pi/300 with startAngle one third of the way into the slice give 0.333.
						double dist = ((startAngle - x1) / shifter);
						double quadrval = evalQuadr (L2, L1, dist);
						startVal = (Sum - L1) + quadrval;
						bReachedStart = true;
						if (cycleCount == 0 && bReachedEnd)
							break;
					}
				}
				if (!bReachedEnd)
				{
					if (endAngle < x2)
					{
						double xm2 = (x1 + x2) / 2.0;
						double L2 = ellipticArcLength (x1, xm2, ratio);
						double dist = ((endAngle - x1) / shifter);
						double quadrval = evalQuadr (L2, L1, dist);
						endVal = (Sum - L1) + quadrval;
						bReachedEnd = true;
						if (cycleCount == 0 && bReachedStart)
							break;
					}
				}
			}
			// The loop only runs out without a break when a whole quarter was summed, so i >=
			// INTEGRATE_N means Sum is the full quarter length and the half-turn count must be
			// added.
			bool bExceededBounds = (i >= INTEGRATE_N);

			if (!bReachedStart)
				startVal = Sum; // maybe zero
			if (!bReachedEnd)
				endVal = Sum;
			if (revStart)
				startVal = -startVal;
			if (revEnd)
				endVal = -endVal;
			double total = endVal - startVal;
			if (bExceededBounds)
				total += cycleCount * 2.0 * Sum;
			return (rawMajRad * total);
		}
		/// <summary>The key calculation for ellipse curves: returns the point on the ellipse
		/// closest to the input `dstPoint`.</summary>
		///<param name="dstPoint">Input point to project onto the ellipse.</param>
		///<param name="isClosed">Is the path of this ellipse closed.</param>
		///<param name="extents">Extents of the figure; not used by this calculation.</param>
		///<returns>The closest point on the ellipse to input `dstPoint`.</returns>
		protected internal override PointUV getNearestPointOnFigure(PointUV dstPoint, Boolean isClosed, ExtentUV extents)
		{
			// 1: Translate working copy of point over to center of ellipse (vector math) relcenpoint

			PointUV center = Center;
			AngleUV majorAxisAngle = MajorAxisAngle;
			PointUV relcenpoint = dstPoint.subtract (center);
			// 2: Rotate those points back along MajorAxis for horizontal measure

			TransformUV rev = TransformUV.newRotation (majorAxisAngle.reverse());
			relcenpoint = rev.transform (relcenpoint);

			PointUV pt2 = getNearestPointOnEllipticalFigureAtOrigin (relcenpoint);
			// 3: Rotate and translate the result back
			pt2 = rev.invert().transform (pt2);
			pt2 = pt2.add (center);

			return pt2;
		}
		public virtual Boolean isReversed()
		{
			return false;
		}
		/// <summary>Cease relying on this method. It was created as a way to look at internal state
		/// while keeping the data structures private. Really 'toString'.</summary>
		///<param name="prefix">To prepend to each line of output.</param>
		protected void debug(System.String prefix)
		{
			if (prefix == null)
				prefix = "";
			System.Console.WriteLine (prefix + " ----------------------------");
			System.Console.WriteLine (prefix + " ---- EllipticalFigureUV ----");
			if (centerHolder != null)
			{
				System.Console.WriteLine (prefix + " centerHolder.getPoint ()      = " + (centerHolder.getPoint ()).toString (10, 2));
			}
			else
			{
				System.Console.WriteLine (prefix + " centerHolder                  = null");
			}
			if (majorRadiusHolder != null)
			{
				System.Console.WriteLine (prefix + " majorRadiusHolder.getPoint () = " + (majorRadiusHolder.getPoint ()).toString (10, 2));
			}
			else
			{
				System.Console.WriteLine (prefix + " majorRadiusHolder             = null");
			}
			if (centerHolder != null)
			{
				System.Console.WriteLine (prefix + " minorRadiusHolder.getPoint () = " + (minorRadiusHolder.getPoint ()).toString (10, 2));
			}
			else
			{
				System.Console.WriteLine (prefix + " minorRadiusHolder             = null");
			}
			System.Console.WriteLine (prefix + " MajorRadius    = " + MajorRadius.ToString ());
			System.Console.WriteLine (prefix + " MinorRadius    = " + MinorRadius.ToString ());
			System.Console.WriteLine (prefix + " MajorAxisAngle = " + MajorAxisAngle.Degrees.ToString () + "(deg)");
			System.Console.WriteLine (prefix + " ---- EllipticalFigureUV ----");
			System.Console.WriteLine (prefix + " ----------------------------");
		}
	}
}
