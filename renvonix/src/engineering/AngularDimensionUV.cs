/*
 * Models an angular dimension between two axes in the UV plane: it keeps the two bounding axes and
 * two witness points in owned holders, a bit-packed angle status, and the text position as an
 * angle and arc radius about the axes' intersection. Setting the text point derives the text
 * angle, arc radius and quadrant bits from it. Later, resetCachedData compares cached copies of
 * the axes and points to detect edits, then re-places the text by keeping the arc's offset from a
 * witness point and the text's fractional position between the axes. calculateMeasurement turns
 * the axes and status bits into the measured angle in radians. Figure generation runs a
 * FigureMaker, which computes arrow points, arrowheads and arc pieces clipped around the text box
 * for inside, outside, smart or over-180 placement, and writes extension lines, arcs, gap lines
 * and arrowhead figures back onto the dimension.
 */
namespace com.renvonix.engineering
{
	using System;
	using com.renvonix.geometry;
	using com.renvonix.utils;
	using com.objectspace.jgl;
	using com.objectspace.jgl.algorithms;
	using Array = com.objectspace.jgl.Array;

	/// <summary>
	/// The AngularDimensionUV class encapsulates the information needed to generate an Angular Dimension.PointUV As such it can generate a
	/// FigureUV for rendering, and can be exported to various data exchange formats.
	/// 
	/// The AngularDimensionUV class is a superclass of a generic CPMAngle. It is balanced for two dimensional drawings.
	/// </summary>
	public sealed class AngularDimensionUV : DimensionUV
	{
		/// <summary>
		/// represents status of the angular dimension.
		/// </summary>
		private int angleStatus;

		/// <summary>
		/// Axis holders for the two bounding axes; InitBlock fills each with a fresh holder owned
		/// by this dimension before any other member runs, so StartAxis, EndAxis and findCenter can
		/// dereference them.
		/// </summary>
		private OwnedAxisHolderUV startAxisHolder;
		private OwnedAxisHolderUV endAxisHolder;
		/// <summary>
		/// Holders for the witness points the extension lines start from; FigureMaker projects each
		/// onto its axis and clips it before drawing.
		/// </summary>
		private OwnedPointHolderUV startPointHolder;
		private OwnedPointHolderUV endPointHolder;
		/// <summary>
		/// Radius of the dimension arc about the center. calculateArcRadius derives it from the
		/// text point, updateTextPositionParameters from the stored extension distance, and
		/// FigureMaker places both arrow points at this distance.
		/// </summary>
		private double dimensionArcRadius;
		/// <summary>
		/// When true, calculateMeasurement measures from the start axis angle to the end axis angle
		/// over 0..2π, and neither it nor FigureMaker.initFields reads the quadrant bits.
		/// </summary>
		private bool allowAngleGreaterThan180 = false;
		/// <summary>
		/// Direction from the clipped center to the text; getTextPoint rebuilds the text location
		/// from this angle and dimensionArcRadius rather than returning the stored textPoint.
		/// </summary>
		private AngleUV textPositionAngle = AngleUV.ZERO;

		/// <summary>
		/// Last point given to the TextPoint setter; the getter does not return it, but
		/// calculateArcRadius and calculatePositioningParameters read it.
		/// </summary>
		private PointUV textPoint;
		/// <summary>
		/// Arrowhead figures from the last figure generation, index 0 for the first arrow and 1 for
		/// the second; they are not serialized, so generateArrowHeadFigures generates a figure
		/// again when the array is null.
		/// </summary>
		[NonSerialized]
		private FigureUV[] arrowHeadFigures;
		/// <summary>
		/// Copies of the axes and witness points as last seen; resetCachedData compares them with
		/// the holders' current values to detect edits made directly through the holders.
		/// </summary>
		[NonSerialized]
		private AxisUV cachedStartAxis;
		[NonSerialized]
		private AxisUV cachedEndAxis;
		[NonSerialized]
		private PointUV cachedStartPt;
		[NonSerialized]
		private PointUV cachedEndPt;
		/// <summary>
		/// Arc radius minus the center's distance to whichever witness point is farther from the
		/// center; null until calculatePositioningParameters runs with a center, and
		/// updateTextPositionParameters does nothing while it is null.
		/// </summary>
		[NonSerialized]
		private double? extensionDistance;
		/// <summary>
		/// True when extensionDistance was measured from the start point, including a tie in
		/// distance; false when it was measured from the end point.
		/// </summary>
		[NonSerialized]
		private bool extDistFromStartPt;
		/// <summary>
		/// Text angle as a fraction of the sweep from the start axis angle to the end axis angle,
		/// e.g. 0.5 puts the text midway; null until computed, and an infinite value is not
		/// applied.
		/// </summary>
		[NonSerialized]
		private double? relativeTextAnglePosition;


		/// <summary>
		/// This property represents the Angle that is being controlled by the Linear DimensionUV.PointUV The angle status
		/// is composed of several bit fields. The first three contain the directionality of each of the
		/// bounding AxesUV. A zero or one represents positive or negative respectively. The next field
		/// indicates whether or not the angle that is being constrained should be one that is greater
		/// than 180 degrees. The last field indicates whether the region contained by the Angular
		/// DimensionUV.PointUV is positive or negative.
		/// </summary>
		public int AngleStatus
		{
			get
			{
				return this.angleStatus;
			}

			// Stores the bits as given, with no recalculation: bit 1 start positive, bit 2 end
			// positive, bit 4 clockwise, and bit 8 locks the other bits against
			// determineQuadrantDirection.
			set
			{
				this.angleStatus = value;
			}
		}

		/// <summary>
		/// Builds a new sequence on each call, start holder before end holder, leaving out a null
		/// holder.
		/// </summary>
		public override Sequence AxisHolders
		{
			get
			{
				Sequence axesHolders = new Array();
				if (startAxisHolder != null)
				{
					axesHolders.add(startAxisHolder);
				}
				if (endAxisHolder != null)
				{
					axesHolders.add(endAxisHolder);
				}
				return axesHolders;
			}
		}

		/// <summary>
		/// This property represents the measurement being constrained by the Angular DimensionUV.PointUV This
		/// number typically shows up in the Angular DimensionUV.PointUV right aligned above the dimension
		/// arc.
		/// </summary>
		public AngleUV DisplayAngle
		{
			get
			{
				// The value returned by Calculator.calculate is read as radians.
				return AngleUV.fromRadians(Calculator.calculate(-1));
			}
		}

		/// <summary>
		/// This dimension owns no double value holders, so a new empty sequence is returned each
		/// time.
		/// </summary>
		public override Sequence DoubleValueHolders
		{
			get
			{
				return new Array();
			}
		}

		/// <summary>
		/// This property represents the end AxisUV of the Angular DimensionUV.PointUV The end AxisUV has an
		/// OwnedAxisHolder to hold information, however only the AxisUV will be visible,
		/// since the OwnedAxisHolder returns usage information strings as empty.
		/// </summary>
		public AxisUV EndAxis
		{
			get
			{
				// Returns the holder's current axis, not the cached copy used for change
				// detection.
				return this.endAxisHolder.getAxis();
			}
		}

		/// <summary>
		/// This property represents the end AxisHolder of the Angular DimensionUV.PointUV This OwnedAxisHolder has
		/// information only accessible to the component and not the DimensionUV, therefore it will not be
		/// seen by the DimensionUV.PointUV
		/// </summary>
		public OwnedAxisHolderUV EndAxisHolder
		{
			get
			{
				return this.endAxisHolder;
			}

			set
			{
				// The value must be non-null, since its Owner is set at once. Caching a copy of
				// the new axis means the next resetCachedData sees no change, so this assignment
				// does not re-place the text.
				this.endAxisHolder = value;
				value.Owner = this;
				this.cachedEndAxis = value.getAxis().copy();
			}
		}

		/// <summary>
		/// This property represents the end PointHolder of the Angular DimensionUV.PointUV This OwnedPointHolder has
		/// information only accessible to the component and not the DimensionUV, therefore it will not be
		/// seen by the DimensionUV.PointUV
		/// </summary>
		public OwnedPointHolderUV EndPointHolder
		{
			get
			{
				return this.endPointHolder;
			}
			set
			{
				// As with the axis holders, the cached copy stops this assignment from counting as
				// an edit in resetCachedData; a null value fails at the Owner assignment.
				this.endPointHolder = value;
				value.Owner = this;
				this.cachedEndPt = value.getPoint().copy();
			}
		}


		/// <summary>
		/// This attribute represents Radius of the Dimension's arc.
		/// </summary>
		public double DimensionArcRadius
		{
			get
			{
				return dimensionArcRadius;
			}

			set
			{
				// Recomputing the positioning parameters stores the extension distance relative to
				// the new radius, so later axis or point edits keep this radius's offset from the
				// witness point; without a center nothing is recomputed.
				this.dimensionArcRadius = value;
				calculatePositioningParameters(findCenter(true));
			}
		}

		/// <summary>
		/// This is a public class service that provides access to a ArrayList of OwnedPointHolders. The
		/// OwnedPointHolders may be used to place entity, address, or internal placeholder name
		/// information onto the owned point. These OwnedPointHolders can then be shown when generating
		/// the extension line FigureUV.PointUV The PointHolders ArrayListUV is reset per Entity.
		/// </summary>
		public override Sequence PointHolders
		{
			get
			{
				Sequence pointsHolders = new Array();
				// New sequence per call, start holder first, null holders left out;
				// getOwnedValueHolders copies from it.
				if (startPointHolder != null)
				{
					pointsHolders.add(startPointHolder);
				}
				if (endPointHolder != null)
				{
					pointsHolders.add(endPointHolder);
				}
				return pointsHolders;
			}
		}

		/// <summary>
		/// This property represents the start AxisUV of the Angular DimensionUV.PointUV The start AxisUV has an
		/// OwnedAxisHolder to hold information, however only the AxisUV will be visible,
		/// since the OwnedAxisHolder returns usage information strings as empty.
		/// </summary>
		public AxisUV StartAxis
		{
			get
			{
				// Returns the holder's current axis; resetCachedData compares it against
				// cachedStartAxis.
				return this.startAxisHolder.getAxis();
			}
		}

		/// <summary>
		/// This property represents the start AxisHolder of the Angular DimensionUV.PointUV This OwnedAxisHolder has
		/// information only accessible to the component and not the DimensionUV, therefore it will not be
		/// seen by the DimensionUV.PointUV
		/// </summary>
		public OwnedAxisHolderUV StartAxisHolder
		{
			get
			{
				return this.startAxisHolder;
			}
			set
			{
				// Owner is set and a copy cached as in EndAxisHolder, so assignment alone never
				// triggers a text re-placement.
				this.startAxisHolder = value;
				value.Owner = this;
				this.cachedStartAxis = value.getAxis().copy();
			}
		}

		/// <summary>
		/// This property represents the start PointHolder of the Angular DimensionUV.PointUV This OwnedPointHolder has
		/// information only accessible to the component and not the DimensionUV, therefore it will not be
		/// seen by the DimensionUV.PointUV
		/// </summary>
		public OwnedPointHolderUV StartPointHolder
		{
			get
			{
				return this.startPointHolder;
			}
			set
			{
				// The cached copy keeps resetCachedData from treating this assignment as a moved
				// witness point.
				this.startPointHolder = value;
				value.Owner = this;
				this.cachedStartPt = value.getPoint().copy();
			}
		}

		public AngleUV TextAngle
		{
			get
			{
				return this.textPositionAngle;
			}
			set
			{
				// Only stores the angle; the arc radius, positioning parameters and quadrant bits
				// are not recalculated here.
				this.textPositionAngle = value;
			}
		}

		public override AngleUV TextOrientationAngle
		{
			get
			{
				// Horizontal text is not rotated; otherwise the text follows the arc's tangent at
				// the text angle, a quarter turn from the radial direction, passed through
				// getViewableAngle.
				if (AnnotationPlacement == DimensionStyle.ANNOTATION_PLACEMENT.HORIZONTAL)
				{
					return AngleUV.ZERO;
				}
				else
				{
					return this.getViewableAngle(textPositionAngle.add(AngleUV.HALF_PI));
				}
			}
		}

		/// <summary>
		/// Rebuilds the text location from the text angle and arc radius about the clipped center,
		/// adding the parallel-above offset for angles up to π and subtracting it beyond, which
		/// undoes the offset calculateArcRadius removed. Example: text set 10 from the center at
		/// 45° with offset 2 stores radius 8, and this returns the point 8 + 2 = 10 along 45°. With
		/// no center it returns the midpoint of the two witness points.
		/// </summary>
		private PointUV getTextPoint(double? overrideScaleFactor)
		{
			PointUV center = findCenter(true);
			if (center != null)
			{
				center = getClippedCenterPoint(center);
			}
			double transOffset = textPositionAngle.radians <= AngleUV.PI.radians ? calculateParallelAboveTextOffset(overrideScaleFactor) : -calculateParallelAboveTextOffset(overrideScaleFactor);
			if (center != null)
			{
				return center.getRadialPoint(this.textPositionAngle, this.dimensionArcRadius + transOffset);
			}
			else
			{
				return this.startPointHolder.getPoint().midPoint(this.endPointHolder.getPoint());
			}
		}

		/// <summary>
		/// The property represents the point that determines text position and text readability
		/// for each of the other DimensionUV.PointUV types.
		/// </summary>
		public override PointUV TextPoint
		{
			get
			{
				return getTextPoint(null);
			}
			set
			{
				// The raw point is stored, then turned into text angle, arc radius, positioning
				// parameters and quadrant bits; the axes and witness points must already be set,
				// since the center comes from them.
				this.textPoint = value;
				calculateArcRadius();
			}
		}

		/// <summary>
		/// Write-only switch; changing it does not regenerate figures or recompute the text
		/// position by itself.
		/// </summary>
		public bool AllowAngleGreaterThan180
		{
			set
			{
				allowAngleGreaterThan180 = value;
			}
		}

		/// <summary>
		/// Bit 2: when set, the second arrow lies along the end axis direction; when clear,
		/// FigureMaker turns that direction by π.
		/// </summary>
		private bool EndPositive
		{
			get
			{
				return (this.angleStatus & 2) == 2;
			}
		}

		/// <summary>
		/// Bit 8: once set, as by fixQuadrantDirection, determineQuadrantDirection returns without
		/// touching the other bits.
		/// </summary>
		private bool Set
		{
			get
			{
				return (this.angleStatus & 8) == 8;
			}
		}

		/// <summary>
		/// Bit 1: when set, the first arrow lies along the start axis direction; when clear,
		/// FigureMaker turns that direction by π.
		/// </summary>
		private bool StartPositive
		{
			get
			{
				return (this.angleStatus & 1) == 1;
			}
		}

		/// <summary>
		/// Bit 4: when clear, FigureMaker.initFields swaps the start and end points and the two
		/// arrow points before building arcs.
		/// </summary>
		private bool Clockwise
		{
			get
			{
				return (this.angleStatus & 4) == 4;
			}
		}


		/// <summary>
		/// Default Constructor for cloning and serialization.PointUV
		/// </summary>
		/// <param name="dimStyle"> dimensionstyle of the dimension </param>
		/// <param name="headerProperties"> header properties of the dimension </param>
		public AngularDimensionUV(DimensionStyle dimStyle, EntityHeaderProperties headerProperties) : base(dimStyle, headerProperties)
		{
			// Creates four empty owned holders; findCenter and the figure code read their axes and
			// points, which are assigned later through modifyDimension or the holder setters.
			InitBlock();
		}

		/// <summary>
		/// Constructor for creating Dimensions for Annotations
		/// </summary>
		/// <param name="dimStyle"> dimensionstyle of the dimension </param>
		/// <param name="measurementAnnotation"> the measurement annotation </param>
		/// <param name="headerProperties"> header properties of the dimension </param>
		public AngularDimensionUV(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties) : base(dimStyle, measurementAnnotation, headerProperties)
		{
			InitBlock();
		}

		public AngularDimensionUV(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties, int angleStatus, AxisUV startAxis, AxisUV endAxis, PointUV startPoint, PointUV endPoint, PointUV textPoint) : base(dimStyle, measurementAnnotation, headerProperties)
		{
			InitBlock();
			// angleStatus is set before modifyDimension because the TextPoint setter inside it
			// ends in determineQuadrantDirection: with bit 8 set the given quadrant bits are kept,
			// otherwise they are recomputed from the text point.
			this.angleStatus = angleStatus;
			modifyDimension(startAxis, endAxis, startPoint, endPoint, textPoint);
		}

		private void InitBlock()
		{
			// Each holder is created with this dimension as owner; every constructor calls this
			// first.
			startAxisHolder = new OwnedAxisHolderUV(this);
			endAxisHolder = new OwnedAxisHolderUV(this);
			startPointHolder = new OwnedPointHolderUV(this);
			endPointHolder = new OwnedPointHolderUV(this);
		}

		/// <summary>
		/// Moves the text point onto the dimension arc that passes through the given point,
		/// keeping the current text angle.
		/// </summary>
		/// <param name="alignmentPoint">  The point the dimension arc should pass through </param>
		public override void alignTextPointThroughPoint(PointUV alignmentPoint)
		{
			// Uses findCenter with its collinear fallback; parallel axes outside that fallback
			// leave the text point unchanged. Example: center (0,0), text angle 90°, alignment
			// point (3,4) give a distance of 5, so the new text point is (0,5), and the TextPoint
			// setter then rederives radius and quadrant bits.
			PointUV center = findCenter(true);
			if (center != null)
			{
				double radius = alignmentPoint.distance(center);
				this.TextPoint = center.getRadialPoint(this.TextAngle, radius);
			}
		}


		/// <summary>
		/// Returns a transformed copy of angular DimensionUV.PointUV using the passed arguments.
		/// </summary>
		/// <param name="transform">  The transform which is applied to the Axes and points which define the DimensionUV.PointUV </param>
		/// <param name="targetDimStyle">  The transformed DimensionUV.PointUV's dimensionStyle </param>
		/// <param name="sourceDimAnnotation">  The transformed DimensionUV.PointUV's DimensionAnnotation </param>
		/// <returns>  A Transformed copy of this DimensionUV.PointUV </returns>
		public override DimensionUV copyTransform(TransformUV transform, DimensionStyle targetDimStyle, DimensionAnnotation sourceDimAnnotation)
		{
			// Keeps the transformed text point rather than rebuilding it from the source's text
			// angle and radius.
			return copyTransform(transform, targetDimStyle, sourceDimAnnotation, false);
		}

		/// <summary>
		/// Returns a transformed copy of angular DimensionUV.PointUV using the passed arguments.
		/// </summary>
		/// <param name="transform">  The transform which is applied to the Axes and points which define the DimensionUV.PointUV </param>
		/// <param name="targetDimStyle">  The transformed DimensionUV.PointUV's dimensionStyle </param>
		/// <param name="sourceDimAnnotation">  The transformed DimensionUV.PointUV's DimensionAnnotation </param>
		/// <param name="recalculateTextPoint">  Determines if the text stays in the same relative position on the transformmed dimension. </param>
		/// <returns>  A Transformed copy of this DimensionUV.PointUV </returns>
		public DimensionUV copyTransform(TransformUV transform, DimensionStyle targetDimStyle, DimensionAnnotation sourceDimAnnotation, bool recalculateTextPoint)
		{
			DimensionStyle transDimStyle = getTransformedDimStyle(targetDimStyle);
			int angStatus = this.angleStatus;
			// A negative m00/m11 ratio, as from a reflection that scales u by -1, reverses the
			// sense of rotation, so the clockwise bit 4 is toggled while bits 1, 2 and 8 are kept;
			// an m11 of zero skips the test.
			if (transform.m11 != 0 && (transform.m00 / transform.m11) < 0)
			{
				// fix angle direction bits
				if (Clockwise)
				{
					angStatus = angleStatus & (3 | 8); // Clear the clockwise bit
				}
				else
				{
					angStatus = angleStatus | 4; // Set the clockwise bit
				}
			}
			// deep copy measurement format
			MeasurementFormat targetFmt = this.MeasurementAnnotation.PrimaryMeasurement.Format.exactCopy();
			Measurement targetMeasurement;
			targetMeasurement = new Measurement(0, targetFmt, -1);
			DimensionAnnotation.updateForModifiedDimensionStyle(targetMeasurement, 2, sourceDimAnnotation.getUnitOptions(), false, transDimStyle, false);


			DimensionAnnotation targetDimAnnotation = new DimensionAnnotation(transDimStyle, sourceDimAnnotation.getUnitOptions(), this.HeaderProperties.copy(), targetMeasurement, new TextBundle(transDimStyle.dimTextFont));

			// Axes and points come from the holders' current values, and the text point is the
			// computed TextPoint, so the new dimension's constructor derives its text angle,
			// radius and quadrant bits from the transformed location.
			AxisUV transformedStartAxis = transform.transform(startAxisHolder.getAxis());
			AxisUV transformedEndAxis = transform.transform(endAxisHolder.getAxis());

			AngularDimensionUV dim = new AngularDimensionUV(transDimStyle, targetDimAnnotation, HeaderProperties.copy(), angStatus, transformedStartAxis, transformedEndAxis, transform.transform(startPointHolder.getPoint()), transform.transform(endPointHolder.getPoint()), transform.transform(this.TextPoint));

			// Recalculating places the text at the source's text angle and arc radius around the
			// transformed center. This keeps its relative position instead of the transformed text
			// point. Parallel axes have no center, so the transformed text point is kept, as
			// alignTextPointThroughPoint keeps it.
			if (recalculateTextPoint)
			{
				// Uses the exact intersection of the transformed axes, without findCenter's
				// collinear fallback.
				PointUV centerPt = AxisUV.findIntersection(transformedStartAxis, transformedEndAxis);
				if (centerPt != null)
				{
					centerPt = getClippedCenterPoint(centerPt);
					PointUV textPt = centerPt.getRadialPoint(textPositionAngle, dimensionArcRadius);
					// The raw text point is stored directly, then the text angle, radius,
					// positioning parameters and quadrant bits of the copy are rederived from it
					// about the clipped center.
					dim.textPoint = textPt;
					dim.calculateArcRadius(centerPt, textPt);
				}
			}

			dim.copyTransformGappedForeshortenedLineSuppressionStates(this, transform);

			// If there is a dual annotation, we will need to create it.
			if (transDimStyle.showDualDimensions)
			{
				// The dual annotation is built against the finished copy, so it is created after
				// the copy exists and then updated for the target style.
				DimensionAnnotation dualDimAnnotation = targetDimAnnotation.createDualDimensionAnnotation(targetDimAnnotation.getUnitOptions(), dim);
				dim.setDualAnnotation(dualDimAnnotation);
				dualDimAnnotation.updateForModifiedDimensionStyle(dim, null, false);
			}


			// Text strings and the unit display setting are taken from the source annotation.
			targetDimAnnotation.setTextStrings(sourceDimAnnotation);
			targetDimAnnotation.ShowDimensionUnits = sourceDimAnnotation.ShowDimensionUnits;

			return dim;
		}

		/// <summary>
		/// Extents cover the two clipped witness points and the text point; if clipping removes
		/// either witness point the extent is empty, even when the text is visible.
		/// overrideScaleFactor only changes the text offset.
		/// </summary>
		public override ExtentUV getExtents(bool includeReferenceGeometry, double? overrideScaleFactor = null)
		{
			PointUV p1 = this.getClippedPoint(this.startPointHolder.getPoint());
			PointUV p2 = this.getClippedPoint(this.endPointHolder.getPoint());
			if (p1 == null || p2 == null)
			{
				return ExtentUV.EMPTY_UV;
			}
			return ExtentUV.fromPoints(new Array(new PointUV[] {p1, p2, getTextPoint(overrideScaleFactor)}));
		}

		/// <summary>
		/// Collects point holders then axis holders into one new sequence, at most four items.
		/// </summary>
		public override Sequence getOwnedValueHolders()
		{
			Sequence holders = new Array();
			Copying.copy(this.PointHolders, holders);
			Copying.copy(this.AxisHolders, holders);
			return holders;
		}

		/// <summary>
		/// Runs the FigureMaker steps in a fixed order: initFields must succeed before a placement
		/// method, the placement method fills the arcs and arrowheads that setArrowHeadFigures
		/// reads, and makeExtensionLines reads lines initFields stored. arrowHeadFigures is reset
		/// to two nulls first, so a failed initFields leaves no arrowheads and returns its empty
		/// result.
		/// </summary>
		private FigureUV generateFigure(AxisUV dimStartAxis, AxisUV dimEndAxis, double dimArrowScale, bool checkForValidFigure)
		{
			FigureMaker maker = new FigureMaker(this, dimStartAxis, dimEndAxis, dimArrowScale);
			arrowHeadFigures = new FigureUV[2];

			if (maker.initFields() == false)
			{
				return maker.result;
			}

			if (this.allowAngleGreaterThan180)
			{
				maker.generateFigureWhenAllowAngleGreaterThan180();
			}
			else
			{
				// Without the over-180 mode the style's dimension line placement picks the layout;
				// any value other than inside or outside gets smart placement.
				switch (DimLinePlacement)
				{
					case DimensionedItemUV.DIM_LINE_PLACE_INSIDE: // INSIDE
						maker.generateFigureForInsidePlacement();
						break;

					case DimensionedItemUV.DIM_LINE_PLACE_OUTSIDE: // OUTSIDE
						maker.generateFigureForOutsidePlacement();
						break;

					default:
						maker.generateFigureForSmartPlacement(checkForValidFigure);
						break;
				}
			} // end if-else want to get angle greater than 180

			maker.makeExtensionLines();
			maker.makeAnnotationBox();
			maker.setArrowHeadFigures();

			// For Associations
			updateAssociativeEntityFiguresMap();

			return maker.result;
		}

		/// <summary>
		/// True when bits 1 and 2 agree: both arrows along their axis directions (status &amp; 3 ==
		/// 3) or both opposite (== 0). calculateMeasurement then reports the angle between the
		/// directions itself, otherwise its supplement.
		/// </summary>
		public bool inFirstOrThirdQuadrant()
		{
			return ((this.angleStatus & 3) == 3 || (this.angleStatus & 3) == 0);
		}

		/// <summary>
		/// Does the DimensionUV.PointUV need to be removed from the clipping region rendering.
		/// If the text point of the DimensionUV.PointUV is not in the clipper set, then we should remove the
		/// DimensionUV.PointUV from the layout.
		/// </summary>
		/// <param name="clipperSet">  ArrayListUV of figures that define the clipper used by a clipping compoonentHolder.  </param>
		/// <param name="paperSpaceScale">  paperSpaceScale </param>
		/// <returns>  True if the DimensionUV.PointUV is supposed to be removed by the clipping compoonentHolder </returns>
		public override bool isRemovedByClipping(Sequence clipperSet, double paperSpaceScale)
		{
			// Returns true only for a clipable dimension whose start or end witness point is
			// clipped away while the center is clipped away too.
			bool removeOverride = false;

			if (this.Clipable)
			{
				Sequence tempClipper = this.ClipperSet;
				// The given clipper set is installed just for these checks and the previous one is
				// restored afterward, so the dimension's own clipping is unchanged.
				this.ClipperSet = clipperSet;

				if (this.getClippedPoint(this.StartPointHolder.getPoint()) == null || this.getClippedPoint(this.EndPointHolder.getPoint()) == null)
				{
					// This findCenter call applies the collinear fallback.
					if (this.getClippedPoint(findCenter()) == null)
					{
						removeOverride = true;
					}
				}
				this.ClipperSet = tempClipper;

			}
			return removeOverride;
		}

		/// <summary>
		/// This method takes the current AngularDimensionUV and
		/// modifies the two bounding axes, the two bounding points,
		/// and the text point.  All of the PointUV and AxisUV
		/// defintions are in terms of the parent coordinate
		/// system.
		/// 
		/// This can be used to modify the dimension.
		/// </summary>
		/// <param name="startAxis">  The first AxisUV to constrain.PointUV </param>
		/// <param name="endAxis">  The second AxisUV to constrain.PointUV </param>
		/// <param name="startPoint">  The point to be used for the witness line of the first AxisUV.PointUV </param>
		/// <param name="endPoint">  The point to be used for the witness line of the second AxisUV.PointUV </param>
		/// <param name="textPoint">  The baseline starting point for the DIM.PointUV </param>
		public void modifyDimension(AxisUV startAxis, AxisUV endAxis, PointUV startPoint, PointUV endPoint, PointUV textPoint)
		{
			// Holders are set before TextPoint because the setter derives the center, arc radius
			// and quadrant bits from the new axes and points.
			this.startAxisHolder.setAxis(startAxis);
			this.endAxisHolder.setAxis(endAxis);
			this.startPointHolder.setPoint(startPoint);
			this.endPointHolder.setPoint(endPoint);
			this.TextPoint = textPoint;
			// The caches are refreshed last, so the next resetCachedData sees no change and keeps
			// the text where this call put it.
			this.cachedStartAxis = startAxis.copy();
			this.cachedEndAxis = endAxis.copy();
			this.cachedStartPt = startPoint.copy();
			this.cachedEndPt = endPoint.copy();
		}

		public override void fixQuadrantDirection()
		{
			// Sets bit 8 so determineQuadrantDirection stops updating the direction bits; nothing
			// in this class clears it.
			this.angleStatus = this.angleStatus | 8;
		}

		/// <summary>
		/// Calls derived reset, and tries to resets this DimensionUV
		/// </summary>
		public override void resetCachedData()
		{
			// Any edit to an axis or witness point since the last snapshot re-places the text
			// through updateTextPositionParameters, then the snapshot is renewed; a null cache
			// counts as no change. Exceptions are swallowed and the base reset still runs.
			try
			{
				PointUV tmpStartPt = startPointHolder.getPoint();
				PointUV tmpEndPt = endPointHolder.getPoint();
				if ((this.cachedStartAxis != null && !(this.cachedStartAxis.Equals(StartAxis))) || (this.cachedEndAxis != null && !(this.cachedEndAxis.Equals(EndAxis))) || (this.cachedStartPt != null && !this.cachedStartPt.Equals(tmpStartPt)) || (this.cachedEndPt != null && !this.cachedEndPt.Equals(tmpEndPt)))
				{
					updateTextPositionParameters();  //calculate new textPosition whenever axis or start and end point changes.
					this.cachedStartAxis = this.StartAxis.copy();
					this.cachedEndAxis = this.EndAxis.copy();
					this.cachedStartPt = tmpStartPt.copy();
					this.cachedEndPt = tmpEndPt.copy();
				}
			}
			catch (Exception)
			{
			}
			base.resetCachedData();
		}

		/// <summary>
		/// This method returns the value, defined by ID, accepted MeasurementAnnotation IDs are shown
		/// in the DimensionUV.PointUV Class. This returns a base unit true value of the measurement.
		/// </summary>
		/// <param name="measurementID">  The ID of the MeasurementAnnotation required.PointUV </param>
		protected internal override double calculateMeasurement(int measurementID)
		{
			// findCenter(false) skips the collinear fallback, so any pair of parallel axes,
			// collinear or not, takes a parallel branch below.
			PointUV centerPoint = findCenter(false);
			AngleUV angleMeasurement;
			AngleUV startAngle;
			if (allowAngleGreaterThan180)
			{
				if (centerPoint == null) //lines are parallel
				{
					// Example: directions (1,0) and (2,0) give a positive dot product and 0; (1,0)
					// and (-1,0) give π.
					if ((StartAxis.direction.dotProduct(EndAxis.direction) > 0.0)) //lines are parallel in same direction
					{
						return AngleUV.ZERO.Radians;
					}
					return AngleUV.PI.Radians;
				}
				// Lines are not parallel
				startAngle = StartAxis.findAngle();
				// The difference of the axis angles is wrapped into 0..2π: start 300°, end 30°
				// gives -270°, plus 360° is 90°.
				angleMeasurement = EndAxis.findAngle().subtract(startAngle);
				if (angleMeasurement.Radians < 0.0)
				{
					angleMeasurement = angleMeasurement.add(AngleUV.TWO_PI);
				}
				return angleMeasurement.Radians;
			}
			else if (centerPoint == null) //lines are parallel
			{
				return AngleUV.PI.Radians;
			}

			AxisUV startAxisLocal = StartAxis;
			AxisUV endAxisLocal = EndAxis;

			// fromCosine of the normalized dot product gives the unsigned angle between the
			// directions, 0..π. Example: directions at 0° and 60° give cosine 0.5, so 60° when
			// bits 1 and 2 agree and 180° - 60° = 120° when they differ.
			angleMeasurement = AngleUV.fromCosine(startAxisLocal.direction.normalize().dotProduct(endAxisLocal.direction.normalize()));

			// Case where lines are not parallel and first two quadrants
			if (inFirstOrThirdQuadrant())
			{
				return angleMeasurement.Radians;
			}
			// Case where lines are not parallel and last two quadrants
			else
			{
				return (AngleUV.PI.subtract(angleMeasurement)).Radians;
			}
		}

		public override FigureUV[] generateArrowHeadFigures(Sequence clipperSet)
		{
			// arrowHeadFigures is filled during figure generation; when no generation has run
			// since construction or deserialization, one runs here with the given clipper set.
			if (arrowHeadFigures == null)
			{
				generateFigure(clipperSet, false);
			}
			return arrowHeadFigures;
		}

		public override FigureUV generateFigure(Sequence clipperSet, bool checkForValidFigure)
		{
			// Only reset data if new clipper set is different
			if (!isEqualClipperSet(clipperSet))
			{
				this.ClipperSet = clipperSet;

				//calculate new textPosition after changing display through suppress extension increment/decrement (re)calculating the textPosition.
				if (this.textPoint != null)
				{
					// The arc radius and text angle depend on the clipped center, so they are
					// rederived from the stored text point when the clipper set changes; with no
					// stored text point nothing is recomputed.
					this.calculateArcRadius();
				}
			}

			return generateFigure(checkForValidFigure);
		}

		private void calculateArcRadius()
		{
			// Uses findCenter with the collinear fallback and the stored raw text point.
			calculateArcRadius(findCenter(), this.textPoint);
		}

		private void calculateArcRadius(PointUV centerPointLocal, PointUV textPointLocal)
		{
			// The center is clipped as in getTextPoint, so the stored angle and radius match what
			// it rebuilds. Without a center the text angle and radius become zero. The
			// parallel-above offset is subtracted for text angles up to π and added beyond:
			// distance 10 and offset 2 give radius 8 at 45° and 12 at 270°.
			if (centerPointLocal != null)
			{
				centerPointLocal = getClippedCenterPoint(centerPointLocal);
			}
			this.TextAngle = centerPointLocal == null ? AngleUV.ZERO : centerPointLocal.findAngle(textPointLocal);
			int sign = textPositionAngle.radians <= AngleUV.PI.radians ? -1 : 1;
			this.dimensionArcRadius = centerPointLocal == null ? 0 : textPointLocal.distance(centerPointLocal) + calculateParallelAboveTextOffset(null) * sign;
			// Positioning parameters are taken before the quadrant bits are updated, and
			// determineQuadrantDirection may in turn run resetCachedData.
			calculatePositioningParameters(centerPointLocal);
			determineQuadrantDirection(textPointLocal);
		}

		/// <summary>
		/// Snapshot of how the text relates to the geometry, used by updateTextPositionParameters
		/// to re-place the text after edits. Without a center it returns at once, and any exception
		/// leaves the earlier values in place.
		/// </summary>
		private void calculatePositioningParameters(PointUV centerPt)
		{
			if (centerPt == null)
			{
				return;
			}
			try
			{
				double distanceToStartPoint = centerPt.distance(startPointHolder.getPoint());
				double distanceToEndPoint = centerPt.distance(endPointHolder.getPoint());
				AngleUV startAxisAngle = null;
				AngleUV endAxisAngle = null;

				getAxisAngles(centerPt, ref startAxisAngle, ref endAxisAngle);

				// The farther witness point is the reference: radius 12 with the start point 5
				// from the center and the end point 8 gives extensionDistance 4 measured from the
				// end point.
				if (distanceToStartPoint >= distanceToEndPoint)
				{
					extensionDistance = dimensionArcRadius - distanceToStartPoint;
					extDistFromStartPt = true;
				}
				else
				{
					extensionDistance = dimensionArcRadius - distanceToEndPoint;
					extDistFromStartPt = false;
				}
				// Equal axis angles would give a zero sweep, so no fraction is taken then; nor is
				// it when the driver pins the angle at 0 or π or no text point is stored.
				if (!endAxisAngle.equals(startAxisAngle, EpsilonUV.E6))
				{
					if (!ConstrainedToPi && !ConstrainedToZero && this.textPoint != null)
					{
						// The text angle is shifted into the same range as the axis angles from
						// getAxisAngles before the fraction is taken: start 0°, end 90°, text at
						// 30° gives 1/3.
						AngleUV textAngle = (new VectorUV(centerPt, textPoint)).asAngle();
						if (textAngle.InThirdOrFourthQuadrant)
						{
							textAngle = textAngle.subtract(AngleUV.TWO_PI);
						}
						this.relativeTextAnglePosition = (textAngle.subtract(startAxisAngle).Radians) / (endAxisAngle.subtract(startAxisAngle).Radians);
					}
				}
			}
			catch (Exception)
			{
				// Do nothing
			}
		}

		/// <summary>
		/// Cached figure data is cleared first; without a center an empty composite figure is
		/// returned and arrowHeadFigures is left as it was.
		/// </summary>
		private FigureUV generateFigure(bool checkForValidFigure)
		{
			clearCachedFigureData();

			if (findCenter() != null)
			{
				return generateFigure(this.StartAxis, this.EndAxis, getPaperSpaceScale(), checkForValidFigure);
			}
			return new CompositeFigureUV();
		}

		/// <summary>
		/// Angles come from the normalized axis directions, except when the cross product of start
		/// and end directions exceeds EpsilonUV.E6, where each is replaced by the vector from the
		/// center to that axis's origin unless the origin is the center. Angles in the third or
		/// fourth quadrant are shifted down by 2π, e.g. 270° becomes -90°, so both share one
		/// continuous range.
		/// </summary>
		private void getAxisAngles(PointUV centerPt, ref AngleUV startAxisAngle, ref AngleUV endAxisAngle)
		{
			AxisUV axisStart = StartAxis;
			AxisUV axisEnd = EndAxis;
			VectorUV startdir = axisStart.asLine().asVector().normalize();
			VectorUV enddir = axisEnd.asLine().asVector().normalize();
			if (startdir.crossProduct(enddir).z > EpsilonUV.E6)
			{
				if (!centerPt.equals(axisStart.origin, EpsilonUV.E6))
				{
					startdir = new VectorUV(centerPt, axisStart.origin);
				}
				if (!centerPt.equals(axisEnd.origin, EpsilonUV.E6))
				{
					enddir = new VectorUV(centerPt, axisEnd.origin);
				}
			}

			startAxisAngle = startdir.asAngle();
			endAxisAngle = enddir.asAngle();
			if (startAxisAngle.InThirdOrFourthQuadrant)
			{
				startAxisAngle = startAxisAngle.subtract(AngleUV.TWO_PI);
			}
			if (endAxisAngle.InThirdOrFourthQuadrant)
			{
				endAxisAngle = endAxisAngle.subtract(AngleUV.TWO_PI);
			}
		}

		private PointUV getClippedCenterPoint(PointUV centerPoint)
		{
			// Falls back to the unclipped center when clipping removes it, so callers still get a
			// center point.
			PointUV clippedCenterPt = getClippedPoint(centerPoint);
			if (clippedCenterPt == null)
			{
				return centerPoint;
			}
			return clippedCenterPt;
		}

		/// <summary>
		/// Sets bits 1, 2 and 4 from the side of each axis the point lies on, unless bit 8 is set
		/// or no center exists. With c = start × end and v from center to point, bit 1 is set when
		/// (v × end)·c &gt; 0 and bit 2 when (start × v)·c &gt; 0. Example: start (1,0), end (0,1),
		/// v (1,1): c = 1 and both products are 1, so bits 1 and 2 are set, and c &gt; 0 with
		/// agreeing bits sets bit 4, giving 7. Collinear axes (c = 0) clear all three.
		/// </summary>
		private void determineQuadrantDirection(PointUV point)
		{
			if (this.Set)
			{
				return;
			}
			PointUV centerPt = findCenter();
			if (centerPt == null)
			{
				return;
			}
			centerPt = getClippedCenterPoint(centerPt);
			PointUV centerToPointVector = point.subtract(centerPt);
			VectorUV startAngleDirn = this.StartAxisHolder.getAxis().direction;
			VectorUV endAngleDirn = this.EndAxisHolder.getAxis().direction;
			double crossProductOfAngles = (startAngleDirn.u * endAngleDirn.v - startAngleDirn.v * endAngleDirn.u);
			int oldDirectionStatus = angleStatus;
			if (((centerToPointVector.u * endAngleDirn.v) - (centerToPointVector.v * endAngleDirn.u)) * crossProductOfAngles > 0)
			{
				angleStatus = angleStatus | 1;
			}
			else
			{
				// The masks 14, 13 and 11 clear bits 1, 2 and 4 respectively while keeping the
				// others, including bit 8.
				angleStatus = angleStatus & 14;
			}

			if (((startAngleDirn.u * centerToPointVector.v) - (startAngleDirn.v * centerToPointVector.u)) * crossProductOfAngles > 0)
			{
				angleStatus = angleStatus | 2;
			}
			else
			{
				angleStatus = angleStatus & 13;
			}

			if ((crossProductOfAngles > 0 && inFirstOrThirdQuadrant()) || (crossProductOfAngles < 0 && !inFirstOrThirdQuadrant()))
			{
				angleStatus = angleStatus | 4;
			}
			else
			{
				angleStatus = angleStatus & 11;
			}

			// Only a changed status runs resetCachedData, including the base reset.
			if (oldDirectionStatus != angleStatus)
			{
				resetCachedData();
			}
		}

		/// <summary>
		/// The center is the axes' intersection. With no intersection and bCheckColinear, collinear
		/// axes whose driver angle is π use the midpoint of the two witness points; otherwise the
		/// null from findIntersection is returned.
		/// </summary>
		private PointUV findCenter(bool bCheckColinear = true)
		{
			PointUV centerPt = AxisUV.findIntersection(startAxisHolder.getAxis(), endAxisHolder.getAxis());
			if ((centerPt == null) && (bCheckColinear == true) && (AxesColinear == true) && (ConstrainedToPi == true))
			{
				// Edge case where driver dimension two lines are collinear and exactly opposite in direction (driver is 180 deg angle) in that 
				//case center point is midpoint of startpoint and endpoint.
				centerPt = PointUV.midPoint(startPointHolder.getPoint(), endPointHolder.getPoint());
			}
			return centerPt;
		}

		private bool AxesColinear
		{
			get
			{
				// Reads the holders' current axes, not the cached copies.
				AxisUV endAxisLocal = endAxisHolder.getAxis();
				AxisUV startAxisLocal = startAxisHolder.getAxis();
				return startAxisLocal.isColinear(endAxisLocal);
			}
		}

		private bool ConstrainedToPi
		{
			get
			{
				// True only when the driver is an angle producer whose angle magnitude lies within
				// 1.745329e-08 radians of π; no driver, a non-producer or a null angle gives
				// false.
				IAngleProducerUV angleProducer = getDriver() as IAngleProducerUV;
				AngleUV producerAngle = null;
				if (angleProducer != null)
				{
					producerAngle = angleProducer.getAngle();
				}
				if ((producerAngle != null) && (Math.PI - Math.Abs(producerAngle.Radians) < 1.745329e-08))
				{
					return true;
				}
				return false;
			}
		}

		private bool ConstrainedToZero
		{
			get
			{
				// True only when the driver is an angle producer whose angle magnitude is below
				// 1.745329e-08 radians; otherwise false.
				IAngleProducerUV angleProducer = getDriver() as IAngleProducerUV;
				AngleUV producerAngle = null;
				if (angleProducer != null)
				{
					producerAngle = angleProducer.getAngle();
				}
				if ((producerAngle != null) && (Math.Abs(producerAngle.Radians) < 1.745329e-08))
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Re-places the text after geometry edits from the snapshot taken in
		/// calculatePositioningParameters: the radius keeps its offset from the same reference
		/// witness point, and the text angle keeps its fraction of the sweep between the axis
		/// angles. Example: extensionDistance 4 from the end point, which is now 10 from the
		/// center, gives radius 14; fraction 1/3 with axes at 0° and 120° puts the text at 40°.
		/// Exceptions leave the previous values.
		/// </summary>
		private void updateTextPositionParameters()
		{
			try
			{
				if (this.extensionDistance != null)
				{
					PointUV centerPt = getClippedCenterPoint(findCenter());
					if (centerPt != null)
					{
						double distanceToStartPoint = centerPt.distance(startPointHolder.getPoint());
						double distanceToEndPoint = centerPt.distance(endPointHolder.getPoint());
						AngleUV startAxisAngle = null;
						AngleUV endAxisAngle = null;
						getAxisAngles(centerPt, ref startAxisAngle, ref endAxisAngle);

						// The reference point is the one chosen when the snapshot was taken, even
						// if the other witness point is now farther from the center.
						dimensionArcRadius = (extDistFromStartPt ? (extensionDistance.Value + distanceToStartPoint) : (extensionDistance.Value + distanceToEndPoint));
						if (this.relativeTextAnglePosition != null && !double.IsInfinity(relativeTextAnglePosition.Value))
						{
							// An angle pinned at 0 or π by the driver keeps the current text
							// angle; only the radius changes.
							if (!ConstrainedToPi && !ConstrainedToZero)
							{
								AngleUV totalAngleOfDim = endAxisAngle.subtract(startAxisAngle);
								this.TextAngle = totalAngleOfDim.divideBy(1.0 / relativeTextAnglePosition.Value).add(startAxisAngle);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// do nothing
			}
		}

		/// <summary>
		/// Single-use worker for one figure generation: initFields computes the center, arrow
		/// points, arcs, text box crossings and fit flags into its fields, one placement method
		/// picks arc pieces and arrowheads from them, and the remaining methods add extension
		/// lines, the annotation box and arrowhead figures. Output goes to result and to fields of
		/// the enclosing dimension: extension lines, dimension arcs, gap lines and
		/// arrowHeadFigures.
		/// </summary>
		[Serializable]
		private class FigureMaker
		{
			private void InitBlock(AngularDimensionUV enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private AngularDimensionUV enclosingInstance;
			public AngularDimensionUV Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}

			}
			/// <summary>
			/// Figure being assembled; created in initFields, so no other method may run before it.
			/// </summary>
			internal CompositeFigureUV result;
			private CircularArcUV arc;
			private CircularArcUV arcComplement;
			private double arrowheadLength;
			/// <summary>
			/// Text box crossings with the full circle; insideArcCrossPoints and
			/// outsideArcCrossPoints hold the crossings with arc and with its complement.
			/// getOrderedTextBoxArcIntersectPoints reorders and trims these sequences in place.
			/// </summary>
			private Sequence boxAndArcCrossPoints;
			private bool canDrawDimensionOvershoot;
			private bool canFitInside;
			private bool canFitOutside;
			private PointUV centerPoint;
			private CircleUV circle;
			private double dimArrowScale;
			/// <summary>
			/// DomainFinder result for the text point against arc; 0 selects the first case of each
			/// placement switch.
			/// </summary>
			private int dimDomain;

			[NonSerialized]
			private DomainFinder dimDomainFinder;
			private AxisUV dimEndAxis;
			private CircularArcUV dimensionArc;
			private double dimensionLineOvershoot;
			private AxisUV dimStartAxis;
			private PointUV endPoint;
			private AngleUV firstAngle;
			private CircularArcUV firstArc;
			private PointUV firstArrowBackPoint;
			private FigureUV firstArrowHeadFigure;
			private PointUV firstArrowPoint;
			private PointUV firstTextClipPoint;
			private RectangleUV gappedTextBox;
			private CircularArcUV insideArc;
			private Sequence insideArcCrossPoints;
			/// <summary>
			/// Set to true in initFields and never changed; the swap there orders the endpoints
			/// instead.
			/// </summary>
			private bool isDimArcRightHand;
			private bool isFirstTextClipPointInsideArc;
			private bool isSecondTextClipPointInsideArc;
			private Sequence outsideArcCrossPoints;
			private AngleUV secondAngle;
			private CircularArcUV secondArc;
			private PointUV secondArrowBackPoint;
			private FigureUV secondArrowHeadFigure;
			private PointUV secondArrowPoint;
			private PointUV secondTextClipPoint;
			private PointUV startPoint;
			private PointUV textPoint;
			private PointUV tmpPoint;
			private bool parallelText;

			private bool aboveLine;

			/// <summary>
			/// Receives the axes and scale to draw with; generateFigure passes the dimension's
			/// current axes and paper space scale.
			/// </summary>
			internal FigureMaker(AngularDimensionUV enclosingInstance, AxisUV dimStartAxis, AxisUV dimEndAxis, double dimArrowScale)
			{
				InitBlock(enclosingInstance);
				this.dimStartAxis = dimStartAxis;
				this.dimEndAxis = dimEndAxis;
				this.dimArrowScale = dimArrowScale;
				// Any non-horizontal placement counts as parallel text; only parallel-above text
				// splits the arc at its midpoint instead of at the text box.
				parallelText = Enclosing_Instance.AnnotationPlacement != DimensionStyle.ANNOTATION_PLACEMENT.HORIZONTAL;
				aboveLine = Enclosing_Instance.AnnotationPlacement == DimensionStyle.ANNOTATION_PLACEMENT.PARALLEL_ABOVE;
			}

			/// <summary>
			/// Inside layout with arrowheads where initFields put them on arc. In domain 0 with
			/// room inside, the arc is split around the text: firstArc from the first arrowhead's
			/// back to the first clip point and secondArc from the second clip point to the second
			/// back, each only when its clip point is on insideArc and not over the arrowhead; with
			/// no room only arrowheads are drawn. Other domains extend one dimension line toward
			/// the text and draw insideArc.
			/// </summary>
			internal void generateFigureForInsidePlacement()
			{
				switch (this.dimDomain)
				{
					case 0:
						if (canFitInside)
						{
							if (aboveLine)
							{
								// Parallel-above text sits over the arc, so both pieces meet at
								// its midpoint and the arc is drawn unbroken.
								this.firstTextClipPoint = this.arc.getMidpoint();
								this.secondTextClipPoint = this.firstTextClipPoint;
								this.isFirstTextClipPointInsideArc = true;
								this.isSecondTextClipPointInsideArc = true;
							}
							else
							{
								// The crossings are ordered so the one for the first arrow is in
								// front; popping both ends then empties the field sequence.
								boxAndArcCrossPoints = getOrderedTextBoxArcIntersectPoints(boxAndArcCrossPoints, centerPoint, firstArrowPoint, secondArrowPoint, arc, this.textPoint);

								firstTextClipPoint = (PointUV)boxAndArcCrossPoints.popFront();
								secondTextClipPoint = (PointUV)boxAndArcCrossPoints.popBack();
								isFirstTextClipPointInsideArc = insideArc.isPointOnArc(firstTextClipPoint);
								isSecondTextClipPointInsideArc = insideArc.isPointOnArc(secondTextClipPoint);
							}

							if (Enclosing_Instance.SuppressFirstDimensionLine == false)
							{
								if (isFirstTextClipPointInsideArc)
								{
									// A clip point over the arrowhead leaves firstArc as the empty
									// arc made in initFields.
									if (isTextClipPointWithinArrowhead(centerPoint, firstArrowPoint, firstArrowBackPoint, isDimArcRightHand, firstTextClipPoint) == false)
										firstArc = new CircularArcUV(centerPoint, firstArrowBackPoint, firstTextClipPoint, isDimArcRightHand);
								}
								result.addFigure(firstArrowHeadFigure);
								result.addFigure(firstArc);
							}

							if (Enclosing_Instance.SuppressSecondDimensionLine == false)
							{
								if (isSecondTextClipPointInsideArc)
								{
									if (isTextClipPointWithinArrowhead(centerPoint, secondArrowBackPoint, secondArrowPoint, isDimArcRightHand, secondTextClipPoint) == false)
										secondArc = new CircularArcUV(centerPoint, secondTextClipPoint, secondArrowBackPoint, isDimArcRightHand);
								}
								result.addFigure(secondArrowHeadFigure);
								// secondArc is skipped when a figure equivalent to insideArc is
								// already in the result.
								if (result.containsEquivalent(insideArc, false) == false)
								{
									result.addFigure(secondArc);
								}
							}
						}
						else
						{
							if (Enclosing_Instance.SuppressFirstDimensionLine == false)
							{
								result.addFigure(firstArrowHeadFigure);
							}
							if (Enclosing_Instance.SuppressSecondDimensionLine == false)
							{
								result.addFigure(secondArrowHeadFigure);
							}
						}
						break;
					default:
						// NO SWITCH
						try
						{
							// When a crossing cannot be read, that end falls back to the text
							// point.
							this.firstTextClipPoint = (PointUV)boxAndArcCrossPoints.front();
						}
						catch (Exception)
						{
							this.firstTextClipPoint = this.textPoint;
						}
						try
						{
							this.secondTextClipPoint = (PointUV)boxAndArcCrossPoints.back();
						}
						catch (Exception)
						{
							this.secondTextClipPoint = this.textPoint;
						}

						// The shortest arc joining an arrow point to a clip point extends a
						// dimension line toward text beyond the arrows; it replaces firstArc or
						// secondArc only when the domain tests of both clip points against that
						// arrowhead and against arc are all non-zero.
						this.dimensionArc = getShortestDimensionArc(centerPoint, firstArrowPoint, secondArrowPoint, firstTextClipPoint, secondTextClipPoint);

						if ((this.firstArrowPoint.Equals(this.dimensionArc.Start)) || (this.firstArrowPoint.Equals(this.dimensionArc.End)))
						{
							if ((dimDomainFinder.getDomain(this.firstArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.firstArrowHeadFigure, secondTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, secondTextClipPoint) != 0))
							{
								this.firstArc = this.dimensionArc;
							}
						}
						else if ((dimDomainFinder.getDomain(this.secondArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.secondArrowHeadFigure, secondTextClipPoint) != 0)
							&& (dimDomainFinder.getDomain(this.arc, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, secondTextClipPoint) != 0))
						{
							this.secondArc = this.dimensionArc;
						}

						if (Enclosing_Instance.SuppressFirstDimensionLine == false)
						{
							result.addFigure(this.firstArc);
							result.addFigure(this.firstArrowHeadFigure);
						}
						if (Enclosing_Instance.SuppressSecondDimensionLine == false)
						{
							result.addFigure(this.secondArc);
							result.addFigure(this.secondArrowHeadFigure);
						}
						// insideArc, between the two arrowhead backs, is added even when both
						// dimension lines are suppressed.
						result.addFigure(this.insideArc);
						break;
				}
			}

			/// <summary>
			/// Outside layout: arrowheads are rebuilt with their backs on arcComplement, so they
			/// sit outside the measured arc, and when the overshoot fits each dimension line runs
			/// between its overshoot point on the complement and its arrowhead back, taking the
			/// longer arc when the arrow point's domain against the shorter one is 0. Arrowheads
			/// with no room become small circles. Drawn arcs are also stored on the dimension as
			/// dimensionArc1 and dimensionArc2.
			/// </summary>
			internal void generateFigureForOutsidePlacement()
			{
				if (canFitOutside)
				{
					this.firstArrowBackPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, arrowheadLength, secondArrowPoint);
					this.secondArrowBackPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, arrowheadLength, firstArrowPoint);

					AngleUV arrow1Angle = firstArrowPoint.findAngle(firstArrowBackPoint);
					firstArrowHeadFigure = Enclosing_Instance.FirstArrowHead.getFigure(firstArrowPoint, arrow1Angle, dimArrowScale);
					AngleUV arrow2Angle = secondArrowPoint.findAngle(secondArrowBackPoint);
					this.secondArrowHeadFigure = Enclosing_Instance.SecondArrowHead.getFigure(secondArrowPoint, arrow2Angle, dimArrowScale);


					// The gap line runs from the arrow tip toward its back for 1.33 times the
					// scaled arrowhead length; e.g. length 2.5 at scale 1 gives 3.325.
					double gapLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale * 1.33;
					PointUV rPoint = this.firstArrowPoint.getRadialPoint(arrow1Angle, gapLength);
					Enclosing_Instance.arrow1GapGeneratingLine = new LineUV(this.firstArrowPoint, rPoint);

					gapLength = Enclosing_Instance.SecondArrowHead.Length * dimArrowScale * 1.33;
					rPoint = this.secondArrowPoint.getRadialPoint(arrow2Angle, gapLength);
					Enclosing_Instance.arrow2GapGeneratingLine = new LineUV(this.secondArrowPoint, rPoint);

					//Extending Arrows Accordingly
					// Next it will determine if the dimensionLineOves arrows. If it does, it
					// will redefine
					// the firstArrworBackPoint and secondArrowBackpoint.

					if (canDrawDimensionOvershoot)
					{
						// Determine which points need to be used to overshoot the
						// dimension
						// Lines.
						this.firstTextClipPoint = getArrowheadBackPoint(arcComplement, this.firstArrowPoint, dimensionLineOvershoot, this.secondArrowPoint);
						this.secondTextClipPoint = getArrowheadBackPoint(arcComplement, this.secondArrowPoint, dimensionLineOvershoot, this.firstArrowPoint);

						// Now that we have located the rhPoint and the lhPoint, we
						// want
						// to create the arc, the arc complement, and an arc to
						// determine
						// which arc goes to the first arrow, and which needs to go
						// to the
						// second.
						this.firstArc = makeShorterArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
						// If the arrow point's domain against the shorter arc is 0, the arc the
						// other way round the circle is used instead.
						if (this.dimDomainFinder.getDomain(this.firstArc, this.firstArrowPoint) == 0)
						{
							this.firstArc = makeLongerArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
						}
						// Now we have a first arc that has a good length, but we do
						// not
						// know
						// if it contains the first arrow yet.
						this.secondArc = makeShorterArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
						if (this.dimDomainFinder.getDomain(this.secondArc, this.secondArrowPoint) == 0)
						{
							this.secondArc = makeLongerArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
						}
						// Now we have a second arrowhead that does not contain a
						// first
						// arrow and visa versa
					}
				}
				else
				{
					// Without room outside, the back points coincide with the tips and the
					// arrowheads become circles of 5% of the arrowhead length, radius 0.1 for
					// length 2.
					this.firstArrowBackPoint = this.firstArrowPoint;
					this.secondArrowBackPoint = this.secondArrowPoint;
					this.firstArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
					this.secondArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
				}

				switch (dimDomain)
				{
					case 0:
						if (Enclosing_Instance.SuppressFirstDimensionLine == false)
						{
							result.addFigure(firstArrowHeadFigure);
							result.addFigure(firstArc);
							Enclosing_Instance.dimensionArc1 = firstArc;
						}
						if (Enclosing_Instance.SuppressSecondDimensionLine == false)
						{
							result.addFigure(secondArrowHeadFigure);
							result.addFigure(secondArc);
							Enclosing_Instance.dimensionArc2 = secondArc;
						}
						break;
					default:
						// No SWITCH
						// Determine the textPoint from the angular dimension.
						if (canDrawDimensionOvershoot)
						{
							try
							{
								this.firstTextClipPoint = (PointUV)boxAndArcCrossPoints.front();
								if (dimDomainFinder.getDomain(firstArrowHeadFigure, firstTextClipPoint) == 0)
								{
									firstTextClipPoint = this.textPoint;
								}
							}
							catch (Exception)
							{
								this.firstTextClipPoint = this.textPoint;
							}

							try
							{
								this.secondTextClipPoint = (PointUV)boxAndArcCrossPoints.back();
								if (dimDomainFinder.getDomain(this.secondArrowHeadFigure, this.secondTextClipPoint) == 0)
								{
									this.secondTextClipPoint = this.textPoint;
								}
							}
							catch (Exception)
							{
								secondTextClipPoint = this.textPoint;
							}

							dimensionArc = getShortestDimensionArc(centerPoint, firstArrowBackPoint, secondArrowBackPoint, firstTextClipPoint, secondTextClipPoint);

							// Which arrow the text arc touches decides whether it replaces
							// firstArc or secondArc, under the same four non-zero domain tests as
							// the inside layout.
							if ((firstArrowBackPoint.Equals(dimensionArc.Start)) || (firstArrowBackPoint.Equals(dimensionArc.End)))
							{
								if ((dimDomainFinder.getDomain(firstArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(firstArrowHeadFigure, secondTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, secondTextClipPoint) != 0))
								{
									firstArc = dimensionArc;
								}
							}
							else if ((dimDomainFinder.getDomain(secondArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(secondArrowHeadFigure, secondTextClipPoint) != 0)
								&& (dimDomainFinder.getDomain(this.arc, this.firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(this.arc, this.secondTextClipPoint) != 0))
							{
								secondArc = dimensionArc;
							}
						}
						if (Enclosing_Instance.SuppressFirstDimensionLine == false)
						{
							result.addFigure(firstArc);
							result.addFigure(firstArrowHeadFigure);
							Enclosing_Instance.dimensionArc1 = firstArc;
						}
						if (Enclosing_Instance.SuppressSecondDimensionLine == false)
						{
							result.addFigure(secondArc);
							result.addFigure(secondArrowHeadFigure);
							Enclosing_Instance.dimensionArc2 = secondArc;
						}
						break;
				}
			}

			/// <summary>
			/// Smart layout picks inside or outside per case from the fit flags. With
			/// checkForValidFigure, arc pieces no longer than EpsilonUV.E6 are left out of the
			/// result and not recorded on the dimension.
			/// </summary>
			internal void generateFigureForSmartPlacement(bool checkForValidFigure)
			{
				switch (this.dimDomain)
				{
					case 0:
						if (canFitInside)
						{
							if (aboveLine)
							{
								this.firstTextClipPoint = this.arc.getMidpoint();
								this.secondTextClipPoint = this.firstTextClipPoint;
								this.isFirstTextClipPointInsideArc = true;
								this.isSecondTextClipPointInsideArc = true;
							}
							else
							{
								insideArcCrossPoints = getOrderedTextBoxArcIntersectPoints(insideArcCrossPoints, centerPoint, firstArrowPoint, secondArrowPoint, arc, this.textPoint);

								// These crossings are with arc only, unlike the inside layout,
								// which orders the crossings with the full circle.
								firstTextClipPoint = (PointUV)insideArcCrossPoints.popFront();
								secondTextClipPoint = (PointUV)insideArcCrossPoints.popBack();
								isFirstTextClipPointInsideArc = insideArc.isPointOnArc(firstTextClipPoint);
								isSecondTextClipPointInsideArc = insideArc.isPointOnArc(secondTextClipPoint);
							}

							if (Enclosing_Instance.SuppressFirstDimensionLine == false)
							{
								if (isFirstTextClipPointInsideArc)
								{
									if (isTextClipPointWithinArrowhead(centerPoint, firstArrowPoint, firstArrowBackPoint, isDimArcRightHand, firstTextClipPoint) == false)
										firstArc = new CircularArcUV(centerPoint, firstArrowBackPoint, firstTextClipPoint, isDimArcRightHand);
								}

								result.addFigure(firstArrowHeadFigure);
								if (checkForValidFigure == false || firstArc.getLength() > EpsilonUV.E6)
								{
									result.addFigure(firstArc);
									Enclosing_Instance.dimensionArc1 = firstArc;
								}
							}

							if (Enclosing_Instance.SuppressSecondDimensionLine == false)
							{
								if (isSecondTextClipPointInsideArc)
								{
									if (isTextClipPointWithinArrowhead(centerPoint, secondArrowBackPoint, secondArrowPoint, isDimArcRightHand, secondTextClipPoint) == false)
										secondArc = new CircularArcUV(centerPoint, secondTextClipPoint, secondArrowBackPoint, isDimArcRightHand);
								}

								result.addFigure(secondArrowHeadFigure);
								// secondArc is added only when nothing equivalent to insideArc is
								// present and, under checkForValidFigure, it has real length.
								if ((result.containsEquivalent(insideArc, false) == false) && (checkForValidFigure == false || secondArc.getLength() > EpsilonUV.E6))
								{
									result.addFigure(secondArc);
									Enclosing_Instance.dimensionArc2 = secondArc;
								}
							}
						}
						else
						{
							// Too little arc for arrows inside: the same outward arrows and
							// overshoot arcs as generateFigureForOutsidePlacement are built here.
							if (canFitOutside)
							{
								this.firstArrowBackPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, arrowheadLength, secondArrowPoint);
								this.secondArrowBackPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, arrowheadLength, firstArrowPoint);

								AngleUV arrow1Angle = firstArrowPoint.findAngle(firstArrowBackPoint);
								this.firstArrowHeadFigure = Enclosing_Instance.FirstArrowHead.getFigure(firstArrowPoint, arrow1Angle, dimArrowScale);
								AngleUV arrow2Angle = secondArrowPoint.findAngle(secondArrowBackPoint);
								this.secondArrowHeadFigure = Enclosing_Instance.SecondArrowHead.getFigure(secondArrowPoint, arrow2Angle, dimArrowScale);

								double gapLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale * 1.33;
								PointUV rPoint = this.firstArrowPoint.getRadialPoint(arrow1Angle, gapLength);
								Enclosing_Instance.arrow1GapGeneratingLine = new LineUV(this.firstArrowPoint, rPoint);

								gapLength = Enclosing_Instance.SecondArrowHead.Length * dimArrowScale * 1.33;
								rPoint = this.secondArrowPoint.getRadialPoint(arrow2Angle, gapLength);
								Enclosing_Instance.arrow2GapGeneratingLine = new LineUV(this.secondArrowPoint, rPoint);


								if (canDrawDimensionOvershoot)
								{
									this.firstTextClipPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, dimensionLineOvershoot, secondArrowPoint);
									this.secondTextClipPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, dimensionLineOvershoot, firstArrowPoint);

									this.firstArc = makeShorterArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
									if (dimDomainFinder.getDomain(this.firstArc, firstArrowPoint) == 0)
									{
										this.firstArc = makeLongerArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
									}
									this.secondArc = makeShorterArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);

									if (dimDomainFinder.getDomain(this.secondArc, secondArrowPoint) == 0)
									{
										this.secondArc = makeLongerArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
									}
								}
							}
							else
							{
								this.firstArrowBackPoint = this.firstArrowPoint;
								this.secondArrowBackPoint = this.secondArrowPoint;
								// No room either way: arrowheads shrink to circles of 5% of the
								// arrowhead length and the back points stay on the tips.
								this.firstArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
								this.secondArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
							}

							if (Enclosing_Instance.SuppressFirstDimensionLine == false)
							{
								result.addFigure(firstArrowHeadFigure);
								result.addFigure(firstArc);
								Enclosing_Instance.dimensionArc1 = firstArc;
							}
							if (Enclosing_Instance.SuppressSecondDimensionLine == false)
							{
								result.addFigure(secondArrowHeadFigure);
								result.addFigure(secondArc);
								Enclosing_Instance.dimensionArc2 = secondArc;
							}
						}
						break;
					default:
						// NO SWITCH
						// firstArrowPoint is inside the arc; secondArrowPoint is not
						if (canFitInside)
						{
							try
							{
								firstTextClipPoint = (PointUV)outsideArcCrossPoints.front();
							}
							catch (Exception)
							{
								firstTextClipPoint = this.textPoint;
							}

							try
							{
								secondTextClipPoint = (PointUV)outsideArcCrossPoints.back();
							}
							catch (Exception)
							{
								this.secondTextClipPoint = this.textPoint;
							}

							// dimensionArc stays the empty arc from initFields unless the text box
							// crosses the complement exactly twice.
							if (outsideArcCrossPoints.size() == 2)
							{
								dimensionArc = getShortestDimensionArc(centerPoint, firstArrowPoint, secondArrowPoint, firstTextClipPoint, secondTextClipPoint);
							}

							// The first dimension line here carries insideArc and both arrowheads;
							// the second carries only the arc toward the text.
							if (Enclosing_Instance.SuppressFirstDimensionLine == false)
							{
								result.addFigure(insideArc);
								result.addFigure(firstArrowHeadFigure);
								result.addFigure(secondArrowHeadFigure);
								Enclosing_Instance.dimensionArc1 = insideArc;
							}
							if (Enclosing_Instance.SuppressSecondDimensionLine == false)
							{
								result.addFigure(dimensionArc);
								Enclosing_Instance.dimensionArc2 = dimensionArc;
							}
						}
						else
						{
							if (canFitOutside)
							{
								this.firstArrowBackPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, arrowheadLength, secondArrowPoint);
								this.secondArrowBackPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, arrowheadLength, firstArrowPoint);

								AngleUV arrow1Angle = firstArrowPoint.findAngle(firstArrowBackPoint);
								this.firstArrowHeadFigure = Enclosing_Instance.FirstArrowHead.getFigure(firstArrowPoint, arrow1Angle, dimArrowScale);
								AngleUV arrow2Angle = secondArrowPoint.findAngle(secondArrowBackPoint);
								this.secondArrowHeadFigure = Enclosing_Instance.SecondArrowHead.getFigure(secondArrowPoint, arrow2Angle, dimArrowScale);

								double gapLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale * 1.33;
								PointUV rPoint = this.firstArrowPoint.getRadialPoint(arrow1Angle, gapLength);
								Enclosing_Instance.arrow1GapGeneratingLine = new LineUV(this.firstArrowPoint, rPoint);

								gapLength = Enclosing_Instance.SecondArrowHead.Length * dimArrowScale * 1.33;
								rPoint = this.secondArrowPoint.getRadialPoint(arrow2Angle, gapLength);
								Enclosing_Instance.arrow2GapGeneratingLine = new LineUV(this.secondArrowPoint, rPoint);

								if (canDrawDimensionOvershoot)
								{
									// Determine which points need to be used to overshoot the dimension Lines.
									this.firstTextClipPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, dimensionLineOvershoot, secondArrowPoint);
									this.secondTextClipPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, dimensionLineOvershoot, firstArrowPoint);

									// Now that we have located the rhPoint and the lhPoint, we want
									// to create the arc, the arc complement, and an arc to determine
									// which arc goes to the first arrow, and which needs to go to the
									// second.
									this.firstArc = makeShorterArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
									if (dimDomainFinder.getDomain(this.firstArc, firstArrowPoint) == 0)
									{
										this.firstArc = makeLongerArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
									}

									// Now we have a first arc that has a good length, but we do not know if it contains the first arrow yet.
									this.secondArc = makeShorterArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
									if (dimDomainFinder.getDomain(this.secondArc, secondArrowPoint) == 0)
									{
										this.secondArc = makeLongerArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
									}
									// Now we have a second arrowhead that does not contain a first arrow and visa versa
								}
							}
							else
							{
								this.firstArrowBackPoint = this.firstArrowPoint;
								this.secondArrowBackPoint = this.secondArrowPoint;
								this.firstArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
								this.secondArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
							}

							// The same text arc search as in the other layouts, run after the
							// arrows were rebuilt for the outside case.
							if (canDrawDimensionOvershoot)
							{
								// Determine the textPoint from the angular dimension.
									try
									{
										this.firstTextClipPoint = (PointUV)boxAndArcCrossPoints.front();
										if (dimDomainFinder.getDomain(firstArrowHeadFigure, firstTextClipPoint) == 0)
										{
											firstTextClipPoint = this.textPoint;
										}
									}
									catch (Exception)
									{
										firstTextClipPoint = this.textPoint;
									}

									try
									{
										secondTextClipPoint = (PointUV)boxAndArcCrossPoints.back();
										if (dimDomainFinder.getDomain(secondArrowHeadFigure, secondTextClipPoint) == 0)
										{
											secondTextClipPoint = this.textPoint;
										}
									}
									catch (Exception)
									{
										secondTextClipPoint = this.textPoint;
									}
									dimensionArc = getShortestDimensionArc(centerPoint, firstArrowPoint, secondArrowPoint, firstTextClipPoint, secondTextClipPoint);

									if ((firstArrowPoint.Equals(dimensionArc.Start)) || (firstArrowPoint.Equals(dimensionArc.End)))
									{
										if ((dimDomainFinder.getDomain(firstArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(firstArrowHeadFigure, secondTextClipPoint) != 0) && (dimDomainFinder.getDomain(arc, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(arc, secondTextClipPoint) != 0))
										{
											firstArc = dimensionArc;
										}
									}
									else if ((dimDomainFinder.getDomain(secondArrowHeadFigure, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(secondArrowHeadFigure, secondTextClipPoint) != 0) && (dimDomainFinder.getDomain(arc, firstTextClipPoint) != 0) && (dimDomainFinder.getDomain(arc, secondTextClipPoint) != 0))
									{
										secondArc = dimensionArc;
									}
							}
								if (Enclosing_Instance.SuppressFirstDimensionLine == false)
								{
									result.addFigure(firstArc);
									result.addFigure(firstArrowHeadFigure);
									Enclosing_Instance.dimensionArc1 = firstArc;
								}
								if (Enclosing_Instance.SuppressSecondDimensionLine == false)
								{
									result.addFigure(secondArc);
									result.addFigure(secondArrowHeadFigure);
									Enclosing_Instance.dimensionArc2 = secondArc;
								}
						}
						break;
				}
			}

			/// <summary>
			/// Over-180 layout, where initFields placed the arrows along the raw axis directions
			/// with no flip or swap: the arc is split at the text box crossings when the arrows fit
			/// inside, otherwise the arrows go outside as in generateFigureForOutsidePlacement. No
			/// arc toward the text is built here.
			/// </summary>
			internal void generateFigureWhenAllowAngleGreaterThan180()
			{
				if (canFitInside)
				{
					boxAndArcCrossPoints = getOrderedTextBoxArcIntersectPoints(boxAndArcCrossPoints, centerPoint, this.firstArrowPoint, this.secondArrowPoint, this.arc, this.textPoint);
					this.firstTextClipPoint = (PointUV)boxAndArcCrossPoints.popFront();
					this.secondTextClipPoint = (PointUV)boxAndArcCrossPoints.popBack();
					// A clip point not on insideArc leaves that dimension line as the empty arc
					// from initFields.
					this.isFirstTextClipPointInsideArc = this.insideArc.isPointOnArc(this.firstTextClipPoint);
					this.isSecondTextClipPointInsideArc = this.insideArc.isPointOnArc(this.secondTextClipPoint);

					if (Enclosing_Instance.SuppressFirstDimensionLine == false)
					{
						if (isFirstTextClipPointInsideArc)
						{
							if (isTextClipPointWithinArrowhead(this.centerPoint, this.firstArrowPoint, this.firstArrowBackPoint, this.isDimArcRightHand, this.firstTextClipPoint) == false)
							{
								this.firstArc = new CircularArcUV(this.centerPoint, this.firstArrowBackPoint, this.firstTextClipPoint, this.isDimArcRightHand);
							}
						}
						result.addFigure(this.firstArrowHeadFigure);
						result.addFigure(this.firstArc);
						Enclosing_Instance.dimensionArc1 = this.firstArc;
					}

					if (Enclosing_Instance.SuppressSecondDimensionLine == false)
					{
						if (isSecondTextClipPointInsideArc)
						{
							if (isTextClipPointWithinArrowhead(centerPoint, secondArrowBackPoint, secondArrowPoint, isDimArcRightHand, secondTextClipPoint) == false)
								this.secondArc = new CircularArcUV(centerPoint, secondTextClipPoint, secondArrowBackPoint, isDimArcRightHand);
						}
						result.addFigure(secondArrowHeadFigure);
						if (result.containsEquivalent(insideArc, false) == false)
						{
							result.addFigure(secondArc);
							Enclosing_Instance.dimensionArc2 = secondArc;
						}
					}
				}
				else
				{
					if (canFitOutside)
					{
						firstArrowBackPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, arrowheadLength, secondArrowPoint);
						secondArrowBackPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, arrowheadLength, firstArrowPoint);

						AngleUV arrow1Angle = firstArrowPoint.findAngle(firstArrowBackPoint);
						firstArrowHeadFigure = Enclosing_Instance.FirstArrowHead.getFigure(firstArrowPoint, arrow1Angle, dimArrowScale);
						AngleUV arrow2Angle = secondArrowPoint.findAngle(secondArrowBackPoint);
						secondArrowHeadFigure = Enclosing_Instance.SecondArrowHead.getFigure(secondArrowPoint, arrow2Angle, dimArrowScale);

						double gapLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale * 1.33;
						PointUV rPoint = this.firstArrowPoint.getRadialPoint(arrow1Angle, gapLength);
						Enclosing_Instance.arrow1GapGeneratingLine = new LineUV(this.firstArrowPoint, rPoint);

						gapLength = Enclosing_Instance.SecondArrowHead.Length * dimArrowScale * 1.33;
						rPoint = this.secondArrowPoint.getRadialPoint(arrow2Angle, gapLength);
						Enclosing_Instance.arrow2GapGeneratingLine = new LineUV(this.secondArrowPoint, rPoint);

						if (canDrawDimensionOvershoot)
						{
							firstTextClipPoint = getArrowheadBackPoint(arcComplement, firstArrowPoint, dimensionLineOvershoot, secondArrowPoint);
							secondTextClipPoint = getArrowheadBackPoint(arcComplement, secondArrowPoint, dimensionLineOvershoot, firstArrowPoint);

							// Overshoot arcs pick the longer way round when the shorter one gives
							// the arrow point domain 0, as in the other layouts.
							firstArc = makeShorterArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
							if (dimDomainFinder.getDomain(this.firstArc, firstArrowPoint) == 0)
							{
								firstArc = makeLongerArc(centerPoint, firstTextClipPoint, firstArrowBackPoint, isDimArcRightHand);
							}

							secondArc = makeShorterArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
							if (dimDomainFinder.getDomain(this.secondArc, secondArrowPoint) == 0)
							{
								secondArc = makeLongerArc(centerPoint, secondArrowBackPoint, secondTextClipPoint, isDimArcRightHand);
							}
						}
					}
					else
					{

						firstArrowBackPoint = firstArrowPoint;
						secondArrowBackPoint = secondArrowPoint;
						firstArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
						secondArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
					}

					if (Enclosing_Instance.SuppressFirstDimensionLine == false)
					{
						result.addFigure(firstArrowHeadFigure);
						result.addFigure(firstArc);
						Enclosing_Instance.dimensionArc1 = firstArc;
					}
					if (Enclosing_Instance.SuppressSecondDimensionLine == false)
					{
						result.addFigure(secondArrowHeadFigure);
						result.addFigure(secondArc);
						Enclosing_Instance.dimensionArc2 = secondArc;
					}
				}
			}

			/// <summary>
			/// Fills all fields for one generation and returns false, with result still empty, when
			/// there is no center or a projected witness point is clipped away.
			/// </summary>
			internal bool initFields()
			{
				result = new CompositeFigureUV();

				centerPoint = Enclosing_Instance.findCenter();
				if (centerPoint == null)
				{
					return false;
				}
				centerPoint = Enclosing_Instance.getClippedCenterPoint(centerPoint);
				// Witness points are projected onto the axes passed in, then clipped; a null from
				// clipping stops generation.
				startPoint = dimStartAxis.getPointProjection(Enclosing_Instance.startPointHolder.getPoint());
				startPoint = Enclosing_Instance.getClippedPoint(startPoint);
				endPoint = dimEndAxis.getPointProjection(Enclosing_Instance.endPointHolder.getPoint());
				endPoint = Enclosing_Instance.getClippedPoint(endPoint);

				if (startPoint == null || endPoint == null)
				{
					return false;
				}

				// Arrow points sit on the rays from the center at the arc radius; e.g. center
				// (0,0), radius 5 and start direction 0° with bit 1 clear put the first arrow at
				// (-5,0).
				firstAngle = dimStartAxis.direction.asAngle();
				secondAngle = dimEndAxis.direction.asAngle();
				if (Enclosing_Instance.allowAngleGreaterThan180)
				{
					firstArrowPoint = centerPoint.getRadialPoint(firstAngle, Enclosing_Instance.dimensionArcRadius);
					secondArrowPoint = centerPoint.getRadialPoint(secondAngle, Enclosing_Instance.dimensionArcRadius);
					// The text point is the computed one from getTextPoint, with the
					// parallel-above offset applied.
					textPoint = Enclosing_Instance.TextPoint;

					if (Enclosing_Instance.SuppressFirstExtensionLine == false)
					{
						Enclosing_Instance.extensionLine1 = Enclosing_Instance.getWitness(startPoint, firstArrowPoint);
					}
					if (Enclosing_Instance.SuppressSecondExtensionLine == false)
					{
						Enclosing_Instance.extensionLine2 = Enclosing_Instance.getWitness(endPoint, secondArrowPoint);
					}
				}
				else
				{
					// Quadrant bits pick each ray: a clear bit turns that axis direction by π.
					firstAngle = Enclosing_Instance.StartPositive ? firstAngle : firstAngle.add(AngleUV.PI);
					secondAngle = Enclosing_Instance.EndPositive ? secondAngle : secondAngle.add(AngleUV.PI);
					firstArrowPoint = centerPoint.getRadialPoint(firstAngle, Enclosing_Instance.dimensionArcRadius);
					secondArrowPoint = centerPoint.getRadialPoint(secondAngle, Enclosing_Instance.dimensionArcRadius);
					textPoint = Enclosing_Instance.TextPoint;

					if (Enclosing_Instance.SuppressFirstExtensionLine == false)
					{
						Enclosing_Instance.extensionLine1 = Enclosing_Instance.getWitness(startPoint, firstArrowPoint);
					}
					if (Enclosing_Instance.SuppressSecondExtensionLine == false)
					{
						Enclosing_Instance.extensionLine2 = Enclosing_Instance.getWitness(endPoint, secondArrowPoint);
					}

					if (Enclosing_Instance.Clockwise == false)
					{
						// Flip Flop all the endpoints so that the dimension arc
						// generation will always be clockwise
						tmpPoint = this.startPoint;
						startPoint = this.endPoint;
						endPoint = this.tmpPoint;
						tmpPoint = firstArrowPoint;
						firstArrowPoint = secondArrowPoint;
						secondArrowPoint = tmpPoint;
					}
				}
				isDimArcRightHand = true;
				// The text box is grown by the text gap scaled like the arrowheads; a basic
				// tolerance guide box replaces it for horizontal text with no prefix, suffix,
				// upper or lower text.
				gappedTextBox = new RectangleUV(Enclosing_Instance.TextBox.Extents.expand(Enclosing_Instance.TextGap * dimArrowScale));

				DimensionAnnotation measurementAnnotation = Enclosing_Instance.MeasurementAnnotation;

				if ((Enclosing_Instance.BasicToleranceAnnotation == true) && (parallelText == false) && (measurementAnnotation.hasPrefixString() == false) && (measurementAnnotation.hasSuffixString() == false) && (measurementAnnotation.hasUpperText() == false) && (measurementAnnotation.hasLowerText() == false))
				{
					gappedTextBox = Enclosing_Instance.BasicToleranceGuideBox;
				}


				// arc runs from the first arrow to the second in the fixed hand and arcComplement
				// covers the rest of the circle; their crossings with the text box drive every
				// placement.
				arc = new CircularArcUV(centerPoint, firstArrowPoint, secondArrowPoint, isDimArcRightHand);
				arcComplement = new CircularArcUV(centerPoint, secondArrowPoint, firstArrowPoint, isDimArcRightHand);
				circle = new CircleUV(centerPoint, firstArrowPoint);

				// Crossings are taken once here and then consumed or reordered by the placement
				// methods.
				boxAndArcCrossPoints = gappedTextBox.getIntersections(circle);
				insideArcCrossPoints = gappedTextBox.getIntersections(arc);
				outsideArcCrossPoints = gappedTextBox.getIntersections(arcComplement);

				arrowheadLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale;
				dimensionLineOvershoot = Enclosing_Instance.DimLineOvershoot * dimArrowScale;

				// An overshoot no longer than an arrowhead is replaced by arrowheadLength times
				// expandScale; e.g. overshoot 1, arrowhead 2 and expandScale 1.5 give 3.
				dimensionLineOvershoot = dimensionLineOvershoot > arrowheadLength ? dimensionLineOvershoot : arrowheadLength * Enclosing_Instance.expandScale;

				firstArc = new CircularArcUV();
				secondArc = new CircularArcUV();
				dimensionArc = new CircularArcUV();
				// Inside needs an arc longer than two scaled arrowheads, e.g. more than 4 for
				// arrowhead 2 and expandScale 1; outside and overshoot need their length to be at
				// most the arc diameter.
				canFitInside = arc.getLength() > arrowheadLength * 2 * Enclosing_Instance.expandScale;
				canFitOutside = arrowheadLength <= Enclosing_Instance.dimensionArcRadius * 2;
				canDrawDimensionOvershoot = dimensionLineOvershoot <= Enclosing_Instance.dimensionArcRadius * 2;
				isFirstTextClipPointInsideArc = false;
				isSecondTextClipPointInsideArc = false;

				if (canFitInside)
				{
					// Back points are found on arc one arrowhead length from each tip, with the
					// other tip as the fallback.
					firstArrowBackPoint = getArrowheadBackPoint(arc, firstArrowPoint, arrowheadLength, secondArrowPoint);
					secondArrowBackPoint = getArrowheadBackPoint(arc, secondArrowPoint, arrowheadLength, firstArrowPoint);

					AngleUV arrow1Angle = firstArrowPoint.findAngle(firstArrowBackPoint);
					firstArrowHeadFigure = Enclosing_Instance.FirstArrowHead.getFigure(firstArrowPoint, arrow1Angle, dimArrowScale);
					AngleUV arrow2Angle = secondArrowPoint.findAngle(secondArrowBackPoint);
					secondArrowHeadFigure = Enclosing_Instance.SecondArrowHead.getFigure(secondArrowPoint, arrow2Angle, dimArrowScale);

					double gapLength = Enclosing_Instance.FirstArrowHead.Length * dimArrowScale * 1.33;
					PointUV rPoint = this.firstArrowPoint.getRadialPoint(arrow1Angle, gapLength);
					Enclosing_Instance.arrow1GapGeneratingLine = new LineUV(this.firstArrowPoint, rPoint);

					gapLength = Enclosing_Instance.SecondArrowHead.Length * dimArrowScale * 1.33;
					rPoint = this.secondArrowPoint.getRadialPoint(arrow2Angle, gapLength);
					Enclosing_Instance.arrow2GapGeneratingLine = new LineUV(this.secondArrowPoint, rPoint);
				}
				else
				{

					firstArrowBackPoint = firstArrowPoint;
					secondArrowBackPoint = secondArrowPoint;
					firstArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
					secondArrowHeadFigure = new CircleUV(firstArrowPoint, arrowheadLength*0.05);
				}



				// insideArc spans the arrowhead backs, the part of the arc left for dimension
				// lines; dimDomain is taken last, after all geometry is in place.
				insideArc = new CircularArcUV(centerPoint, firstArrowBackPoint, secondArrowBackPoint, isDimArcRightHand);
				// Created here, so no method that uses dimDomainFinder may run before initFields.
				dimDomainFinder = new DomainFinder();
				dimDomain = dimDomainFinder.getDomain(arc, textPoint);
				return true;
			}

			internal void makeAnnotationBox()
			{
				// Only basic tolerance annotations get a box, rotated about the text point to the
				// text orientation.
				if (Enclosing_Instance.BasicToleranceAnnotation)
				{
					FigureUV boundingBox = Enclosing_Instance.BasicToleranceGuideBox;
					TransformUV textRotation = TransformUV.newRotationAboutPoint(Enclosing_Instance.TextOrientationAngle, Enclosing_Instance.TextPoint);
					boundingBox.applyTransform(textRotation);

					result.addFigure(boundingBox);

				}
			}

			internal void makeExtensionLines()
			{
				// The lines were stored on the dimension by initFields under the same suppression
				// flags.
				if (Enclosing_Instance.SuppressFirstExtensionLine == false)
				{
					result.addFigure(Enclosing_Instance.extensionLine1);
				}
				if (Enclosing_Instance.SuppressSecondExtensionLine == false)
				{
					result.addFigure(Enclosing_Instance.extensionLine2);
				}
			}

			/// <summary>
			/// True when the arc from arrowPoint to clipPoint in the given hand gives non-zero
			/// domains for the other two points and is no longer than an arc from
			/// otherTextClipPoint to otherArrowPoint, of either hand, that gives non-zero domains
			/// for arrowPoint and clipPoint. getShortestDimensionArc uses it to find an arrow point
			/// and clip point that neighbour each other on the circle.
			/// </summary>
			private bool findNeighborPoints(PointUV centerPoint, PointUV arrowPoint, PointUV clipPoint, bool rightHand, PointUV otherArrowPoint, PointUV otherTextClipPoint)
			{
				CircularArcUV arc1 = new CircularArcUV(centerPoint, arrowPoint, clipPoint, rightHand);

				CircularArcUV arc2 = new CircularArcUV(centerPoint, otherTextClipPoint, otherArrowPoint, rightHand);
				CircularArcUV arc3 = new CircularArcUV(centerPoint, otherTextClipPoint, otherArrowPoint, !rightHand);

				if ((dimDomainFinder.getDomain(arc1, otherArrowPoint) != 0))
				{
					if ((dimDomainFinder.getDomain(arc1, otherTextClipPoint) != 0))
					{
						if (dimDomainFinder.getDomain(arc2, arrowPoint) != 0 && dimDomainFinder.getDomain(arc2, clipPoint) != 0 && arc1.getLength() <= arc2.getLength())
						{
							return true;
						}
						if (dimDomainFinder.getDomain(arc3, arrowPoint) != 0 && dimDomainFinder.getDomain(arc3, clipPoint) != 0 && arc1.getLength() <= arc3.getLength())
						{
							return true;
						}
					}
					return false;
				}
				return false;
			}

			/// <summary>
			/// Intersects a circle of the given radius about fromPoint with arc; a single crossing
			/// is returned as is. Otherwise only the first and last crossings are used: they are
			/// ordered by testing fromPoint against the right-hand arc between them, and
			/// defaultBackPoint's domain against the arc from front to fromPoint picks back or
			/// front. Any exception returns defaultBackPoint.
			/// </summary>
			private PointUV getArrowheadBackPoint(CircularArcUV arc, PointUV fromPoint, double radius, PointUV defaultBackPoint)
			{
				CircleUV circle = new CircleUV(fromPoint, radius);
				Sequence intersections;

				try
				{
					intersections = circle.getIntersections(arc);

					// need to switch the ordering
					if (intersections.size() == 1)
					{
						return (PointUV)intersections.popFront();
					}

					PointUV front = (PointUV)intersections.popFront();
					PointUV back = (PointUV)intersections.popBack();

					bool rightHand = true;

					// A non-zero domain for fromPoint against the arc from front to back swaps the
					// two ends.
					CircularArcUV testArc = new CircularArcUV(arc.Center, front, back, rightHand);
					if (dimDomainFinder.getDomain(testArc, fromPoint) != 0) // 1 meaning in the domain, so switch.
					{
						PointUV temp = front;
						front = back;
						back = temp;
					}

					testArc = new CircularArcUV(arc.Center, front, fromPoint, rightHand);
					if (dimDomainFinder.getDomain(testArc, defaultBackPoint) == 0)
					{
						return back;
					}
					return front;
				}
				catch (Exception)
				{
					return defaultBackPoint;
				}
			}

			/// <summary>
			/// Reduces the crossings to two ordered points, the first arrow's in front. Ends
			/// matching an arrow point fix the order directly, and any middle crossings then stay.
			/// Otherwise, when neither end gives a non-zero domain against arc, each arrow takes
			/// its closest crossing; else one arrow takes its closest crossing and the other the
			/// remaining end, chosen by firstArrowPoint's domain against the shorter arc between
			/// the ends. The passed sequence is changed and returned; if reading it fails, both
			/// points become the text point.
			/// </summary>
			private Sequence getOrderedTextBoxArcIntersectPoints(Sequence boxAndArcCrossPoints, PointUV centerPoint, PointUV firstArrowPoint, PointUV secondArrowPoint, CircularArcUV arc, PointUV textPoint)
			{
				PointUV p1;
				PointUV p2;
				try
				{
					p1 = (PointUV)boxAndArcCrossPoints.popFront();
					p2 = (PointUV)boxAndArcCrossPoints.popBack();
				}
				catch (Exception)
				{
					p1 = textPoint;
					p2 = textPoint;
				}
				if (p1.Equals(firstArrowPoint) || p2.Equals(secondArrowPoint))
				{
					boxAndArcCrossPoints.pushFront(p1);
					boxAndArcCrossPoints.pushBack(p2);
					return boxAndArcCrossPoints;
				}
				else if (p1.Equals(secondArrowPoint) || p2.Equals(firstArrowPoint))
				{
					boxAndArcCrossPoints.pushFront(p2);
					boxAndArcCrossPoints.pushBack(p1);
					return boxAndArcCrossPoints;
				}
				boxAndArcCrossPoints.pushFront(p1);
				boxAndArcCrossPoints.pushBack(p2);
				CircularArcUV arc1 = new CircularArcUV(centerPoint, p1, p2, true);
				CircularArcUV arc2 = new CircularArcUV(centerPoint, p2, p1, true);
				// Both right-hand arcs between the ends together cover the circle; the shorter one
				// is the arc the text box cuts out.
				CircularArcUV shortestArc = arc1.getLength() < arc2.getLength() ? arc1 : arc2;
				PointUV firstMostPoint;
				PointUV secondMostPoint;

				if (dimDomainFinder.getDomain(arc, p1) == 0 && dimDomainFinder.getDomain(arc, p2) == 0)
				{
					firstMostPoint = firstArrowPoint.getClosestPoint(boxAndArcCrossPoints);
					secondMostPoint = secondArrowPoint.getClosestPoint(boxAndArcCrossPoints);
				}
				else
				{
					if (dimDomainFinder.getDomain(shortestArc, firstArrowPoint) == 0)
					{
						secondMostPoint = secondArrowPoint.getClosestPoint(boxAndArcCrossPoints);
						if (secondMostPoint.Equals(p1))
						{
							firstMostPoint = p2;
						}
						else
						{
							firstMostPoint = p1;
						}
					}
					else
					{
						firstMostPoint = firstArrowPoint.getClosestPoint(boxAndArcCrossPoints);
						if (firstMostPoint.Equals(p1))
						{
							secondMostPoint = p2;
						}
						else
						{
							secondMostPoint = p1;
						}
					}
				}

				// The sequence is emptied, middle crossings included, before the two chosen points
				// are pushed.
				while (boxAndArcCrossPoints.isEmpty() == false)
				{
					boxAndArcCrossPoints.popFront();
				}

				boxAndArcCrossPoints.pushFront(firstMostPoint);
				boxAndArcCrossPoints.pushBack(secondMostPoint);
				return boxAndArcCrossPoints;
			}

			/// <summary>
			/// Tries right-hand arcs first, then left-hand, each arrow point against each clip
			/// point, returning the first arc findNeighborPoints accepts in either role order; a
			/// match with roles reversed returns the arc with the opposite hand. With no match an
			/// empty arc is returned, which callers compare against the arrow points.
			/// </summary>
			private CircularArcUV getShortestDimensionArc(PointUV centerPoint, PointUV firstArrowPoint, PointUV secondArrowPoint, PointUV firstTextClipPoint, PointUV secondTextClipPoint)
			{
				PointUV[] points = new PointUV[] {firstArrowPoint, secondArrowPoint};
				PointUV[] textClipPoints = new PointUV[] {firstTextClipPoint, secondTextClipPoint};
				bool[] rightHandArray = new bool[] {true, false};
				for (int rightHandCount = 0; rightHandCount < 2; ++rightHandCount)
				{
					for (int firstPointCounter = 0; firstPointCounter < 2; ++firstPointCounter)
					{
						for (int secondPointCounter = 0; secondPointCounter < 2; ++secondPointCounter)
						{
							if (findNeighborPoints(centerPoint, points[firstPointCounter], textClipPoints[secondPointCounter], rightHandArray[rightHandCount], points[(firstPointCounter + 1) % 2], textClipPoints[(secondPointCounter + 1) % 2]))
							{
								return new CircularArcUV(centerPoint, points[firstPointCounter], textClipPoints[secondPointCounter], rightHandArray[rightHandCount]);
							}
							else if (findNeighborPoints(centerPoint, textClipPoints[secondPointCounter], points[firstPointCounter], rightHandArray[rightHandCount], textClipPoints[(secondPointCounter + 1) % 2], points[(firstPointCounter + 1) % 2]))
							{
								return new CircularArcUV(centerPoint, points[firstPointCounter], textClipPoints[secondPointCounter], !rightHandArray[rightHandCount]);
							}
						}
					}
				}
				return new CircularArcUV();
			}

			/// <summary>
			/// Chord between the first and last crossings of the text box with the circle, scaled
			/// by expandScale, e.g. a chord of 4 with expandScale 1.5 gives 6; any exception gives
			/// the gapped box width.
			/// </summary>
			private double getTextBoxCutArcLength(RectangleUV gappedTextBox, CircleUV circle)
			{
				double fret;
				try
				{
					Sequence intersections = gappedTextBox.getIntersections(circle);
					PointUV point1 = (PointUV)intersections.popFront();
					PointUV point2 = (PointUV)intersections.popBack();
					fret = point1.distance(point2) * Enclosing_Instance.expandScale;
				}
				catch (Exception)
				{
					fret = gappedTextBox.Extents.Width;
				}
				return fret;
			}

			/// <summary>
			/// True when clipPoint's domain against the arc from the arrow tip to its back is 0;
			/// callers then leave that dimension line piece as it was.
			/// </summary>
			private bool isTextClipPointWithinArrowhead(PointUV centerPoint, PointUV arrowheadPoint, PointUV arrowBackPoint, bool isRightHand, PointUV clipPoint)
			{
				CircularArcUV tempArc = new CircularArcUV(centerPoint, arrowheadPoint, arrowBackPoint, isRightHand);
				return dimDomainFinder.getDomain(tempArc, clipPoint) == 0;
			}

			/// <summary>
			/// Builds the from-to and to-from arcs in one hand and returns the longer; on a tie the
			/// from-to arc is returned.
			/// </summary>
			private CircularArcUV makeLongerArc(PointUV centerPoint, PointUV from, PointUV to, bool isRightHand)
			{
				CircularArcUV arc1 = new CircularArcUV(centerPoint, from, to, isRightHand);
				CircularArcUV arc2 = new CircularArcUV(centerPoint, to, from, isRightHand);
				return arc1.getLength() < arc2.getLength() ? arc2 : arc1;
			}

			/// <summary>
			/// Returns the shorter of the two arcs; on a tie the to-from arc is returned.
			/// </summary>
			private CircularArcUV makeShorterArc(PointUV centerPoint, PointUV from, PointUV to, bool isRightHand)
			{
				CircularArcUV arc1 = new CircularArcUV(centerPoint, from, to, isRightHand);
				CircularArcUV arc2 = new CircularArcUV(centerPoint, to, from, isRightHand);
				return arc1.getLength() < arc2.getLength() ? arc1 : arc2;
			}

			internal void setArrowHeadFigures()
			{
				// Only filled arrowheads on drawn dimension lines are handed back; every other
				// slot becomes null.
				Enclosing_Instance.arrowHeadFigures[0] = Enclosing_Instance.FirstArrowHead.Filled && (!Enclosing_Instance.SuppressFirstDimensionLine) ? firstArrowHeadFigure : null;
				Enclosing_Instance.arrowHeadFigures[1] = Enclosing_Instance.SecondArrowHead.Filled && (!Enclosing_Instance.SuppressSecondDimensionLine) ? secondArrowHeadFigure : null;

				// Gap lines of suppressed dimension lines are cleared, since their arrowheads are
				// not drawn.
				if (Enclosing_Instance.SuppressFirstDimensionLine)
				{
					Enclosing_Instance.arrow1GapGeneratingLine = null;
				}

				if (Enclosing_Instance.SuppressSecondDimensionLine)
				{
					Enclosing_Instance.arrow2GapGeneratingLine = null;
				}
			}
		}
	}




}
