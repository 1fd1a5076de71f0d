/*
 * Draws a datum target symbol and places its text. The symbol is a row of circles along the u
 * axis, with optional area text, an outside callout and a movable-target arrow. The
 * AnnotationFigure getter builds the shapes and stores the row's right end in rightEndX.
 * getAttachmentPoint and getSmartPoint read that stored value, so the figure must be built before
 * those results are meaningful. Each setter resets cached data so the figure and text are rebuilt.
 * createTextObjects uses the same offsets as the figure so that the labels line up with the
 * circles.
 */
using System;
using System.Text;



using com.renvonix.executive.locale;

using com.renvonix.geometry;

using com.renvonix.utils;

using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

using Math = System.Math;
using String = System.String;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Annotation with one leader that ends at the target (RootPoint); attaching on the right is
	/// tracked through the attachment point index.
	/// </summary>
	public class DatumTargetAnnotation : Annotation
	{
		public const int POINT_TARGET = 0;

		public const int CIRCULAR_TARGET = 1;

		public const int RECTANGLE_TARGET = 2;

		/// <summary>
		/// Override flag bits sit above bit 23, so they can be OR-combined with smaller flags.
		/// </summary>
		public const int OVERRIDE_DATUM_TARGET_DRAW_ARROWHEAD = 16777216;

		public const int OVERRIDE_DATUM_TARGET_POINT_SIZE = 33554432;

		public const int OVERRIDE_DATUM_TARGET_COLOR = 67108864;

		/// <summary>
		/// Diameter of one label circle, in figure units before scaling; circle i spans SIZE*i to
		/// SIZE*(i+1).
		/// </summary>
		private const double SIZE = 3.5;

		private const double LEFT_END_X = 0d;

		/* Common data */
		private bool displayOutside;
		private int targetType;

		/// <summary>
		/// Set as a side effect of AnnotationFigure; it is SIZE times the drawn circle count, plus
		/// 1.75 when movable.
		/// </summary>
		private double rightEndX;
		private bool areaDisplay = true;
		private bool isMovable;

		private Sequence datumRefs = new Array();
		/// <summary>
		/// Element 0 holds the first area dimension and element 1 the second; only RECTANGLE_TARGET
		/// text uses both.
		/// </summary>
		private string[] targetArea = new string[] { "", "" };

		public DatumTargetAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
			: base(annotationOptions, headerProperties)
		{
			// The single leader is created here, so Leader, RootPoint and AttachmentPoint can read
			// Leaders.front().
			Leaders.add(new Leader(annotationOptions.datumTargetArrowHead));
			HasLeader = true;
			SmartAnchor = true;
		}

		public virtual IPointProducerXYZ RootPoint
		{
			get
			{
				return ((Leader) Leaders.front()).ToPoint;
			}

		}

		public virtual Sequence DatumRefs
		{
			get
			{
				return datumRefs;
			}

			set
			{
				datumRefs = value;
				resetCachedData();
			}

		}

		public virtual Leader Leader
		{
			get
			{
				Sequence leaders = Leaders;
				if (leaders.isEmpty())
				{
					return null;
				}
				return (Leader) leaders.front();
			}

		}

		public virtual string[] TargetArea
		{
			get
			{
				return targetArea;
			}

			set
			{
				targetArea = value;
				resetCachedData();
			}

		}

		public virtual int TargetType
		{
			get
			{
				return targetType;
			}

			set
			{
				targetType = value;
				resetCachedData();
			}

		}

		public virtual bool AreaDisplay
		{
			get
			{
				return areaDisplay;
			}

			set
			{
				areaDisplay = value;
				resetCachedData();
			}

		}

		public virtual bool DisplayOutside
		{
			get
			{
				return displayOutside;
			}

			set
			{
				displayOutside = value;
				resetCachedData();
			}

		}

		public virtual bool IsMovable
		{
			get
			{
				return isMovable;
			}

			set
			{
				isMovable = value;
				resetCachedData();
			}

		}

		public override bool LeaderToTheRight
		{
			get
			{
				// Index 1 is set by getSmartPoint when it attaches to the right.
				return 0 < getAttachmentPointIndex();
			}

		}

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				CompositeFigureUV figure = new CompositeFigureUV();
				int datumRefs_size = datumRefs.size();
				// Only point targets get one circle per reference; other target types, or an empty
				// reference list, draw exactly one circle.
				if (targetType != POINT_TARGET || datumRefs_size == 0)
				{
					datumRefs_size = 1;
				}
				// For a point target with 3 references, this baseline runs from 0 to 10.5, circles
				// are centred at 1.75, 5.25 and 8.75 with radius 1.75, and rightEndX becomes 10.5.
				figure.addFigure(new LineUV(PointUV.ORIGIN_UV, new PointUV(SIZE * datumRefs_size, 0d)));
				for (int i = 0; i < datumRefs_size; i++)
				{
					figure.addFigure(new CircleUV(new PointUV((SIZE * i) + (SIZE / 2d), 0d), SIZE / 2d));
				}
				rightEndX = SIZE * datumRefs_size;
				if (areaDisplay && !displayOutside && targetType == CIRCULAR_TARGET)
				{
					// The small crossed circle is shifted left as the first area string gets
					// longer: 3 characters gives dx 0.9, and 5 or more falls through to 0.475.
					double dy = 0.5d;
					int length = targetArea[0].Length;
					double dx = 0.475d;
					switch (length)
					{
						case 0:
							dx = 1.75d;
							break;

						case 1:
							dx = 1.35d;
							break;

						case 2:
							dx = 1.15d;
							break;

						case 3:
							dx = 0.9d;
							break;

						case 4:
							dx = 0.7d;
							break;
					}
					figure.addFigure(new CircleUV(new PointUV(dx, dy), 0.32d));
					figure.addFigure(new LineUV(new PointUV(dx - 0.245d, dy - 0.425d), new PointUV(dx + 0.245d, dy + 0.425d)));
				}
				// The outside callout draws the area line at height 3 and a slanted line down to a
				// dot of radius 0.1 inside the first circle.
				if (displayOutside && targetType != POINT_TARGET)
				{
					if (areaDisplay && targetType == CIRCULAR_TARGET)
					{
						double x = 2.2d;
						double y = 3d;
						figure.addFigure(new CircleUV(new PointUV(x, y), 0.32d));
						figure.addFigure(new LineUV(new PointUV(x - 0.245d, y - 0.425d), new PointUV(x + 0.245d, y + 0.425d)));
					}
					figure.addFigure(new LineUV(new PointUV(1.2d, 3d), new PointUV(new PointUV(1.7d, 3d))));
					figure.addFigure(new LineUV(new PointUV(1.2d, 3d), new PointUV(1.75d, 0.75d)));
					figure.addFigure(new CircleUV(new PointUV(1.75d, 0.75d), 0.1d));
				}
				if (isMovable)
				{
					// These three lines meet at (-1.75, 0), with the two outer ends at ±1.75·sin
					// 60° ≈ ±1.516. The whole figure is then shifted right by 1.75, so the circles
					// start at 1.75 and rightEndX grows by the same amount.
					figure.addFigure(new LineUV(new PointUV(-1.75d, 0d), PointUV.ORIGIN_UV));
					figure.addFigure(new LineUV(new PointUV(-1.75d, 0d), new PointUV(0.875d, 1.75d * Math.Sin(AngleUV.fromDegrees(60d).Radians))));
					figure.addFigure(new LineUV(new PointUV(-1.75d, 0d), new PointUV(0.875d, -1.75d * Math.Sin(AngleUV.fromDegrees(60d).Radians))));
					figure.applyTransform(TransformUV.newTranslation(1.75d, 0d));
					rightEndX += 1.75d;
				}
				// Scaling is applied last, so every offset above is given in unscaled units.
				figure.applyTransform(TransformUV.newScale(getScale()));
				return figure;
			}

		}

		protected override PointUV getAttachmentPoint(bool left)
		{
			// The left end is always 0. The right end is the rightEndX from the last figure build,
			// converted with the scale and the points-to-millimetres factor.
			return new PointUV(left ? LEFT_END_X : rightEndX, 0d).scale(getScale() * MILLIMETER_PER_POINTS);
		}

		public override PointUV AttachmentPoint
		{
			get
			{
				// A result is produced only when a leader exists and the anchor lies on the XY
				// plane; otherwise the getter returns null.
				PointXYZ anchorPoint = getAnchorPoint().getPoint();
				if (hasLeader() && anchorPoint.isOnPlane(PlaneXYZ.PLANE_XY))
				{
					PointXYZ leaderToPoint = ((Leader) AllLeaders.front()).ToPoint.getPoint();
					// Offset of the leader end from the anchor, in plane coordinates.
					PointUV diff = new PointUV(leaderToPoint.x - anchorPoint.x, leaderToPoint.y - anchorPoint.y);
					double scale = getScale() * MILLIMETER_PER_POINTS;
					if (bentLeader())
					{
						int size = datumRefs.size();
						// This repeats the circle count from AnnotationFigure, so the row length
						// matches the drawn symbol.
						if (size == 0 || targetType != POINT_TARGET && size > 1)
						{
							size = 1;
						}
						double rowEnd = SIZE * size + (isMovable ? 1.75d : 0d);
						// The row's right end is chosen once the leader end passes the row's
						// midpoint. For 2 point references that are not movable, rowEnd is 7, so
						// the right end is chosen when diff.u > 3.5·scale.
						if (rowEnd * scale / 2d < diff.u)
						{
							return new PointUV(rowEnd * scale, 0d);
						}
						return PointUV.ORIGIN_UV;
					}
					// A straight leader attaches where the line from the first circle's centre
					// towards the leader end crosses that circle's rim; if there is no crossing
					// the result is null.
					LineUV l = new LineUV(new PointUV(1.75d * scale, 0d), diff);
					Sequence intersections = new CircleUV(new PointUV(1.75d * scale, 0d), 1.75d * scale).getIntersectionsWithLine(l, false);
					if (!intersections.isEmpty())
					{
						return (PointUV) intersections.front();
					}
				}
				return null;
			}

		}

		public override ArrowHead getArrowHead()
		{
			return getAnnotationOptions(1).datumTargetArrowHead;
		}

		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
		{
			if (annotationPlane == null)
			{
				return null;
			}
			// The chosen side is stored here, which changes LeaderToTheRight.
			setAttachmentPointIndex(attachToRight ? 1 : 0);
			double rightEndX = attachToRight ? this.rightEndX : LEFT_END_X;
			PointUV anchorPointOnPlane = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
			PointHolderXYZ to = new PointHolderXYZ(annotationPlane.mapUVtoXYZ(anchorPointOnPlane.offset(rightEndX * getScale() * MILLIMETER_PER_POINTS, 0d)));
			// The anchor is projected into the plane, moved along u by the scaled end x (0 for
			// left), and mapped back to 3D.
			return annotationPlane.mapUVtoXYZ(anchorPointOnPlane.offset(rightEndX * getScale() * MILLIMETER_PER_POINTS, 0d));
		}

		public override void setArrowHead(ArrowHead arrowHead)
		{
			// Nothing changes when the arrow head already matches, so the override flag is set
			// only on a real change.
			if (!getArrowHead().Equals(arrowHead))
			{
				setOverrideFlags(1);
				getAnnotationOptions(1).datumTargetArrowStyle = arrowHead.ArrowStyle;
				getAnnotationOptions(1).annotationArrowHead = arrowHead;
				getAnnotationOptions(1).datumTargetArrowHead = arrowHead;
				// The leader is rebuilt because it was created with the previous arrow head.
				resetLeader();
				resetCachedData();
			}
		}

		private FigureUV UnitCircle
		{
			get
			{
				// Circle of diameter 1 centred on the origin, hatched with seven parallel diagonal
				// chords.
				CompositeFigureUV figure = new CompositeFigureUV();
				figure.addFigure(new CircleUV(new PointUV(0d, 0d), 0.5d));
				figure.addFigure(new LineUV(new PointUV(-0.353553d, -0.353553d), new PointUV(0.353553d, 0.353553d)));
				figure.addFigure(new LineUV(new PointUV(-0.430715d, -0.253928d), new PointUV(0.253938d, 0.430715d)));
				figure.addFigure(new LineUV(new PointUV(-0.253928d, -0.430715d), new PointUV(0.430715d, 0.253938d)));
				figure.addFigure(new LineUV(new PointUV(-0.482963d, -0.129409d), new PointUV(0.129409d, 0.482963d)));
				figure.addFigure(new LineUV(new PointUV(0.482963d, 0.129409d), new PointUV(-0.129409d, -0.482963d)));
				figure.addFigure(new LineUV(new PointUV(-0.499019d, 0.031312d), new PointUV(-0.031312d, 0.499019d)));
				figure.addFigure(new LineUV(new PointUV(0.499019d, -0.031312d), new PointUV(0.031312d, -0.499019d)));
				return figure;
			}

		}

		private FigureUV UnitSquare
		{
			get
			{
				// Unit square centred on the origin, hatched with seven parallel diagonal lines.
				CompositeFigureUV figure = new CompositeFigureUV();
				figure.addFigure(new RectangleUV(new ExtentUV(new PointUV(-0.5d, -0.5d), new PointUV(0.5d, 0.5d))));
				figure.addFigure(new LineUV(new PointUV(-0.5d, -0.5d), new PointUV(0.5d, 0.5d)));
				figure.addFigure(new LineUV(new PointUV(-0.5d, -0.25d), new PointUV(0.25d, 0.5d)));
				figure.addFigure(new LineUV(new PointUV(-0.5d, 0d), new PointUV(0d, 0.5d)));
				figure.addFigure(new LineUV(new PointUV(-0.5d, 0.25d), new PointUV(-0.25d, 0.5d)));
				figure.addFigure(new LineUV(new PointUV(-0.25d, -0.5d), new PointUV(0.5d, 0.25d)));
				figure.addFigure(new LineUV(new PointUV(0d, -0.5d), new PointUV(0.5d, 0d)));
				figure.addFigure(new LineUV(new PointUV(0.25d, -0.5d), new PointUV(0.5d, -0.25d)));
				return figure;
			}

		}

		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			// The constructor adds a default leader, which is replaced with the transformed
			// leaders below.
			DatumTargetAnnotation copy = new DatumTargetAnnotation(getAnnotationOptions(), HeaderProperties.copy());
			superCopy(copy);
			copy.areaDisplay = areaDisplay;
			ForwardIterator iterator = datumRefs.start();
			while (!iterator.atEnd())
			{
				// Each reference string is rebuilt through StringBuilder, so the copy has its own
				// string objects.
				copy.datumRefs.add(new StringBuilder((string) iterator.nextElement()).ToString());
			}
			copy.displayOutside = displayOutside;
			copy.isMovable = isMovable;
			copy.targetType = targetType;
			copy.targetArea[0] = new StringBuilder(targetArea[0]).ToString();
			copy.targetArea[1] = new StringBuilder(targetArea[1]).ToString();
			// The copy is anchored at the shoulder point rather than at this annotation's anchor.
			copy.setAnchorPoint(new PointHolderXYZ(shoulder));
			copy.Leaders = leadersCopyTransform(roots, shoulder, false);
			return copy;
		}

		protected internal override Sequence createTextObjects()
		{
			Sequence textObjects = new Array();
			TextBundle textBundle = new TextBundle(getFont(), 34);
			TextBundle slightlySmallerTextBundle = new TextBundle(getFont(), 32);
			// Text is shifted by the same 1.75 as the movable-target figure, so labels stay over
			// their circles.
			TransformUV textTransform = isMovable ? TransformUV.newTranslation(1.75d, 0d) : TransformUV.IDENTITY_TRANSFORM;
			int datumRefs_size = datumRefs.size();
			// Non-point targets label only the first reference. An empty list produces no label
			// even though one circle is still drawn.
			if (targetType != POINT_TARGET && datumRefs_size > 1)
			{
				datumRefs_size = 1;
			}
			for (int i = 0; i < datumRefs_size; i++)
			{
				// The label start is offset 1.75 into circle i and placed 0.75 below the baseline.
				PointUV textStart = new PointUV(1.75d + SIZE * i, -0.75d);
				textStart = textTransform.transform(textStart);
				Text text = new Text(textStart.scale(getScale()), textBundle, (string) datumRefs.at(i));
				textObjects.add(text);
			}
			if (areaDisplay)
			{
				switch (targetType)
				{
					case CIRCULAR_TARGET:
						{
							// Outside text sits on the callout line at height 3 and uses the
							// size-32 bundle; inside text sits above the baseline and uses the
							// size-34 bundle.
							PointUV textStart = displayOutside ? new PointUV(2.65d, 3d) : new PointUV(2.1d, 0.475d);
							textStart = textTransform.transform(textStart);
							string t = targetArea[0];
							Text text = new Text(textStart.scale(getScale()), displayOutside ? slightlySmallerTextBundle : textBundle, t);
							textObjects.add(text);
						}
						break;

					case RECTANGLE_TARGET:
						{
							PointUV textStart = displayOutside ? new PointUV(1.8d, 3d) : new PointUV(1.75d, 0.475d);
							textStart = textTransform.transform(textStart);
							// Rectangle area text joins both dimensions, for example "10 x 20".
							string t = targetArea[0] + " x " + targetArea[1];
							Text text = new Text(textStart.scale(getScale()), displayOutside ? slightlySmallerTextBundle : textBundle, t);
							textObjects.add(text);
						}
						break;
				}
			}
			return textObjects;
		}

		public override string ToString()
		{
			return LString.getLocalizedString("DOM_DATUM_TARGET");
		}

		private Sequence datumRefsCopy()
		{
			Sequence copy = new Array();
			ForwardIterator iterator = datumRefs.start();
			while (!iterator.atEnd())
			{
				copy.add(((string) iterator.nextElement()).ToString());
			}
			return copy;
		}
	}
}
