using System;

using com.renvonix.utils;

using MeasurementSegmentFormatList = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    /// <summary>
    ///   Delimiter holds information by which to decide whether or not to include certain units in a measurement string based off units used to measure the value with.
    /// </summary>
	public sealed class Delimiter
	{
        private string unitString;
        private double conversionFactor;
        private int unitIndex;

        /// <summary>
        ///   ConversionFactor is used to convert from stored data unit measurement to a different unit of measure.
        /// </summary>
		public double ConversionFactor
		{
			get
			{
				return conversionFactor;
			}
		}

        /// <summary>
        ///   Index for which units are used.
        /// </summary>
		public int UnitIndex
		{
			get
			{
				return unitIndex;
			}
		}

        /// <summary>
        /// UnitString is the long version of a string like "Centimeters".
        /// </summary>
		public string UnitString
		{
			get
			{
				return unitString;
			}
		}

		/// <summary>
		/// Unit index and conversion factor are stored as given.
		/// </summary>
		internal Delimiter(String unitString, double conversionFactor, int unitIndex)
		{
			this.unitString = unitString;
			this.conversionFactor = conversionFactor;
			this.unitIndex = unitIndex;
		}

        /// <summary>
        /// Implements the equals function using the stored unit string.
        /// </summary>
		public override bool Equals(object obj)
		{
			// Equality and hashing use only the unit string, so delimiters with the same string
			// but different factors or indices compare equal.
			return obj is Delimiter && this.unitString.Equals(((Delimiter)obj).unitString);
		}

        public override int GetHashCode()
        {
            return unitString.GetHashCode();
        }
	}
}
