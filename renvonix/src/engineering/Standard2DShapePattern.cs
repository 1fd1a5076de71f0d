/*
 * Base for arrangements of one principal shape, holding the shape, a pattern angle, a shape count
 * and a pattern point kept in a holder owned by the pattern. Subclasses produce the placed copies
 * through PatternShapes, and Figure translates each copy's outline by the pattern point. Changes
 * are reported through resetCachedData to an owning ICachedData. Clone gives a copy detached from
 * that owner, with its own shape and point holder.
 */
using System;
using System.Collections;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	[Serializable]
	public abstract class Standard2DShapePattern : ICachedData, ICloneable
	{
		public const string STANDARD_PATTERN_ANGLE_KEY = "STANDARD_PATTERN_ANGLE";
		public const string STANDARD_PATTERN_NUMSHAPES_KEY = "STANDARD_PATTERN_NUMSHAPES";

		public const string LINE_PATTERN_PITCH_KEY = "LINE_PATTERN_PITCH";

		public const string GRID_PATTERN_PITCH_X_KEY = "GRID_PATTERN_PITCH_X";
		public const string GRID_PATTERN_PITCH_Y_KEY = "GRID_PATTERN_PITCH_Y";
		public const string GRID_PATTERN_NUMSHAPES_X_KEY = "GRID_PATTERN_NUMSHAPES_X";
		public const string GRID_PATTERN_NUMSHAPES_Y_KEY = "GRID_PATTERN_NUMSHAPES_Y";

		public const string CIRCLE_PATTERN_RADIUS_KEY = "CIRCLE_PATTERN_RADIUS";

		public const string ARC_PATTERN_RADIUS_KEY = "ARC_PATTERN_RADIUS";
		public const string ARC_PATTERN_PITCH_ANGLE_KEY = "ARC_PATTERN_PITCH_ANGLE";

		private Standard2DShape principalShape;
		private AngleUV patternAngle = AngleUV.ZERO;
		private int shapeCount;
		private OwnedPointHolderUV patternPoint;
		private ICachedData owner;
		public abstract HashMap PatternShapes { get; }

		protected internal Standard2DShapePattern(Standard2DShape principalShape, com.renvonix.geometry.AngleUV patternAngle, int shapeCount)
		{
			this.principalShape = principalShape;
			this.patternAngle = patternAngle;
			this.shapeCount = shapeCount;

			patternPoint = new OwnedPointHolderUV(this);
		}

		/// <summary>
		/// A single shape returns its translated figure directly rather than wrapped in a
		/// composite; otherwise each shape's figure, in the map's enumeration order, is translated
		/// and added.
		/// </summary>
		public virtual FigureUV Figure
		{
			get
			{
				CompositeFigureUV compositeFigure = new CompositeFigureUV();
				HashMap patternShapes = PatternShapes;
				IEnumerator it = patternShapes.elements();
				if (patternShapes.size() == 1)
				{
					it.MoveNext();
					var figure = ((Standard2DShape)it.Current).getFigure();
					figure.applyTransform(TransformUV.newTranslation(patternPoint.getPoint()));
					return figure;
				}
				else
				{
					while (it.MoveNext())
					{
						var figure = ((Standard2DShape)it.Current).getFigure();
						var transformationOrigin = patternPoint.getPoint();
						
						figure.applyTransform(TransformUV.newTranslation(transformationOrigin));
						compositeFigure.addFigure(figure);
					}
					return compositeFigure;
				}
			}
		}

		/// <summary>
		/// Falls back to the coordinate origin when no shape is set.
		/// </summary>
		public virtual PointUV FirstShapeOrigin
		{
			get
			{
				Standard2DShape shape = Shape;
				if (shape == null)
				{
					return PointUV.ORIGIN_UV;
				}
				return shape.ShapeOrigin;
			}
		}


		public virtual int NumShapes
		{
			get
			{
				return shapeCount;
			}
			set
			{
				shapeCount = value;
			}
		}


		public virtual IPointHolderUV PatternPointHolder
		{
			get
			{
				return patternPoint;
			}
		}


		public virtual Standard2DShape Shape
		{
			get
			{
				return principalShape;
			}
			set
			{
				principalShape = value;
			}
		}


		public virtual AngleUV Angle
		{
			get
			{
				return patternAngle;
			}
			set
			{
				patternAngle = value;
			}
		}


		public virtual ICachedData Owner
		{
			get
			{
				return owner;
			}
			// Setting an owner notifies it at once through resetCachedData.
			set
			{
				owner = value;
				resetCachedData();
			}
		}

		/// <summary>
		/// Keys missing from the map leave the angle and count unchanged.
		/// </summary>
		public virtual HashMap IndexedParameters
		{
			set
			{
				var angleParam = (IAngleParameter)value.get(STANDARD_PATTERN_ANGLE_KEY);
				if (angleParam != null)
				{
					patternAngle = angleParam.Angle;
				}

				var shapeCountParam = (IIntegerParameter)value.get(STANDARD_PATTERN_NUMSHAPES_KEY);
				if (shapeCountParam != null)
				{
					shapeCount = shapeCountParam.Integer.Value;
				}
			}
		}


		public virtual PointUV PatternPoint
		{
			set
			{
				patternPoint.setPoint(value);
			}
		}

		/// <summary>
		/// MemberwiseClone copies the point holder reference, so the clone gets its own holder
		/// before the point is copied into it; otherwise both patterns would share one point.
		/// Clearing owner keeps the clone's changes from resetting the original's owner. The shape
		/// is cloned so the two patterns do not share a shape object.
		/// </summary>
		public virtual object Clone()
		{
			Standard2DShape shapeClone = (Standard2DShape)principalShape.Clone();
			Standard2DShapePattern patternClone = (Standard2DShapePattern)MemberwiseClone();
			patternClone.owner = null;
			patternClone.Shape = shapeClone;
			patternClone.patternPoint = new OwnedPointHolderUV(patternClone);
			patternClone.PatternPoint = ((IPointProducerUV)PatternPointHolder).getPoint();
			return patternClone;
		}


		/// <summary>
		/// Forwards the reset to the owner, if there is one; with no owner nothing happens.
		/// </summary>
		public virtual void resetCachedData()
		{
			if (owner != null)
			{
				owner.resetCachedData();
			}
		}
	}
}
