/*
 * Stores the pitch and count settings shared by grid shape patterns and lets a parameter map
 * update them; subclasses turn these values into placed shapes. The base receives the total shape
 * count shapeCountX * shapeCountY, computed once in the constructor; for example, 3 by 4 gives 12.
 */
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	abstract public class GridShapePattern : Standard2DShapePattern
	{
		private double pitchX;

		private double pitchY;

		private int shapeCountX;

		private int shapeCountY;

		public GridShapePattern(Standard2DShape shape, double pitchX, double pitchY, com.renvonix.geometry.AngleUV patternAngle, int shapeCountX, int shapeCountY)
			: base(shape, patternAngle, shapeCountX * shapeCountY)
		{
			this.shapeCountX = shapeCountX;
			this.shapeCountY = shapeCountY;
			this.pitchX = pitchX;
			this.pitchY = pitchY;
		}

		public virtual double PitchX
		{
			set
			{
				this.pitchX = value;
			}
			get
			{
				return pitchX;
			}
		}


		public virtual double PitchY
		{
			set
			{
				this.pitchY = value;
			}
			get
			{
				return pitchY;
			}
		}


		/// <summary>
		/// The NumShapes setters change only the local counts, not the total already given to the
		/// base.
		/// </summary>
		public virtual int NumShapesX
		{
			set
			{
				this.shapeCountX = value;
			}
			get
			{
				return shapeCountX;
			}
		}


		public virtual int NumShapesY
		{
			set
			{
				this.shapeCountY = value;
			}
			get
			{
				return shapeCountY;
			}
		}


		override public HashMap IndexedParameters
		{
			set
			{
				// Base parameters are applied first. Each grid value then changes only when its
				// key is present, so a map without GRID_PATTERN_PITCH_Y_KEY keeps the current Y
				// pitch.
				base.IndexedParameters = value;
				IDoubleParameter parameter = (IDoubleParameter)value.@get(GRID_PATTERN_PITCH_X_KEY);
				if (parameter != null)
				{
					pitchX = ((IParameter)parameter).DoubleValue;
				}
				parameter = (IDoubleParameter)value.@get(GRID_PATTERN_PITCH_Y_KEY);
				if (parameter != null)
				{
					pitchY = ((IParameter)parameter).DoubleValue;
				}
				IIntegerParameter parameter2 = (IIntegerParameter)value.@get(GRID_PATTERN_NUMSHAPES_X_KEY);
				if (parameter2 != null)
				{
					shapeCountX = parameter2.Integer.Value;
				}
				IIntegerParameter parameter3 = (IIntegerParameter)value.@get(GRID_PATTERN_NUMSHAPES_Y_KEY);
				if (parameter3 != null)
				{
					shapeCountY = parameter3.Integer.Value;
				}
			}
		}
	}
}
