/*
 * Builds a weld annotation: a horizontal reference line with weld or spacer symbols centred on it,
 * text groups to the left, right, above and below, and optional field flag, all-around circle,
 * process tail and contour marks. Layout widths come from string lengths and symbol extents, which
 * recalculateWeldWidth refreshes before either AnnotationFigure or createTextObjects positions
 * anything. Building the figure also stores the line's right end and the leader attachment x,
 * which AttachmentPoint, getSmartPoint, flag and the all-around circle read afterwards. Most
 * setters call resetCachedData, and copyTransform copies every symbol field into a fresh instance.
 */
using System;

using com.renvonix.utils;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
	public class WeldAnnotation : Annotation
	{
		/// <summary>
		/// Localized labels for the attachment choices; position 0 pairs with LEFT and position 1
		/// with RIGHT/NEAR, the values stored through setAttachmentPointIndex.
		/// </summary>
		private static readonly System.String[] attachmentOptions = new System.String[]{ LString.getLocalizedString("DOM_LEFT"), LString.getLocalizedString("DOM_RIGHT") };

		private const double LEFT_END_X = 0.0;
		private const double CENTER_Y = 0.0;
		/// <summary>
		/// FAR and NEAR pick the side above or below the reference line in the text and contour
		/// helpers, while LEFT and RIGHT are attachment indices; the equal values (0 and 1) let the
		/// two sets be compared against each other.
		/// </summary>
		private const int FAR = 0;
        private System.String finishNear = "";
		private int finishNearIndex;
        private System.String finishFar = "";
		private int finishFarIndex;
        private System.String grooveNear = "";
        private System.String grooveFar = "";
        private System.String rootOpeningNear = "";
        private System.String rootOpeningFar = "";
		/// <summary>
		/// Width of the field flag, which FieldWidth also returns as the space reserved on the
		/// reference line when the field flag is on.
		/// </summary>
		private const double FLAG_LENGTH = 1.309;
		private const double ALL_AROUND_CIRCLE_RADIUS = 0.5;
		private const int LEFT = 0;
		private const int NEAR = 1;
        private System.String weldLeftNear = "";
        private System.String weldLeftFar = "";
		private const int RIGHT = 1;
        private System.String weldRightNear = "";
        private System.String weldRightFar = "";
        private System.String process = "";
		private const double TAIL_LENGTH = 1.309;
		private const double TEXT_MULTIPLIER = 0.7;
		private const double TEXT_OFFSET = 0.7;

		/// <summary>
		/// The dashed companion line sits 0.2 below the reference line and is drawn as 0.25 dashes
		/// with 0.10 gaps; the solid and gap constants are also reused as multipliers for fillet
		/// and stagger offsets.
		/// </summary>
		private const double DASHED_REF_LINE_OFFSET = 0.2;
		private const double DASHED_REF_LINE_SOLID_LEN = 0.25;
		private const double DASHED_REF_LINE_GAP_LEN = 0.10;

        private int weldNearIndex;
        private int weldFarIndex;
        private int contourNearIndex;
        private int contourFarIndex;
        private int spacerIndex;
		private bool isAllAroundInternal;
		private bool isFieldInternal;
		private bool isDisplayPointingDownInternal;
		private bool isStaggerInternal;
		private bool isClosestInternal;
		/// <summary>
		/// Symbol figures chosen by the caller; a null weld figure is skipped when drawing, but the
		/// fillet branches of contour and finishText read weldFar or weldNear extents directly.
		/// </summary>
		private FigureUV contourNear;
		private FigureUV contourFar;
		private FigureUV weldNear;
		private FigureUV weldFar;
		private FigureUV spacer;
		/// <summary>
		/// Layout widths filled in by recalculateWeldWidth; they stay stale until one of the
		/// building paths runs it again.
		/// </summary>
		private double leftTextWidth;
		private double rightTextWidth;
		private double weldSymbolWidth;
		/// <summary>
		/// Set as a side effect of tail, so processText needs tail or recalculateWeldWidth to have
		/// run first.
		/// </summary>
		private double tailEndX;
		/// <summary>
		/// Set by lines(); flag and the all-around circle read it, so they must be built after
		/// lines().
		/// </summary>
		private double leaderAttachmentX;
		/// <summary>
		/// Right end of the reference line as last computed by lines(); it stays 0 until
		/// AnnotationFigure has been built once, so AttachmentPoint and getSmartPoint report the
		/// left end until then.
		/// </summary>
		private double right_end_x;
		private bool isPreV14Annotation;
        private bool supportDashedRefLineForISO;
        private bool showDashedRefLineForISO;

		/// <summary>
		/// Dashed-line support and display both start off.
		/// </summary>
		public WeldAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties):this(options, headerProperties, false, false)
		{
		}

        /// <summary>
        /// Starts attached at the left end, which keeps the leader to the left and the tail on the
        /// right.
        /// </summary>
        public WeldAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties, bool supportDashedRefLineForISO, bool showDashedRefLineForISO) : base(options, headerProperties)
		{
			setAttachmentPointIndex(LEFT);
            this.supportDashedRefLineForISO = supportDashedRefLineForISO;
            this.showDashedRefLineForISO = showDashedRefLineForISO;
		}

		public override System.String[] PossibleAttachmentPoints
		{
			get
			{
				return attachmentOptions;
			}

		}
		/// <summary>
		/// Uses the left end for attachment index 0 and the last computed right end for index 1,
		/// converted from layout units by scale and MILLIMETER_PER_POINTS.
		/// </summary>
		public override PointUV AttachmentPoint
		{
			get
			{
				return new PointUV(getAttachmentPointIndex() == NEAR ? right_end_x : LEFT_END_X, CENTER_Y).scale(getScale() * MILLIMETER_PER_POINTS);
			}

		}
		/// <summary>
		/// Assembles the symbol geometry in layout units and scales the whole group once at the
		/// end.
		/// </summary>
		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				CompositeFigureUV figureAsGroup = new CompositeFigureUV();

				// Refreshes widths first because both midX and the line length depend on them.
				recalculateWeldWidth();
				double fieldWidth = FieldWidth;
				// Centre of the weld symbol; the field width counts only when the leader is on the
				// left. Example: flag on (1.309), left text width 1.75, symbol width 2, index 0
				// gives 1.309 + 1.75 + 0.7 + 1 = 4.759.
				double midX = LEFT_END_X + (1 - getAttachmentPointIndex()) * fieldWidth + leftTextWidth + TEXT_OFFSET + 0.5 * weldSymbolWidth;

				figureAsGroup.addFigure(weldSpacerSymbol(midX));
				// lines() must run before flag and the circle because it sets leaderAttachmentX.
				figureAsGroup.addFigure(lines(midX, fieldWidth));

				if (isFieldInternal)
				{
					figureAsGroup.addFigure(flag());
				}
				if (isAllAroundInternal)
				{
					figureAsGroup.addFigure(new CircleUV(new PointUV(leaderAttachmentX, CENTER_Y), ALL_AROUND_CIRCLE_RADIUS));
				}
				if (process.Length != 0)
				{
					figureAsGroup.addFigure(tail(fieldWidth));
				}
				if (contourFar != null)
				{
					figureAsGroup.addFigure(contour(FAR, midX)); 
				}
				if (contourNear != null)
				{
					figureAsGroup.addFigure(contour(NEAR, midX));
				}

				figureAsGroup.applyTransform(TransformUV.newScale(getScale()));

				return figureAsGroup;
			}

		}
		/// <summary>
		/// Figure setters keep the reference they are given; copies are made only when drawing or
		/// in copyTransform.
		/// </summary>
		public virtual FigureUV ContourFar
		{
			set
			{
				this.contourFar = value;
				resetCachedData();
			}

			get
			{
				return contourFar;
			}

		}
		public virtual int ContourFarIndex
		{
			set
			{
				this.contourFarIndex = value;
				resetCachedData();
			}

			get
			{
				return contourFarIndex;
			}

		}
		public virtual FigureUV ContourNear
		{
			set
			{
				this.contourNear = value;
				resetCachedData();
			}

			get
			{
				return contourNear;
			}

		}
		public virtual int ContourNearIndex
		{
			set
			{
				this.contourNearIndex = value;
				resetCachedData();
			}

			get
			{
				return contourNearIndex;
			}

		}
		public virtual int FinishFarIndex
		{
			set
			{
				this.finishFarIndex = value;
				resetCachedData();
			}

			get
			{
				return finishFarIndex;
			}

		}
		public virtual int FinishNearIndex
		{
			set
			{
				this.finishNearIndex = value;
				resetCachedData();
			}

			get
			{
				return finishNearIndex;
			}

		}

		/// <summary>
		/// Changes how NearISO and FarISO test the weld indices; unlike most setters it does not
		/// reset cached data.
		/// </summary>
		public virtual bool IsPreV14Annotation
		{
			set
			{
				this.isPreV14Annotation = value;
			}
			get
			{
				return isPreV14Annotation;
			}
		}

		public virtual int WeldFarIndex
		{
			set
			{
				this.weldFarIndex = value;
				resetCachedData();
			}

			get
			{
				return weldFarIndex;
			}

		}
		public virtual int WeldNearIndex
		{
			set
			{
				this.weldNearIndex = value;
				resetCachedData();
			}

			get
			{
				return weldNearIndex;
			}

		}
		public virtual int SpacerIndex
		{
			set
			{
				this.spacerIndex = value;
				resetCachedData();
			}

			get
			{
				return spacerIndex;
			}

		}
		/// <summary>
		/// String setters trim their input, so a null value throws a NullReferenceException before
		/// any reset.
		/// </summary>
		public virtual System.String FinishFar
		{
			set
			{
				this.finishFar = value.Trim();
				resetCachedData();
			}

			get
			{
				return finishFar;
			}

		}
		public virtual System.String FinishNear
		{
			set
			{
				this.finishNear = value.Trim();
				resetCachedData();
			}

			get
			{
				return finishNear;
			}

		}
		public virtual System.String GrooveFar
		{
			set
			{
				this.grooveFar = value.Trim();
				resetCachedData();
			}

			get
			{
				return grooveFar;
			}

		}
		public virtual System.String GrooveNear
		{
			set
			{
				this.grooveNear = value.Trim();
				resetCachedData();
			}

			get
			{
				return grooveNear;
			}

		}
		public virtual System.String RootOpeningFar
		{
			set
			{
				this.rootOpeningFar = value.Trim();
				resetCachedData();
			}

			get
			{
				return rootOpeningFar;
			}

		}
		public virtual System.String RootOpeningNear
		{
			set
			{
				this.rootOpeningNear = value.Trim();
				resetCachedData();
			}

			get
			{
				return rootOpeningNear;
			}

		}
		public virtual FigureUV Spacer
		{
			set
			{
				this.spacer = value;
				resetCachedData();
			}

			get
			{
				return spacer;
			}

		}
		public virtual FigureUV WeldFar
		{
			set
			{
				this.weldFar = value;
				resetCachedData();
			}

			get
			{
				return weldFar;
			}

		}
		public virtual System.String WeldLeftFar
		{
			set
			{
				this.weldLeftFar = value.Trim();
				resetCachedData();
			}

			get
			{
				return weldLeftFar;
			}

		}
		public virtual System.String WeldLeftNear
		{
			set
			{
				this.weldLeftNear = value.Trim();
				resetCachedData();
			}

			get
			{
				return weldLeftNear;
			}

		}
		public virtual FigureUV WeldNear
		{
			set
			{
				this.weldNear = value;
				resetCachedData();
			}

			get
			{
				return weldNear;
			}

		}
		public virtual System.String WeldRightFar
		{
			set
			{
				this.weldRightFar = value.Trim();
				resetCachedData();
			}

			get
			{
				return weldRightFar;
			}

		}
		public virtual System.String WeldRightNear
		{
			set
			{
				this.weldRightNear = value.Trim();
				resetCachedData();
			}

			get
			{
				return weldRightNear;
			}

		}
		public virtual System.String Process
		{
			set
			{
				this.process = value.Trim();
				resetCachedData();
			}

			get
			{
				return process;
			}

		}
		public virtual bool AllAround
		{
			set
			{
				this.isAllAroundInternal = value;
				resetCachedData();
			}

			get
			{
				return isAllAroundInternal;
			}

		}
		public virtual bool Closest
		{
			set
			{
				this.isClosestInternal = value;
				resetCachedData();
			}

			get
			{
				return isClosestInternal;
			}

		}
		public virtual bool DisplayPointingDown
		{
			set
			{
				this.isDisplayPointingDownInternal = value;
				resetCachedData();
			}

			get
			{
				return isDisplayPointingDownInternal;
			}

		}
		public virtual bool Field
		{
			set
			{
				this.isFieldInternal = value;
				resetCachedData();
			}

			get
			{
				return isFieldInternal;
			}

		}
		public override bool LeaderToTheRight
		{
			get
			{
				return getAttachmentPointIndex() > LEFT;
			}

		}
		public virtual bool Stagger
		{
			set
			{
				this.isStaggerInternal = value;
				resetCachedData();
			}

			get
			{
				return isStaggerInternal;
			}

		}
		/// <summary>
		/// Stores the flag without resetting cached data, unlike ShowDashedReferenceLine.
		/// </summary>
		public virtual bool SupportDashedReferenceLine
		{
			set
			{
                this.supportDashedRefLineForISO = value;
			}
			get
			{
				return supportDashedRefLineForISO;
			}
		}

		public virtual bool ShowDashedReferenceLine
		{
			set
			{
				this.showDashedRefLineForISO = value;
				resetCachedData();
			}
			get
			{
				return showDashedRefLineForISO;
			}
		}

		/// <summary>
		/// Space reserved on the line: the flag length when the field flag is on, otherwise the
		/// circle radius when all-around is on, otherwise zero.
		/// </summary>
		private double FieldWidth
		{
			get
			{
				return isFieldInternal ? FLAG_LENGTH : isAllAroundInternal ? ALL_AROUND_CIRCLE_RADIUS : LEFT_END_X;
			}

		}
		/// <summary>
		/// True only for weld index 4 or 21; the fillet branches place contour and finish marks
		/// beside a rotated symbol instead of stacking them.
		/// </summary>
		private bool NearFillet
		{
			get
			{
				return weldNearIndex == 4 || weldNearIndex == 21;
			}

		}
		/// <summary>
		/// Pre-V14 annotations also treat index 19 as ISO; newer ones require an index above 19.
		/// </summary>
		private bool NearISO
		{
			get
			{
				if (isPreV14Annotation)
				{
					return weldNearIndex >= 19;
				}
				return weldNearIndex > 19;
			}
		}

		private bool NearISOFillet
		{
			get
			{
				return weldNearIndex == 21;
			}
		}

		private bool FarFillet
		{
			get
			{
				return weldFarIndex == 4 || weldFarIndex == 21;
			}

		}
		private bool FarISO
		{
			get
			{
				if (isPreV14Annotation)
				{
					return weldFarIndex >= 19;
				}
				return weldFarIndex > 19;
			}
		}

		private bool FarISOFillet
		{
			get
			{
				return weldFarIndex == 21;
			}
		}

		/// <summary>
		/// Dashed drawing needs both flags set and at least one ISO weld index; when it is true,
		/// the text and contour helpers mirror their vertical offsets across the line.
		/// </summary>
		private bool drawDashedLineForISO()
		{
			if (supportDashedRefLineForISO && showDashedRefLineForISO)
			{
				if (NearISO || FarISO)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a new instance with the two-argument constructor and then copies every symbol
		/// field, including the dashed flags at the end; widths and cached positions are left to be
		/// recomputed.
		/// </summary>
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			// The header properties are copied, so the copy does not share them with this
			// annotation.
			WeldAnnotation copy = new WeldAnnotation(getAnnotationOptions(), HeaderProperties.copy());
			superCopy(copy);

			copy.setAnchorPoint(new PointHolderXYZ(shoulder));
			// Leaders are rebuilt relative to the new shoulder point instead of being copied as
			// they are.
			copy.Leaders = leadersCopyTransform(roots, shoulder, false);

			copy.isPreV14Annotation = isPreV14Annotation;
			copy.finishNearIndex = finishNearIndex;
			copy.finishFarIndex = finishFarIndex;
			copy.weldNearIndex = weldNearIndex;
			copy.weldFarIndex = weldFarIndex;
			copy.contourNearIndex = contourNearIndex;
			copy.contourFarIndex = contourFarIndex;
			copy.spacerIndex = spacerIndex;

			copy.finishNear = finishNear;
			copy.finishFar = finishFar;
			copy.grooveNear = grooveNear;
			copy.grooveFar = grooveFar;
			copy.rootOpeningNear = rootOpeningNear;
			copy.rootOpeningFar = rootOpeningFar;
			copy.weldLeftNear = weldLeftNear;
			copy.weldLeftFar = weldLeftFar;
			copy.weldRightNear = weldRightNear;
			copy.weldRightFar = weldRightFar;
			copy.process = process;

			copy.isAllAroundInternal = isAllAroundInternal;
			copy.isFieldInternal = isFieldInternal;
			copy.isDisplayPointingDownInternal = isDisplayPointingDownInternal;
			copy.isStaggerInternal = isStaggerInternal;
			copy.isClosestInternal = isClosestInternal;

			// Symbol figures are deep-copied so transforms on one annotation cannot move the
			// other's geometry; strings are shared because they are immutable.
			copy.contourNear = contourNear != null ? contourNear.copy() : null;
			copy.contourFar = contourFar != null ? contourFar.copy() : null;
			copy.weldNear = weldNear != null ? weldNear.copy() : null;
			copy.weldFar = weldFar != null ? weldFar.copy() : null;
			copy.spacer = spacer != null ? spacer.copy() : null;

			copy.setAttachmentPointIndex(getAttachmentPointIndex());

            copy.showDashedRefLineForISO = showDashedRefLineForISO;
            copy.supportDashedRefLineForISO = supportDashedRefLineForISO;

			return copy;
		}

		public override bool bentLeader()
		{
			return false;
		}

		/// <summary>
		/// Returns null for a null plane; otherwise stores the requested side as the attachment
		/// index and returns the anchor shifted along u to that end of the line.
		/// </summary>
		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
		{
			if (annotationPlane == null)
			{
				return null;
			}
			setAttachmentPointIndex(attachToRight?1:0);

			double adjX = attachToRight ? right_end_x : LEFT_END_X;
			PointUV centerUV = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());

			// The offset is taken in plane UV coordinates and mapped back, so the point stays in
			// the annotation plane. Example: right_end_x 8, scale 1 gives an offset of 8 ×
			// MILLIMETER_PER_POINTS.
			return annotationPlane.mapUVtoXYZ(centerUV.offset(adjX * (double) getScale() * MILLIMETER_PER_POINTS, CENTER_Y));
		}

		/// <summary>
		/// Only the font size inside the process rich text is rewritten; the geometry scale still
		/// comes from getScale.
		/// </summary>
		public virtual void setScale(double scale)
		{
			process = RichTextHelper.modifyRTFFontSize(process, scale);
			resetCachedData();
		}
        public override String ToString()
        {
            return "Weld";
        }
		/// <summary>
		/// The left, right and root texts are always added, even when empty; groove and finish
		/// texts are added only when present, and the process text is always last.
		/// </summary>
		protected internal override Sequence createTextObjects()
		{
			Sequence textCollection = new com.objectspace.jgl.Array();

			// Must run before processText, which reads tailEndX set through this call.
			recalculateWeldWidth();
			double fieldWidth = FieldWidth;
			double midX = LEFT_END_X + (1 - getAttachmentPointIndex()) * fieldWidth + leftTextWidth + TEXT_OFFSET + 0.5 * weldSymbolWidth;

			textCollection.add(leftText(FAR, fieldWidth));
			textCollection.add(leftText(NEAR, fieldWidth));
			textCollection.add(rightText(FAR, fieldWidth));
			textCollection.add(rightText(NEAR, fieldWidth));
			textCollection.add(rootText(FAR, midX, fieldWidth));
			textCollection.add(rootText(NEAR, midX, fieldWidth));

			if (grooveFar.Length != 0)
			{
				textCollection.add(grooveText(FAR, midX));
			}

			if (grooveNear.Length != 0)
			{
				textCollection.add(grooveText(NEAR, midX));
			}

			// The finish text is driven by the finish index, not by the finish string.
			if (finishFarIndex != 0)
			{
				textCollection.add(finishText(FAR, midX));
			}

			if (finishNearIndex != 0)
			{
				textCollection.add(finishText(NEAR, midX));
			}

			textCollection.add(processText());

			return textCollection;
		}

		protected override PointUV getAttachmentPoint(bool left)
		{
			return new PointUV(left ? LEFT_END_X : right_end_x, CENTER_Y).scale(getScale() * MILLIMETER_PER_POINTS);
		}

		/// <summary>
		/// Extra clearance for a fillet side: 0.65 for a finish mark plus 0.35 for a contour mark,
		/// so at most 1.0.
		/// </summary>
		private double adjustForFillet(bool near)
		{
			double adjusted = 0.0;
			if ((!near && finishFarIndex > 0) || (near && finishNearIndex > 0))
			{
				adjusted += 0.65;
			}
			if ((!near && contourFarIndex > 0) || (near && contourNearIndex > 0))
			{
				adjusted += 0.35;
			}
			return adjusted;
		}

		/// <summary>
		/// Uses the larger clearance of the two sides, so right text clears whichever fillet side
		/// carries more marks; it is zero when neither side is a fillet.
		/// </summary>
		private double adjustedRightTextOffsetForFillet()
		{
			if (NearFillet || FarFillet)
			{
				return Math.Max(adjustForFillet(false), adjustForFillet(true));
			}
			return 0.0;
		}

		/// <summary>
		/// Places a copy of one side's contour figure; u starts at the symbol centre and v starts
		/// above or below the line, then fillet, text stacking, dashed and ISO rules adjust the
		/// position.
		/// </summary>
		private FigureUV contour(int side, double u)
		{
			CompositeFigureUV composite = new CompositeFigureUV();
			FigureUV copy = null;

			// Since + binds tighter than ==, the test is (0.0 + side) == FAR, which holds only for
			// side 0 because LEFT_END_X is zero; the far side starts at SHOULDER_LENGTH_RATIO and
			// the near side at -1.5.
			double v = LEFT_END_X + side == FAR?SHOULDER_LENGTH_RATIO:-1.5;

			if (side == FAR)
			{
				copy = contourFar.copy();

				if (FarISO)
				{
					copy.applyTransform(TransformUV.newScale(1, -1));
				}

				// With a fillet and no spacer the contour is rotated and set beside the symbol at
				// a fraction of its height instead of stacked above it.
				if (FarFillet && spacerIndex == 0)
				{
					if (FarISOFillet)
					{
						copy.applyTransform(TransformUV.newScale(1, -1));
						copy.applyTransform(TransformUV.newRotation(AngleUV.fromDegrees(-135d)));
					}
					else
					{
						copy.applyTransform(TransformUV.newRotation(AngleUV.QUARTER_PI.reverse()));
					}

					double weldFarHeight = weldFar.Extents.Height;
					u += DASHED_REF_LINE_SOLID_LEN * weldFarHeight;
					v = 0.65 * weldFarHeight;

					if (NearFillet && isStaggerInternal)
					{
						u += DASHED_REF_LINE_GAP_LEN * weldSymbolWidth;
					}
				}
				else
				{
					// Each far text row present (root opening, groove) lifts the contour a further
					// 1.25.
					if (rootOpeningFar.Length != 0)
					{
						v += 1.25;
					}
					if (grooveFar.Length != 0)
					{
						v += 1.25;
					}
				}
				// The far mark moves beyond the dashed offset and is then mirrored below the line.
				if (drawDashedLineForISO())
				{
					v += DASHED_REF_LINE_OFFSET;
					v = -v;
				}
			}
			else
			{
				copy = contourNear.copy();
				if (!NearISO)
				{
					copy.applyTransform(TransformUV.newScale(1, -1));
				}

				if (NearFillet && spacerIndex == 0)
				{
					if (NearISOFillet)
					{
						copy.applyTransform(TransformUV.newScale(1, -1));
						copy.applyTransform(TransformUV.newRotation(AngleUV.fromDegrees(135)));
					}
					else
					{
						copy.applyTransform(TransformUV.newRotation(AngleUV.QUARTER_PI));
					}

					double weldNearHeight = weldNear.Extents.Height;
					u += DASHED_REF_LINE_SOLID_LEN * weldNearHeight;
					v = -0.66 * weldNearHeight;

					if (FarFillet && isStaggerInternal)
					{
						u -= DASHED_REF_LINE_GAP_LEN * weldSymbolWidth;
					}
				}
				else
				{
					// The near side stacks downward, lowering the contour 1.25 for each text row
					// present.
					if (rootOpeningNear.Length != 0)
					{
						v -= 1.25;
					}
					if (grooveNear.Length != 0)
					{
						v -= 1.25;
					}
				}
				if (drawDashedLineForISO()) 
				{
					v = -v;
				}
			}

            // This mirror and the dashed mirror above never both apply, because
            // drawDashedLineForISO requires dashed support.
            if (!supportDashedRefLineForISO)
            {
                if (NearISO || FarISO)
                {
                    v = -v;
                }
            }

			copy.applyTransform(TransformUV.newTranslation(u, v));
			composite.addFigure(copy);

			return composite;
		}

		/// <summary>
		/// Positions the finish letter like the contour but with an extra margin from
		/// adjustForFillet, or one more TEXT_OFFSET step when a contour is stacked.
		/// </summary>
		private Text finishText(int side, double u)
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 34);
			// Same precedence rule as in contour: +2.125 for the far side, -2.125 for the near
			// side.
			double v = LEFT_END_X + side == FAR?2.125:-2.125;

			if (side == FAR)
			{
				if (FarFillet && spacerIndex == 0)
				{
					double finishMargin = adjustForFillet(false);
					double weldFarHeight = weldFar.Extents.Height;
					u += DASHED_REF_LINE_SOLID_LEN * weldFarHeight + finishMargin;
					v = 0.65 * weldFarHeight + finishMargin;

					if (NearFillet && isStaggerInternal)
					{
						u += DASHED_REF_LINE_GAP_LEN * weldSymbolWidth;
					}
				}
				else
				{
					if (rootOpeningFar.Length != 0)
					{
						v += 1.25;
					}
					if (grooveFar.Length != 0)
					{
						v += 1.25;
					}
					if (contourFar != null)
					{
						v += TEXT_OFFSET;
					}
				}

				if (drawDashedLineForISO())
				{
					v += DASHED_REF_LINE_OFFSET;
					v = -v;
				}
			}
			else
			{
				if (NearFillet && spacerIndex == 0)
				{
					double finishMargin = adjustForFillet(true);
					double weldNearHeight = weldNear.Extents.Height;
					u += DASHED_REF_LINE_SOLID_LEN * weldNearHeight + finishMargin;
					v = -0.65 * weldNearHeight - finishMargin;

					if (FarFillet && isStaggerInternal)
					{
						u -= DASHED_REF_LINE_GAP_LEN * weldSymbolWidth;
					}
				}
				else
				{
					if (rootOpeningNear.Length != 0)
					{
						v -= 1.25;
					}
					if (grooveNear.Length != 0)
					{
						v -= 1.25;
					}
					if (contourNear != null)
					{
						v -= TEXT_OFFSET;
					}
				}
				if (drawDashedLineForISO())
				{
					v = -v;
				}
			}

			// Without dashed support the text is mirrored only when the near weld index counts as
			// ISO.
			if (!supportDashedRefLineForISO && NearISO)
			{
				v = -v;
			}

			// Only the first character of the finish string is shown, so a nonzero finish index
			// needs a non-empty string here.
			return new Text(new PointUV(u, v).scale(scale), bundle, (side == FAR) ? finishFar.Substring(LEFT, (LEFT + (1)) - (LEFT)) : finishNear.Substring(LEFT, (LEFT + (1)) - (LEFT)));
		}

		/// <summary>
		/// Draws the field flag with its pole at the origin, flips it for pointing-down display,
		/// mirrors it for right attachment, then moves it to the leader attachment point.
		/// </summary>
		private FigureUV flag()
		{
			CompositeFigureUV figureAsGroup = new CompositeFigureUV();

			// Pole up to 1.9635, out to the flag tip at (1.309, 1.63625), then back to the pole at
			// height 1.309.
			figureAsGroup.addFigure(new LineUV(new PointUV(0.0, CENTER_Y), new PointUV(0.0, 1.9634999999999998)));
			figureAsGroup.addFigure(new LineUV(new PointUV(0.0, 1.9634999999999998), new PointUV(FLAG_LENGTH, 1.6362499999999999)));
			figureAsGroup.addFigure(new LineUV(new PointUV(FLAG_LENGTH, 1.6362499999999999), new PointUV(LEFT_END_X, FLAG_LENGTH)));

			if (isDisplayPointingDownInternal)
			{
				figureAsGroup.applyTransform(TransformUV.newScale(1, -1));
			}
			if (getAttachmentPointIndex() == NEAR)
			{
				figureAsGroup.applyTransform(TransformUV.newScale(-1, 1));
			}

			figureAsGroup.applyTransform(TransformUV.newTranslation(leaderAttachmentX, CENTER_Y));
			return figureAsGroup;
		}

		/// <summary>
		/// Groove text sits 2.25 from the line, pushed 1.25 further out by a root-opening row and
		/// 0.5 more on a fillet side with a finish mark; the degrees marker is appended.
		/// </summary>
		private Text grooveText(int side, double u)
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 34);
			double v = LEFT_END_X + side == FAR?2.25:-2.25;

			if (side == FAR)
			{
				if (rootOpeningFar.Length != 0)
				{
					v += 1.25;
				}
				if (FarFillet && finishFarIndex != 0)
				{
					v += 0.5;
				}
				if (drawDashedLineForISO())
				{
					v += DASHED_REF_LINE_OFFSET;
					v = -v;
				}
			}
			if (side == NEAR)
			{
				if (rootOpeningNear.Length != 0)
				{
					v -= 1.25;
				}
				if (NearFillet && finishNearIndex != 0)
				{
					v -= 0.5;
				}
				if (drawDashedLineForISO())
				{
					v = -v;
				}
			}
            if (!supportDashedRefLineForISO && NearISO)
            {
                v = -v;
            }
			return new Text(new PointUV(u, v).scale(scale), bundle, ((side == FAR) ? grooveFar : grooveNear) + DelimiterSet.SPECIAL_DEGREES_STRING);
		}

		/// <summary>
		/// Left text starts after the reserved field width, which counts only for left attachment,
		/// and sits 0.75 above or below the line.
		/// </summary>
		private Text leftText(int side, double fieldWidth)
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 33);
			double u = LEFT_END_X + (1 - getAttachmentPointIndex()) * fieldWidth + leftTextWidth;
			double v = LEFT_END_X + side == FAR?0.75:-0.75;
			// The far side also steps over the dashed offset before mirroring, so it lands below
			// the dashed line.
			if ((side == FAR) && (drawDashedLineForISO()))
			{
				v += DASHED_REF_LINE_OFFSET;
				v = -v;
			}
			else if ((side == NEAR) && (drawDashedLineForISO()))
			{
				v = -v;
			}

            if (!supportDashedRefLineForISO && NearISO)
            {
                v = -v;
            }

            return new Text(new PointUV(u, v).scale(scale), bundle, (side == FAR) ? weldLeftFar : weldLeftNear);
		}

		/// <summary>
		/// Draws the reference line, broken around a spacer when there is one, plus the dashed
		/// companion line when required, and records the right end and the leader attachment x.
		/// </summary>
		private FigureUV lines(double midX, double fieldWidth)
		{
			CompositeFigureUV composite = new CompositeFigureUV();

			PointUV start = new PointUV(LEFT_END_X, LEFT_END_X);
			PointUV end = null;
			// Full line length: field width, left text, gap, symbol, gap, right text.
			double u = LEFT_END_X + fieldWidth + leftTextWidth + TEXT_OFFSET + weldSymbolWidth + TEXT_OFFSET + rightTextWidth;

			if (spacerIndex == 0)
			{
				end = new PointUV(u, CENTER_Y);
				composite.addFigure(new LineUV(start, end));

				if (drawDashedLineForISO())
				{
					double i = 0.0;
					double j = DASHED_REF_LINE_SOLID_LEN;
					double v = start.v - DASHED_REF_LINE_OFFSET;
					// Walks dashes along v = -0.2, clipping the last one to the line end. Example:
					// end 1.0 gives [0,0.25], [0.35,0.6], [0.7,0.95], then the next start 1.05
					// stops the loop.
					while (j <= end.u)
					{
						PointUV from = new PointUV(i, v);
						PointUV to = new PointUV(j, v);
						composite.addFigure(new LineUV(from, to));
						i = j + DASHED_REF_LINE_GAP_LEN;
						if (i >= end.u) break;
						j = i + DASHED_REF_LINE_SOLID_LEN;
						if (j > end.u) j = end.u;
					}
				}
			}
			else
			{
				// A spacer leaves a gap from midX - 1.12 to midX + 1.12; spacer indices below 3
				// and index 4 shift that gap 0.335 to the left.
				double u2 = -1.12;
				double u3 = 1.12;
				if ((spacerIndex < 3) || (spacerIndex == 4))
				{
					u2 -= 0.335;
					u3 -= 0.335;
				}
				end = new PointUV(midX + u2, LEFT_END_X);
				composite.addFigure(new LineUV(start, end));
				start = new PointUV(midX + u3, LEFT_END_X);
				end = new PointUV(u, LEFT_END_X);
				composite.addFigure(new LineUV(start, end));
			}

			// With right attachment the leader meets the right end; otherwise it meets x = 0.
			leaderAttachmentX = getAttachmentPointIndex() == NEAR?end.u:LEFT_END_X;
			right_end_x = end.u;

			return composite;
		}

		/// <summary>
		/// Measures the rich text first so that, for right attachment, it can be shifted left by
		/// its own width and sit beyond the tail on the left.
		/// </summary>
		private Text processText()
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 32);

			System.String processText = RichTextHelper.makeRichText(process, 32, getFont());
			
			Text text = new Text(PointUV.ORIGIN_UV, bundle, processText);
			double width = text.Extents.Width;

			// The layout x is scaled here, so the width correction is applied in scaled units.
			PointUV anchor = new PointUV(tailEndX + TEXT_OFFSET, CENTER_Y).scale(scale);
			if (getAttachmentPointIndex() == NEAR)
			{
				anchor = anchor.offset(-width - TEXT_OFFSET * scale, CENTER_Y);
			}

			text.AnchorPoint = anchor;
			return text;
		}

		/// <summary>
		/// Text widths are estimated from character counts, not measured: 0.7 per character plus
		/// 0.35. Example: near "6" and far "10" give 2 × 0.7 + 0.35 = 1.75.
		/// </summary>
		private void recalculateWeldWidth()
		{
			leftTextWidth = 0.0;
			rightTextWidth = 0.0;
			weldSymbolWidth = 0.0;

			leftTextWidth = Math.Max((double) weldLeftNear.Length, (double) weldLeftFar.Length) * TEXT_MULTIPLIER + TEXT_MULTIPLIER / 2.0;
			rightTextWidth = Math.Max((double) weldRightNear.Length, (double) weldRightFar.Length) * TEXT_MULTIPLIER + TEXT_MULTIPLIER / 2.0;

			// Fillet clearance widens the right text area, lengthening the reference line to match
			// rightText's shifted start.
			rightTextWidth += adjustedRightTextOffsetForFillet();
			weldSymbolWidth = weldSpacerWidth();

			// The figure is discarded; the call only refreshes tailEndX for processText.
			tail(FieldWidth);
		}

		private Text rightText(int side, double fieldWidth)
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 32);

			// Starts after the symbol and its gaps plus any fillet clearance, so it keeps clear of
			// finish and contour marks beside a fillet symbol.
			double u = LEFT_END_X + (1 - getAttachmentPointIndex()) * fieldWidth + leftTextWidth + TEXT_OFFSET + weldSymbolWidth + TEXT_OFFSET + adjustedRightTextOffsetForFillet();
			double v = LEFT_END_X + side == FAR?0.75:-0.75;
			if ((side == FAR) && (drawDashedLineForISO()))
			{
				v += DASHED_REF_LINE_OFFSET;
				v = -v;
			}
			else if ((side == NEAR) && (drawDashedLineForISO()))
			{
				v = -v;
			}

            if (!supportDashedRefLineForISO && NearISO)
            {
                v = -v;
            }

            return new Text(new PointUV(u, v).scale(scale), bundle, (side == FAR) ? weldRightFar : weldRightNear);
		}

		/// <summary>
		/// Root opening text is centred on the symbol at ±2.125, moved 0.5 further out on a fillet
		/// side with a finish mark.
		/// </summary>
		private Text rootText(int side, double u, double fieldWidth)
		{
			double scale = getScale();
			TextBundle bundle = new TextBundle(getFont(), 34);
			double v = LEFT_END_X + side == FAR?2.125:-2.125;

			if ((side == FAR) && (FarFillet && finishFarIndex != 0))
			{
				v += 0.5;
			}
			if ((side == NEAR) && (NearFillet && finishNearIndex != 0))
			{
				v -= 0.5;
			}

			if ((side == FAR) && (drawDashedLineForISO()))
			{
				v += DASHED_REF_LINE_OFFSET;
				v = -v;
			}
			else if ((side == NEAR) && (drawDashedLineForISO()))
			{
				v = -v;
			}

            if (!supportDashedRefLineForISO && NearISO)
            {
                v = -v;
            }

            return new Text(new PointUV(u, v).scale(scale), bundle, (side == FAR) ? rootOpeningFar : rootOpeningNear);
		}

		/// <summary>
		/// Draws the tail as two lines from the line end opposite the leader, opening outward to
		/// ±0.925463 at TAIL_LENGTH away.
		/// </summary>
		private FigureUV tail(double fieldWidth)
		{
			CompositeFigureUV composite = new CompositeFigureUV();

			double LEFT_START_X = LEFT_END_X + fieldWidth + leftTextWidth + TEXT_OFFSET + weldSymbolWidth + TEXT_OFFSET + rightTextWidth;
			// For left attachment the tail starts at the far right of the line; for right
			// attachment it starts at x = 0 and opens to the left.
			PointUV start = new PointUV(LEFT_END_X + (1 - getAttachmentPointIndex()) * LEFT_START_X, LEFT_END_X);
			tailEndX = start.u + (getAttachmentPointIndex() == NEAR?-TAIL_LENGTH:TAIL_LENGTH);
			PointUV end = new PointUV(tailEndX, 0.925463);
			composite.addFigure(new LineUV(start, end));

			end = new PointUV(tailEndX, -0.925463);
			composite.addFigure(new LineUV(start, end));

			return composite;
		}

		private double weldTextWidth(int side)
		{
			double nearLength = 0.0;
			double farLength = 0.0;
			nearLength = side == FAR?weldLeftNear.Length:weldRightNear.Length;
			farLength = side == FAR?weldLeftFar.Length:weldRightFar.Length;
			return Math.Max(nearLength, farLength);
		}

		/// <summary>
		/// Width is the spacer's extent when a spacer is chosen, otherwise the wider of the two
		/// weld figures, with null figures counting as zero.
		/// </summary>
		private double weldSpacerWidth()
		{
			double width = 0.0;
			if (spacerIndex != 0)
			{
				width = spacer.Extents.Width;
			}
			else
			{
				double farWidth = weldFar == null?0.0:weldFar.Extents.Width;
				double nearWidth = weldNear == null?0.0:weldNear.Extents.Width;
				width = Math.Max(farWidth, nearWidth);

				// Staggered fillets on both sides are offset sideways by ±10% of the width, so the
				// width grows by 20% to make room.
				if (NearFillet && FarFillet && isStaggerInternal)
				{
					width *= 1.2;
				}
			}
			return width;
		}

		private FigureUV weldSpacerSymbol(double middleX)
		{
			CompositeFigureUV composite = new CompositeFigureUV();

			if (spacerIndex != 0)
			{
				ExtentUV extents = spacer.Extents;
				// Lowers the spacer by half its height so it is centred vertically on the
				// reference line.
				double u = -0.5 * extents.Height;

				FigureUV copy = spacer.copy();
				copy.applyTransform(TransformUV.newTranslation(middleX, u));
				composite.addFigure(copy);
			}
			else
			{
				if (weldFar != null)
				{
					FigureUV copyFar = weldFar.copy();
					// Staggered fillets move the far symbol right and the near symbol left by 10%
					// of the symbol width.
					if (NearFillet && FarFillet && isStaggerInternal)
					{
						copyFar.applyTransform(TransformUV.newTranslation(middleX + DASHED_REF_LINE_GAP_LEN * weldSymbolWidth, LEFT_END_X));
					}
					else
					{
						copyFar.applyTransform(TransformUV.newTranslation(middleX, LEFT_END_X));
					}
					// ISO far symbols are flipped below the line, and moved down onto the dashed
					// line when it is drawn.
					if (FarISO)
					{
						if (drawDashedLineForISO())
						{
							copyFar.applyTransform(TransformUV.newScale(1, -1));
							copyFar.applyTransform(TransformUV.newTranslation(LEFT_END_X, -DASHED_REF_LINE_OFFSET));
						}
						else if (!supportDashedRefLineForISO)
						{
							copyFar.applyTransform(TransformUV.newScale(1, -1));
						}
					}

					composite.addFigure(copyFar);
				}
				if (weldNear != null)
				{
					FigureUV copyNear = weldNear.copy();
					// The near symbol is mirrored below the reference line before being moved to
					// the symbol centre.
					if (NearFillet && FarFillet && isStaggerInternal)
					{
						copyNear.applyTransform(TransformUV.newScale(1, -1).multiply(TransformUV.newTranslation(middleX - DASHED_REF_LINE_GAP_LEN * weldSymbolWidth, LEFT_END_X)));
					}
					else
					{
						copyNear.applyTransform(TransformUV.newScale(1, -1).multiply(TransformUV.newTranslation(middleX, LEFT_END_X)));
					}
					// For ISO near symbols a second flip undoes the first mirror when the dashed
					// line is drawn or not supported.
					if (NearISO)
					{
                        if (drawDashedLineForISO() || !supportDashedRefLineForISO)
	                    {
		                    copyNear.applyTransform(TransformUV.newScale(1, -1));
                        }
					}

					composite.addFigure(copyNear);
				}
			}

			return composite;
		}
	}
}
