/*
 * Builds a small marker figure at an intersection point in one of five shapes: X, dot-X, L, plus
 * or star. The constructor stores the locator, both source figures and the shape, then generates
 * the figure, and setting Shape generates it again. Each generation clears the old subfigures,
 * adds the new lines and extras, and rebuilds the mesh data. Apart from Locator, the end-point and
 * extension members return null, -1 or 0, or do nothing.
 */
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
	public class IntersectionFigureUV : CompositeFigureUV, IDecoratorFigure
	{
		private FigureUV locator;
		private FigureUV firstSourceFigure;
		private FigureUV secondSourceFigure;
		private int shape;
		/// <summary>
		/// Each value below equals its inch figure times 0.0254; for example, 1.5 × 0.0254 =
		/// 0.0381.
		/// </summary>
		private double DOT_RADIUS = 0.0381; // 1.5" in model space
		private double PLUS_LENGTH = 0.635; // 25" in model space
		private double GAP = 0.127; // 5" in model space
		private double EXTENSION = 0.3175; // 12.5" in model space
		private double STAR_LENGTH = 0.1016; // 4" in model space

		/// <summary>
		/// All four fields are assigned before generateFigure runs, because it reads each of them.
		/// </summary>
		public IntersectionFigureUV(FigureUV locator, FigureUV firstSourceFigure, FigureUV secondSourceFigure, int shape)
		{
			this.locator = locator;
			this.firstSourceFigure = firstSourceFigure;
			this.secondSourceFigure = secondSourceFigure;
			this.shape = shape;
			generateFigure();
		}

		public virtual PointUV getCentroid()
		{
			return null;
		}

		public virtual int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
		{
			return -1;
		}

		public virtual Sequence getEndPoints()
		{
			return null;
		}

		public virtual HashMap getEndPointsExtensionMap()
		{
			return null;
		}

		public virtual double getExtension(int endPointID)
		{
			return 0;
		}

		public virtual FigureUV Locator
		{
			get
			{
				return locator;
			}
		}

		public virtual double PaperSpaceScale
		{
			set
			{
			}
		}

		public virtual void updateEndPointsExtensionMap(int endPointID, double extension)
		{
		}

		protected internal virtual void generateFigure()
		{
			FigureUV firstLine = null;
			FigureUV secondLine = null;
			FigureUV firstExtra = null;
			FigureUV secondExtra = null;
			clearFigure();
			// The locator must be a NodeUV or this cast throws; its centroid is the point every
			// shape is built around.
			PointUV intLoc = ((NodeUV) locator).Centroid;
			if (shape == IntersectionPoint.SHAPE_X || shape == IntersectionPoint.SHAPE_DOT_X || shape == IntersectionPoint.SHAPE_L)
			{
				// Picks the end of each source figure nearer the intersection, taking End on a
				// tie. With the intersection at (0,0), Start at (5,0) and End at (-2,0), End is
				// used.
				PointUV firstStart = intLoc.distance(firstSourceFigure.Start) < intLoc.distance(firstSourceFigure.End) ? firstSourceFigure.Start : firstSourceFigure.End;
				PointUV secondStart = intLoc.distance(secondSourceFigure.Start) < intLoc.distance(secondSourceFigure.End) ? secondSourceFigure.Start : secondSourceFigure.End;
				if (shape == IntersectionPoint.SHAPE_DOT_X || shape == IntersectionPoint.SHAPE_X)
				{
					firstLine = new LineUV(firstStart, intLoc);
					secondLine = new LineUV(secondStart, intLoc);
					if (shape == IntersectionPoint.SHAPE_DOT_X)
					{
                        firstExtra = new CircleUV(intLoc, DOT_RADIUS);
					}
				}
				else
				{
					// For the L shape, each segment starts GAP along its own direction and runs
					// EXTENSION past the intersection. From (0,0) toward (1,0), the line spans
					// (0.127,0) to (1.3175,0).
					VectorUV firstVector = (new VectorUV(firstStart, intLoc)).normalize();
					VectorUV firstOffset = firstVector.scale(GAP);
					VectorUV firstExtension = firstVector.scale(EXTENSION);
					firstLine = new LineUV(firstStart.offset(firstOffset), intLoc.offset(firstExtension));
					VectorUV secondVector = (new VectorUV(secondStart, intLoc)).normalize();
					VectorUV secondOffset = secondVector.scale(GAP);
					VectorUV secondExtension = secondVector.scale(EXTENSION);
					secondLine = new LineUV(secondStart.offset(secondOffset), intLoc.offset(secondExtension));
				}
			}
			else if (shape == IntersectionPoint.SHAPE_PLUS || shape == IntersectionPoint.SHAPE_STAR)
			{
				// Plus and star ignore the source figures: each arm reaches half the length on
				// either side along U and V, so a plus spans 0.635 each way.
				double length = shape == IntersectionPoint.SHAPE_PLUS ? PLUS_LENGTH : STAR_LENGTH;
				firstLine = new LineUV(intLoc.offset(VectorUV.UNIT_NORMAL_U.scale(length / 2)), intLoc.offset(VectorUV.UNIT_NORMAL_U.reverse().scale(length / 2)));
				secondLine = new LineUV(intLoc.offset(VectorUV.UNIT_NORMAL_V.scale(length / 2)), intLoc.offset(VectorUV.UNIT_NORMAL_V.reverse().scale(length / 2)));
				if (shape == IntersectionPoint.SHAPE_STAR)
				{
					// The star adds two copies of the U line, rotated by QUARTER_PI in opposite
					// directions about the intersection.
					firstExtra = firstLine.copy();
					firstExtra = TransformUV.newRotationAboutPoint(AngleUV.QUARTER_PI, intLoc).transform(firstExtra);
					secondExtra = firstLine.copy();
					secondExtra = TransformUV.newRotationAboutPoint(AngleUV.QUARTER_PI.reverse(), intLoc).transform(secondExtra);
				}
			}
			// A shape value that matches no branch leaves all four null, so the figure stays empty
			// after clearFigure.
			if (firstLine != null)
			{
				addFigure(firstLine);
			}
			if (secondLine != null)
			{
				addFigure(secondLine);
			}
			if (firstExtra != null)
			{
				addFigure(firstExtra);
			}
			if (secondExtra != null)
			{
				addFigure(secondExtra);
			}
			generateMeshData();
		}

		public virtual FigureUV FirstSourceFigure
		{
			get
			{
				return firstSourceFigure;
			}
		}

		public virtual FigureUV SecondSourceFigure
		{
			get
			{
				return secondSourceFigure;
			}
		}

		public virtual int Shape
		{
			get
			{
				return shape;
			}
			// Regenerating keeps the drawn figure in step with the new shape.
			set
			{
				shape = value;
				generateFigure();
			}
		}
	}
}
