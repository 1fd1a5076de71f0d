/*
 * Holds the display settings for one segment of a measurement: unit string, prefix and suffix,
 * precisions, trailing-zero and leading-zero settings, rounding, parenthesis, segment type and two
 * conversion factors. Most values are get/set properties, while segment type, following segments
 * and parenthesis are written through setters and read through IntSegmentType,
 * hasFollowingSegments() and hasParenthesis(). copy and Clone give a memberwise copy,
 * copySegmentStyle moves only the styling fields between two instances, and Equals compares every
 * setting except the following-segments flag.
 */
using System;
using LRuntimeException = com.renvonix.executive.locale.LRuntimeException;
namespace com.renvonix.engineering
{
	[Serializable]
	public class MeasurementSegmentFormat:System.ICloneable
	{
		
		public virtual double ConversionFactor
		{
			set
			{
				conversionFactor = value;
			}
			
			get
			{
				return conversionFactor;
			}
			
		}
		/// <summary>
		/// A value of 0 is stored as 1, so PhysicalToDisplayUnitConversionFactor never divides by a
		/// zero set through this property.
		/// </summary>
		public virtual double DisplayUnitConversionFactor
		{
			get
			{
				return displayUnitConversionFactor;
			}
			
			set
			{
				// The only conversion which can lead us to trouble here would be when upgrading, since all that's being stuffed into
				// the conversion factors becomes stripped out by serializing -- conversionFactor is conversionFactor
				// la Model units are done with dims / conversion factor -> model units, display units are done with model units * conversion = display units
				displayUnitConversionFactor = value == 0 ? 1 : value;
			}
			
		}
		/// <summary>
		/// Example: a conversion factor of 12 and a display factor of 2 give 6.
		/// </summary>
		public virtual double PhysicalToDisplayUnitConversionFactor
		{
			get
			{
				return ConversionFactor / DisplayUnitConversionFactor;
			}
			
		}
		public virtual bool ShowLeadingZero
		{
			set
			{
				showLeadingZero = value;
			}
			
			get
			{
				return showLeadingZero;
			}
			
		}
		public virtual int IntSegmentType
		{
			get
			{
				return intSegmentType;
			}
			
		}
		public virtual int LeadingPrecision
		{
			set
			{
				leadingPrecision = value;
			}
			
			get
			{
				return leadingPrecision;
			}
			
		}
		public virtual int NationalStandard
		{
			set
			{
				nationalStandard = value;
			}
			
			get
			{
				return nationalStandard;
			}
			
		}
		public virtual System.String PrefixString
		{
			set
			{
				prefixString = value;
			}
			
			get
			{
				return prefixString;
			}
			
		}
		public virtual System.String SuffixString
		{
			set
			{
				suffixString = value;
			}
			
			get
			{
				return suffixString;
			}
			
		}
		public virtual int TrailingPrecision
		{
			set
			{
				trailingPrecision = value;
			}
			
			get
			{
				return trailingPrecision;
			}
			
		}
		public virtual int TrailingZerosStatus
		{
			set
			{
				trailingZerosStatus = value;
			}
			
			get
			{
				return trailingZerosStatus;
			}
			
		}
		public virtual System.String UnitString
		{
			set
			{
				unitString = value;
			}
			
			get
			{
				return unitString;
			}
			
		}
		public virtual bool Rounding
		{
			set
			{
				rounding = value;
			}
			
			get
			{
				return rounding;
			}
			
		}
        
        /// <summary>
        /// Write-only; the value is read back through IntSegmentType.
        /// </summary>
        public virtual int SegmentType
        {
            set
            {
                intSegmentType = value;
            } 
        }
        
        /// <summary>
        /// Write-only; the value is read back through hasFollowingSegments().
        /// </summary>
        public virtual bool HasFollowingSegments
        {
            set
            {
                hasFollowingSegments_Renamed_Field = value;
            } 
        }

        /// <summary>
        /// Write-only; the value is read back through hasParenthesis().
        /// </summary>
        public virtual bool Parenthesis
        {
            set
            {
                parenthesis = value;
            }
        }
        internal const long serialVersionUID = 5790213964113953172L;

        private bool rounding = true;
        private bool parenthesis;
        private double conversionFactor = 1;
        private double displayUnitConversionFactor = 1;
        private bool showLeadingZero;
        private int leadingPrecision = 1;
        private int trailingPrecision = 3;
        private int intSegmentType;
        private int nationalStandard;
        private int trailingZerosStatus;
        private System.String prefixString = "";
        private System.String suffixString = "";
        private System.String unitString = "";
        /// <summary>
        /// Not serialized, so a deserialized instance reads false here until HasFollowingSegments
        /// is set again.
        /// </summary>
        [NonSerialized]
        private bool hasFollowingSegments_Renamed_Field;
		
		/// <summary>
		/// Stores every argument as given, so a display factor of 0 stays 0 here, as only the
		/// property setter and readObject map it to 1; the segment type goes through the
		/// SegmentType setter.
		/// </summary>
		public MeasurementSegmentFormat(bool parenthesis, bool rounding, bool showLeadingZero, double conversionFactor, double displayUnitConversionFactor, int intSegmentType, int leadingPrecision, int nationalStandard, int trailingPrecision, int trailingZerosStatus, System.String prefixString, System.String suffixString, System.String unitString)
		{
			this.parenthesis = parenthesis;
			this.rounding = rounding;
			this.showLeadingZero = showLeadingZero;
			this.conversionFactor = conversionFactor;
			this.displayUnitConversionFactor = displayUnitConversionFactor;
			this.leadingPrecision = leadingPrecision;
			this.nationalStandard = nationalStandard;
			this.trailingPrecision = trailingPrecision;
			this.trailingZerosStatus = trailingZerosStatus;
			this.prefixString = prefixString;
			this.suffixString = suffixString;
			this.unitString = unitString;
            this.SegmentType = intSegmentType;
		}
		
        /// <summary>
        /// Copies segment type, trailing-zero status, leading-zero flag, trailing precision and
        /// unit string; the destination keeps its own prefix, suffix, rounding, parenthesis,
        /// leading precision, national standard and conversion factors.
        /// </summary>
        public static void copySegmentStyle(MeasurementSegmentFormat sourceSegment, MeasurementSegmentFormat destinationSegment)
        {
            destinationSegment.SegmentType = sourceSegment.IntSegmentType;
            destinationSegment.TrailingZerosStatus = sourceSegment.TrailingZerosStatus;
            destinationSegment.ShowLeadingZero = sourceSegment.ShowLeadingZero;
            destinationSegment.TrailingPrecision = sourceSegment.TrailingPrecision;
            destinationSegment.UnitString = sourceSegment.UnitString;
        }
		/// <summary>
		/// MemberwiseClone copies every field, and the only reference fields are immutable strings,
		/// so later changes to either instance do not show in the other. Any exception is rethrown
		/// as an LRuntimeException carrying its text.
		/// </summary>
		public virtual MeasurementSegmentFormat copy()
		{
			try
			{
				return (MeasurementSegmentFormat) MemberwiseClone();
			}
			catch (System.Exception e)
			{
                throw new LRuntimeException(e.ToString(), false);
			}
		}
		
		public virtual System.Object Clone()
		{
			return copy();
		}
		
		/// <summary>
		/// Compares thirteen settings, the conversion factors with exact ==, so factors differing
		/// only by rounding error count as unequal. prefixString and suffixString of this instance
		/// must be non-null, while unitString may be null on either side.
		/// </summary>
		public  override bool Equals(System.Object other)
		{
			if (!(other is MeasurementSegmentFormat))
				return false;
			MeasurementSegmentFormat tempFormat = (MeasurementSegmentFormat) other;
            if (parenthesis == tempFormat.parenthesis &&
                rounding == tempFormat.rounding &&
                showLeadingZero == tempFormat.showLeadingZero &&
                conversionFactor == tempFormat.conversionFactor &&
                displayUnitConversionFactor == tempFormat.displayUnitConversionFactor &&
                leadingPrecision == tempFormat.leadingPrecision &&
                nationalStandard == tempFormat.nationalStandard &&
                trailingPrecision == tempFormat.trailingPrecision &&
                trailingZerosStatus == tempFormat.trailingZerosStatus &&
                prefixString.Equals(tempFormat.prefixString) &&
                suffixString.Equals(tempFormat.suffixString) &&
                ((object)unitString == (object)tempFormat.unitString || (unitString != null && unitString.Equals(tempFormat.unitString))) &&
                intSegmentType == tempFormat.intSegmentType)
                return true;
            else
                return false;
            
		}
		
		public virtual bool hasParenthesis()
		{
			return parenthesis;
		}
		
		public virtual bool hasFollowingSegments()
		{
			return hasFollowingSegments_Renamed_Field;
		}
		
		/// <summary>
		/// Turns a zero display factor into 1, matching the DisplayUnitConversionFactor setter.
		/// </summary>
		private void  readObject(System.IO.BinaryReader stream)
		{
			if (displayUnitConversionFactor == 0)
			{
				displayUnitConversionFactor = 1;
			}
		}
		
		/// <summary>
		/// Prints the class name and hash, then each setting on its own line indented three spaces
		/// further; a null prefix counts as empty, and strings are framed by ---&gt; and &lt;--- so
		/// leading or trailing spaces show.
		/// </summary>
		public virtual void  debugDump(System.String prefix)
		{
			if (prefix == null)
				prefix = "";
			System.Console.Out.WriteLine(prefix + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";
			System.Console.Out.WriteLine(prefix + "parenthesis                 = " + this.parenthesis);
			System.Console.Out.WriteLine(prefix + "rounding                    = " + this.rounding);
			System.Console.Out.WriteLine(prefix + "showLeadingZero             = " + this.showLeadingZero);
			System.Console.Out.WriteLine(prefix + "conversionFactor            = " + com.renvonix.utils.ApplicationContext.formatNumber(this.conversionFactor, 6, 12));
			System.Console.Out.WriteLine(prefix + "displayUnitConversionFactor = " + com.renvonix.utils.ApplicationContext.formatNumber(this.displayUnitConversionFactor, 6, 12));
			System.Console.Out.WriteLine(prefix + "intSegmentType              = " + this.intSegmentType);
			System.Console.Out.WriteLine(prefix + "leadingPrecision            = " + this.leadingPrecision);
			System.Console.Out.WriteLine(prefix + "trailingPrecision           = " + this.trailingPrecision);
			System.Console.Out.WriteLine(prefix + "trailingZerosStatus         = " + this.trailingZerosStatus);
			System.Console.Out.WriteLine(prefix + "hasFollowingSegments        = " + this.hasFollowingSegments_Renamed_Field);
			System.Console.Out.WriteLine(prefix + "prefixString                --->" + prefixString + "<---");
			System.Console.Out.WriteLine(prefix + "suffixString                --->" + suffixString + "<---");
			System.Console.Out.WriteLine(prefix + "unitString                  --->" + unitString + "<---");
		}

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}
