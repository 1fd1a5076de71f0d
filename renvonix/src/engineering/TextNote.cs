/*
 * Annotation that shows one rich-text string, with an optional frame and attachment points where a
 * leader joins the text. createTextObjects wraps the string in a single Text at the origin,
 * getTextExtents unions those texts' extents, and AnnotationFigure builds the frame from that
 * union. Attachment points are cached in attachmentPoints. AnnotationFigure fills the cache with
 * two scaled frame points, and AttachmentPointsArray fills it with six points derived from line
 * heights. Changing the frame type or the text clears this cache and calls resetCachedData, so
 * points and figure are rebuilt on the next read.
 */
namespace com.renvonix.engineering
{
	using System;
	using System.Collections;
	using com.renvonix.executive.locale;
	using com.renvonix.geometry;
	using com.renvonix.utils;
	using com.objectspace.jgl;

	public class TextNote : Annotation
	{
		public virtual int FrameType
		{
			get
			{
				return frameType;
			}
			
			set
			{
				// Only a real change clears state. The attachment array is two entries when
				// AnnotationFigure fills it and six when AttachmentPointsArray does, so it must be
				// rebuilt along with the base cached data.
				if (frameType != value)
				{
					frameType = value;
					attachmentPoints = null;
					resetCachedData();
				}
			}
		}

		public override PointUV AttachmentPoint
		{
			get
			{
				int i = getAttachmentPointIndex();
				// A point is returned only when there is a leader and the index lies in 0..5. The
				// cached point is rotated by the note's rotation angle, whereas getSmartPoint uses
				// the unrotated points.
				if (hasLeader() && i > - 1 && i < 6)
				{
					PointUV[] points = AttachmentPointsArray;
					if (points != null)
						return TransformUV.newRotation(getRotationAngle()).transform(points[i]);
				}
				return null;
			}
			
		}

		public override bool LeaderToTheRight
		{
			get
			{
				int pointIndex = getAttachmentPointIndex();
				// Without a frame, indices 3 to 5 (the second group of labels) count as right;
				// with a frame, only index 1 does.
				if (!hasBoundingFrame())
					return pointIndex > 2;
				return pointIndex == 1;
			}
		}

		public override string[] PossibleAttachmentPoints
		{
            get { return hasBoundingFrame() ? frameAttachmentOptions : allAttachmentOptions; }
		}

		public virtual string RichTextString
		{
			get
			{
				return richTextString;
			}
			
			set
			{
				// Clears both caches every time it is set, because line heights and extents are
				// both taken from this string.
				richTextString = value;
				attachmentPoints = null;
				resetCachedData();
			}
			
		}

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				if (hasBoundingFrame())
				{
					ExtentUV textExtents = getTextExtents();
					if (textExtents != null && (!textExtents.Empty))
					{
						// A new two-entry array replaces any cached points, and getBoundingFigure
						// fills it. Each filled entry is then scaled by MILLIMETER_PER_POINTS.
						// Unframed notes, or notes with empty text extents, get a null figure.
						attachmentPoints = new PointUV[2];
						FigureUV figure = ExtentUV.getBoundingFigure(getTextExtents(), frameType, attachmentPoints);
						if (attachmentPoints[0] != null)
							attachmentPoints[0] = TransformUV.newScale(MILLIMETER_PER_POINTS).transform(attachmentPoints[0]);
						if (attachmentPoints[1] != null)
							attachmentPoints[1] = TransformUV.newScale(MILLIMETER_PER_POINTS).transform(attachmentPoints[1]);
						return figure;
					}
				}
				return null;
			}
			
		}

		public override string ToString()
		{
			return "Note";
		}

		public virtual int VerticalAlignment
		{
			get
			{
				return verticalAlignment;
			}
			
			set
			{
				if (VerticalAlignment != value)
				{
					verticalAlignment = value;
					resetCachedData();
				}
			}
		}

		public const int OVERRIDE_ALIGNMENT = 0x10000;

		/// <summary>
		/// Six labels in attachment-index order, offered when there is no frame; the two labels
		/// below are offered when there is one.
		/// </summary>
		private static readonly string[] allAttachmentOptions = {
				            LString.getLocalizedString("DOM_LEFTBOTTO"),
				            LString.getLocalizedString("DOM_LEFTMIDDL"),
				            LString.getLocalizedString("DOM_LEFTTOP"),
				            LString.getLocalizedString("DOM_RIGHTBOTT"),
				            LString.getLocalizedString("DOM_RIGHTMIDD"),
				            LString.getLocalizedString("DOM_RIGHTTOP")
			            };

		private static readonly string[] frameAttachmentOptions = {
				            LString.getLocalizedString("DOM_LEFT"),
				            LString.getLocalizedString("DOM_RIGHT")
			            };

		private string richTextString;
		private int frameType;
		private int verticalAlignment = 16;
		[NonSerialized]
		private PointUV[] attachmentPoints;


		public TextNote(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
			: this(annotationOptions, headerProperties, null, new PointHolderXYZ(PointXYZ.ORIGIN_XYZ))
		{
		}

		public TextNote(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, string richTextString, PlaneXYZ plane, PointUV anchorPoint)
			: this(annotationOptions, headerProperties, richTextString, new PointHolderXYZ(plane.mapUVtoXYZ(anchorPoint)))
		{
		}

		public TextNote(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, string richTextString, IPointProducerXYZ anchorPoint)
			: base(annotationOptions, headerProperties)
		{
			this.richTextString = richTextString;
			setAnchorPoint(anchorPoint);
			// Default index is 0 when framed and 1 when unframed; this constructor does not assign
			// frameType.
			setAttachmentPointIndex(hasBoundingFrame() ? 0 : 1);
		}

		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			TextNote copy = new TextNote(getAnnotationOptions(), HeaderProperties.copy(), RichTextString, new PointHolderXYZ(shoulder));
			superCopy(copy);
			copy.FrameType = frameType;
			// The copy takes base state through superCopy, then this note's frame type, an anchor
			// at the shoulder, and leaders transformed against roots. The attachment index is set
			// last.
			copy.setAnchorPoint(new PointHolderXYZ(shoulder));
			copy.Leaders = leadersCopyTransform(roots, shoulder, false);
			copy.setAttachmentPointIndex(getAttachmentPointIndex());
			return copy;
		}

		public override ExtentUV getHighlightExtents()
		{
			return ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);
		}

		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
		{
			if (annotationPlane == null) return null;

			PointUV attachmentPt = PointUV.ORIGIN_UV, anchorPt = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());

			if (AttachmentPointsArray != null)
			{
				// Side effect: the chosen index is stored. Framed notes use 1 or 0; unframed notes
				// use 4 or 1, the unshifted middle point of each group. With no attachment points
				// (empty extents), the anchor itself is mapped back.
				setAttachmentPointIndex(attachToRight ? (hasBoundingFrame() ? 1 : 4) : (hasBoundingFrame() ? 0 : 1));
				attachmentPt = AttachmentPointsArray[getAttachmentPointIndex()];
			}

			return annotationPlane.mapUVtoXYZ(anchorPt.add(attachmentPt));
		}

		/// <returns> the index of the preferred AttachmentPoint after switching
		/// this object beween having a bounding frame and NOT having one.
		/// </returns>
		public int getUpdatedAttachmentPointIndex()
		{
			// Maps an index from the old framing to the new one. Switching to no frame: 0→1, 1→4,
			// anything else →0. Switching to a frame: 0..2→0, 3..5→1, anything else →0.
			int updatedIndex = 0;
			int index = getAttachmentPointIndex();
			if (frameType == FigureUV.NONE)
			{
				if (index == 0)
					updatedIndex = 1;
				else if (index == 1)
					updatedIndex = 4;
			}
			else
			{
				if (0 <= index && index <= 2)
					updatedIndex = 0;
				else if (3 <= index && index <= 5)
					updatedIndex = 1;
			}
			return updatedIndex;
		}

		public override bool hasBoundingFrame()
		{
			return frameType != FigureUV.NONE;
		}

		protected internal override Sequence createTextObjects()
		{
			Sequence textStrings = new com.objectspace.jgl.Array();
			// A null string gives an empty sequence; otherwise there is one Text at the origin
			// using the note's font and vertical alignment.
			if (richTextString != null)
			{
				TextBundle bundle = new TextBundle(getFont(), VerticalAlignment);
				textStrings.add(new Text(PointUV.ORIGIN_UV, bundle, richTextString));
			}
			return textStrings;
		}

		protected override PointUV getAttachmentPoint(bool left)
		{
			// Uses the middle points when unframed; the framed array has only two entries. No
			// point is returned when the extents are empty.
			PointUV[] points = AttachmentPointsArray;
			if (points == null) return null;
			if (!hasBoundingFrame()) return points[left ? 1 : 4];
			else return points[left ? 0 : 1];
		}

		private PointUV[] AttachmentPointsArray
		{
			get
			{
				if (attachmentPoints != null)
					return attachmentPoints;

				ExtentUV extentsInMM = ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);
				if (extentsInMM.Empty)
					return null;

				PointUV[] corners = extentsInMM.Corners; // LL, LR, UL, UR;
				attachmentPoints = new PointUV[6]; // l2, l1, l0, r0, r1, r2;

				// Example with heights {10, 12, 14}: primary is 7, deltaUp is 7−5=2, and deltaDown
				// is 14−0.5·(14−12)−7=6. With one line both deltas are 0, so the three points in
				// each group coincide.
				int[] heights = RichTextHelper.getLineHeightsInPixels(richTextString);
				int lines = heights.Length;
				double primaryLineHeight = 0.5 * heights[lines - 1]; // points
				double deltaUp = lines < 2 ? 0 : primaryLineHeight - (0.5 * heights[0]); // points;
				double deltaDown = lines < 2 ? 0 : (heights[lines - 1] - 0.5 * (heights[lines - 1] - heights[lines - 2]) - primaryLineHeight); // points

				// Entry 1 is the midpoint of the first two corners. Entries 0 and 2 are shifted
				// from it along V by −deltaDown and +deltaUp, converted to millimetres.
				attachmentPoints[1] = PointUV.midPoint(corners[0], corners[1]).offset(0, 0);
				attachmentPoints[0] = attachmentPoints[1].offset(0, -deltaDown * MILLIMETER_PER_POINTS);
				attachmentPoints[2] = attachmentPoints[1].offset(0, deltaUp * MILLIMETER_PER_POINTS);

				// Entries 3 to 5 repeat the same construction from the midpoint of the last two
				// corners.
				attachmentPoints[4] = PointUV.midPoint(corners[2], corners[3]);
				attachmentPoints[3] = attachmentPoints[4].offset(0, -deltaDown * MILLIMETER_PER_POINTS);
				attachmentPoints[5] = attachmentPoints[4].offset(0, deltaUp * MILLIMETER_PER_POINTS);

				return attachmentPoints;
			}
		}

		private ExtentUV getTextExtents()
		{
			// Starts from an empty extent and unions each text's Extents, then expands the result
			// by MILLIMETER_PER_POINTS. A null TextObjects yields the unexpanded empty extent.
			ExtentUV extents = new ExtentUV();
			Sequence text = TextObjects;
			if (text != null)
			{
				foreach (Text t in (IEnumerable)text)
				{
					extents = extents.union(t.Extents);
				}
				extents = extents.expand(MILLIMETER_PER_POINTS);
			}
			return extents;
		}
	}
}
