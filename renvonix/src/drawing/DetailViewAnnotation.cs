/*
 * Outlines a region of a drawing view for a detail view, with a straight leader leaving the
 * outline at leaderAngle and the view name at its outer end. The outline is held as the
 * view-definition figure, and the anchor is put at its centroid by the constructor, applyTransform
 * and updateAnchorPoint. getLeaderStartRadius casts a long ray from the centroid along the leader
 * angle to find where the outline is crossed; the figure, texts, overridden leader figure and
 * child annotation all build on that radius and omit the leader and name when none is found.
 * ChildAnnotations yields a ChildDetailViewAnnotation that draws only the name.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using Array = com.objectspace.jgl.Array;

[assembly: CLSCompliant(false)]
namespace com.renvonix.drawing
{
	/// <summary>
	///  Outlines a detail view
	/// </summary>
	[Serializable]
	public class DetailViewAnnotation : ViewDefinitionProducer
	{

		/// <summary>
		/// Gap between the leader end and the child's name; the default leader length is five times
		/// this, 10.
		/// </summary>
		public static double TEXT_OFFSET_PADDING = 2.0;

		private DetailingOptions detailingOptions;

		/// <summary>
		/// Uses the default leader length of TEXT_OFFSET_PADDING * 5.
		/// </summary>
		public DetailViewAnnotation(AnnotationOptions annotationOptions, DetailingOptions detailingOptions, EntityHeaderProperties headerProperties, FigureUV boundingFigure, AngleUV leaderAngle, String name, IDrawingView owningView = null)
			: this(annotationOptions, detailingOptions, headerProperties, boundingFigure, leaderAngle, TEXT_OFFSET_PADDING*5, name, owningView) { }

		/// <summary>
		/// These initial values are replaced by the constructor through LeaderAngle and
		/// LeaderLength.
		/// </summary>
		private AngleUV leaderAngle = AngleUV.fromDegrees(45.0);
		private double leaderLength = TEXT_OFFSET_PADDING * 5;

		public DetailViewAnnotation(AnnotationOptions annotationOptions, DetailingOptions detailingOptions, EntityHeaderProperties headerProperties, FigureUV boundingFigure, AngleUV leaderAngle, double leaderLength, String name, IDrawingView owningView = null)
			: base(annotationOptions, headerProperties, name, owningView)
		{
			this.detailingOptions = detailingOptions;
			LeaderAngle = leaderAngle;
			LeaderLength = leaderLength;
			// A composite outline is stored as is and any other figure goes through
			// ViewDefinitionSingleFigure; the anchor starts at the outline's centroid, and without
			// an outline none is set here.
			if (boundingFigure != null)
			{
				if (boundingFigure is CompositeFigureUV)
				{
					ViewDefinitionFigure = (CompositeFigureUV)boundingFigure;
				}
				else
				{
					ViewDefinitionSingleFigure = boundingFigure;
				}
				setAnchorPoint(boundingFigure.Centroid.asXYZ());
			}
		}

		public override void applyTransform(TransformUV transform)
		{
			base.applyTransform(transform);
			// Moves the anchor back to the centroid of the transformed outline so the two stay
			// together.
			setAnchorPoint(ViewDefinitionFigure.Centroid.asXYZ());
		}

		public override Sequence ChildAnnotations
		{
			get
			{
				Sequence childAnnotation = new Array();
				// The child sits TextOffset beyond the leader end: with start radius 20, length 10
				// and offset 2 it is 32 along leaderAngle from the anchor. No radius means no
				// child.
				double? leaderStartRadius = getLeaderStartRadius();
				if (leaderStartRadius.HasValue)
				{
					PointUV p = PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, (leaderStartRadius.Value + LeaderLength + TextOffset));
					childAnnotation.add(createChildAnnotation(p.asXYZ(), leaderAngle));
				}
				return childAnnotation;
			}
		}

		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			// Builds a new annotation from a copy of the outline and a new angle with the same
			// radians.
			return new DetailViewAnnotation(OverrideAnnotationOptions, detailingOptions, HeaderProperties.copy(), ViewDefinitionFigure.copy(), AngleUV.fromRadians(this.leaderAngle.Radians), this.leaderLength, Name, OwningView);
		}

		public virtual DetailingOptions DefaultDetailingOptions
		{
			get => detailingOptions;
			set => detailingOptions = value;
		}

		public virtual AngleUV LeaderAngle
		{
			get => leaderAngle;
			set
			{
				leaderAngle = value;
				resetCachedData();
			}
		}

		public virtual double LeaderLength
		{
			get => leaderLength;
			set => leaderLength = value;
		}

		private double TextOffset => TEXT_OFFSET_PADDING;


		public override ArrowHead getArrowHead()
		{
			return detailingOptions.detailViewArrow;
		}

		/// <summary>
		///  If the leader crosses the detail view
		///  then the start of the leader should be
		///  out of the annotation.
		/// </summary>
		public virtual double? getLeaderStartRadius(AngleUV targetAngle)
		{
			// Casts a ray 32000 long from the centroid and takes the last intersection with the
			// outline; any exception, such as from an empty intersection list, yields null.
			try
			{
				CompositeFigureUV viewDefFigure = ViewDefinitionFigure;
				PointUV center = viewDefFigure.Centroid;
				PointUV outer = center.offset(targetAngle.asVector().normalize().scale(32000));

				LineUV  line = new LineUV(center, outer);
				PointUV innerPoint = (PointUV)viewDefFigure.getIntersectionsWithLine(line, true).back();

				return center.distance(innerPoint);
			}
			catch (Exception)
			{
				/* eat it RUN QUIET */
				return null;
			}
		}

		public override bool hasChildAnnotations()
		{
			// Rebuilds the child list to test it, so this is true exactly when a leader start
			// radius is found.
			return !(ChildAnnotations).isEmpty();
		}

		public override CompositeFigureUV OverriddenLeaderFigure
		{
			get
			{
				// Outline centred at the origin plus the leader segment from the start radius out
				// by LeaderLength, then moved to the anchor; without a radius the outline stays at
				// the origin.
				CompositeFigureUV figure = getCenteredViewDefinitionFigure(PointUV.ORIGIN_UV);
				double? leaderStartRadius = getLeaderStartRadius();
				if (leaderStartRadius.HasValue)
				{
					figure.addFigure(new LineUV(PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, leaderStartRadius.Value), PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, leaderStartRadius.Value + LeaderLength)));
					PointXYZ shoulder = getAnchorPoint().getPoint();
					figure.applyTransform(TransformUV.newTranslation(shoulder.x, shoulder.y));
				}
				return figure;
			}
		}

		public override bool shouldClipAndTransformViewDefiningFigure()
		{
			return !TreatAsPreV17;
		}

		public override void updateAnchorPoint()
		{
			setAnchorPoint(new PointHolderXYZ(ViewDefinitionFigure.Centroid.asXYZ()));
		}

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				// Same shapes as OverriddenLeaderFigure but in points: the outline and leader
				// distances are divided by MILLIMETER_PER_POINTS and left centred at the origin.
				CompositeFigureUV figure = getCenteredViewDefinitionFigure(PointUV.ORIGIN_UV);
				TransformUV t = TransformUV.newScale(1.0/MILLIMETER_PER_POINTS);
				figure.applyTransform(t);
				double? leaderStartRadius = getLeaderStartRadius();
				if (leaderStartRadius.HasValue)
				{
					double leaderStartPoints = leaderStartRadius.Value/MILLIMETER_PER_POINTS;
					double leaderLengthPoints = this.LeaderLength/MILLIMETER_PER_POINTS;
					figure.addFigure(new LineUV(PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, leaderStartPoints), PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, leaderStartPoints + (leaderLengthPoints))));
				}
				return figure;
			}
		}

		protected internal override Sequence createTextObjects()
		{
			Sequence texts = new Array();
			// Quadrants 1 and 4 switch the alignment from 33 to 32; the name is placed at the
			// leader's outer end, in points.
			int alignment = 33;
			int quadrant = leaderAngle.Quadrant;
			if ((quadrant == 1) || (quadrant == 4))
			{
				alignment = 32;
			}
			TextBundle textBundle = new TextBundle(getFont(), alignment);
			double? leaderStartRadius = getLeaderStartRadius();
			if (leaderStartRadius.HasValue)
			{
				double leaderStartPoints = leaderStartRadius.Value/MILLIMETER_PER_POINTS;
				double leaderLengthPoints = this.LeaderLength/MILLIMETER_PER_POINTS;
				Text t = new Text(PointUV.ORIGIN_UV.getRadialPoint(leaderAngle, leaderStartPoints + (leaderLengthPoints)), textBundle, Name);
				texts.add(t);
			}
			return texts;
		}

		protected internal override CompositeFigureUV getAnchoredViewDefinitionFigure(bool forDisplay = false)
		{
			PointXYZ a = getAnchorPoint().getPoint();
			PointUV newCenter = new PointUV(a.x, a.y);
			return getCenteredViewDefinitionFigure(newCenter);
		}

		private CompositeFigureUV getCenteredViewDefinitionFigure(PointUV newCenter)
		{
			// Works on a copy so the stored outline does not move, translating it by newCenter
			// minus its centroid.
			CompositeFigureUV fig = (CompositeFigureUV)ViewDefinitionFigure.copy();
			PointUV centroid = fig.Centroid;
			TransformUV t = TransformUV.newTranslation(newCenter.subtract(centroid));
			fig.applyTransform(t);
			return fig;
		}

		private DetailViewAnnotation createChildAnnotation(PointXYZ anchor, AngleUV leaderAngle)
		{
			IDrawingView view = OwningView;
			// The child shares this annotation's header properties object and gets a copy of the
			// outline; its anchor is this anchor plus the given offset.
			DetailViewAnnotation childAnnotation = new ChildDetailViewAnnotation(this, getAnnotationOptions(),detailingOptions, HeaderProperties, ViewDefinitionFigure.copy(), AngleUV.fromRadians(leaderAngle.Radians), leaderLength, Name, view);
			PointXYZ p = getAnchorPoint().getPoint();
			childAnnotation.setAnchorPoint(p.add(anchor));
			return childAnnotation;
		}

		private double? getLeaderStartRadius()
		{
			try
			{
				// Same ray cast as the public overload, along leaderAngle.
				CompositeFigureUV viewDefFigure = ViewDefinitionFigure;
				PointUV center = viewDefFigure.Centroid;
				PointUV outer = center.offset(leaderAngle.asVector().normalize().scale(32000));

				LineUV line = new LineUV(center, outer);
				PointUV innerPoint = (PointUV)viewDefFigure.getIntersectionsWithLine(line, true).back();

				return center.distance(innerPoint);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private class ChildDetailViewAnnotation : DetailViewAnnotation
		{
			private DetailViewAnnotation outerInstance;

			public ChildDetailViewAnnotation(DetailViewAnnotation outerInstance, AnnotationOptions annotationOptions, DetailingOptions detailingOptions, EntityHeaderProperties headerProperties, FigureUV boundingFigure, AngleUV leaderAngle, double leaderLength, String name, IDrawingView view)
				: base(annotationOptions, detailingOptions, headerProperties, boundingFigure, leaderAngle, leaderLength, name, view)
			{
				this.outerInstance = outerInstance;
			}

			public override bool hasChildAnnotations()
			{
				// Children report no children of their own.
				return false;
			}

			/// <summary>
			/// A child draws no outline or leader, only text.
			/// </summary>
			protected internal override FigureUV AnnotationFigure => null;

			protected internal override Sequence createTextObjects()
			{
				// Draws the parent's name at the child's anchor with the parent's font, using the
				// same quadrant-based alignment.
				int alignment = 33;
				int quadrant = leaderAngle.Quadrant;
				if ((quadrant == 1) || (quadrant == 4))
				{
					alignment = 32;
				}
				TextBundle tb = new TextBundle(outerInstance.getFont(), alignment);
				return new Array(1, new Text(PointUV.ORIGIN_UV, tb, outerInstance.Name));
			}
		}
	}

}
