using System;

namespace com.renvonix.geometry
{
	/// <summary> Provides angle operations. Angles are stored internally as
	/// radians.
	///
	/// </summary>
	[Serializable]
	public sealed class AngleUV
	{
		/// <summary>
		/// About one millionth of a degree in radians. Equals uses it as its tolerance.
		/// </summary>
		public const double ANGLE_UV_RADIANS_EPSILON = 1.745329E-08;
		
		private const double DEGREES_PER_RADIAN = 57.29577951308232;
		private const double TWO_PI_Radians = 6.283185307179586;

		/// <summary> The angle in radians.
		/// </summary>
		public double radians;

        /// <summary> Used to signal that the stored value is up to date.
        /// </summary>
        [NonSerialized]
        private bool isCosineReady;

        /// <summary> Used to signal that the stored value is up to date.
        /// </summary>
        [NonSerialized]
        private bool isSineReady;

        /// <summary> Used to signal that the stored value is up to date.
        /// </summary>
        [NonSerialized]
        private bool isTangentReady;

        /// <summary> The stored cosine value.
        /// </summary>
        [NonSerialized]
        private double cosine;

        /// <summary> The stored sine value.
        /// </summary>
        [NonSerialized]
        private double sine;

        /// <summary> The stored tangent value.
        /// </summary>
        [NonSerialized]
        private double tangent;

        /// <summary> Private constructor to prevent outside instantiation.
        /// </summary>
        private AngleUV(double radians)
        {
            // Values already in [-2π, 2π] are stored unchanged. Larger magnitudes are reduced by
            // the remainder.
            this.radians = normalizeRadians(radians);
        }
		
		/// <summary> Adds angles with other angles.
		///
		/// </summary>
		/// <param name="that">The angle to add to this.
		/// </param>
		/// <returns> The sum of the two angles.
		/// </returns>
		public AngleUV add(AngleUV that)
		{
			return AngleUV.fromRadians(this.radians + that.radians);

		}
		
		/// <summary> Converts the angle from polar to vector form.
		///
		/// </summary>
		/// <returns> The angle represented in vector form.
		/// </returns>
		public VectorUV asVector()
		{
            return new VectorUV(Cosine, Sine);
		}

        public AngleUV divideBy(double divisor)
        {
            return AngleUV.fromRadians(this.radians / divisor);
        }

        /// <summary> Determines whether this angle equals another angle within the
        /// default tolerance.
        ///
        /// </summary>
        /// <param name="obj">A possible angle to compare with this angle.
        /// </param>
        /// <returns> True if the angles are equal.
        /// </returns>
        public  override bool Equals(Object obj)
        {
            // Equality is a tolerance test, so it is not transitive. It also compares raw radians,
            // so -π/2 and 3π/2 are not equal.
            return this.equals(obj, ANGLE_UV_RADIANS_EPSILON);
        }

        /// <summary> Determines whether this angle equals another angle within a
        /// specified tolerance.
        ///
        /// </summary>
        /// <param name="tolerance">The result will be true if this
        /// angle is within the tolerance of the test angle.
        /// </param>
        /// <returns> True if the angles are equal.
        /// </returns>
        public bool equals(Object obj, double tolerance)
        {
            return (obj is AngleUV)
                && (Math.Abs(((AngleUV)obj).radians - this.radians) < tolerance);
        }

        /// <summary> Returns an angle created from a cosine value between -1 and 1.
        ///
        /// </summary>
        /// <param name="value">The cosine value of the angle.
        /// </param>
        /// <returns> The angle.
        /// </returns>
        public static AngleUV fromCosine(double value)
        {
            return new AngleUV(Math.Acos(value));
        }

        /// <summary> Returns an angle created from a degree measurement.
        ///
        /// </summary>
        /// <param name="degrees">The number of degrees to use for the angle.
        /// </param>
        /// <returns> The angle.
        /// </returns>
        public static AngleUV fromDegrees(double degrees)
        {
            return AngleUV.fromRadians(degrees / DEGREES_PER_RADIAN);
        }

        /// <summary> Returns an angle created from a radian measurement.
        ///
        /// </summary>
        /// <param name="radians">The number of radians to use for the angle.
        /// </param>
        /// <returns> The angle.
        /// </returns>
        public static AngleUV fromRadians(double radians)
        {
            return new AngleUV(radians);
        }

        /// <summary> Returns an angle created from a sine value between -1 and 1.
        ///
        /// </summary>
        /// <param name="value">The sine value of the angle.
        /// </param>
        /// <returns> The angle.
        /// </returns>
        public static AngleUV fromSine(double value)
        {
            return new AngleUV(System.Math.Asin(value));
        }

        /// <summary> Returns an angle created from a tangent value.
        ///
        /// </summary>
        /// <param name="value">The tangent value of the angle.
        /// </param>
        /// <returns> The angle.
        /// </returns>
        public static AngleUV fromTangent(double value)
        {
            return new AngleUV(System.Math.Atan(value));
        }

        /// <summary> Gets the angle value in radians.
        ///
        /// </summary>
        /// <returns> The radians.
        /// </returns>
        public double Radians
        {
            get { return radians; }

        }
		
		/// <summary> Gets the angle value in degrees.
		///
		/// </summary>
		/// <returns> The degrees.
		/// </returns>
		public double Degrees
		{
			get
			{
                return radians * DEGREES_PER_RADIAN;
            }
			
		}
		
		/// <summary> Normalizes the angle by returning an equivalent angle value
		/// which has a range between 0 and 360 degrees.
		///
		/// </summary>
		/// <returns> An angle between 0 and 360 degrees. i.e. 10 degrees will
		/// return 10, -30 degrees will return 330.
		/// </returns>
		public AngleUV NormalizedAngle
		{
			get
			{
				return AngleUV.fromRadians(NormalizedRadians);
			}

        }

        public double NormalizedRadians
        {
            get
            {
                double normalized = this.radians;
                if (normalized < 0)
                {
                    normalized += TWO_PI_Radians;
                }

                return normalized;
            }
        }

        /// <summary> Gets the cosine value for this angle.
        ///
        /// </summary>
        /// <returns> The cosine.
        /// </returns>
        public double Cosine
        {
            get
            {
                // The cached value is not serialized, so after deserialization the flag is false
                // and the cosine is computed again. The radians field is public, and changing it
                // does not clear the cache.
                if (!isCosineReady)
                {
                    cosine = Math.Cos(radians);
                    isCosineReady = true;
                }
                return cosine;
            }
        }

        public int Quadrant
        {
            get
            {
                // Exactly 0 and 360 are quadrant 1. The -1 result is reached only for values such
                // as NaN.
                double angleDegrees = Degrees;
                while (angleDegrees < 0)
                {
                    angleDegrees += 360;
                }
                if (angleDegrees == 0 || angleDegrees == 360)
                {
                    return 1;
                }
                if (angleDegrees >= 0 && angleDegrees < 90)
                {
                    return 1;
                }
                if (angleDegrees >= 90 && angleDegrees < 180)
                {
                    return 2;
                }
                if (angleDegrees >= 180 && angleDegrees < 270)
                {
                    return 3;
                }
                if (angleDegrees >= 270 && angleDegrees < 360)
                {
                    return 4;
                }
                return -1;
            }
        }
		/// <summary> Gets the sine value for this angle.
		///
		/// </summary>
		/// <returns> The sine.
		/// </returns>
		public double Sine
		{
			get
			{
                if (!isSineReady)
                {
                    sine = Math.Sin(radians);
                    isSineReady = true;
                }
                return sine;
            }
			
		}
		
		/// <summary> Gets the tangent value for this angle.
		///
		/// </summary>
		/// <returns> The tangent.
		/// </returns>
		public double Tangent
		{
			get
			{
                if (!isTangentReady)
                {
                    tangent = Math.Tan(radians);
                    isTangentReady = true;
                }
                return tangent;
            }
			
		}
		
		/// <summary> Gets the hash code of this angle.
		///
		/// </summary>
		/// <returns> The hash code.
		/// </returns>
		public  override int GetHashCode()
		{
            // The hash code is the radians truncated to thousandths. Angles that Equals treats as
            // equal can still land on either side of a step and hash differently.
            return (int)(radians * 1000);
		}
		
		/// <summary> Tests if the value of this angle is greater
		/// than the value of another angle.
		///
		/// </summary>
		/// <param name="angle">The angle to test against.
		/// </param>
		/// <returns> True if this is greater than the other.
		/// </returns>
		public bool isGreaterThan(AngleUV angle)
		{
            return this.radians > angle.Radians;
        }

        /// <summary>Tests if this angle is in the Third or Fourth Quadrant.
        /// NOTE Only works when the Angle is from 0 to 360.
        /// 
        /// </summary>
        public bool InThirdOrFourthQuadrant
        {
            // The comparison uses raw radians, so a negative angle such as -π/2 returns false
            // here.
            get { return isGreaterThan(AngleUV.PI) && isLessThan(AngleUV.TWO_PI); }
        }

        /// <summary> Tests if the value of this angle is less
        /// than the value of another angle.
        ///
        /// </summary>
        /// <param name="angle">The angle to test against.
        /// </param>
        /// <returns> True if this is less than the other.
        /// </returns>
        public bool isLessThan(AngleUV angle)
        {
            return this.radians < angle.Radians;
        }
		
		/// <summary> Tests if this angle is within the arc of a specified curve.
		///
		/// </summary>
		/// <param name="arc">The curve in question.
		/// </param>
		/// <returns> True if this angle is within the arc of the curve.
		/// </returns>
		public bool isWithinArc(FigureUV arc)
		{
            // Only circular and elliptical arcs are handled. Any other figure returns false.
            if (!((arc is CircularArcUV) || (arc is EllipticalArcUV)))
            {
                return false;
            }

			bool retFlag = false;
            AngleUV startpt_angle,endpt_angle;
            AngleUV addangle;
            if (arc is CircularArcUV)
            {
                startpt_angle = ((CircularArcUV)arc).Center.findAngle(arc.Start);
                if (startpt_angle.Radians < 0.0)
                {
                    startpt_angle = startpt_angle.add(AngleUV.TWO_PI);
                }
            }
            else
            {
                startpt_angle = ((EllipticalArcUV)arc).Center.findAngle(arc.Start);
                if (startpt_angle.Radians < 0.0)
                {
                    startpt_angle = startpt_angle.add(AngleUV.TWO_PI);
                }
            }

            // Rotating by this amount moves the arc start to 2π, the same as 0. The query and end
            // angles are shifted by it too, so they can be compared without a wrap at 0 or 2π.
            addangle = AngleUV.TWO_PI.subtract(startpt_angle);

            if (arc is CircularArcUV)
            {
                endpt_angle = ((CircularArcUV)arc).Center.findAngle(arc.End);
                if (endpt_angle.Radians < 0.0)
                {
                    endpt_angle = endpt_angle.add(AngleUV.TWO_PI);
                }
            }
            else
            {
                endpt_angle = ((EllipticalArcUV)arc).Center.findAngle(arc.End);
                if (endpt_angle.Radians < 0.0)
                {
                    endpt_angle = endpt_angle.add(AngleUV.TWO_PI);
                }
            }

            AngleUV arcEndAngle = endpt_angle.add(addangle);
            AngleUV queryAngle = this.NormalizedAngle.add(addangle);
            // A negative included angle means the arc runs clockwise, and the test is inverted.
            if (arc.IncludedAngle.Radians < 0.0)
            {
                if (queryAngle.Degrees >= arcEndAngle.Degrees)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (queryAngle.Degrees >= arcEndAngle.Degrees)
                {
                    retFlag = false;
                }
                else
                {
                    retFlag = true;
                }
            }

            return retFlag;
		}
		
		/// <summary> Reverses an angle.  This is the same as multiplying the
		/// angle by -1.
		///
		/// </summary>
		/// <returns> The reversed angle.
		/// </returns>
		public AngleUV reverse()
		{
			return AngleUV.fromRadians(-this.radians);
		}
		
		/// <summary> Subtracts angles from other angles.
		///
		/// </summary>
		/// <param name="that">The angle to subtract from this.
		/// </param>
		/// <returns> The difference of the two angles.
		/// </returns>
		public AngleUV subtract(AngleUV that)
		{
			return AngleUV.fromRadians(this.radians - that.radians);
		}
		
		/// <summary> Builds a string representation for the object.
		///
		/// </summary>
		/// <returns> String representation of this object.
		/// </returns>
		public  override System.String ToString()
		{
			// The degrees are truncated, not rounded, to one decimal. For example, 12.37 degrees
			// prints as 12.3.
			int temp = (int) (this.Degrees * 10);

            return "AngleUV(" + (temp / 10.0).ToString() + ")";
		}

		/// <summary> Returns an initialized, unmodifiable angle set to zero.
		/// </summary>
		public static readonly AngleUV ZERO = new AngleUV(0.0);

		/// <summary> Returns an initialized, unmodifiable angle set to PI.
		/// </summary>
		public static readonly AngleUV PI = new AngleUV(3.141592653589793);

		/// <summary> Returns an initialized, unmodifiable angle set to PI/2.
		/// </summary>
		public static readonly AngleUV HALF_PI = new AngleUV(1.5707963267948966);

		/// <summary> Returns an initialized, unmodifiable angle set to PI/4.
		/// </summary>
		public static readonly AngleUV QUARTER_PI = new AngleUV(0.7853981633974483);

		/// <summary> Returns an initialized, unmodifiable angle set to 2PI.
		/// </summary>
		public static readonly AngleUV TWO_PI = new AngleUV(6.283185307179586);

		/// <summary> Returns an initialized, unmodifiable angle set to 0.
		/// </summary>
		public static readonly AngleUV QUADRANT_I = ZERO;

		/// <summary> Returns an initialized, unmodifiable angle set to 90.
		/// </summary>
		public static readonly AngleUV QUADRANT_II = HALF_PI;

		/// <summary> Returns an initialized, unmodifiable angle set to 180.
		/// </summary>
		public static readonly AngleUV QUADRANT_III = PI;

		/// <summary> Returns an initialized, unmodifiable angle set to 270.
		/// </summary>
		public static readonly AngleUV QUADRANT_IV = PI.add(HALF_PI);

        /// <summary>
        /// For example, 7π becomes π. An exact multiple such as 4π keeps its sign as 2π, not 0, so
        /// full turns are preserved.
        /// </summary>
        public static double normalizeRadians(double radians)
        {
            if (radians >= -TWO_PI_Radians && radians <= TWO_PI_Radians)
            {
                return radians;
            }
            int sign = (radians < 0) ? -1 : 1;
            radians = radians % TWO_PI_Radians;
            if (Math.Abs(radians) < 0.000001)
            {
                return sign * TWO_PI_Radians;
            }
            else
            {
                return radians; 
            }
        }
		public class AngleAscendingSortPredicate : com.objectspace.jgl.BinaryPredicate
		{
			public virtual bool execute(System.Object firstAngle, System.Object secondAngle)
			{
				try
				{
					return ((AngleUV) firstAngle).isLessThan((AngleUV) secondAngle);
				}
				catch (System.FormatException)
				{
					// The cast failure would be an InvalidCastException, so this catch does not
					// handle it.
					return true;
				}
			}
		}
	}
}
