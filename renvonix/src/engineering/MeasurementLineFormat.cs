namespace com.renvonix.engineering
{
	
	using Array = com.objectspace.jgl.Array;
	using Enumeration = com.objectspace.jgl.Enumeration;
	using Sequence = com.objectspace.jgl.Sequence;
	/// <summary>
	/// Holds a line's segment formats and affixes and turns them into a MeasurementFormat through
	/// newFormat.
	/// </summary>
	[System.Serializable]
	public class MeasurementLineFormat
	{
		internal const long serialVersionUID = 2079011663637192388L;
		private int nationalStandard;
		private bool parenthesis;
		public virtual int NationalStandard
		{
			get
			{
				return nationalStandard;
			}
			set
			{
				this.nationalStandard = value;
			}
		}
		public virtual string PrefixString
		{
			get
			{
				return prefixString;
			}
			set
			{
				this.prefixString = value;
			}
		}
		public virtual int PrimaryPrecision
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).TrailingPrecision;
				return 3;
			}
		}
		public virtual int SecondaryPrecision
		{
			get
			{
				if (segmentFormats.size() >= 2)
				{
					if (((MeasurementSegmentFormat) segmentFormats.at(1)).TrailingPrecision != 0)
					{
						return ((MeasurementSegmentFormat) segmentFormats.at(1)).TrailingPrecision;
					}
					return 3;
				}
				return 3;
			}
		}
		public virtual int PrimarySegmentType
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).IntSegmentType;
				return 0;
			}
		}
		public virtual string PrimaryUnitString
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).UnitString;
				return null;
			}
		}
		public virtual Sequence SegmentFormats
		{
			get
			{
				return (Sequence) segmentFormats.Clone();
			}
		}
		public virtual string SuffixString
		{
			get
			{
				return suffixString;
			}
			set
			{
				this.suffixString = value;
			}
		}
		public virtual bool Parenthesis
		{
			set
			{
				this.parenthesis = value;
			}
		}

		public MeasurementLineFormat() : this(0, "", "")
		{
		}

		private Sequence segmentFormats = new Array();
		private string prefixString = "";
		private string suffixString = "";

		public MeasurementLineFormat(int nationalStandard, string prefixString, string suffixString)
		{
			this.nationalStandard = nationalStandard;
			this.prefixString = prefixString;
			this.suffixString = suffixString;
		}

		public MeasurementLineFormat(MeasurementSegmentFormat segmentFormat) : this(segmentFormat, "", "")
		{
		}

		public MeasurementLineFormat(MeasurementSegmentFormat segmentFormat, string prefixString, string suffixString)
		{
			segmentFormat.Rounding = true;
			addSegmentFormat(segmentFormat);
			this.prefixString = prefixString;
			this.suffixString = suffixString;
		}

		public virtual void addSegmentFormat(MeasurementSegmentFormat segmentFormat)
		{
			segmentFormats.add(segmentFormat);
		}

		public virtual MeasurementLineFormat copy()
		{
			MeasurementLineFormat fmt = new MeasurementLineFormat(nationalStandard, prefixString, suffixString);
			// The clone is shallow, so both formats share the same segment objects.
			fmt.segmentFormats = SegmentFormats;
			fmt.parenthesis = parenthesis;
			return fmt;
		}

		public virtual bool hasParenthesis()
		{
			return parenthesis;
		}

		public virtual MeasurementFormat newFormat()
		{
			// Passes this line's own list; the new format copies its elements but shares the
			// segment objects.
			return new MeasurementFormat(segmentFormats, prefixString, suffixString, parenthesis);
		}

		public virtual void removeAllSegments()
		{
			System.Collections.IEnumerator e = SegmentFormats.elements();
			while (e.MoveNext())
			{
				MeasurementSegmentFormat format = (MeasurementSegmentFormat)e.Current;
				segmentFormats.remove(format);
			}
		}
	}
}
