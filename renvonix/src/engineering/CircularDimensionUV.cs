/*
 * Builds and keeps up to date the drawn figure of a dimension on a circle or arc. It has three
 * forms: a diameter across the circle, a linear diameter projected onto a snapped axis, or a
 * radial leader to an arc, optionally foreshortened with a double arrow or a jog. The center and
 * true radius live in owned value holders, and the text is stored as an offset from the clipped
 * center, so moving the center carries the text along. Factories and modifyDimension set the
 * holders, text and line angle. generateFigure then installs the clipper set and dispatches on
 * DiametricOption, which takes the style's value unless the style defers to the local one.
 * Generators write the line, arrow, shoulder and false-center state that the arrowhead, extent and
 * drag-point members read back later, so those must be queried after a figure has been generated.
 */
using com.renvonix.design;
using System.Collections.Generic;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
namespace com.renvonix.engineering
{
	
	/// <summary>
	/// A dimension on a circle or arc that can show either a diameter or a radius. The value shown
	/// comes from radiusHolder and is doubled for every option except RADIAL_LEADER. The geometry
	/// is rebuilt from scratch each time generateFigure runs.
	/// </summary>
	public class CircularDimensionUV:DimensionUV
	{
		
		/// <summary>
		/// A single-bit flag whose value is 1 shifted left by 13, that is 8192.
		/// </summary>
		public const int OVERRIDE_DIAMETRIC_OPTION = 1 << 13;
		
		/// <summary>
		/// Step, in degrees, to which a linear diametric line angle is rounded;
		/// getDimensionLineAngle(center, textPoint) shows a worked example.
		/// </summary>
		private const double ANGLE_SNAP_IN_DEGREES = 5;
		/// <summary>
		/// Dictionary key that getDragPointChangeData writes and applyDragPointChangeData reads, so
		/// both sides of a drag round trip must use this same string.
		/// </summary>
		private const System.String PERCENT_FORESHORTENED_KEY = "percentForeshortened";
		
		// annotation placement values
		private const int TEXT_PLACEMENT_INLINE = 0;
		/// <summary>
		/// Placement codes compared with AnnotationPlacement. Every placement other than inline and
		/// above-horizontal, such as above-aligned, sets the local shoulderEaseMatrix flag in the
		/// generators and suppresses the shoulder line.
		/// </summary>
		private const int TEXT_PLACEMENT_ABOVE_ALIGNED = 2;
		private const int TEXT_PLACEMENT_ABOVE_HORIZONTAL = 3;
		
		// domain values returned by DomainFinder
		private const int DOMAIN_BOUNDARY = 0;
		/// <summary>
		/// Compared with the int that DomainFinder.getDomain returns for a point against a line or
		/// an arc; the generators mostly test for the boundary value.
		/// </summary>
		private const int DOMAIN_INSIDE = 1;
		private const int DOMAIN_OUTSIDE = 2;
		
		/// <summary>
		/// Shoulder segment ends. ShiftedDimensionAxis writes them through setShoulderEndPoints,
		/// and generateLinearDiametricFigure reads them right after calling it. They are null when
		/// the axis was not shifted, and the generator then falls back to the nearest line break.
		/// </summary>
		private PointUV shoulderStartPoint;
		private PointUV shoulderEndPoint;
		
		
		/// <summary>The centroid of the circle / arc associated with this dimension. DOES
		/// NOT need actually be attached to a geometric figure representing the circle / arc.
		/// </summary>
		private OwnedPointHolderUV centerHolder;
		/// <summary>
		/// Holds the real radius even for a diameter display; calculateMeasurement doubles it for
		/// display when the option is not radial.
		/// </summary>
		private OwnedDoubleValueHolder radiusHolder;
		
		/// <summary>The PlanarFigureProducer that produced the Arc we are dimensioning</summary>
		private IPlanarFigureProducer arcProducer;
		
		/// <summary>
		/// Fallback option used only while the dimension style's diametricDimensionOption is
		/// LOCAL_STYLE; several methods copy the style's value in here when it is not.
		/// </summary>
		private int localDiametricOption;
		
		/// <summary>
		/// Source of the dimensioned arc. By default it reads arcProducer through
		/// CircularArcVisitor; setArcVisitor can replace it.
		/// </summary>
		private CircularDimensionUV.ArcVisitor arcVisitor;
		
		/// <summary>
		/// Fraction of the radius at which a foreshortened leader starts. For radius 10 the false
		/// center sits 6.6 from the real center and the foreshortened segment is 3.4 long.
		/// </summary>
		private const double defaultPercentForeshortened = 0.66;
		
		/// <summary>
		/// Position of the foreshortened false center. The foreshortened generator recomputes it, a
		/// jog can shift it sideways, and it is the only drag point and an extent point while
		/// foreshortened.
		/// </summary>
		private PointUV falseCenterPointForCenterMark;
		/// <summary>
		/// The attribute covers both fields declared on the next line. The arrowhead figures are
		/// rebuilt by every generator and read by generateArrowHeadFigures.
		/// </summary>
		[System.NonSerialized()]
		private FigureUV firstArrowheadFigure, secondArrowheadFigure;
		
		/// <summary>
		/// Text position relative to the clipped center. For example, center (10,10) with offset
		/// (3,4) puts the text at (13,14).
		/// </summary>
		private PointUV textOffset = PointUV.ORIGIN_UV;
		
		/// <summary>
		/// Cached line angle. getDimensionLineAngle(double) overwrites it for non-linear options;
		/// for linear diametric it is set explicitly and kept.
		/// </summary>
		private AngleUV dimensionLineAngle = AngleUV.ZERO;
		
		
		
		/// <summary>percent of the radius at which the foreshortened leader starts</summary>
		private double percentForeshortened = defaultPercentForeshortened;
		
		/// <summary>
		/// Passed to DimensionFigureHelper when computing the shoulder end point and the dimension
		/// line point.
		/// </summary>
		private bool bIgnoreHorizontalAboveGap = true;
		
		
		
		/// <summary>
		/// Both constructors run InitBlock after the base constructor, so the holders and the
		/// visitor exist before any factory calls modifyDimension.
		/// </summary>
		public CircularDimensionUV(DimensionStyle dimStyle, EntityHeaderProperties headerProperties):base(dimStyle, headerProperties)
		{
			InitBlock();
		}
		
		public CircularDimensionUV(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties):base(dimStyle, measurementAnnotation, headerProperties)
		{
			InitBlock();
		}
		
		/// <summary>
		/// Creates the center and radius holders owned by this dimension and binds the default arc
		/// visitor to it. The local option starts at LOCAL_STYLE until a setter or the style
		/// supplies a concrete value.
		/// </summary>
		private void  InitBlock()
		{
			centerHolder = new OwnedPointHolderUV(this);
			radiusHolder = new OwnedDoubleValueHolder(this);
			
			localDiametricOption = DimensionStyle.LOCAL_STYLE;
			arcVisitor = new CircularArcVisitor(this);
		}
		
		/// <summary>Creates (but does not render) a new circular diametric dimension of
		/// the given circle.</summary>
		public static CircularDimensionUV newCircularDiametricDimension(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties, PointUV center, double radius, PointUV textPoint, DimensionUV.ReAssociatePropertiesContainer reAssociatedPropContainer = null)
		{
			CircularDimensionUV dim = new CircularDimensionUV(dimStyle, measurementAnnotation, headerProperties);
			
			// Passing a null angle means modifyDimension leaves the diametric option untouched, so
			// the dimension stays whatever the style or local option says.
			dim.modifyDimension(center, radius, textPoint, null, reAssociatedPropContainer);
			return dim;
		}
		
		/// <summary>Creates (but does not render) a new linear diametric dimension of
		/// the given circle.  When no dimension line angle is given, it is snapped from
		/// the center and the text point.</summary>
		public static CircularDimensionUV newLinearDiametricDimension(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties, PointUV center, double radius, PointUV textPoint, AngleUV dimensionLineAngle = null, DimensionUV.ReAssociatePropertiesContainer reAssociatedPropContainer = null)
		{
			CircularDimensionUV dim = new CircularDimensionUV(dimStyle, measurementAnnotation, headerProperties);
			
			// Without an explicit angle the line is snapped from center to text; for example, text
			// at 47 degrees gives 45 plus 90, so 135 degrees.
			if (dimensionLineAngle == null)
			{
				dimensionLineAngle = getDimensionLineAngle(center, textPoint);
			}
			
			// A non-null angle makes modifyDimension call setDimensionLineAngle, which also forces
			// DIAMATRIC_LINEAR. When a reassociation container is given, that container's angle
			// and option are used instead of this one.
			dim.modifyDimension(center, radius, textPoint, dimensionLineAngle, reAssociatedPropContainer);
			return dim;
		}
		
		/// <summary>Creates (but does not render) a new radial dimension of the given arc.</summary>
		public static CircularDimensionUV newRadialDimension(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties, PointUV center, double radius, PointUV textPoint, IPlanarFigureProducer arcProducer, DimensionUV.ReAssociatePropertiesContainer reAssociatedPropContainer = null)
		{
			// The initializer sets the producer and the RADIAL_LEADER option before
			// modifyDimension runs. That setter may also write the style's option and switch the
			// annotation to radial format.
			CircularDimensionUV dim = new CircularDimensionUV(dimStyle, measurementAnnotation, headerProperties){ArcProducer = arcProducer, DiametricOption = DimensionStyle.RADIAL_LEADER};
			
			dim.modifyDimension(center, radius, textPoint, null, reAssociatedPropContainer);
			return dim;
		}
		
		/// <summary>
		/// Rounds the center-to-text angle to a multiple of 5 degrees, then turns it a quarter
		/// turn. For example, 47 divided by 5 is 9.4, which rounds to 9, giving 45 and then 135
		/// degrees. Math.Round sends exact halves to the even neighbour, so 42.5 degrees becomes
		/// 40.
		/// </summary>
		private static AngleUV getDimensionLineAngle(PointUV center, PointUV textPoint)
		{
			// SnapAngle to nearest agreed upon angle
			return AngleUV.fromDegrees(System.Math.Round(center.findAngle(textPoint).Degrees/ANGLE_SNAP_IN_DEGREES) * ANGLE_SNAP_IN_DEGREES).add(AngleUV.HALF_PI);
		}
		
		public override Sequence AxisHolders
		{
			get
			{
				// A circular dimension exposes no axis holders; a fresh empty array is returned
				// each call.
				return new Array();
			}
			
		}
		
		/// <summary>The holder of the center point of the circle / arc being dimensioned.</summary>
		public virtual OwnedPointHolderUV CenterHolder
		{
			get
			{
				return centerHolder;
			}
			set
			{
				// The owner is set on the incoming holder so it reports changes to this dimension;
				// a null value would fail at the owner assignment.
				this.centerHolder = value;
				value.Owner = this;
			}
			
		}
		
		public virtual AngleUV CachedDimensionLineAngle
		{
			get
			{
				return dimensionLineAngle;
			}
		}
		
		
		public virtual int DiametricOption
		{
			get
			{
				// The style's option wins unless it is LOCAL_STYLE. For example, style
				// RADIAL_LEADER with local DIAMATRIC_LINEAR reads as radial.
				int retVal = getDimensionStyle().diametricDimensionOption;
				if (retVal != DimensionStyle.LOCAL_STYLE)
					return retVal;
				else
					return localDiametricOption;
			}
			
			set
			{
				// Three cases follow. With no style id the value is written into the style object
				// and the local copy. If the style defers to local, only the local copy changes.
				// Otherwise the local copy is reset to the style's value and the request does not
				// change the effective option.
				int dimStyleDiametricOption = getDimensionStyle().diametricDimensionOption;
				
				// DimensionStyle.changes
				if (!DimensionStyleId.HasValue)
				{
					getDimensionStyle().diametricDimensionOption = value;
					localDiametricOption = value;
				}
				// Only changes MF file
				else if (dimStyleDiametricOption == DimensionStyle.LOCAL_STYLE)
					localDiametricOption = value;
				// Does not change Mf file;
				else
				{
					localDiametricOption = dimStyleDiametricOption;
				}
				
				// The annotation format follows the requested value, not the stored one, so in the
				// third case above the format can differ from the effective option.
				if (value == DimensionStyle.RADIAL_LEADER)
					MeasurementAnnotation.ensureRadialFormat();
				else
					MeasurementAnnotation.ensureDiametricFormat();
				
				// Cached figure data is dropped so the next generation uses the new option.
				resetCachedData();
			}
			
		}
		
		public override Sequence DoubleValueHolders
		{
			get
			{
				// Returns a one-element array holding the radius holder, or an empty array when it
				// is null.
				Array retVal = new Array();
				if (radiusHolder != null)
				{
					retVal.add(radiusHolder);
					return retVal;
				}
				else
					return retVal;
			}
			
		}
		
		/// <summary>query whether this dimension is a linear diametric dimension.</summary>
		
		public virtual bool LinearDiametric
		{
			get
			{
				return DiametricOption == DimensionStyle.DIAMATRIC_LINEAR;
			}
			
			set
			{
				// The angle is captured while the option is still non-linear, because
				// getDimensionLineAngle(double) recomputes from the text only in that state. Once
				// linear, it just returns the cache. Reversing these two lines would freeze a
				// stale angle.
				if (value && !LinearDiametric)
				{
					dimensionLineAngle = getDimensionLineAngle(getPaperSpaceScale());
				}
				// Turning linear off goes to DIAMATRIC_DEFAULT, not back to any earlier radial
				// option.
				DiametricOption = value?DimensionStyle.DIAMATRIC_LINEAR:DimensionStyle.DIAMATRIC_DEFAULT;
			}
			
		}
		
		/// <summary>Figure producer for the arc or circle that this dimension references</summary>
		public virtual IPlanarFigureProducer ArcProducer
		{
			get
			{
				return arcProducer;
			}
			
			set
			{
				this.arcProducer = value;
			}
			
		}
		
		public override Sequence PointHolders
		{
			get
			{
				// Contains only the center holder; the radius holder is reported separately
				// through DoubleValueHolders.
				Array retVal = new Array();
				if (centerHolder != null)
				{
					retVal.add(centerHolder);
				}
				return retVal;
			}
			
		}
		/// <summary>radius associated with this dimension.  NOTE: This is always the real radius of
		/// circle being dimensioned even if the dimension is displayed as a diameter.
		/// </summary>
		public virtual double Radius
		{
			get
			{
				// Reads the live holder value each time, so changes pushed into radiusHolder show
				// up at once in every geometry computation.
				return radiusHolder.getValue();
			}
			
		}
		
		/// <summary>The true radius value of the circle or arc being dimensioned</summary>
		public virtual OwnedDoubleValueHolder RadiusHolder
		{
			get
			{
				return radiusHolder;
			}
			set
			{
				this.radiusHolder = value;
				value.Owner = this;
			}
			
		}
		
		public override AngleUV TextOrientationAngle
		{
			get
			{
				// Orientation follows the cached line angle, not the text offset.
				return DimensionFigureHelper.getTextOrientationAngle(this.dimensionLineAngle);
			}
			
		}
		/// <summary>offset from the (clipped) center point to the point where the dimension text should be drawn.
		/// </summary>
		public virtual PointUV TextOffset
		{
			get
			{
				return textOffset;
			}
			
			set
			{
				textOffset = value;
			}
			
		}
		
		public override PointUV TextPoint
		{
			get
			{
				// ClippedCenterPoint already falls back to the unclipped center, so for a normal
				// dimension the text point is that center plus textOffset.
				PointUV point = ClippedCenterPoint;
				
				if (point != null)
					return point.add(textOffset);
				
				return CenterHolder.getPoint().add(textOffset);
			}
			
			set
			{
				// Stores the text as an offset from the same clipped center the getter adds back,
				// so set then get returns the same point. For example, center (10,10) and text
				// (13,14) give offset (3,4).
				PointUV point = ClippedCenterPoint;
				
				if (point != null)
				{
					textOffset = value.subtract(point);
				}
				else
					textOffset = value.subtract(centerHolder.getPoint());
			}
			
		}
		
		/// <summary>Return true if the text point is outside our circle, false if it is inside.
		/// </summary>
		public virtual bool TextOustideCircle
		{
			get
			{
				// Compares the offset length with the real radius. Radius 5 with offset (3,4) is
				// not outside; offset (6,8) of length 10 is outside.
				return Radius < textOffset.Length;
			}
		}
		
		public virtual int LocalDiametricOption
		{
			get
			{
				return localDiametricOption;
			}
			set
			{
				localDiametricOption = value;
			}
		}
		
		private PointUV ClippedCenterPoint
		{
			get
			{
				// Uses the clipped position when clipping maps the center, otherwise the raw
				// center, so callers get a point even when no clipper applies.
				PointUV point = getClippedPoint(centerHolder.getPoint());
				if (point == null)
					point = centerHolder.getPoint();
				
				return point;
			}
		}
		
		private TransformUV ClippedCenterPointTransform
		{
			get
			{
				// Translation from the raw center to its clipped position; the extended-arc
				// builders apply it to a copy of the arc so it lines up with the clipped center.
				return getClippedPointTransform(centerHolder.getPoint());
			}
		}
		
		public void  fixLegacyBrokenDimension(Sequence boundaryClipperSet)
		{
			// Rebases textOffset for a dimension whose offset still includes a clipper
			// translation.
			PointUV center = centerHolder.getPoint();
			PointUV offsetTextPoint = this.textOffset; // textPoint relative to the center point.
			if (center == null || offsetTextPoint == null)
			{
				return ;
			}
			
			// Stays identity when no clipper contains the center, which leaves textOffset
			// unchanged.
			TransformUV n = TransformUV.IDENTITY_TRANSFORM;
			// Only the first clipper whose figure contains the center is used; each element is
			// cast to ViewClipper.
			foreach(ViewClipper clipper in boundaryClipperSet)
			{
				FigureUV boundaryFigure = clipper.ClippingFigure;
				if (boundaryFigure.isPointInFigure(center))
				{
					PointUV offsetPoint = clipper.OffsetPoint;
					n = TransformUV.newTranslation(offsetPoint.u, offsetPoint.v);
					break;
				}
			}
			
			// The inverse translation subtracts the clipper offset. For example, offset (10,0)
			// turns a text offset of (15,3) into (5,3).
			PointUV newTextPoint = n.invert().transform(offsetTextPoint);
			textOffset = newTextPoint;
		}
		
		private PointUV OffsetTextPoint
		{
			get
			{
				// The returned point anchors DimensionLineAxis.
				return DimensionFigureHelper.getOffsetTextPoint(dimensionLineAngle);
			}
			
		}
		
		/// <summary>Return the non clipped dimensionLine axis through the offset text point, oriented along the
		/// dimension line angle.
		/// </summary>
		
		protected internal virtual AxisUV DimensionLineAxis
		{
			get
			{
				// An unclipped axis along the cached angle; generateLinearDiametricFigure projects
				// the circle's two end points onto it.
				return new AxisUV(OffsetTextPoint, this.dimensionLineAngle);
			}
			
		}
		
		/// <summary>Return the dimension line axis shifted to the shoulder of the text, setting the shoulder
		/// end points on the way.
		/// </summary>
		
		private AxisUV ShiftedDimensionAxis
		{
			get
			{
				// Only the inline and above-horizontal placements get a shifted axis; other
				// placements return the plain axis and leave the shoulder fields untouched.
				int placement = AnnotationPlacement;
				if (placement != TEXT_PLACEMENT_INLINE && placement != TEXT_PLACEMENT_ABOVE_HORIZONTAL)
				{
					return DimensionLineAxis;
				}
				
				PointUV start = StartPoint;
				double dimAngle = dimensionLineAngle.Radians;
				PointUV horizonalMovement = new PointUV(TextPoint);
				PointUV u = TextPoint;
				PointUV v = TextPoint;
				// Breaks are asked for at angle zero, so u and v are the left and right sides of
				// horizontal text. Without at least two breaks both stay at TextPoint.
				Sequence retVal = getLineBreaks(AngleUV.ZERO, true);
				if (retVal != null && retVal.size() > 1)
				{
					PointUV lineBreakOne = (PointUV) retVal.at(0);
					PointUV lineBreakTwo = (PointUV) retVal.at(1);
					
					// Orders the breaks by u coordinate so lineBreakOne is the left one.
					if (lineBreakOne.u - lineBreakTwo.u > 0)
					{
						PointUV temp = lineBreakOne;
						lineBreakOne = lineBreakTwo;
						lineBreakTwo = temp;
					}
					u = lineBreakOne;
					v = lineBreakTwo;
				}
				// m is the left break moved left by one shoulder length, n1 is the right break
				// moved right. The axes a1 and a2 run through them along the dimension line.
				double amount = this.ShoulderLength * getPaperSpaceScale();
				PointUV m = u.offset(- amount, 0);
				PointUV n1 = v.offset(amount, 0);
				
				AxisUV a1 = new AxisUV(m, dimensionLineAngle);
				AxisUV a2 = new AxisUV(n1, dimensionLineAngle);
				PointUV a1Projection = a1.getPointProjection(start);
				
				// Near-horizontal dimension line: shoulders collapse to a single point, at v when
				// TextPoint lies on the line from a1Projection to u, else at u. The axis is not
				// shifted.
				if (System.Math.Abs(System.Math.Sin(dimAngle)) < 0.000001)
				{
					LineUV lineTest = new LineUV(a1Projection, u);
					if (horizonalMovement.isOnLine(lineTest))
					{
						setShoulderEndPoints(new PointUV(v), new PointUV(v));
					}
					else
					{
						setShoulderEndPoints(new PointUV(u), new PointUV(u));
					}
					
					return DimensionLineAxis;
				}
				
				// Law of cosines for the angle at m between the shoulder and the projection of the
				// circle point. With sides 3 and 4 and opposite side 5 the cosine is 0, so the
				// angle is 90 degrees.
				double uM = u.distance(m);
				double mA1 = m.distance(a1Projection);
				double uA1 = u.distance(a1Projection);
				double angleMUP = System.Math.Acos((mA1 * mA1 + uM * uM - uA1 * uA1) / (2 * mA1 * uM));
				
				// Tie cases, a right angle or a near-vertical line, are decided by whether m lies
				// on the line from the start point's projection onto m–n1 to the text point; the
				// left or right shoulder is chosen accordingly.
				if (System.Math.Abs(angleMUP - System.Math.PI / 2) < 0.000001 || System.Math.Abs(System.Math.Cos(dimAngle)) < 0.000001)
				{
					LineUV lineTest = new LineUV(m, n1);
					lineTest = new LineUV(lineTest.asAxis().getPointProjection(start), horizonalMovement);
					if (m.isOnLine(lineTest))
					{
						setShoulderEndPoints(m, u);
						return a1;
					}
					else
					{
						setShoulderEndPoints(n1, v);
						return a2;
					}
				}
				
				// An obtuse angle at m means the left shoulder faces the circle point, so the left
				// side and a1 are used; otherwise the right side and a2.
				if (angleMUP - System.Math.PI / 2 > 0)
				{
					setShoulderEndPoints(m, u);
					return a1;
				}
				
				setShoulderEndPoints(n1, v);
				return a2;
			}
		}
		
		
		/// <summary>The point on the circle along the dimension line angle.</summary>
		
		private PointUV StartPoint
		{
			get
			{
				PointUV point = centerHolder.getPoint();
				// Point on the circle along the cached angle; EndPoint below uses the negated
				// radius for the opposite end of the diameter.
				return point.getRadialPoint(dimensionLineAngle, Radius);
			}
			
		}
		
		/// <summary>The point on the circle opposite to the start point.</summary>
		
		private PointUV EndPoint
		{
			get
			{
				PointUV point = centerHolder.getPoint();
				return point.getRadialPoint(dimensionLineAngle, - Radius);
			}
			
		}
		public override List<PointUV> DragPoints
		{
			get
			{
				// Only a foreshortened dimension with a computed false center offers a drag point,
				// and it offers just that one; otherwise the result is null.
				if (!Foreshortened)
					return null;
				
				if (falseCenterPointForCenterMark == null)
					return null;
				
				return new List<PointUV>() {falseCenterPointForCenterMark};
			}
		}
		
		
		public override DimensionConstants.DragPointID getDragPointID(PointUV endPoint)
		{
			// The ID does not depend on the point because the false center is the only drag point.
			return DimensionConstants.DragPointID.FalseCenter;
		}
		
		private AngleUV TextOffsetAngle
		{
			get
			{
				// Direction of the text from the clipped center, used to keep that direction while
				// changing the distance.
				return PointUV.ORIGIN_UV.findAngle(textOffset);
			}
		}
		
		public override void  alignTextPointThroughPoint(PointUV alignmentPoint)
		{
			// Keeps the text direction and sets its distance to that of the alignment point. For
			// example, offset at 30 degrees and an alignment point 12 away put the text 12 out
			// along 30 degrees.
			double dimensionLineOffsetLength = alignmentPoint.distance(ClippedCenterPoint);
			
			TextPoint = this.ClippedCenterPoint.getRadialPoint(this.TextOffsetAngle, dimensionLineOffsetLength);
		}
		
		public virtual bool canBeRadialOrDiametric()
		{
			// True when there is no producer, or when the producer currently yields a circular
			// arc.
			return arcProducer == null || arcVisitor.Arc != null;
		}
		
		
		public override DimensionUV copyTransform(TransformUV transform, DimensionStyle targetDimStyle, DimensionAnnotation sourceDimAnnotation)
		{
			DimensionStyle localDimStyle = null;
			// first create a local copy of the paramterized version
			// of the dimension_style we are applying since we
			// *may* need to "solidify" our local values during operation.
			if (targetDimStyle.Id == null)
			{
				localDimStyle = new DimensionStyle(targetDimStyle.Id, null);
				localDimStyle.setEqualTo(targetDimStyle);
			}
			else
				localDimStyle = targetDimStyle;
			
			// The copy is built from transformed clipped positions, so clipping offsets become
			// real geometry in the copy, while the radius is copied unscaled.
			PointUV center = transform.transform(ClippedCenterPoint);
			double radius = this.radiusHolder.getValue();
			PointUV textPoint = transform.transform(TextPoint);
			int dimensionOption;
			// Resolves the option the same way the DiametricOption getter does, but against the
			// target style.
			if (localDimStyle.diametricDimensionOption == DimensionStyle.LOCAL_STYLE)
				dimensionOption = this.localDiametricOption;
			else
				dimensionOption = localDimStyle.diametricDimensionOption;
			
			// Starts from a copy of this dimension's primary format, and the flag passed below is
			// true only for RADIAL_LEADER.
			MeasurementFormat mf = MeasurementAnnotation.PrimaryMeasurement.Format.exactCopy();
			Measurement primaryMeasurement = new Measurement(0, mf, -1);
			DimensionAnnotation.updateForModifiedDimensionStyle(primaryMeasurement, 1, (UnitOptions) null, (dimensionOption == DimensionStyle.RADIAL_LEADER), localDimStyle, false);
			
			DimensionAnnotation retDimAnnotation = new DimensionAnnotation(localDimStyle, sourceDimAnnotation.getUnitOptions(), HeaderProperties.copy(), primaryMeasurement, new com.renvonix.utils.TextBundle(localDimStyle.dimTextFont));
			
			DimensionUV createdDim;
			
			if (dimensionOption == DimensionStyle.DIAMATRIC_LINEAR)
			{
				// Passes the cached line angle turned by the transform, so the copy keeps this
				// dimension's orientation rather than resnapping from the text.
				AngleUV copiedLineAngle = center.findAngle(transform.transform(ClippedCenterPoint.getRadialPoint(dimensionLineAngle, 1)));
				createdDim = newLinearDiametricDimension(localDimStyle, retDimAnnotation, HeaderProperties.copy(), center, radius, textPoint, copiedLineAngle, null);
			}
			else if (dimensionOption == DimensionStyle.RADIAL_LEADER)
			{
				IPlanarFigureProducer clonedArcProducer = null;
				// Only block primitives can produce a transformed copy; any other producer leaves
				// the copy without one, so canBeRadialOrDiametric is true and no extension arc is
				// drawn for it.
				if (arcProducer is IBlockPrimitive)
				{
					clonedArcProducer = (IPlanarFigureProducer) ((IBlockPrimitive) arcProducer).getTransformedCopy(transform, false);
				}
				
				createdDim = newRadialDimension(localDimStyle, retDimAnnotation, HeaderProperties.copy(), center, radius, textPoint, clonedArcProducer, null);
			}
			else
			{
				createdDim = newCircularDiametricDimension(localDimStyle, retDimAnnotation, HeaderProperties.copy(), center, radius, textPoint, null);
			}
			// The dual annotation needs the created dimension, so it is attached after
			// construction.
			if (localDimStyle.showDualDimensions)
			{
				DimensionAnnotation dualAnnotation = retDimAnnotation.createDualDimensionAnnotation(retDimAnnotation.getUnitOptions(), createdDim);
				createdDim.setDualAnnotation(dualAnnotation);
				dualAnnotation.updateForModifiedDimensionStyle(createdDim, null, false);
			}
			// Copies the foreshortened percentage and the transformed false center before the text
			// strings are copied from the source.
			createdDim.copyTransformGappedForeshortenedLineSuppressionStates(this, transform);
			retDimAnnotation.setTextStrings(sourceDimAnnotation);
			retDimAnnotation.ShowDimensionUnits = sourceDimAnnotation.ShowDimensionUnits;
			return createdDim;
		}
		
		
		
		public override void  copyTransformGappedForeshortenedLineSuppressionStates(DimensionUV fromDimension, TransformUV transform)
		{
			// Copied even when the source is not foreshortened; the cast requires fromDimension to
			// be a CircularDimensionUV.
			percentForeshortened = ((CircularDimensionUV) fromDimension).percentForeshortened;
			if (fromDimension.Foreshortened)
			{
				
				// The source's false center is only meaningful after it generated a foreshortened
				// figure, hence the null check.
				PointUV oldCenter = ((CircularDimensionUV) fromDimension).FalseCenterPointForCenterMark;
				
				if (oldCenter != null)
				{
					falseCenterPointForCenterMark = transform.transform(oldCenter);
				}
			}
			
			base.copyTransformGappedForeshortenedLineSuppressionStates(fromDimension, transform);
		}
		
		public override void  debugDump(System.String prefix)
		{
			// Writes a readable summary of the main state to standard output, indenting nested
			// lines by three spaces.
			if (prefix == null)
			{
				prefix = "";
			}
			System.Console.Out.WriteLine(prefix + "CircularDimensionUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
			prefix += "   ";
			System.Console.Out.WriteLine(prefix + "isRadial = " + isRadial());
			System.Console.Out.WriteLine(prefix + "Radius = " + Radius);
			System.Console.Out.WriteLine(prefix + "dimensionLineAngle = " + dimensionLineAngle.Degrees + "(deg)");
			System.Console.Out.WriteLine(prefix + "textOffset = " + textOffset.toString(10, 3));
			System.Console.Out.WriteLine(prefix + "CenterHolder = " + ApplicationContext.getShortClassNameAndHash(CenterHolder) + ", CenterHolder().getPoint () = " + CenterHolder.getPoint());
			System.Console.Out.WriteLine(prefix + "arcProducer = " + ApplicationContext.getShortClassNameAndHash(arcProducer));
		}
		
		public override AngleUV getDimensionLineAngleForLinearDiametricDimension()
		{
			// Null signals that no fixed line angle applies to non-linear options.
			if (!LinearDiametric)
				return null;
			
			return dimensionLineAngle;
		}
		
		public virtual AngleUV getDimensionLineAngle(double paperSpaceScale)
		{
			// For non-linear options this recomputes the angle from the clipped center to the
			// dimension line point and caches it, so calling it has a side effect on
			// dimensionLineAngle.
			if (LinearDiametric)
				return dimensionLineAngle;
			
			PointUV point = ClippedCenterPoint;
			dimensionLineAngle = point.findAngle(getDimensionLinePoint(paperSpaceScale));
			return dimensionLineAngle;
		}
		
		public virtual void  setDimensionLineAngle(AngleUV dimensionLineAngle, bool setDiametricOption = true)
		{
			// Passing false only caches the angle; the default true also forces DIAMATRIC_LINEAR
			// through the full option setter.
			this.dimensionLineAngle = dimensionLineAngle;
			
			if (setDiametricOption)
				DiametricOption = DimensionStyle.DIAMATRIC_LINEAR;
		}
		
		public virtual void  setDimensionLineAngleForLinearDiametricDimension()
		{
			setDimensionLineAngleForLinearDiametricDimension(TextPoint);
		}
		
		public virtual void  setDimensionLineAngleForLinearDiametricDimension(PointUV textPoint)
		{
			// Snaps from the raw center, not the clipped one, and leaves the option unchanged.
			AngleUV dimLineAngle = getDimensionLineAngle(CenterHolder.getPoint(), textPoint);
			setDimensionLineAngle(dimLineAngle, false);
		}
		
		public override ExtentUV getExtents(bool includeReferenceGeometry, double? overrideScaleFactor = null)
		{
			// Collects points for the extent: the text point always, plus a center-like point
			// depending on the form.
			Array thePoints = new Array();
			
			PointUV clippedCenterPoint = this.getClippedPoint(centerHolder.getPoint());
			PointUV tPoint = TextPoint;
			
			if (isRadial())
			{
				if (!Foreshortened)
				{
					// A plain radial counts the clipped center only when a second line is shown
					// and the text lies within one radius of it. For example, radius 5 with text 4
					// away includes the center; text 7 away does not.
					if (clippedCenterPoint != null && !SuppressSecondDimensionLine && clippedCenterPoint.distance(tPoint) <= this.Radius)
						thePoints.add(clippedCenterPoint);
				}
				else if (falseCenterPointForCenterMark != null)
					thePoints.add(falseCenterPointForCenterMark);
			}
			else if (includeReferenceGeometry && clippedCenterPoint != null)
				thePoints.add(clippedCenterPoint);
			
			thePoints.add(tPoint);
			
			
			return (com.renvonix.geometry.ExtentUV.fromPoints(thePoints));
		}
		
		public override Sequence getOwnedValueHolders()
		{
			Sequence valueHolders = new Array();
			// Returns only the point holders; the radius holder is not part of this list.
			Copying.copy(PointHolders, valueHolders);
			
			return valueHolders;
		}
		
		
		public override bool IsForeshortenable
		{
			get
			{
				// Only radial dimensions can be foreshortened; the Foreshortened setter ignores
				// requests otherwise.
				return isRadial();
			}
			
		}
		
		public bool IgnoreHorizontalAboveGap
		{
			get
			{
				return bIgnoreHorizontalAboveGap;
			}
			set
			{
				bIgnoreHorizontalAboveGap = value;
			}
			
		}
		
		public virtual bool isRadial()
		{
			return DiametricOption == DimensionStyle.RADIAL_LEADER;
		}
		
		public override bool isRemovedByClipping(Sequence clipperSet, double paperSpaceScale)
		{
			// Temporarily installs the given clippers to test the diameter ends, then restores the
			// previous set at the end.
			bool retVal = false;
			if (Clipable)
			{
				Sequence oldClippers = ClipperSet;
				this.ClipperSet = clipperSet;
				if (LinearDiametric)
				{
					// Linear diametric is removed when either circle end is clipped away.
					if (getClippedPoint(StartPoint) == null || getClippedPoint(EndPoint) == null)
					{
						retVal = true;
					}
				}
				else
				{
					CircularArcUV circularArcUV = arcVisitor.Arc;
					AngleUV dimensionLineAngleHere = this.getDimensionLineAngle(paperSpaceScale);
					// For the other options both ends of the diameter along the current angle are
					// tested, and getDimensionLineAngle may refresh the cached angle here.
					PointUV test1 = centerHolder.getPoint().getRadialPoint(dimensionLineAngleHere, Radius);
					PointUV test2 = centerHolder.getPoint().getRadialPoint(dimensionLineAngleHere, - Radius);
					if (circularArcUV == null)
					{
						if (getClippedPoint(test1) == null || getClippedPoint(test2) == null)
						{
							retVal = true;
						}
					}
					else
					{
						DomainFinder domainFinder = new DomainFinder();
						int domain1 = domainFinder.getDomain(circularArcUV, test1);
						int domain2 = domainFinder.getDomain(circularArcUV, test2);
						// With an arc, an end counts only if it lies on the arc (boundary domain)
						// and is clipped away; ends off the arc never cause removal.
						if (domain1 == DOMAIN_BOUNDARY && getClippedPoint(test1) == null
							|| domain2 == DOMAIN_BOUNDARY && getClippedPoint(test2) == null)
						{
							retVal = true;
						}
					}
				}
				
				this.ClipperSet = oldClippers;
			}
			
			return retVal;
		}
		
		public override bool mapMembersForClone(DimensionUV sourceDimensionUV, HashMap parameterMap, HashMap primitiveMap, HashMap constraintMap)
		{
			if (((CircularDimensionUV) sourceDimensionUV).arcProducer != null)
			{
				// The clone must find its producer in primitiveMap; when it is missing the mapping
				// fails and the base mapping is not run.
				IPlanarFigureProducer _arcProducer = (IPlanarFigureProducer) primitiveMap.get(((CircularDimensionUV) sourceDimensionUV).arcProducer);
				if (_arcProducer == null)
					return false;
				
				ArcProducer = _arcProducer;
			}
			
			return base.mapMembersForClone(sourceDimensionUV, parameterMap, primitiveMap, constraintMap);
		}
		
		public virtual void  modifyDimension(PointUV center, double radius, PointUV textPoint)
		{
			modifyDimension(center, radius, textPoint, null, null);
		}
		
		public virtual void  modifyDimension(PointUV center, double radius, PointUV textPoint, AngleUV dimensionLineAngle, ReAssociatePropertiesContainer reAssociatedPropContainer = null)
		{
			// The holders are set first because the TextPoint setter and the angle code read the
			// new center.
			centerHolder.setPoint(center);
			radiusHolder.setValue(radius);
			
			if (reAssociatedPropContainer == null)
			{
				// Without a container the text is placed as given and an explicit angle makes the
				// dimension linear diametric.
				TextPoint = textPoint;
				
				if (dimensionLineAngle != null)
				{
					setDimensionLineAngle(dimensionLineAngle);
				}
			}
			else
			{
				// With a container, the stored offset, angle, option and foreshortening are
				// restored directly. The option is written to the local field, bypassing the
				// style.
				textOffset = reAssociatedPropContainer.TextOffset;
				if (reAssociatedPropContainer.DimensionLineAngle != null)
				{
					setDimensionLineAngle(reAssociatedPropContainer.DimensionLineAngle, false);
				}
				localDiametricOption = reAssociatedPropContainer.LocalDiametricOption;
				if (localDiametricOption == DimensionStyle.RADIAL_LEADER)
					MeasurementAnnotation.ensureRadialFormat();
				else
					MeasurementAnnotation.ensureDiametricFormat();
				
				// The Foreshortened setter may reset the percentage to 0.66, so the stored
				// percentage must be applied after it, as here.
				Foreshortened = reAssociatedPropContainer.IsForshortened;
				percentForeshortened = reAssociatedPropContainer.PercentForeshortened;
			}
		}
		
		public virtual void  synchronizeLocalDiametricOption()
		{
			// Pulls the style's option into the local field unless the style defers, then matches
			// the annotation format and drops cached figures.
			int dimStyleDiametricOption = getDimensionStyle().diametricDimensionOption;
			if (dimStyleDiametricOption != DimensionStyle.LOCAL_STYLE)
				localDiametricOption = dimStyleDiametricOption;
			
			if (localDiametricOption == DimensionStyle.RADIAL_LEADER)
				MeasurementAnnotation.ensureRadialFormat();
			else
				MeasurementAnnotation.ensureDiametricFormat();
			
			resetCachedData();
		}
		
		
		public override void updateForModifiedDimensionStyle()
		{
			base.updateForModifiedDimensionStyle();
			// After the base update, a style that no longer defers overwrites the local option.
			int dimStyleDiameter = getDimensionStyle().diametricDimensionOption;
			
			if (dimStyleDiameter != DimensionStyle.LOCAL_STYLE)
				localDiametricOption = dimStyleDiameter;
		}
		
		public PointUV FalseCenterPointForCenterMark
		{
			get
			{
				return falseCenterPointForCenterMark;
			}
		}
		
		public override void  updateDragPoint(PointUV draggedFalseCenterPoint, ref DimensionConstants.DragPointID pointID)
		{
			// Turns a drag of the false center into a fraction of the radius, measured along the
			// current dimension line direction.
			PointUV oldCenter = ClippedCenterPoint;
			
			AngleUV dimAngle = getDimensionLineAngle(getPaperSpaceScale());
			PointUV outerRadialPoint = oldCenter.getRadialPoint(dimAngle, Radius);
			
			VectorUV normalRadialVector = new VectorUV(oldCenter, outerRadialPoint).normalize();
			
			VectorUV relativeDragVector = draggedFalseCenterPoint.subtract(oldCenter).asVector();
			// Projection over radius, clamped to 0.01–0.99. For radius 10, a drag 6.6 along the
			// line gives 0.66, a drag behind the center gives 0.01, and 12 gives 0.99.
			double tempPercent = normalRadialVector.dotProduct(relativeDragVector) / Radius;
			if (tempPercent < 0.01)
				tempPercent = 0.01;
			else if (tempPercent > 0.99)
				tempPercent = 0.99;
			
			percentForeshortened = tempPercent;
		} 
		
		public override Dictionary<string, object> getDragPointChangeData(DimensionConstants.DragPointID pointID)
		{
			Dictionary<string, object> dragPointsChangeData = new Dictionary<string, object>();
			
			// Only the percentage is recorded; the false center itself is recomputed on the next
			// generation.
			dragPointsChangeData[PERCENT_FORESHORTENED_KEY] = percentForeshortened;
			return dragPointsChangeData;
		}
		
		public override void  applyDragPointChangeData(Dictionary<string, object> changeDataMap, DimensionConstants.DragPointID pointID)
		{
			object percentForeshortenedObj;
			changeDataMap.TryGetValue(PERCENT_FORESHORTENED_KEY, out percentForeshortenedObj);
			
			// Unboxes whatever is stored under the key; no clamping is applied on this path.
			percentForeshortened = (double) percentForeshortenedObj;
		}
		
		public virtual void  resetLocalDiametricOption(int targetLocalDiametricOption)
		{
			// Sets the local option directly, without consulting the style, then matches the
			// annotation format and drops cached figures.
			localDiametricOption = targetLocalDiametricOption;

            if (localDiametricOption == DimensionStyle.RADIAL_LEADER)
                MeasurementAnnotation.ensureRadialFormat();

            else MeasurementAnnotation.ensureDiametricFormat();
			resetCachedData();
		}

		public virtual void setRadial()
		{
			DiametricOption = DimensionStyle.RADIAL_LEADER;
		}

		public void setPercentForeshortened(double targetPercent)
		{
			// Stores the value as given, with no clamping.
			percentForeshortened = targetPercent;
		}
		
		public double getPercentForeshortened()
		{
			// Reports zero when not foreshortened, even though the stored percentage is kept.
			if (Foreshortened)
				return percentForeshortened;
			
			return 0.0;
		}
		
		public override bool Foreshortened
		{
			get
			{
				return isForeshortened;
			}
			
			set
			{
				// Only acts for radial dimensions when the state actually changes. Turning
				// foreshortening on restarts the percentage at the default.
				if (IsForeshortenable && value != Foreshortened)
				{
					if (value)
						percentForeshortened = defaultPercentForeshortened;
					
					base.Foreshortened = value;
				}
				
			}
		}
		
		public virtual void  setDisplayDiametricDimensionAsRadial()
		{
			// Unlike setRadial, this also forces the radial annotation format, but only when an
			// arc is available or no producer is set.
			DiametricOption = DimensionStyle.RADIAL_LEADER;
			
			if (canBeRadialOrDiametric())
				MeasurementAnnotation.ensureRadialFormat();
		}
		
		internal virtual void  setArcVisitor(CircularDimensionUV.ArcVisitor arcVisitor)
		{
			this.arcVisitor = arcVisitor;
		}
		
		protected internal override double calculateMeasurement(int measurementID)
		{
			// Diameter for every non-radial option; for example, radius 5 reports 10, or 5 when
			// radial.
			double radius = radiusHolder.getValue();
			
			
			if (!isRadial())
			{
				return radius * 2;
			}
			
			else
				return radius;
		}
		
		public override FigureUV generateFigure(Sequence clipperSet, bool checkForValidFigure)
		{
			// Cached figure data is cleared and the clipper set installed before anything reads
			// clipped points.
			clearCachedFigureData();
			this.ClipperSet = clipperSet;
			
			// Returns an empty composite rather than null when the center cannot be placed.
			if (ClippedCenterPoint == null)
			{
				return new CompositeFigureUV();
			}
			
			return generateFigure(checkForValidFigure);
		}

		public override FigureUV[] generateArrowHeadFigures(Sequence clipperSet)
		{
			if (isRadial())
			{
				// Only filled heads are returned. A radial dimension returns a second head only
				// when it is foreshortened, its style is not Jogged and a head exists, and that
				// head also follows the first head's fill setting.
				return new FigureUV[]
					{
						FirstArrowHead.Filled && !SuppressFirstDimensionLine?firstArrowheadFigure:null,
						((!Foreshortened))?null:(getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.Jogged)?null:((secondArrowheadFigure == null)?null:(FirstArrowHead.Filled?secondArrowheadFigure:null))
					};
			}
			else
			{
				return new FigureUV[]
				{
					FirstArrowHead.Filled && !SuppressFirstDimensionLine?firstArrowheadFigure:null,
					SecondArrowHead.Filled && !SuppressSecondDimensionLine?secondArrowheadFigure:null
				};
			}
		}
		
		private FigureUV generateFigure(bool checkForValidFigure)
		{
			FigureUV retVal = null;
			
			
			// An option that is neither linear nor radial falls to the circular diametric figure,
			// as does any generator returning null.
			switch (DiametricOption)
			{
				case DimensionStyle.DIAMATRIC_LINEAR: 
					retVal = generateLinearDiametricFigure(getPaperSpaceScale());
					break;
				
				case DimensionStyle.RADIAL_LEADER: 
					retVal = generateRadialFigure(getPaperSpaceScale(), checkForValidFigure);
					break;
				
				default:
					break;
				}
			if (retVal == null)
			{
				retVal = generateCircularDiametricFigure(getPaperSpaceScale());
			}
			// Runs after whichever generator built the figure.
			updateAssociativeEntityFiguresMap();
			return retVal;
		}
		
		private FigureUV generateLinearDiametricFigure(double paperSpaceScale)
		{
			// Both ends of the diameter must survive clipping, otherwise an empty figure is
			// returned.
			PointUV startPoint = getClippedPoint(StartPoint);
			PointUV endPoint = getClippedPoint(EndPoint);
			
			if (startPoint == null || endPoint == null)
			{
				return new CompositeFigureUV();
			}
			
			double arrowOffset = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
			int style = AnnotationPlacement;
			bool shoulderEaseMatrix = (style != TEXT_PLACEMENT_INLINE && style != TEXT_PLACEMENT_ABOVE_HORIZONTAL);
			
			double arrowGenerationLength = DimLineOvershoot * paperSpaceScale;
			// Arrow lines extend by the overshoot when it exceeds the arrow offset, otherwise by
			// the offset times expandScale. For example, overshoot 1.25 at scale 2 gives 2.5,
			// which beats an offset of 2 but not an offset of 3.
			arrowGenerationLength = arrowGenerationLength > arrowOffset ? arrowGenerationLength : arrowOffset * expandScale;
			
			
			AxisUV dimensionLineAxis = (DimensionLineAxis);
			AngleUV dimLinePlacementAngle;
			
			PointUV end = dimensionLineAxis.getPointProjection(endPoint);
			PointUV start = dimensionLineAxis.getPointProjection(startPoint);
			
			// Clears stale shoulder points, so they are non-null below only if
			// ShiftedDimensionAxis set them during this call.
			setShoulderEndPoints(null, null);
			
			// True when the projected ends are farther apart than two arrow offsets times
			// expandScale; standard placement then points the arrows inward.
			bool linesWillIntersectTest = start.distance(end) > (arrowOffset * 2.0 * expandScale);
			
			DomainFinder checkForIntersections = new DomainFinder();
			LineUV forIntersections = new LineUV(start, end);
			PointUV pointOfIntersections = forIntersections.getProjection(TextPoint);
			// Classifies where the text's projection falls on the projected segment; this picks
			// which side carries the shoulder.
			int CASECASE = checkForIntersections.getDomain(forIntersections, pointOfIntersections);
			
			Sequence breaks = getLineBreaks(dimensionLineAngle, true);
			
			// A single break at the text projection keeps getClosestPoint working when the text
			// yields no breaks.
			if (breaks == null || breaks.isEmpty())
			{
				PointUV[] inputArray = new PointUV[]{pointOfIntersections};
				breaks = new Array(inputArray);
			}
			
			// first dimension line runs tempStart -> p1, second runs tempEnd -> p2
			PointUV tempStart, tempEnd, p1, p2;
			LineUV testLine;
			switch (DimLinePlacement)
			{
				// Diagonal placement: lines run along end-to-start. Text inside or outside the
				// segment triggers an axis shift, and any remaining case uses overshoot lines on
				// both sides.
				case DimensionStyle.DIM_LINE_PLACE_DIAGONAL: 
					dimLinePlacementAngle = end.findAngle(start);
					tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
					tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
					switch (CASECASE)
					{
						case DOMAIN_INSIDE: 
							AxisUV newLine = ShiftedDimensionAxis;
							
							end = newLine.getPointProjection(endPoint);
							start = newLine.getPointProjection(startPoint);
							
							tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
							tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
							// The shoulder start replaces the nearest break when
							// ShiftedDimensionAxis produced one.
							p1 = (shoulderStartPoint != null) ? shoulderStartPoint : tempStart.getClosestPoint(breaks);
							p2 = end.getRadialPoint(dimLinePlacementAngle, - arrowGenerationLength);
							if (shoulderStartPoint != null && shoulderEndPoint != null)
								shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
							
							break;
						
						case DOMAIN_OUTSIDE: 
							AxisUV newLineP = ShiftedDimensionAxis;
							
							end = newLineP.getPointProjection(endPoint);
							start = newLineP.getPointProjection(startPoint);
							
							tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
							tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
							p1 = start.getRadialPoint(dimLinePlacementAngle, arrowGenerationLength);
							p2 = (shoulderStartPoint != null) ? shoulderStartPoint : tempEnd.getClosestPoint(breaks);
							if (shoulderStartPoint != null && shoulderEndPoint != null)
								shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
							
							break;
						
						case DOMAIN_BOUNDARY: 
						default: 
							p1 = start.getRadialPoint(dimLinePlacementAngle, arrowGenerationLength);
							p2 = end.getRadialPoint(dimLinePlacementAngle, - arrowGenerationLength);
							break;
						}
					break;
				
				// Horizontal placement runs start-to-end and uses the same three domain cases.
				case DimensionStyle.DIM_LINE_PLACE_HORIZONTAL: 
					dimLinePlacementAngle = start.findAngle(end);
					
					tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
					tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
					switch (CASECASE)
					{
						case DOMAIN_INSIDE: 
							AxisUV newLineCA1 = ShiftedDimensionAxis;
							
							end = newLineCA1.getPointProjection(endPoint);
							start = newLineCA1.getPointProjection(startPoint);
							
							tempStart = start;
							
							p1 = (shoulderStartPoint != null) ? shoulderStartPoint : tempStart.getClosestPoint(breaks);
							p2 = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
							tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
							
							if (shoulderStartPoint != null && shoulderEndPoint != null)
								shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
							
							break;
						
						case DOMAIN_OUTSIDE:
							AxisUV newLineCA2 = ShiftedDimensionAxis;
							
							end = newLineCA2.getPointProjection(endPoint);
							start = newLineCA2.getPointProjection(startPoint);
							
							p1 = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
							tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
							
							p2 = (shoulderStartPoint != null) ? shoulderStartPoint : tempEnd.getClosestPoint(breaks);
							
							if (shoulderStartPoint != null && shoulderEndPoint != null)
								shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
							
							break;
						
						case DOMAIN_BOUNDARY: 
						default: 
							tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
							p1 = tempStart.getClosestPoint(breaks);
							// If the closest break lies within the stretch behind the arrow, one
							// arrow offset plus a text box height, the line is cut back to its own
							// start.
							testLine = new LineUV(start.getRadialPoint(dimLinePlacementAngle, - (arrowOffset + GappedTextBox.Height)), tempStart);
							if (checkForIntersections.getDomain(testLine, p1) == DOMAIN_BOUNDARY)
								p1 = tempStart;
							
							tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
							p2 = tempEnd.getClosestPoint(breaks);
							testLine = new LineUV(end.getRadialPoint(dimLinePlacementAngle, arrowOffset + GappedTextBox.Height), tempEnd);
							if (checkForIntersections.getDomain(testLine, p2) == DOMAIN_BOUNDARY)
								p2 = tempEnd;
							break;
						}
					break;
				
				// Standard placement reverses direction when the ends are too close, so the arrows
				// then sit outside the circle.
				case DimensionStyle.DIM_LINE_PLACE_STANDARD: 
				default: 
					dimLinePlacementAngle = start.findAngle(end);
					if (linesWillIntersectTest)
					{
						tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
						tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
						switch (CASECASE)
						{
							case DOMAIN_INSIDE: 
								AxisUV newLineSA1 = ShiftedDimensionAxis;
								
								start = newLineSA1.getPointProjection(startPoint);
								end = newLineSA1.getPointProjection(endPoint);
								
								tempStart = start;
								
								p1 = (shoulderStartPoint != null) ? shoulderStartPoint : tempStart.getClosestPoint(breaks);
								p2 = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
								tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
								if ((shoulderStartPoint != null && shoulderEndPoint != null))
									shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
								
								break;
							
							case DOMAIN_OUTSIDE:
								AxisUV newLineSA2 = ShiftedDimensionAxis;
								
								start = newLineSA2.getPointProjection(startPoint);
								end = newLineSA2.getPointProjection(endPoint);
								
								p1 = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
								tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
								tempEnd = end;
								
								p2 = (shoulderStartPoint != null) ? shoulderStartPoint : tempEnd.getClosestPoint(breaks);
								if ((shoulderStartPoint != null && shoulderEndPoint != null))
									shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
								
								break;
							
							case DOMAIN_BOUNDARY: 
							default: 
								tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
								p1 = tempStart.getClosestPoint(breaks);
								tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
								p2 = tempEnd.getClosestPoint(breaks);
								testLine = new LineUV(start.getRadialPoint(dimLinePlacementAngle, - (arrowOffset + GappedTextBox.Height)), tempStart);
								if (checkForIntersections.getDomain(testLine, p1) == DOMAIN_BOUNDARY)
									p1 = tempStart;
								
								testLine = new LineUV(end.getRadialPoint(dimLinePlacementAngle, arrowOffset + GappedTextBox.Height), tempEnd);
								if (checkForIntersections.getDomain(testLine, p2) == DOMAIN_BOUNDARY)
									p2 = tempEnd;
								break;
							}
					}
					else
					{
						// reverse the dimension line direction
						dimLinePlacementAngle = end.findAngle(start);
						
						tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
						tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
						switch (CASECASE)
						{
							case DOMAIN_INSIDE: 
								AxisUV newLineSC1 = ShiftedDimensionAxis;
								
								start = newLineSC1.getPointProjection(startPoint);
								end = newLineSC1.getPointProjection(endPoint);
								
								tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
								p1 = (shoulderStartPoint != null) ? shoulderStartPoint : tempStart.getClosestPoint(breaks);
								tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
								p2 = end.getRadialPoint(dimLinePlacementAngle, - arrowGenerationLength);
								if ((shoulderStartPoint != null && shoulderEndPoint != null))
									shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
								
								break;
							
							case DOMAIN_OUTSIDE:
								AxisUV newLineSC2 = ShiftedDimensionAxis;
								
								start = newLineSC2.getPointProjection(startPoint);
								end = newLineSC2.getPointProjection(endPoint);
								
								tempStart = start.getRadialPoint(dimLinePlacementAngle, arrowOffset);
								p1 = start.getRadialPoint(dimLinePlacementAngle, arrowGenerationLength);
								tempEnd = end.getRadialPoint(dimLinePlacementAngle, - arrowOffset);
								p2 = (shoulderStartPoint != null) ? shoulderStartPoint : tempEnd.getClosestPoint(breaks);
								
								if ((shoulderStartPoint != null && shoulderEndPoint != null))
									shoulderLine = new LineUV(shoulderStartPoint, shoulderEndPoint);
								
								break;
							
							case DOMAIN_BOUNDARY: 
							default: 
								p1 = start.getRadialPoint(dimLinePlacementAngle, arrowGenerationLength);
								p2 = end.getRadialPoint(dimLinePlacementAngle, - arrowGenerationLength);
								break;
							}
					}
					
					break;
				}
			
			CompositeFigureUV retVal = new CompositeFigureUV();
			// Placements that suppress shoulders discard any shoulder computed above.
			if (shoulderEaseMatrix)
			{
				setShoulderEndPoints(null, null);
				shoulderLine = null;
			}
			else if (shoulderLine != null)
			{
				retVal.addFigure(shoulderLine);
			}
			if (!SuppressFirstExtensionLine)
			{
				// Extension lines join each circle point to its projection on the dimension axis.
				extensionLine1 = getWitness(startPoint, start);
				retVal.addFigure(extensionLine1);
			}
			if (!SuppressSecondExtensionLine)
			{
				extensionLine2 = getWitness(endPoint, end);
				retVal.addFigure(extensionLine2);
			}
			// Both heads are built even when their lines are suppressed, so
			// generateArrowHeadFigures can still filter them.
			firstArrowheadFigure = (FirstArrowHead.getFigure(start, dimLinePlacementAngle, paperSpaceScale));
			secondArrowheadFigure = (SecondArrowHead.getFigure(end, dimLinePlacementAngle.add(AngleUV.PI), paperSpaceScale));
			if (!SuppressFirstDimensionLine)
			{
				dimensionLine1 = new LineUV(tempStart, p1);
				retVal.addFigure(firstArrowheadFigure);
				retVal.addFigure(dimensionLine1);
				
				// The gap-generating line runs from the arrow tip along the line for arrow length
				// times scale times ARROW_GAP_GENERATION_EXPANSION_FACTOR.
				double s = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
				PointUV endpoint = start.getRadialPoint(dimLinePlacementAngle, s);
				arrow1GapGeneratingLine = new LineUV(start, endpoint);
				
			}
			if (!SuppressSecondDimensionLine)
			{
				dimensionLine2 = new LineUV(tempEnd, p2);
				retVal.addFigure(secondArrowheadFigure);
				retVal.addFigure(dimensionLine2);
				double s = SecondArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
				PointUV endpoint = end.getRadialPoint(dimLinePlacementAngle.add(AngleUV.PI), s);
				arrow2GapGeneratingLine = new LineUV(end, endpoint);
			}
			
			// The && binds tighter than the ||, so above-horizontal needs a non-linear option.
			// Since this generator runs only for linear diametric, only above-aligned text gets an
			// underline here.
			if (style == TEXT_PLACEMENT_ABOVE_ALIGNED || style == TEXT_PLACEMENT_ABOVE_HORIZONTAL && DiametricOption != DimensionStyle.DIAMATRIC_LINEAR)
			{
				RectangleUV textbox = GappedTextBox;
				
				PointUV textBoxCentroid = DimensionLineAxis.getPointProjection(textbox.Centroid);
				
				double textLength = textbox.Width;
				
				AngleUV angle = style == TEXT_PLACEMENT_ABOVE_ALIGNED ? dimensionLineAngle : AngleUV.ZERO;
				
				PointUV sUPtemp = textBoxCentroid.getRadialPoint(angle, textLength / 2);
				PointUV sLPtemp = textBoxCentroid.getRadialPoint(angle, - textLength / 2);
				
				dimensionTextUnderline = new LineUV(sUPtemp, sLPtemp);
				
				
				retVal.addFigure(dimensionTextUnderline);
			}
			retVal.addFigure(DimensionFigureHelper.getBasicToleranceBox(TextPoint));
			
			return retVal;
		}
		
		private FigureUV generateCircularDiametricFigure(double paperSpaceScale)
		{
			// Draws the diameter through the clipped center at the current angle, which
			// getDimensionLineAngle may refresh first.
			double r = Radius;
			
			ArrowHead firstArrowhead = FirstArrowHead;
			ArrowHead secondArrowhead = SecondArrowHead;
			
			PointUV ctr = ClippedCenterPoint;
			AngleUV angle = getDimensionLineAngle(paperSpaceScale);
			AngleUV arrowAngle;
			
			PointUV start = ctr.getRadialPoint(angle, r);
			PointUV end = ctr.getRadialPoint(angle, - r);
			
			// first dimension line runs line1Start -> line1End, second runs line2Start -> line2End
			PointUV line1Start, line1End, line2Start, line2End;
			
			double arrowOffset = firstArrowhead.getEndpointOffsetLength(paperSpaceScale);
			// Arrows fit inside when the radius exceeds the arrow offset times expandScale;
			// otherwise they sit outside pointing inward.
			bool clip = r > arrowOffset * expandScale;
			int placement = AnnotationPlacement;
			bool shoulderEaseMatrix = (placement != TEXT_PLACEMENT_INLINE && placement != TEXT_PLACEMENT_ABOVE_HORIZONTAL);
			
			double arrowGenerationLength = DimLineOvershoot * paperSpaceScale;
			arrowGenerationLength = arrowGenerationLength > arrowOffset ? arrowGenerationLength : arrowOffset * expandScale;
			
			Sequence breaks = getLineBreaks(angle, true);
			// Two copies of the center stand in for the text breaks, so breaks.at(1) below has an
			// element.
			if (breaks == null || breaks.isEmpty())
			{
				PointUV[] inputArray = new PointUV[]{ctr, ctr};
				breaks = new Array(inputArray);
			}
			
			switch (DimLinePlacement)
			{
				// Diagonal placement keeps arrows outside, extending past each end; with the text
				// outside, the first line runs to the dimension line point.
				case DimensionStyle.DIM_LINE_PLACE_DIAGONAL: 
					arrowAngle = angle;
					line1Start = start.getRadialPoint(arrowAngle, arrowOffset);
					line2End = end.getRadialPoint(arrowAngle, - arrowGenerationLength);
					line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
					if (TextOustideCircle)
					{
						line1End = getDimensionLinePoint(paperSpaceScale);
					}
					else
					{
						line1End = start.getRadialPoint(arrowAngle, arrowGenerationLength);
					}
					break;
				
				// Horizontal placement flips the arrows inward. With the text inside, the lines
				// stop at the text breaks.
				case DimensionStyle.DIM_LINE_PLACE_HORIZONTAL: 
					arrowAngle = angle.subtract(AngleUV.fromDegrees(180));
					if (TextOustideCircle)
					{
						line1End = getDimensionLinePoint(paperSpaceScale);
						line1Start = start;
						line2End = start.getRadialPoint(arrowAngle, arrowOffset);
						line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
					}
					else
					{
						line1Start = (PointUV) breaks.front();
						line2End = (PointUV) breaks.at(1);
						// Swaps the breaks so line1Start is the one nearer the start point.
						if (start.distance(line1Start) > start.distance(line2End))
						{
							line1Start = (PointUV) breaks.at(1);
							line2End = (PointUV) breaks.front();
						}
						line1End = start.getRadialPoint(arrowAngle, arrowOffset);
						line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
					}
					break;
				
				case DimensionStyle.DIM_LINE_PLACE_STANDARD: 
				default: 
					// Standard placement behaves as horizontal when the arrows fit and as diagonal
					// when they do not.
					if (clip)
					{
						arrowAngle = angle.subtract(AngleUV.fromDegrees(180));
						if (TextOustideCircle)
						{
							line1End = getDimensionLinePoint(paperSpaceScale);
							line1Start = start;
							line2End = start.getRadialPoint(arrowAngle, arrowOffset);
							line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
						}
						else
						{
							line1Start = (PointUV) breaks.front();
							line2End = (PointUV) breaks.at(1);
							if (start.distance(line1Start) > start.distance(line2End))
							{
								line1Start = (PointUV) breaks.at(1);
								line2End = (PointUV) breaks.front();
							}
							line1End = start.getRadialPoint(arrowAngle, arrowOffset);
							line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
						}
					}
					else
					{
						arrowAngle = angle;
						line1Start = start.getRadialPoint(arrowAngle, arrowOffset);
						line2End = end.getRadialPoint(arrowAngle, - arrowGenerationLength);
						line2Start = end.getRadialPoint(arrowAngle, - arrowOffset);
						if (TextOustideCircle)
						{
							line1End = getDimensionLinePoint(paperSpaceScale);
						}
						else
						{
							line1End = start.getRadialPoint(arrowAngle, arrowGenerationLength);
						}
					}
					break;
				}
			
			CompositeFigureUV retVal = new CompositeFigureUV();
			
			// The leader from the text shoulder to the dimension line point is drawn only when the
			// text is outside and the leader misses both arrowheads.
			PointUV shoulderEndPointHere = DimensionFigureHelper.getShoulderEndPoint(TextOffset, TextPoint, bIgnoreHorizontalAboveGap);
			LineUV fulls = new LineUV(shoulderEndPointHere, getDimensionLinePoint(paperSpaceScale));
			firstArrowheadFigure = (firstArrowhead.getFigure(start, arrowAngle, paperSpaceScale));
			secondArrowheadFigure = (secondArrowhead.getFigure(end, arrowAngle.add(AngleUV.PI), paperSpaceScale));
			
			// Holds true only when the leader meets neither arrowhead.
			bool insersectsArrowHeads = (fulls.getIntersections(firstArrowheadFigure)).size() == 0 && (fulls.getIntersections(secondArrowheadFigure)).size() == 0;
			
			if (!SuppressFirstDimensionLine)
			{
				
				if (TextOustideCircle && insersectsArrowHeads && !shoulderEaseMatrix)
				{
					shoulderLine = fulls;
					retVal.addFigure(shoulderLine);
				}
				
				dimensionLine1 = new LineUV(line1Start, line1End);
				
				retVal.addFigure(firstArrowheadFigure);
				retVal.addFigure(dimensionLine1);
				
				double s = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
				PointUV endpointTemp = start.getRadialPoint(arrowAngle, s);
				arrow1GapGeneratingLine = new LineUV(start, endpointTemp);
			}
			if (!SuppressSecondDimensionLine)
			{
				dimensionLine2 = new LineUV(line2Start, line2End);
				retVal.addFigure(secondArrowheadFigure);
				retVal.addFigure(dimensionLine2);
				
				double s = SecondArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
				PointUV endpointTemp = end.getRadialPoint(arrowAngle.add(AngleUV.PI), s);
				arrow2GapGeneratingLine = new LineUV(end, endpointTemp);
			}
			
			// The underline is added for every circular diametric placement.
			dimensionTextUnderline = DimensionFigureHelper.getDimensionTextUnderline(textOffset, shoulderEndPointHere);
			retVal.addFigure(dimensionTextUnderline);
			retVal.addFigure(DimensionFigureHelper.getBasicToleranceBox(TextPoint));
			
			return retVal;
		}
		
		/// <summary>Builds the extension arc from the dimensioned arc to the point where the dimension
		/// line meets the circle.  When the dimension line already hits the arc, the first arrow point
		/// is moved onto the arc and no extension arc is produced.
		/// </summary>
		private CircularArcUV generateStandardExtendedArc(PointUV centerPoint, PointUV textPoint, AngleUV dimensionLineAngle, bool checkForValidFigure, DomainFinder domainFinder, ref PointUV firstArrowPoint)
		{
			// Extension arc builder for a standard radial. It can move firstArrowPoint onto the
			// arc instead of returning an arc.
			CircularArcUV retVal = null;
			CircularArcUV arc = arcVisitor.Arc;
			CircularArcUV clippedArc = null;
			if (arc != null)
			{
				// The arc is copied before translation so the producer's own figure is not moved.
				clippedArc = new CircularArcUV(arc.Center, arc.Start, arc.End, arc.isRightHandRule());
				clippedArc.applyTransform(ClippedCenterPointTransform);
			}
			
			AngleUV oppositeAngle = dimensionLineAngle.add(AngleUV.PI);
			CircleUV circle = new CircleUV(centerPoint, Radius);
			PointUV radialPoint = centerPoint.getRadialPoint(dimensionLineAngle, Radius);
			// A diameter five radii long each way always crosses the circle twice when the radius
			// is positive.
			LineUV diameterLine = new LineUV(centerPoint.getRadialPoint(dimensionLineAngle, 5 * Radius), centerPoint.getRadialPoint(oppositeAngle, 5 * Radius));
			Sequence intersections = circle.getIntersections(diameterLine);
			PointUV arcStart = clippedArc == null ? null : clippedArc.Start;
			PointUV arcEnd = clippedArc == null ? null : clippedArc.End;
			// Without an arc both crossings count as on the arc, so no extension arc is built.
			bool rightHanded = clippedArc == null || clippedArc.isRightHandRule();
			bool extendArc = true;
			
			if (!intersections.isEmpty())
			{
				PointUV firstIntersection = (PointUV) intersections.popFront();
				PointUV secondIntersection = (PointUV) intersections.popBack();
				bool firstOnArc = clippedArc == null || domainFinder.getDomain(clippedArc, firstIntersection) == DOMAIN_BOUNDARY;
				bool secondOnArc = clippedArc == null || domainFinder.getDomain(clippedArc, secondIntersection) == DOMAIN_BOUNDARY;
				// When both crossings lie on the arc, the one nearer the text keeps the arrow.
				if (firstOnArc && secondOnArc)
				{
					firstOnArc = textPoint.distance(firstIntersection) <= textPoint.distance(secondIntersection);
					secondOnArc = !firstOnArc;
				}
				
				if (firstOnArc)
				{
					if (clippedArc != null)
					{
						// The arrow moves to where a ray of two radii from the center meets the
						// arc, if it does.
						Sequence arcIntersections = clippedArc.getIntersections(new LineUV(centerPoint, centerPoint.getRadialPoint(dimensionLineAngle, 2 * Radius)));
						if (!arcIntersections.isEmpty() && arcIntersections.size() > 0)
							firstIntersection = (PointUV) arcIntersections.front();
					}
					firstArrowPoint = firstIntersection;
					extendArc = false;
				}
				else if (secondOnArc)
				{
					if (clippedArc != null)
					{
						Sequence arcIntersections = clippedArc.getIntersections(new LineUV(centerPoint, centerPoint.getRadialPoint(dimensionLineAngle, 2 * Radius)));
						if (!arcIntersections.isEmpty())
							secondIntersection = (PointUV) arcIntersections.front();
					}
					firstArrowPoint = secondIntersection;
					extendArc = false;
				}
			}
			
			// Left-handed arcs swap ends so the right-handed arcs built below span the same
			// region.
			if (!rightHanded)
			{
				PointUV temp = arcStart;
				arcStart = arcEnd;
				arcEnd = temp;
			}
			
			if (extendArc)
			{
				CircularArcUV arc1, arc2;
				// The extension starts at the arc end nearer the radial point.
				if (radialPoint.distance(arcStart) <= radialPoint.distance(arcEnd))
				{
					arc1 = new CircularArcUV(centerPoint, arcStart, radialPoint, true);
					arc2 = new CircularArcUV(centerPoint, radialPoint, arcStart, true);
				}
				else
				{
					arc1 = new CircularArcUV(centerPoint, radialPoint, arcEnd, true);
					arc2 = new CircularArcUV(centerPoint, arcEnd, radialPoint, true);
				}
				// Of the two right-handed arcs between the same points, the shorter is kept. For
				// example, 30 degrees beats 330.
				retVal = arc1.getLength() <= arc2.getLength() ? arc1 : arc2;
			}
			
			// Arcs of at most 0.000001 length are dropped when a valid figure is required.
			if (retVal != null && checkForValidFigure && retVal.getLength() <= 0.000001)
				retVal = null;
			
			return retVal;
		}
		
		/// <summary>Builds the extension arc from the dimensioned arc to the reference arrow point of a
		/// foreshortened radial dimension, or null when the arrow already lies on the arc.
		/// </summary>
		private CircularArcUV generateRadialForeshortenedExtendedArc(PointUV centerPoint, PointUV referenceArrowPoint, PointUV textPoint, bool checkForValidFigure, DomainFinder domainFinder)
		{
			CircularArcUV retVal = null;
			CircularArcUV arc = arcVisitor.Arc;
			CircularArcUV clippedArc = null;
			if (arc != null)
			{
				clippedArc = new CircularArcUV(arc.Center, arc.Start, arc.End, arc.isRightHandRule());
				clippedArc.applyTransform(ClippedCenterPointTransform);
			}
			
			// Same scheme as generateStandardExtendedArc, but along the ray through the reference
			// arrow point, and it never moves that point.
			AngleUV referenceAngle = centerPoint.findAngle(referenceArrowPoint);
			CircleUV circle = new CircleUV(centerPoint, Radius);
			LineUV radialLine = new LineUV(centerPoint, centerPoint.getRadialPoint(referenceAngle, 5 * Radius));
			Sequence intersections = circle.getIntersections(radialLine);
			PointUV arcStart = clippedArc == null ? null : clippedArc.Start;
			PointUV arcEnd = clippedArc == null ? null : clippedArc.End;
			bool rightHanded = clippedArc == null || clippedArc.isRightHandRule();
			bool extendArc = true;
			
			if (!intersections.isEmpty())
			{
				PointUV intersection = (PointUV) intersections.popFront();
				// Any crossing of the ray that lies on the arc, or having no arc at all, means no
				// extension is needed.
				if (clippedArc == null || domainFinder.getDomain(clippedArc, intersection) == DOMAIN_BOUNDARY)
				{
					extendArc = false;
				}
			}
			
			if (!rightHanded)
			{
				PointUV temp = arcStart;
				arcStart = arcEnd;
				arcEnd = temp;
			}
			
			if (extendArc)
			{
				CircularArcUV arc1, arc2;
				if (referenceArrowPoint.distance(arcStart) <= referenceArrowPoint.distance(arcEnd))
				{
					arc1 = new CircularArcUV(centerPoint, arcStart, referenceArrowPoint, true);
					arc2 = new CircularArcUV(centerPoint, referenceArrowPoint, arcStart, true);
				}
				else
				{
					arc1 = new CircularArcUV(centerPoint, referenceArrowPoint, arcEnd, true);
					arc2 = new CircularArcUV(centerPoint, arcEnd, referenceArrowPoint, true);
				}
				retVal = arc1.getLength() <= arc2.getLength() ? arc1 : arc2;
			}
			
			if (retVal != null && checkForValidFigure && retVal.getLength() <= 0.000001)
				retVal = null;
			
			return retVal;
		}
		
		private FigureUV generateRadialFigure(double paperSpaceScale, bool checkForValidFigure)
		{
			// Computes values shared by both radial generators and then hands the composite to one
			// of them.
			CompositeFigureUV resultComposite = new CompositeFigureUV();
			PointUV textPoint = TextPoint;
			// clipped center of the circle.
			PointUV localCenter = ClippedCenterPoint;
			double firstArrowheadLength = FirstArrowHead.Length * paperSpaceScale;
			double firstArrowheadOffsetLength = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
			double dimensionLineOvershoot = DimLineOvershoot * paperSpaceScale;
			// Overshoot falls back to the arrow offset times expandScale when shorter, as in the
			// linear case.
			dimensionLineOvershoot = dimensionLineOvershoot > firstArrowheadOffsetLength ? dimensionLineOvershoot : firstArrowheadOffsetLength * expandScale;
			PointUV dimensionLineEndPoint = getDimensionLinePoint(paperSpaceScale);
			PointUV shoulderEndPointLocal = DimensionFigureHelper.getShoulderEndPoint(TextOffset, TextPoint, bIgnoreHorizontalAboveGap);
			LineUV shoulderLineLocal = new LineUV(shoulderEndPointLocal, dimensionLineEndPoint);
			if (!Foreshortened)
			{
				// GENERATE NORMAL FIGURE
				generateStadardRadialFigure(resultComposite, localCenter, firstArrowheadLength, dimensionLineOvershoot, paperSpaceScale, dimensionLineEndPoint, shoulderLineLocal, textPoint, checkForValidFigure);
			}
			else
			{
				// GENERATE FORESHORTENED FIGURE
				generateForeshortenedRadialFigure(resultComposite, localCenter, firstArrowheadLength, dimensionLineOvershoot, paperSpaceScale, dimensionLineEndPoint, shoulderLineLocal, textPoint, checkForValidFigure);
			}
			
			// generate our underline for all types of radials.
			dimensionTextUnderline = DimensionFigureHelper.getDimensionTextUnderline(textOffset, shoulderEndPointLocal);
			resultComposite.addFigure(dimensionTextUnderline);
			resultComposite.addFigure(DimensionFigureHelper.getBasicToleranceBox(TextPoint));
			return resultComposite;
		}
		
		private void  generateStadardRadialFigure(CompositeFigureUV result, PointUV centerPoint, double firstArrowheadLength, double dimensionLineOvershoot, double paperSpaceScale, PointUV dimensionLineEndPoint, LineUV shoulderLineLocal, PointUV textPoint, bool checkForValidFigure)
		{
			
			DomainFinder domainFinder = new DomainFinder();
			AngleUV angle = getDimensionLineAngle(paperSpaceScale);
			
			RectangleUV textBox = GappedTextBox;
			int placement = AnnotationPlacement;
			// Above-aligned and above-horizontal text hang on a shoulder, so the leader is not cut
			// at the text box.
			bool appendingShoulder = placement == TEXT_PLACEMENT_ABOVE_ALIGNED ||
			                          placement == TEXT_PLACEMENT_ABOVE_HORIZONTAL;
			bool shoulderEaseMatrix = (placement != TEXT_PLACEMENT_INLINE && placement != TEXT_PLACEMENT_ABOVE_HORIZONTAL);
			
			
			double arrowOffset = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
			
			// Decides whether the arrow fits inside the circle; used only by the horizontal
			// placement below.
			bool clip = this.Radius > arrowOffset * expandScale;
			
			PointUV tPoint = centerPoint.getRadialPoint(angle, Radius);
			
			// tPoint starts on the circle and may be moved onto the real arc, and every case below
			// uses the moved point.
			CircularArcUV extendedArc = generateStandardExtendedArc(centerPoint, textPoint, angle, checkForValidFigure, domainFinder, ref tPoint);
			
			switch (DimLinePlacement)
			{
				case DimensionStyle.DIM_LINE_PLACE_DIAGONAL: 
					PointUV firstArrowPointDiagonal = tPoint;
					// A line from a point beyond the circle back to tPoint; circles around tPoint
					// pick the arrow base and the overshoot end on the outside.
					LineUV tempLineDiagonal = new LineUV(centerPoint.getRadialPoint(angle, 2 * Radius + firstArrowheadLength + dimensionLineOvershoot), tPoint);
					Sequence intersectionDiagonal = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLineDiagonal);
					if (!intersectionDiagonal.isEmpty())
					{
						firstArrowPointDiagonal = (PointUV) intersectionDiagonal.popFront();
					}
					AngleUV diagonalAngle = tPoint.findAngle(firstArrowPointDiagonal);
					firstArrowheadFigure = (FirstArrowHead.getFigure(tPoint, diagonalAngle, paperSpaceScale));
					double lengthToSubtractDiagonal = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
					PointUV endpointTempDiagonal = tPoint.getRadialPoint(diagonalAngle, lengthToSubtractDiagonal);
					LineUV arrowGapLineDiagonal = new LineUV(tPoint, endpointTempDiagonal);
					intersectionDiagonal = new CircleUV(tPoint, dimensionLineOvershoot).getIntersections(tempLineDiagonal);
					PointUV tPointDiagonal;
					if (intersectionDiagonal.isEmpty())
					{
						tPointDiagonal = new PointUV(firstArrowPointDiagonal);
					}
					else
					{
						tPointDiagonal = (PointUV) intersectionDiagonal.popFront();
					}
					
					if (TextOustideCircle)
					{
						dimensionLine1 = new LineUV(firstArrowPointDiagonal, dimensionLineEndPoint);
						
						// If the overshoot end is not on the leader, the leader is cut back to the
						// overshoot length.
						if (domainFinder.getDomain(dimensionLine1, tPointDiagonal) != DOMAIN_BOUNDARY)
						{
							dimensionLine1 = new LineUV(firstArrowPointDiagonal, tPointDiagonal);
						}
						if (!SuppressFirstDimensionLine)
						{
							if (!shoulderEaseMatrix)
							{
								shoulderLine = shoulderLineLocal;
								result.addFigure(shoulderLine);
							}
							result.addFigure(dimensionLine1);
						}
					}
					else
					{
						dimensionLine1 = new LineUV(firstArrowPointDiagonal, tPointDiagonal);
						if (!SuppressFirstDimensionLine)
						{
							result.addFigure(dimensionLine1);
						}
						
						tempLineDiagonal = new LineUV(centerPoint, tPoint);
						// Inline text inside the circle splits the center-to-arrow line at the
						// text box when the line crosses it twice.
						intersectionDiagonal = appendingShoulder ? null : tempLineDiagonal.getIntersections(textBox);
						
						if (!appendingShoulder && intersectionDiagonal.size() == 2 && !SuppressSecondDimensionLine)
						{
							dimensionLine1 = new LineUV(centerPoint, centerPoint.getClosestPoint(intersectionDiagonal));
							dimensionLine2 = new LineUV(tPoint, tPoint.getClosestPoint(intersectionDiagonal));
							result.addFigure(dimensionLine1);
							result.addFigure(dimensionLine2);
						}
					}
					result.addFigure(firstArrowheadFigure);
					arrow1GapGeneratingLine = arrowGapLineDiagonal;
					if (extendedArc != null)
					{
						result.addFigure(extendedArc);
						extensionArc = extendedArc;
					}
					break;
				
				case DimensionStyle.DIM_LINE_PLACE_HORIZONTAL: 
					// Horizontal placement puts the arrow base toward the center when the arrow
					// fits.
					LineUV tempLineHorizontal = new LineUV(centerPoint, tPoint);
					PointUV firstArrowPointHorizontal = tPoint;
					LineUV arrowGapLineHorizontal = null;
					if (clip)
					{
						Sequence intersectionHorizontal = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLineHorizontal);
						if (!intersectionHorizontal.isEmpty())
						{
							firstArrowPointHorizontal = (PointUV) intersectionHorizontal.popFront();
						}
						AngleUV horizontalAngle = tPoint.findAngle(firstArrowPointHorizontal);
						firstArrowheadFigure = (FirstArrowHead.getFigure(tPoint, horizontalAngle, paperSpaceScale));
						double lengthToSubtractHorizontal = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
						PointUV endpointTempHorizontal = tPoint.getRadialPoint(horizontalAngle, lengthToSubtractHorizontal);
						arrowGapLineHorizontal = new LineUV(tPoint, endpointTempHorizontal);
					}
					else
					{
						// When the arrow does not fit, a small circle of five percent of the
						// radius at the center stands in for it; radius 10 gives 0.5.
						firstArrowheadFigure = new CircleUV(centerPoint, Radius * 0.05);
					}
					
					if (TextOustideCircle)
					{
						dimensionLine1 = new LineUV(tPoint, dimensionLineEndPoint);
						dimensionLine2 = new LineUV(centerPoint, firstArrowPointHorizontal);
						if (!SuppressFirstDimensionLine)
						{
							if (!shoulderEaseMatrix)
							{
								shoulderLine = shoulderLineLocal;
								result.addFigure(shoulderLine);
							}
							result.addFigure(dimensionLine1);
							result.addFigure(firstArrowheadFigure);
							arrow1GapGeneratingLine = arrowGapLineHorizontal;
						}
						if (!SuppressSecondDimensionLine)
						{
							result.addFigure(dimensionLine2);
						}
					}
					else if (!clip)
					{
						if (!SuppressFirstDimensionLine)
						{
							result.addFigure(firstArrowheadFigure);
							arrow1GapGeneratingLine = arrowGapLineHorizontal;
						}
					}
					else
					{
						// A single box crossing leaves one line from the center and one from the
						// arrow; the one containing the text is replaced by the arrow side.
						Sequence intersection = appendingShoulder ? null : textBox.getIntersections(tempLineHorizontal);
						if (appendingShoulder || intersection.isEmpty())
						{
							if (!SuppressFirstDimensionLine)
							{
								dimensionLine1 = new LineUV(centerPoint, firstArrowPointHorizontal);
								if (domainFinder.getDomain(dimensionLine1, textPoint) != DOMAIN_BOUNDARY)
								{
									result.addFigure(dimensionLine1);
								}
								result.addFigure(firstArrowheadFigure);
								arrow1GapGeneratingLine = arrowGapLineHorizontal;
							}
						}
						else if (intersection.size() == 1)
						{
							PointUV pointI = (PointUV) intersection.popFront();
							dimensionLine1 = new LineUV(centerPoint, pointI);
							dimensionLine2 = new LineUV(firstArrowPointHorizontal, pointI);
							if (domainFinder.getDomain(dimensionLine1, textPoint) == DOMAIN_BOUNDARY)
							{
								dimensionLine1 = dimensionLine2;
							}
							if (!SuppressFirstDimensionLine)
							{
								result.addFigure(firstArrowheadFigure);
								result.addFigure(dimensionLine1);
								arrow1GapGeneratingLine = arrowGapLineHorizontal;
							}
						}
						else
						{
							dimensionLine1 = new LineUV(firstArrowPointHorizontal, firstArrowPointHorizontal.getClosestPoint(intersection));
							dimensionLine2 = new LineUV(centerPoint, centerPoint.getClosestPoint(intersection));
							if (!SuppressFirstDimensionLine)
							{
								result.addFigure(firstArrowheadFigure);
								result.addFigure(dimensionLine1);
								arrow1GapGeneratingLine = arrowGapLineHorizontal;
							}
							if (!SuppressSecondDimensionLine)
							{
								result.addFigure(dimensionLine2);
							}
						}
					}
					if (extendedArc != null)
					{
						result.addFigure(extendedArc);
						extensionArc = extendedArc;
					}
					break;
				
				default: 
					// Standard placement draws an outward arrow with a leader when the text is
					// outside, and an inward arrow when it is inside.
					if (TextOustideCircle)
					{
						LineUV tempLine2Standard = new LineUV(centerPoint.getRadialPoint(angle, 2 * Radius + firstArrowheadLength + dimensionLineOvershoot), tPoint);
						PointUV firstArrowPoint2Standard = tPoint;
						Sequence intersection2Standard = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLine2Standard);
						if (!intersection2Standard.isEmpty())
						{
							firstArrowPoint2Standard = (PointUV) intersection2Standard.popFront();
						}
			
						AngleUV firstArrowAngle2Standard = tPoint.findAngle(firstArrowPoint2Standard);
						firstArrowheadFigure = (FirstArrowHead.getFigure(tPoint, firstArrowAngle2Standard, paperSpaceScale));
						if (!SuppressFirstDimensionLine)
						{
							// The shoulder is added only when the leader end is more than one
							// arrow length from the tip.
							if (!shoulderEaseMatrix && dimensionLineEndPoint.distance(tPoint) > firstArrowheadLength)
							{
								shoulderLine = shoulderLineLocal;
								result.addFigure(shoulderLine);
							}
							dimensionLine1 = new LineUV(firstArrowPoint2Standard, dimensionLineEndPoint);
							
							result.addFigure(dimensionLine1);
							result.addFigure(firstArrowheadFigure);
							double lengthToSubtractStandard2 = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
							
							PointUV endpointTemp4 = tPoint.getRadialPoint(firstArrowAngle2Standard, lengthToSubtractStandard2);
							arrow1GapGeneratingLine = new LineUV(tPoint, endpointTemp4);
							if (extendedArc != null)
							{
								result.addFigure(extendedArc);
								extensionArc = extendedArc;
							}
						}
					}
					else
					{
						LineUV tempLine3Standard = new LineUV(centerPoint, tPoint);
						PointUV firstArrowPoint3Standard = tPoint;
						Sequence intersection3Standard = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLine3Standard);
						if (!intersection3Standard.isEmpty())
						{
							firstArrowPoint3Standard = (PointUV) intersection3Standard.popFront();
						}
			
						AngleUV firstArrowAngle3Standard = tPoint.findAngle(firstArrowPoint3Standard);
						firstArrowheadFigure = (FirstArrowHead.getFigure(tPoint, firstArrowAngle3Standard, paperSpaceScale));
			
						// Starts as an empty line so the field is set even when no second segment
						// is drawn.
						dimensionLine2 = new LineUV();
						intersection3Standard = appendingShoulder ? null : textBox.getIntersections(tempLine3Standard);
						if (!appendingShoulder && !intersection3Standard.isEmpty())
						{
							dimensionLine1 = new LineUV(firstArrowPoint3Standard, firstArrowPoint3Standard.getClosestPoint(intersection3Standard));
							if (domainFinder.getDomain(dimensionLine1, centerPoint) != DOMAIN_BOUNDARY)
							{
								dimensionLine2 = new LineUV(centerPoint, centerPoint.getClosestPoint(intersection3Standard));
							}
						}
						else
						{
							LineUV a = new LineUV(centerPoint, firstArrowPoint3Standard);
							LineUV b = new LineUV(dimensionLineEndPoint, firstArrowPoint3Standard);
							// Without a box crossing, the longer of the center line and the
							// leader-end line is drawn.
							dimensionLine1 = (a.getLength() >= b.getLength()) ? a : b;
						}
						if (extendedArc != null)
						{
							result.addFigure(extendedArc);
							extensionArc = extendedArc;
						}
						
						if (!SuppressFirstDimensionLine)
						{
							result.addFigure(firstArrowheadFigure);
							result.addFigure(dimensionLine1);
							double lengthToSubtractStandard = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
							PointUV endpointTemp = tPoint.getRadialPoint(firstArrowAngle3Standard, lengthToSubtractStandard);
							arrow1GapGeneratingLine = new LineUV(tPoint, endpointTemp);
						}
						if (!SuppressSecondDimensionLine)
						{
							result.addFigure(dimensionLine2);
						}
					}
					
					break;
				}
		}
		
		/// <summary>Intersects a dimension line with the text box, taking the text orientation into account.</summary>
		private Sequence intersectTextBox(LineUV dimLine, RectangleUV textBox, PointUV textPoint)
		{
			// Rotates the box corners about the text point by the text angle before intersecting,
			// unless that angle is zero.
			AngleUV textAngle = TextOrientationAngle;
			if (textAngle.Radians == 0)
			{
				return dimLine.getIntersections(textBox);
			}
			
			PointUV[] corners = textBox.asPointsClosed();
			TransformUV rotation = TransformUV.newRotationAboutPoint(textAngle, textPoint);
			for (int i = 0; i < corners.Length; i++)
			{
				corners[i] = rotation.transform(corners[i]);
			}
			PolyLineUV rotatedTextBox = new PolyLineUV(corners);
			return dimLine.getIntersections(rotatedTextBox);
		}
		
		private RectangleUV getTextBoxForIntersectionCalculations()
		{
			// Returns an unrotated copy, since intersectTextBox applies the text rotation itself.
			RectangleUV textBox = getTextBoxForCalculations();
			if (textBox.Angle.Radians != 0)
			{
				textBox = new RectangleUV(textBox.Start, textBox.Width, textBox.Height, AngleUV.fromRadians(0));
			}
			return textBox;
		}
		
		private void  addForeshortenedCenterMark(double foreShortenedeCenterMarkSize, PointUV falseCenterPointForCenterMark, CompositeFigureUV result)
		{
			// Draws a plus sign of the given total size. For example, size 2 gives lines from
			// minus 1 to plus 1 about the false center.
			double halfSize = foreShortenedeCenterMarkSize / 2;
			PointUV left = falseCenterPointForCenterMark.add(new PointUV(- halfSize, 0));
			PointUV right = falseCenterPointForCenterMark.add(new PointUV(halfSize, 0));
			PointUV top = falseCenterPointForCenterMark.add(new PointUV(0, halfSize));
			PointUV bottom = falseCenterPointForCenterMark.add(new PointUV(0, - halfSize));
			LineUV horizontalLine = new LineUV(left, right);
			LineUV verticalLine = new LineUV(top, bottom);
			result.addFigure(horizontalLine);
			result.addFigure(verticalLine);
		}
		
		private void  generateForeshortenedRadialFigure(CompositeFigureUV result, PointUV centerPoint, double firstArrowheadLength, double dimensionLineOvershoot, double paperSpaceScale, PointUV dimensionLineEndPoint, LineUV shoulderLineLocal, PointUV textPoint, bool checkForValidFigure)
		{
			// Foreshortened radial figure. Branches are diagonal placement, then horizontal or
			// standard with text inside, then standard with text outside.
			DomainFinder domainFinder = new DomainFinder();
			AngleUV angle = getDimensionLineAngle(paperSpaceScale);
			int placement = AnnotationPlacement;
			bool textOutside = TextOustideCircle;
			bool alignedAbove = placement == TEXT_PLACEMENT_ABOVE_ALIGNED;
			bool shoulderEaseMatrix = (placement != TEXT_PLACEMENT_INLINE && placement != TEXT_PLACEMENT_ABOVE_HORIZONTAL);
			double arrowOffset = FirstArrowHead.getEndpointOffsetLength(paperSpaceScale);
			double centerMarkSize = arrowOffset;
			PointUV tPoint = centerPoint.getRadialPoint(angle, Radius);
			// The double arrow fits when the foreshortened stretch exceeds the arrow offset times
			// expandScale. For radius 10 at 0.66, 3.4 must beat that product.
			bool doubleArrowFits = Radius * (1 - percentForeshortened) > arrowOffset * expandScale;
			PointUV foreshortenedPoint = centerPoint.getRadialPoint(angle, Radius * percentForeshortened);
			// Reset every generation; a jog near the false center may move it again below.
			falseCenterPointForCenterMark = foreshortenedPoint;
			PointUV arcReferencePoint = tPoint;
			ArrowHead doubleArrowHead = ForeshortenedDoubleArrowHead;
			double doubleArrowOffset = doubleArrowHead.getEndpointOffsetLength(paperSpaceScale);
			RectangleUV textBox = getTextBoxForIntersectionCalculations();
			double foreshortenedLength = Radius * (1 - percentForeshortened);
			// Cleared so stale heads from an earlier generation are not reported.
			secondArrowheadFigure = null;
			firstArrowheadFigure = null;
			
			// Diagonal branch: the arrow points outward from beyond the circle, and an overshoot
			// line extends it.
			if (DimLinePlacement == DimensionStyle.DIM_LINE_PLACE_DIAGONAL)
			{
				PointUV firstArrowPoint = tPoint;
				LineUV tempLine = new LineUV(centerPoint.getRadialPoint(angle, 2 * Radius + firstArrowheadLength + dimensionLineOvershoot), tPoint);
				Sequence intersections = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLine);
				if (!intersections.isEmpty())
				{
					firstArrowPoint = (PointUV) intersections.popFront();
				}
				AngleUV arrowAngle = tPoint.findAngle(firstArrowPoint);
				firstArrowheadFigure = FirstArrowHead.getFigure(tPoint, arrowAngle, paperSpaceScale);
				double lengthToSubtract = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
				PointUV endpointTemp = tPoint.getRadialPoint(arrowAngle, lengthToSubtract);
				arrow1GapGeneratingLine = new LineUV(tPoint, endpointTemp);
				intersections = new CircleUV(tPoint, dimensionLineOvershoot).getIntersections(tempLine);
				PointUV overshootPoint;
				if (intersections.isEmpty())
				{
					overshootPoint = new PointUV(firstArrowPoint);
				}
				else
				{
					overshootPoint = (PointUV) intersections.popFront();
				}
				
				if (textOutside)
				{
					extensionLine2 = new LineUV(firstArrowPoint, dimensionLineEndPoint);
					if (domainFinder.getDomain(extensionLine2, overshootPoint) != DOMAIN_BOUNDARY)
					{
						extensionLine2 = new LineUV(firstArrowPoint, overshootPoint);
					}
					if (!SuppressSecondExtensionLine)
					{
						if (!shoulderEaseMatrix)
						{
							shoulderLine = shoulderLineLocal;
							result.addFigure(shoulderLine);
						}
						result.addFigure(extensionLine2);
					}
				}
				else
				{
					extensionLine2 = new LineUV(firstArrowPoint, overshootPoint);
					// The overshoot line is drawn only for the double-arrow style when the text is
					// inside.
					if (!SuppressSecondExtensionLine && getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
					{
						result.addFigure(extensionLine2);
					}
					if (getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
					{
						// The double arrow sits at the false center pointing along the radius, and
						// its gap line replaces the first one.
						if (doubleArrowFits)
						{
							secondArrowheadFigure = doubleArrowHead.getFigure(foreshortenedPoint, angle, paperSpaceScale);
							result.addFigure(secondArrowheadFigure);
							double doubleArrowLength = doubleArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
							PointUV doubleArrowGapEnd = foreshortenedPoint.getRadialPoint(angle, doubleArrowLength);
							arrow1GapGeneratingLine = new LineUV(foreshortenedPoint, doubleArrowGapEnd);
						}
					}
					if (!SuppressFirstDimensionLine)
					{
						if (getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
						{
							PointUV doubleArrowEnd = foreshortenedPoint.getRadialPoint(angle, doubleArrowOffset);
							tempLine = new LineUV(doubleArrowEnd, tPoint);
							// Unless the text is aligned above, the leader from the double arrow
							// to the tip is split around the text box.
							intersections = alignedAbove ? null : intersectTextBox(tempLine, textBox, textPoint);
							if (!alignedAbove)
							{
								if (intersections.size() == 2)
								{
									dimensionLine2 = new LineUV(doubleArrowEnd, doubleArrowEnd.getClosestPoint(intersections));
									dimensionLine1 = new LineUV(tPoint, tPoint.getClosestPoint(intersections));
									result.addFigure(dimensionLine1);
									result.addFigure(dimensionLine2);
								}
								else if (intersections.size() == 1)
								{
									PointUV singlePoint = (PointUV) intersections.popBack();
									if (doubleArrowEnd.distance(singlePoint) > tPoint.distance(singlePoint))
									{
										dimensionLine2 = new LineUV(doubleArrowEnd, singlePoint);
										dimensionLine1 = new LineUV(tPoint, tPoint);
										result.addFigure(dimensionLine2);
									}
									else
									{
										dimensionLine1 = new LineUV(tPoint, singlePoint);
										dimensionLine2 = new LineUV(doubleArrowEnd, doubleArrowEnd);
										result.addFigure(dimensionLine1);
									}
								}
								else
								{
									if (domainFinder.getDomain(tempLine, textPoint) != DOMAIN_BOUNDARY)
									{
										dimensionLine1 = new LineUV(doubleArrowEnd, tPoint);
										dimensionLine2 = new LineUV(doubleArrowEnd, doubleArrowEnd);
										result.addFigure(dimensionLine1);
									}
									tempLine = new LineUV(centerPoint, foreshortenedPoint);
									intersections = intersectTextBox(tempLine, textBox, textPoint);
									if (intersections.size() == 2)
									{
										extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(intersections));
										result.addFigure(extensionLine1);
									}
								}
							}
							else
							{
								dimensionLine1 = new LineUV(doubleArrowEnd, tPoint);
								dimensionLine2 = new LineUV(doubleArrowEnd, doubleArrowEnd);
								result.addFigure(dimensionLine1);
							}
						}
						else
						{
							// Any style other than double arrow draws a jog. It is placed in
							// whichever gap around the text box is wide enough.
							AngleUV jogAngle = getDimensionStyle().radialForeshortenedJogAngle;
							// text size in points converted to millimetres
							double jogLength = getDimensionStyle().dimTextFont.SizeInPoints * 0.352777777;
							jogLength *= paperSpaceScale;
							VectorUV radialDirection = new VectorUV(foreshortenedPoint, tPoint);
							radialDirection = radialDirection.normalize();
							VectorUV textVector = new VectorUV(foreshortenedPoint, textPoint);
							double textProjection = radialDirection.dotProduct(textVector);
							double jogOffset = 0;
							bool shiftArrowSide = true;
							bool textBehindFalseCenter = false;
							bool drawLine = true;
							bool drawJog = false;
							// Horizontal extent of the jog. For example, 12 point text gives about
							// 4.23, and at 45 degrees a width of about 2.99.
							double jogWidth = System.Math.Abs(jogLength * System.Math.Cos(jogAngle.radians));
							tempLine = new LineUV(foreshortenedPoint, tPoint);
							intersections = intersectTextBox(tempLine, textBox, textPoint);
							// Clearances measure the free line on each side of the text box; with
							// one crossing only the side away from the text is measured.
							if (!intersections.isEmpty())
							{
								double outerClearance = 0;
								double innerClearance = 0;
								if (intersections.size() == 2)
								{
									PointUV innerClosest = foreshortenedPoint.getClosestPoint(intersections);
									outerClearance = tPoint.getClosestPoint(intersections).distance(tPoint);
									innerClearance = innerClosest.distance(foreshortenedPoint);
								}
								else if (foreshortenedPoint.distance(textPoint) < tPoint.distance(textPoint))
								{
									outerClearance = tPoint.getClosestPoint(intersections).distance(tPoint);
								}
								else
								{
									innerClearance = foreshortenedPoint.getClosestPoint(intersections).distance(foreshortenedPoint);
								}
								bool jogInInnerGap = false;
								bool jogInOuterGap = false;
								// The inner gap is preferred when both fit; otherwise no jog is
								// drawn.
								if (jogWidth < innerClearance)
								{
									jogInInnerGap = true;
								}
								else if (jogWidth < outerClearance)
								{
									jogInOuterGap = true;
								}
								else
								{
									drawJog = false;
								}
								if (jogInInnerGap)
								{
									// Jog offsets count from the false center. Inner clearance 2
									// gives 1; outer clearance 1 with length 3.4 gives 2.9.
									jogOffset = innerClearance / 2;
									shiftArrowSide = false;
									drawJog = true;
								}
								else if (jogInOuterGap)
								{
									jogOffset = foreshortenedLength - outerClearance / 2;
									drawJog = true;
								}
							}
							else if (textProjection >= 0)
							{
								drawLine = false;
								drawJog = false;
							}
							else
							{
								jogOffset = foreshortenedLength / 2;
								textBehindFalseCenter = true;
								if (foreshortenedPoint.distance(tPoint) > jogWidth)
								{
									drawJog = true;
								}
							}
							
							if (drawLine)
							{
								if (drawJog)
								{
									if (shiftArrowSide)
									{
										// Jog near the arrow: the outer segment runs parallel to
										// the radius, offset sideways by the jog rise.
										double jogProjection = jogLength * System.Math.Cos(jogAngle.radians);
										jogOffset += jogProjection / 2;
										PointUV jogStart = foreshortenedPoint.add(radialDirection.scale(jogOffset).asPoint());
										AngleUV jogDirection = AngleUV.fromRadians(angle.radians - AngleUV.PI.radians + jogAngle.radians);
										VectorUV jogVector = new VectorUV(jogLength * System.Math.Cos(jogDirection.radians), jogLength * System.Math.Sin(jogDirection.radians));
										PointUV jogEnd = jogStart.add(jogVector.asPoint());
										double radius = Radius;
										double jogRise = jogLength * System.Math.Sin(jogAngle.radians);
										// The shift keeps the tip on the circle. Radius 10 with
										// rise 3 moves the tip 0.461 inward and 3 sideways, since
										// 9.539 squared plus 9 is 100.
										VectorUV arrowShift = new VectorUV(-(radius - System.Math.Sqrt(radius * radius - jogRise * jogRise)), - jogRise);
										arrowShift = TransformUV.newRotation(angle).transform(arrowShift);
										tPoint = tPoint.add(arrowShift.asPoint());
										arcReferencePoint = tPoint;
										LineUV innerLine = new LineUV(foreshortenedPoint, jogStart);
										if (alignedAbove || textBehindFalseCenter)
										{
											dimensionLine2 = innerLine;
											result.addFigure(dimensionLine2);
										}
										else
										{
											intersections = intersectTextBox(innerLine, textBox, textPoint);
											if (intersections.size() == 2)
											{
												dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(intersections));
												dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(intersections));
												result.addFigure(dimensionLine2);
												result.addFigure(dimensionLineJogRemainder);
											}
											else if (intersections.size() == 1)
											{
												dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(intersections));
												dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
												result.addFigure(dimensionLineJogRemainder);
											}
										}
										LineUV jogLine = new LineUV(jogStart, jogEnd);
										dimensionLine1 = new LineUV(jogEnd, tPoint);
										result.addFigure(jogLine);
										result.addFigure(dimensionLine1);
										// The arrowhead and the extension line move with the tip.
										TransformUV translation = TransformUV.newTranslation(arrowShift.u, arrowShift.v);
										firstArrowheadFigure.applyTransform(translation);
										if (!SuppressSecondExtensionLine)
										{
											extensionLine2 = (LineUV) translation.transform((FigureUV) extensionLine2);
											result.addFigure(extensionLine2);
										}
										if (textBehindFalseCenter)
										{
											tempLine = new LineUV(centerPoint, foreshortenedPoint);
											intersections = intersectTextBox(tempLine, textBox, textPoint);
											if (intersections.size() == 2)
											{
												extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(intersections));
												result.addFigure(extensionLine1);
											}
										}
									}
									else
									{
										// Jog near the false center: the false center moves
										// sideways by the jog, which also moves the center mark
										// and the drag point.
										double jogProjection = jogLength * System.Math.Cos(jogAngle.radians);
										double originalOffset = jogOffset;
										jogOffset -= jogProjection / 2;
										PointUV jogStart = tPoint.add(radialDirection.scale(-(foreshortenedLength - jogOffset)).asPoint());
										AngleUV jogDirection = AngleUV.fromRadians(angle.radians - AngleUV.PI.radians + jogAngle.radians);
										VectorUV jogVector = new VectorUV(jogLength * System.Math.Cos(jogDirection.radians), jogLength * System.Math.Sin(jogDirection.radians));
										jogVector = jogVector.reverse();
										PointUV jogEnd = jogStart.add(jogVector.asPoint());
										PointUV shiftedFalseCenter = jogEnd.add(radialDirection.reverse().scale(originalOffset + System.Math.Abs(jogProjection)).asPoint());
										falseCenterPointForCenterMark = shiftedFalseCenter;
										LineUV outerLine = new LineUV(tPoint, jogStart);
										if (alignedAbove)
										{
											dimensionLine1 = outerLine;
											dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
											result.addFigure(dimensionLine1);
										}
										else
										{
											intersections = intersectTextBox(outerLine, textBox, textPoint);
											if (intersections.size() == 2)
											{
												dimensionLine1 = new LineUV(tPoint, tPoint.getClosestPoint(intersections));
												dimensionLine2 = new LineUV(jogStart, jogStart.getClosestPoint(intersections));
												result.addFigure(dimensionLine1);
												result.addFigure(dimensionLine2);
											}
											else if (intersections.size() == 1)
											{
												dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(intersections));
												dimensionLine1 = new LineUV(tPoint, tPoint);
												result.addFigure(dimensionLineJogRemainder);
											}
										}
										LineUV jogLine = new LineUV(jogStart, jogEnd);
										dimensionLine2 = new LineUV(jogEnd, shiftedFalseCenter);
										result.addFigure(jogLine);
										result.addFigure(dimensionLine2);
										if (!SuppressSecondExtensionLine)
										{
											result.addFigure(extensionLine2);
										}
									}
								}
								else
								{
									// Without a jog, the leader runs straight from the false
									// center to the tip, split around the text when needed.
									if (textBehindFalseCenter)
									{
										dimensionLine1 = new LineUV(foreshortenedPoint, tPoint);
										dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
										result.addFigure(dimensionLine1);
										tempLine = new LineUV(centerPoint, foreshortenedPoint);
										intersections = intersectTextBox(tempLine, textBox, textPoint);
										if (intersections.size() == 2)
										{
											extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(intersections));
											result.addFigure(extensionLine1);
										}
									}
									else
									{
										tempLine = new LineUV(foreshortenedPoint, tPoint);
										intersections = alignedAbove ? null : intersectTextBox(tempLine, textBox, textPoint);
										if (!alignedAbove)
										{
											if (intersections.size() == 2)
											{
												dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(intersections));
												dimensionLine1 = new LineUV(tPoint, tPoint.getClosestPoint(intersections));
												result.addFigure(dimensionLine1);
												result.addFigure(dimensionLine2);
											}
											else if (intersections.size() == 1)
											{
												PointUV singlePoint = (PointUV) intersections.popFront();
												if (tPoint.distance(singlePoint) < foreshortenedPoint.distance(singlePoint))
												{
													dimensionLine1 = new LineUV(tPoint, singlePoint);
													dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
													result.addFigure(dimensionLine1);
												}
												else
												{
													dimensionLine2 = new LineUV(foreshortenedPoint, singlePoint);
													dimensionLine1 = new LineUV(tPoint, tPoint);
													result.addFigure(dimensionLine2);
												}
											}
										}
										else
										{
											dimensionLine1 = new LineUV(foreshortenedPoint, tPoint);
											dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
											result.addFigure(dimensionLine1);
										}
									}
									if (!SuppressSecondExtensionLine)
									{
										result.addFigure(extensionLine2);
									}
								}
							}
							else if (!SuppressSecondExtensionLine)
							{
								result.addFigure(extensionLine2);
							}
						}
					}
				}
				// The head is added after the branch because every path above builds it.
				result.addFigure(firstArrowheadFigure);
				// The arc is referenced to the possibly shifted tip.
				CircularArcUV extendedArc = generateRadialForeshortenedExtendedArc(centerPoint, arcReferencePoint, textPoint, checkForValidFigure, domainFinder);
				if (extendedArc != null)
				{
					result.addFigure(extendedArc);
					extensionArc = extendedArc;
				}
				if (getDimensionStyle().radialForeshortenedIncludeCenterMark)
				{
					addForeshortenedCenterMark(centerMarkSize, falseCenterPointForCenterMark, result);
				}
			}
			else if (DimLinePlacement == DimensionStyle.DIM_LINE_PLACE_HORIZONTAL || DimLinePlacement == DimensionStyle.DIM_LINE_PLACE_STANDARD && !textOutside)
			{
				bool isStandardPlacement = DimLinePlacement == DimensionStyle.DIM_LINE_PLACE_STANDARD;
				bool drawArrow = false;
				bool drawDoubleArrow = false;
				// Arrows are drawn only with 10 percent spare room. For example, length 3.4 with
				// offset 1 and arrow 2.5: 3.85 is too long for both, 1.1 fits the double arrow
				// alone.
				if (getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
				{
					if (foreshortenedLength > 1.1 * (doubleArrowOffset + firstArrowheadLength))
					{
						drawArrow = true;
						drawDoubleArrow = true;
					}
					else if (foreshortenedLength > 1.1 * doubleArrowOffset)
					{
						drawDoubleArrow = true;
					}
				}
				else if (foreshortenedLength > 1.1 * firstArrowheadLength)
				{
					drawArrow = true;
				}
				
				// Text outside: a leader to the dimension line point starts at the tip.
				if (textOutside)
				{
					extensionLine2 = new LineUV(tPoint, dimensionLineEndPoint);
					if (!SuppressSecondExtensionLine)
					{
						if (!shoulderEaseMatrix)
						{
							shoulderLine = shoulderLineLocal;
							result.addFigure(shoulderLine);
						}
						result.addFigure(extensionLine2);
					}
				}
				
				// The first head stays null unless drawArrow builds it below.
				firstArrowheadFigure = null;
				PointUV arrowBase = tPoint;
				PointUV doubleArrowBase = foreshortenedPoint;
				LineUV arrowGapLine = null;
				if (drawArrow)
				{
					LineUV radialLine = new LineUV(centerPoint, tPoint);
					Sequence arrowIntersections = new CircleUV(tPoint, firstArrowheadLength).getIntersections(radialLine);
					if (!arrowIntersections.isEmpty())
					{
						arrowBase = (PointUV) arrowIntersections.popFront();
					}
					AngleUV arrowAngle = tPoint.findAngle(arrowBase);
					firstArrowheadFigure = FirstArrowHead.getFigure(tPoint, arrowAngle, paperSpaceScale);
					double lengthToSubtract = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
					PointUV endpointTemp = tPoint.getRadialPoint(arrowAngle, lengthToSubtract);
					arrowGapLine = new LineUV(tPoint, endpointTemp);
				}
				
				if (!SuppressFirstDimensionLine)
				{
					if (getDimensionStyle().radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow)
					{
						secondArrowheadFigure = null;
						if (drawDoubleArrow)
						{
							secondArrowheadFigure = doubleArrowHead.getFigure(foreshortenedPoint, angle, paperSpaceScale);
							result.addFigure(secondArrowheadFigure);
							double doubleArrowLength = doubleArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
							PointUV doubleArrowGapEnd = foreshortenedPoint.getRadialPoint(angle, doubleArrowLength);
							arrow1GapGeneratingLine = new LineUV(foreshortenedPoint, doubleArrowGapEnd);
							// The leader starts past the double arrow's tip offset.
							doubleArrowBase = foreshortenedPoint.getRadialPoint(angle, doubleArrowOffset);
						}
						if (drawArrow)
						{
							result.addFigure(firstArrowheadFigure);
							arrow1GapGeneratingLine = arrowGapLine;
						}
						
						if (textOutside)
						{
							dimensionLine1 = new LineUV(arrowBase, doubleArrowBase);
							dimensionLine2 = new LineUV(doubleArrowBase, doubleArrowBase);
							result.addFigure(dimensionLine1);
						}
						else if (!alignedAbove)
						{
							LineUV testLine = new LineUV(foreshortenedPoint, tPoint);
							// When the text is not on the leader, the whole leader is drawn;
							// otherwise it is split at the box.
							if (domainFinder.getDomain(testLine, textPoint) != DOMAIN_BOUNDARY)
							{
								dimensionLine1 = new LineUV(doubleArrowBase, arrowBase);
								dimensionLine2 = new LineUV(doubleArrowBase, doubleArrowBase);
								result.addFigure(dimensionLine1);
								if (!isStandardPlacement)
								{
									testLine = new LineUV(centerPoint, foreshortenedPoint);
									Sequence boxIntersections = intersectTextBox(testLine, textBox, textPoint);
									if (boxIntersections.size() == 2)
									{
										extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(boxIntersections));
										result.addFigure(extensionLine1);
									}
								}
							}
							else
							{
								testLine = new LineUV(arrowBase, doubleArrowBase);
								Sequence boxIntersections = intersectTextBox(testLine, textBox, textPoint);
								if (boxIntersections.size() == 2)
								{
									dimensionLine2 = new LineUV(doubleArrowBase, doubleArrowBase.getClosestPoint(boxIntersections));
									dimensionLine1 = new LineUV(arrowBase, arrowBase.getClosestPoint(boxIntersections));
									result.addFigure(dimensionLine1);
									result.addFigure(dimensionLine2);
								}
								else if (boxIntersections.size() == 1)
								{
									PointUV singlePoint = (PointUV) boxIntersections.popBack();
									if (doubleArrowBase.distance(textPoint) > arrowBase.distance(textPoint))
									{
										dimensionLine2 = new LineUV(doubleArrowBase, singlePoint);
										dimensionLine1 = new LineUV(arrowBase, arrowBase);
										result.addFigure(dimensionLine2);
									}
									else
									{
										dimensionLine1 = new LineUV(arrowBase, singlePoint);
										dimensionLine2 = new LineUV(doubleArrowBase, doubleArrowBase);
										result.addFigure(dimensionLine1);
									}
								}
							}
						}
						else
						{
							dimensionLine1 = new LineUV(doubleArrowBase, arrowBase);
							dimensionLine2 = new LineUV(doubleArrowBase, doubleArrowBase);
							result.addFigure(dimensionLine1);
						}
					}
					else
					{
						AngleUV jogAngle = getDimensionStyle().radialForeshortenedJogAngle;
						// text size in points converted to millimetres
						double jogLength = getDimensionStyle().dimTextFont.SizeInPoints * 0.352777777;
						jogLength *= paperSpaceScale;
						VectorUV radialDirection = new VectorUV(foreshortenedPoint, tPoint);
						radialDirection = radialDirection.normalize();
						VectorUV textVector = new VectorUV(foreshortenedPoint, textPoint);
						double textProjection = radialDirection.dotProduct(textVector);
						double jogOffset = 0;
						bool shiftArrowSide = true;
						bool textBehindFalseCenter = false;
						bool drawLine = true;
						bool drawJog = false;
						double jogWidth = System.Math.Abs(jogLength * System.Math.Cos(jogAngle.radians));
						// Text outside centers the jog in the stretch left after the arrow,
						// jogging near the false center.
						if (textOutside)
						{
							if (drawArrow)
							{
								// For example, length 3.4 and arrow 2.5 give an offset of 0.45.
								jogOffset = (foreshortenedLength - firstArrowheadLength) / 2;
								if (foreshortenedPoint.distance(arrowBase) > jogWidth)
								{
									drawJog = true;
								}
							}
							else
							{
								jogOffset = foreshortenedLength / 2;
								if (foreshortenedPoint.distance(tPoint) > jogWidth)
								{
									drawJog = true;
								}
							}
							textBehindFalseCenter = false;
							shiftArrowSide = false;
						}
						else
						{
							LineUV clearanceLine = new LineUV(foreshortenedPoint, arrowBase);
							Sequence clearanceIntersections = intersectTextBox(clearanceLine, textBox, textPoint);
							if (!clearanceIntersections.isEmpty())
							{
								double outerClearance = 0;
								double innerClearance = 0;
								if (clearanceIntersections.size() == 2)
								{
									PointUV innerClosest = foreshortenedPoint.getClosestPoint(clearanceIntersections);
									outerClearance = arrowBase.getClosestPoint(clearanceIntersections).distance(tPoint);
									innerClearance = innerClosest.distance(foreshortenedPoint);
								}
								else if (foreshortenedPoint.distance(textPoint) < arrowBase.distance(textPoint))
								{
									outerClearance = tPoint.getClosestPoint(clearanceIntersections).distance(tPoint);
								}
								else
								{
									innerClearance = foreshortenedPoint.getClosestPoint(clearanceIntersections).distance(foreshortenedPoint);
								}
								bool jogInInnerGap = false;
								bool jogInOuterGap = false;
								if (jogWidth < innerClearance)
								{
									jogInInnerGap = true;
								}
								else if (jogWidth < outerClearance)
								{
									jogInOuterGap = true;
								}
								else
								{
									drawJog = false;
								}
								if (jogInInnerGap)
								{
									jogOffset = innerClearance / 2;
									shiftArrowSide = false;
									drawJog = true;
								}
								else if (jogInOuterGap)
								{
									jogOffset = foreshortenedLength - outerClearance / 2;
									// With an arrow, the outer-gap offset also gives back the
									// arrow length.
									if (drawArrow)
									{
										jogOffset -= firstArrowheadLength;
									}
									drawJog = true;
								}
							}
							else if (textProjection >= 0)
							{
								drawLine = false;
								drawJog = false;
							}
							else
							{
								if (drawArrow)
								{
									jogOffset = (foreshortenedLength - firstArrowheadLength) / 2;
									if (foreshortenedPoint.distance(arrowBase) > jogWidth)
									{
										drawJog = true;
									}
								}
								else
								{
									jogOffset = foreshortenedLength / 2;
									if (foreshortenedPoint.distance(tPoint) > jogWidth)
									{
										drawJog = true;
									}
								}
								textBehindFalseCenter = true;
							}
						}
						
						if (drawLine)
						{
							if (drawJog)
							{
								if (shiftArrowSide)
								{
									double jogProjection = jogLength * System.Math.Cos(jogAngle.radians);
									jogOffset += jogProjection / 2;
									PointUV jogStart = foreshortenedPoint.add(radialDirection.scale(jogOffset).asPoint());
									AngleUV jogDirection = AngleUV.fromRadians(angle.radians - AngleUV.PI.radians + jogAngle.radians);
									VectorUV jogVector = new VectorUV(jogLength * System.Math.Cos(jogDirection.radians), jogLength * System.Math.Sin(jogDirection.radians));
									PointUV jogEnd = jogStart.add(jogVector.asPoint());
									double radius = Radius;
									double jogRise = jogLength * System.Math.Sin(jogAngle.radians);
									VectorUV arrowShift = new VectorUV(-(radius - System.Math.Sqrt(radius * radius - jogRise * jogRise)), - jogRise);
									arrowShift = TransformUV.newRotation(angle).transform(arrowShift);
									tPoint = tPoint.add(arrowShift.asPoint());
									// The arrow base moves with the tip so the outer segment ends
									// at the head.
									arrowBase = arrowBase.add(arrowShift.asPoint());
									arcReferencePoint = tPoint;
									LineUV innerLine = new LineUV(foreshortenedPoint, jogStart);
									if (alignedAbove || textBehindFalseCenter)
									{
										dimensionLine2 = innerLine;
										dimensionLineJogRemainder = new LineUV(jogStart, jogStart);
										result.addFigure(dimensionLine2);
									}
									else
									{
										Sequence innerIntersections = intersectTextBox(innerLine, textBox, textPoint);
										if (innerIntersections.size() == 2)
										{
											dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(innerIntersections));
											dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(innerIntersections));
											result.addFigure(dimensionLine2);
											result.addFigure(dimensionLineJogRemainder);
										}
										else if (innerIntersections.size() == 1)
										{
											dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(innerIntersections));
											dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
											result.addFigure(dimensionLineJogRemainder);
										}
									}
									LineUV jogLine = new LineUV(jogStart, jogEnd);
									dimensionLine1 = new LineUV(jogEnd, arrowBase);
									result.addFigure(jogLine);
									result.addFigure(dimensionLine1);
									TransformUV translation = TransformUV.newTranslation(arrowShift.u, arrowShift.v);
									if (drawArrow)
									{
										firstArrowheadFigure.applyTransform(translation);
										result.addFigure(firstArrowheadFigure);
										arrow1GapGeneratingLine = arrowGapLine;
									}
									if (textBehindFalseCenter && !isStandardPlacement)
									{
										LineUV centerLine = new LineUV(centerPoint, foreshortenedPoint);
										Sequence centerIntersections = intersectTextBox(centerLine, textBox, textPoint);
										if (centerIntersections.size() == 2)
										{
											extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(centerIntersections));
											result.addFigure(extensionLine1);
										}
									}
								}
								else
								{
									double jogProjection = jogLength * System.Math.Cos(jogAngle.radians);
									double originalOffset = jogOffset;
									jogOffset -= jogProjection / 2;
									PointUV jogStart = tPoint.add(radialDirection.scale(-(foreshortenedLength - jogOffset)).asPoint());
									AngleUV jogDirection = AngleUV.fromRadians(angle.radians - AngleUV.PI.radians + jogAngle.radians);
									VectorUV jogVector = new VectorUV(jogLength * System.Math.Cos(jogDirection.radians), jogLength * System.Math.Sin(jogDirection.radians));
									jogVector = jogVector.reverse();
									PointUV jogEnd = jogStart.add(jogVector.asPoint());
									PointUV shiftedFalseCenter = jogEnd.add(radialDirection.reverse().scale(originalOffset + System.Math.Abs(jogProjection)).asPoint());
									falseCenterPointForCenterMark = shiftedFalseCenter;
									LineUV outerLine = new LineUV(arrowBase, jogStart);
									// Text outside or aligned above draws the outer segment whole.
									if (alignedAbove || textOutside)
									{
										dimensionLine1 = outerLine;
										dimensionLineJogRemainder = new LineUV(jogStart, jogStart);
										result.addFigure(dimensionLine1);
									}
									else
									{
										Sequence outerIntersections = intersectTextBox(outerLine, textBox, textPoint);
										if (outerIntersections.size() == 2)
										{
											dimensionLine1 = new LineUV(arrowBase, arrowBase.getClosestPoint(outerIntersections));
											dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(outerIntersections));
											result.addFigure(dimensionLine1);
											result.addFigure(dimensionLineJogRemainder);
										}
										else if (outerIntersections.size() == 1)
										{
											dimensionLineJogRemainder = new LineUV(jogStart, jogStart.getClosestPoint(outerIntersections));
											dimensionLine1 = new LineUV(arrowBase, arrowBase);
											result.addFigure(dimensionLineJogRemainder);
										}
									}
									LineUV jogLine = new LineUV(jogStart, jogEnd);
									dimensionLine2 = new LineUV(jogEnd, shiftedFalseCenter);
									result.addFigure(jogLine);
									result.addFigure(dimensionLine2);
									if (drawArrow)
									{
										result.addFigure(firstArrowheadFigure);
										arrow1GapGeneratingLine = arrowGapLine;
									}
								}
							}
							else
							{
								if (textOutside)
								{
									dimensionLine1 = new LineUV(foreshortenedPoint, arrowBase);
									dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
									result.addFigure(dimensionLine1);
								}
								else if (textBehindFalseCenter)
								{
									dimensionLine1 = new LineUV(foreshortenedPoint, arrowBase);
									dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
									result.addFigure(dimensionLine1);
									if (!isStandardPlacement)
									{
										LineUV centerLine = new LineUV(centerPoint, foreshortenedPoint);
										Sequence centerIntersections = intersectTextBox(centerLine, textBox, textPoint);
										if (centerIntersections.size() == 2)
										{
											extensionLine1 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(centerIntersections));
											result.addFigure(extensionLine1);
										}
									}
								}
								else
								{
									LineUV leaderLine = new LineUV(foreshortenedPoint, arrowBase);
									Sequence leaderIntersections = alignedAbove ? null : intersectTextBox(leaderLine, textBox, textPoint);
									if (!alignedAbove)
									{
										if (leaderIntersections.size() == 2)
										{
											dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint.getClosestPoint(leaderIntersections));
											dimensionLine1 = new LineUV(arrowBase, arrowBase.getClosestPoint(leaderIntersections));
											result.addFigure(dimensionLine1);
											result.addFigure(dimensionLine2);
										}
										else if (leaderIntersections.size() == 1)
										{
											PointUV singlePoint = (PointUV) leaderIntersections.popFront();
											if (arrowBase.distance(singlePoint) < foreshortenedPoint.distance(singlePoint))
											{
												dimensionLine1 = new LineUV(arrowBase, singlePoint);
												dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
												result.addFigure(dimensionLine1);
											}
											else
											{
												dimensionLine2 = new LineUV(foreshortenedPoint, singlePoint);
												dimensionLine1 = new LineUV(arrowBase, arrowBase);
												result.addFigure(dimensionLine2);
											}
										}
									}
									else
									{
										dimensionLine1 = new LineUV(foreshortenedPoint, arrowBase);
										dimensionLine2 = new LineUV(foreshortenedPoint, foreshortenedPoint);
										result.addFigure(dimensionLine1);
									}
								}
								if (drawArrow)
								{
									result.addFigure(firstArrowheadFigure);
									arrow1GapGeneratingLine = arrowGapLine;
								}
							}
						}
					}
				}
				// Shared tail of this branch: extension arc, then optional center mark.
				CircularArcUV extendedArc = generateRadialForeshortenedExtendedArc(centerPoint, arcReferencePoint, textPoint, checkForValidFigure, domainFinder);
				if (extendedArc != null)
				{
					result.addFigure(extendedArc);
					extensionArc = extendedArc;
				}
				if (getDimensionStyle().radialForeshortenedIncludeCenterMark)
				{
					addForeshortenedCenterMark(centerMarkSize, falseCenterPointForCenterMark, result);
				}
			}
			else
			{
				// Standard placement with text outside: one leader from the arrow base to the
				// dimension line point.
				LineUV tempLine = new LineUV(centerPoint.getRadialPoint(angle, 2 * Radius + firstArrowheadLength + dimensionLineOvershoot), tPoint);
				PointUV firstArrowPoint = tPoint;
				Sequence intersections = new CircleUV(tPoint, firstArrowheadLength).getIntersections(tempLine);
				if (!intersections.isEmpty())
				{
					firstArrowPoint = (PointUV) intersections.popFront();
				}
				AngleUV arrowAngle = tPoint.findAngle(firstArrowPoint);
				firstArrowheadFigure = FirstArrowHead.getFigure(tPoint, arrowAngle, paperSpaceScale);
				if (!SuppressSecondExtensionLine)
				{
					if (!shoulderEaseMatrix)
					{
						shoulderLine = shoulderLineLocal;
						result.addFigure(shoulderLine);
					}
					extensionLine2 = new LineUV(firstArrowPoint, dimensionLineEndPoint);
					// Zero-length lines keep the dimension line fields set even though nothing is
					// drawn for them.
					dimensionLine1 = new LineUV(firstArrowPoint, firstArrowPoint);
					dimensionLine2 = new LineUV(firstArrowPoint, firstArrowPoint);
					result.addFigure(extensionLine2);
					result.addFigure(firstArrowheadFigure);
					double lengthToSubtract = FirstArrowHead.Length * paperSpaceScale * ARROW_GAP_GENERATION_EXPANSION_FACTOR;
					PointUV endpointTemp = tPoint.getRadialPoint(arrowAngle, lengthToSubtract);
					arrow1GapGeneratingLine = new LineUV(tPoint, endpointTemp);
					// The extension arc is built only when the second extension line is shown.
					CircularArcUV extendedArc = generateRadialForeshortenedExtendedArc(centerPoint, arcReferencePoint, textPoint, checkForValidFigure, domainFinder);
					if (extendedArc != null)
					{
						result.addFigure(extendedArc);
						extensionArc = extendedArc;
					}
				}
				if (getDimensionStyle().radialForeshortenedIncludeCenterMark)
				{
					addForeshortenedCenterMark(centerMarkSize, falseCenterPointForCenterMark, result);
				}
			}
		}
		
		private PointUV getDimensionLinePoint(double paperSpaceScale)
		{
			// Gives the leader end next to the text, from the current offset, angle and clipped
			// center.
			return DimensionFigureHelper.getDimensionLinePoint(TextOffset, TextPoint, TextOustideCircle, dimensionLineAngle, ClippedCenterPoint, paperSpaceScale, bIgnoreHorizontalAboveGap);
		}
		
		private void  setShoulderEndPoints(PointUV shoulderStartPoint, PointUV shoulderEndPoint)
		{
			// Both are written together so a stale pair never mixes with a new one.
			this.shoulderStartPoint = shoulderStartPoint;
			this.shoulderEndPoint = shoulderEndPoint;
		}
		
		/// <summary>Supplies the arc being dimensioned, if any.</summary>
		[System.Serializable]
		internal abstract class ArcVisitor
		{
			/// <summary>
			/// Returns the arc being dimensioned, or null when there is none.
			/// </summary>
			internal abstract CircularArcUV Arc
			{
				get;
			}
		}
		
		/// <summary>
		/// Default visitor that reads the enclosing dimension's producer on every call.
		/// </summary>
		internal class CircularArcVisitor:CircularDimensionUV.ArcVisitor
		{
			private CircularDimensionUV enclosingInstance;
			
			public CircularArcVisitor(CircularDimensionUV enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			internal override CircularArcUV Arc
			{
				get
				{
					if (enclosingInstance.arcProducer == null)
					{
						return null;
					}
					// The producer is asked for its figure with a null argument.
					FigureUV figure = enclosingInstance.arcProducer.getPlanarFigure(null);
					// A figure that is not a circular arc yields null, which makes
					// canBeRadialOrDiametric false.
					return figure as CircularArcUV;
				}
			}
		}
	}
}
