/*
 * Draws a datum label: the name sits in a box whose width grows with the name length, optionally
 * tied to a leader. Eight attachment points come from the scaled extents of the box. The leader
 * attaches either at a stored index or, in smart-anchor mode, at a point chosen from the angle
 * between the anchor and the leader's end. Changing the name, standard, root or arrow head resets
 * cached data so the figure is rebuilt.
 */
using System;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.renvonix.executive.locale;
using com.renvonix.utils;
namespace com.renvonix.engineering
{
	public class DatumAnnotation : Annotation
	{
		private string name;

		private int standard;

		[NonSerialized]
		private PointUV[] attachmentPoints;

		private PointUV anchorOffset = PointUV.ORIGIN_UV;

		[NonSerialized]
		private bool suppressBentLeader;

		private PointUV root = PointUV.ORIGIN_UV;

		public override PointUV AttachmentPoint
		{
			get
			{
				// Null without a leader or when the box has empty extents.
				// setupAttachmentAndBendSettings runs first so that, in smart-anchor mode,
				// anchorOffset matches the current leader direction; otherwise the stored index is
				// used and must be in 0 to 7.
				if (!hasLeader())
				{
					return null;
				}
				PointUV[] d = AttachmentPointsArray;
				if (d == null)
				{
					return null;
				}
				setupAttachmentAndBendSettings();
				if (smartAnchor())
				{
					return anchorOffset;
				}
				if (getAttachmentPointIndex() > -1 && getAttachmentPointIndex() < 8)
				{
					return d[getAttachmentPointIndex()];
				}
				return null;
			}
		}

		public virtual Leader Leader
		{
			get
			{
				Sequence d = Leaders;
				if (d.isEmpty())
				{
					return null;
				}
				return (Leader) d.front();
			}
			set
			{
				// Replaces every existing leader with the given one and adopts its arrow head,
				// which records an override only if that head differs.
				Sequence d = Leaders;
                d.clear();
                d.add(value);
                setArrowHead(value.ArrowHead);
			}
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Because of Trim, a null name throws. The box width depends on the name length,
				// so the attachment points are cleared and the leader is repositioned.
				name = value.Trim();
				attachmentPoints = null;
				updateLeaderPoint(getAnchorPoint());
				resetCachedData();
			}
		}

		public override string[] PossibleAttachmentPoints
		{
			get
			{
				return attachmentOptions;
			}
		}

		public virtual int Standard
		{
			get
			{
				return standard;
			}
			set
			{
				standard = value;
				// Needs at least one leader, since Leader is null when the sequence is empty.
				Leader.ArrowHead = getArrowHead();
				resetCachedData();
			}
		}

		public override bool LeaderToTheRight
		{
			get
			{
				int d = getAttachmentPointIndex();
				return d > 2 && d < 6;
			}
		}

		public override bool LeaderToTheCenter
		{
			get
			{
				return AttachmentPoint != null && AttachmentPoint.u == 0.0;
			}
		}

		public override PointUV Root
		{
			set
			{
				root = value;
				resetCachedData();
			}
		}

		protected override internal FigureUV AnnotationFigure
		{
			get
			{
                // The box spans u from -0.5 to 0.5 and v from -1 to 1. It is stretched
                // horizontally by the scale times one more than the name length: for the name "AB"
                // at scale 1, the horizontal factor is 3 and the vertical factor is 1.
                RectangleUV e = new RectangleUV(new PointUV(-0.5, -1.0),
                    new PointUV(0.5, -1.0),
                    new PointUV(0.5, 1.0));
				double d = getScale();
				e.applyTransform(TransformUV.newScale(d * ((double) (name.Length + 1)), d));
				return (FigureUV) e;
			}
		}

        public DatumAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, IPointProducerXYZ anchorPoint, Sequence leaders, string name, bool hasLeader)
            : base(annotationOptions,
            anchorPoint, leaders, headerProperties)
        {
            this.name = name;
            HasLeader = hasLeader;
            setAttachmentPointIndex(1);
        }

		public DatumAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties)
            : base(annotationOptions, headerProperties)
		{
			setAttachmentPointIndex(1);
		}

		private static readonly string[] attachmentOptions = new string[]
		{
            LString.getLocalizedString("DOM_LEFTBOTTO"),
            LString.getLocalizedString("DOM_LEFTMIDDL"),
            LString.getLocalizedString("DOM_LEFTTOP"),
            LString.getLocalizedString("DOM_RIGHTBOTT"),
            LString.getLocalizedString("DOM_RIGHTMIDD"),
            LString.getLocalizedString("DOM_RIGHTTOP"),
            LString.getLocalizedString("DOM_CENTERBOT"),
            LString.getLocalizedString("DOM_CENTERTOP")
		};

		private static PointUV LEFT_END = new PointUV(-1.0, 0.0);

		private static PointUV RIGHT_END = new PointUV(1.0, 0.0);

		private static PointUV TOP_END = new PointUV(0.0, 1.0);

		private static PointUV BOTTOM_END = new PointUV(0.0, -1.0);

		protected override PointUV getAttachmentPoint(bool left)
		{
			// Index 1 is the left middle point, index 4 the right middle point. No point is
			// returned when the extents are empty.
			PointUV[] points = AttachmentPointsArray;
			return points == null ? null : points[left ? 1 : 4];
		}

        private PointUV[] AttachmentPointsArray
        {
            get
            {
                if (attachmentPoints != null)
                {
                    return attachmentPoints;
                }
                FigureUV d = AnnotationFigure;
                ExtentUV e = (object)d == null ? null : d.Extents;
                if (e.Empty)
                {
                    return null;
                }
                // The extents are scaled by MILLIMETER_PER_POINTS. The four corners go to indices
                // 0, 2, 3 and 5, the midpoints of corners 0–1 and 2–3 go to 1 and 4, and the
                // midpoints of 0–2 and 1–3 go to 6 and 7.
                PointUV[] i = e.scale(Annotation.MILLIMETER_PER_POINTS, false).Corners;
                return new PointUV[]{i[0], PointUV.midPoint(i[0], i[1]), i[1], i[2], PointUV.midPoint(i[2], i[3]), i[3], PointUV.midPoint(i[0], i[2]), PointUV.midPoint(i[1], i[3])};
            }
        }

		public override bool bentLeader()
		{
			return false;
		}

		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
            // The copy is anchored at the shoulder with transformed leaders. Smart-anchor mode,
            // the attachment index and bend suppression are copied after superCopy.
            DatumAnnotation d = new DatumAnnotation(getAnnotationOptions(), HeaderProperties.copy(), new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, true), name, hasLeader());
			superCopy(d);
			d.SmartAnchor = smartAnchor();
			d.setAttachmentPointIndex(getAttachmentPointIndex());
			d.suppressBentLeader = suppressBentLeader;
			return d;
		}

		public virtual PointUV getAnchorOffset()
		{
			return anchorOffset;
		}

		public override ArrowHead getArrowHead()
		{
			return getAnnotationOptions(1).datumArrowHead;
		}

		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, Leader leader)
		{
			if (annotationPlane == null)
			{
				return null;
			}
			// Picks the index from the direction running from the leader's end to the anchor:
			// [π/4, 3π/4) gives 6, [3π/4, 5π/4) gives 4, [5π/4, 7π/4) gives 7, and any other angle
			// gives 1.
			int d = 1;
			double e = AngleUV.QUARTER_PI.NormalizedRadians;
			double i = AngleUV.HALF_PI.add(AngleUV.QUARTER_PI).NormalizedRadians;
			double s = AngleUV.PI.add(AngleUV.QUARTER_PI).NormalizedRadians;
			double u = AngleUV.PI.add(AngleUV.HALF_PI).add(AngleUV.QUARTER_PI).NormalizedRadians;
			PointUV @as = annotationPlane.mapXYZtoUV(leader.ToPoint.getPoint());
			PointUV v = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
			double x = @as.findAngle(v).NormalizedRadians;
			if (x >= e && x < i)
			{
				d = 6;
			}
			else if (x >= i && x < s)
			{
				d = 4;
			}
			else if (x >= s && x < u)
			{
				d = 7;
			}
			// The chosen index is stored as a side effect. The returned point is the anchor plus
			// that attachment point, mapped back into space.
			setAttachmentPointIndex(d);
			PointUV y = AttachmentPointsArray[d];
			PointUV z = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
            new PointHolderXYZ(annotationPlane.mapUVtoXYZ(z.add(y)));
			return annotationPlane.mapUVtoXYZ(z.add(y));
		}

		private void setAnchorOffset()
		{
			ExtentUV at = getTransformedFigure().Extents;
			double d = at.Height;
			double e = at.Width;
			// i and s are the half height and half width, and y is the angle to the box corner;
			// because y + z = π/2, @as equals π − y.
			double i = 0.5 * d;
			double s = 0.5 * e;
			Leader by = Leader;
			PointXYZ u = by.FromPoint.getPoint();
			PointXYZ v = by.ToPoint.getPoint();
			// x is the leader direction from its end toward its start. For a box 4 wide and 2
			// high, y is about 0.46 and @as about 2.68, so a leader at π/2 gives the offset (-2,
			// -1).
			double x = System.Math.Atan2(u.y - v.y, u.x - v.x);
			double y = System.Math.Abs(System.Math.Atan2(i, s));
			double z = System.Math.Abs(System.Math.Atan2(s, i));
			double @as = y + 2.0 * z;
			if (x >= -y && x <= y)
			{
				anchorOffset = PointUV.ORIGIN_UV;
				return;
			}
			if (x > y && x < @as)
			{
				anchorOffset = new PointUV(-s, -i);
				return;
			}
            if (x >= @as && x <= Math.PI ||
                x >= -Math.PI && x < -@as)
			{
				anchorOffset = new PointUV(-e, PointUV.ORIGIN_UV.v);
				return;
			}
			if (x >= -@as && x < -y)
			{
				anchorOffset = new PointUV(-s, i);
			}
		}

		public override void setArrowHead(ArrowHead arrowHead)
		{
			// Does nothing when the head equals the current datum head; otherwise it sets override
			// flag 1 and writes the style, width and head into the options, then rebuilds the
			// leader.
			if (!getArrowHead().Equals(arrowHead))
			{
				setOverrideFlags(1);
				getAnnotationOptions(1).datumArrowStyle = arrowHead.ArrowStyle;
				getAnnotationOptions(1).datumArrowWidth = arrowHead.Width;
				getAnnotationOptions(1).annotationArrowHead = arrowHead;
				getAnnotationOptions(1).datumArrowHead = arrowHead;
				resetLeader();
				resetCachedData();
			}
		}

		public override void setTransformedFigure(PointUV screenPoint, double scale)
		{
			// Scaling comes first because the anchor offset is measured on the scaled figure's
			// extents. The offset is applied only when there is a leader.
			newScale(scale);
			if (hasLeader())
			{
				setAnchorOffset();
                PointUV d = getAnchorOffset();
				getTransformedFigure().applyTransform(TransformUV.newTranslation(d));
			}
            getTransformedFigure().applyTransform(TransformUV.newTranslation(screenPoint));

			attachmentPoints = null;
		}

		public override bool shouldLockLeaderOrientation()
		{
			return true;
		}

		public override bool showBentLeader()
		{
			// In this class bentLeader returns false, so the result is false; the setup call still
			// refreshes anchorOffset and suppressBentLeader.
			setupAttachmentAndBendSettings();
			int d = getAttachmentPointIndex();
			return bentLeader() && (d != 6 && !(d == 7));
		}

		private void setupAttachmentAndBendSettings()
		{
			// Smart mode uses the first leader, and v is the angle of point 5 from the box origin.
			// A direction within ±v picks point 4, between v and π−v picks 7, beyond ±(π−v) picks
			// 1, and anything else picks 6. Points 6 and 7 suppress the bend, and so does index 6
			// or 7 outside smart mode.
			suppressBentLeader = false;
			PointXYZ d = getAnchorPoint().getPoint();
			int e = getAttachmentPointIndex();
			PointUV[] i = AttachmentPointsArray;
			if (smartAnchor())
			{
				PointXYZ s = ((Leader) AllLeaders.front()).ToPoint.getPoint();
				double u = System.Math.Atan2(s.y - d.y, s.x - d.x);
                double v = System.Math.Atan2(i[5].v, i[5].u);
                double x = Math.PI - v;
				if (u >= -v && u <= v)
				{
					anchorOffset = i[4];
					return;
				}
				if (u > v && u < x)
				{
					anchorOffset = i[7];
					suppressBentLeader = bentLeader();
					return;
				}
                if (u >= x || u <= -x)
				{
					anchorOffset = i[1];
					return;
				}
				if (u < -v && u > -x)
				{
					anchorOffset = i[6];
					suppressBentLeader = bentLeader();
				}
				return;
			}
			suppressBentLeader = (e == 6 || e == 7);
		}

		public override string ToString()
		{
			return LString.getLocalizedString("DOM_DATUM");
		}

        protected override internal Sequence createTextObjects()
        {
            TextBundle d = new TextBundle(getFont(), 34);
            Text e = new Text(PointUV.ORIGIN_UV, d, name);
            return new com.objectspace.jgl.Array(1, e);
        }
	}
}
