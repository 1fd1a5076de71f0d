/*
 * Describes how a measurement is displayed, as an ordered list of segment formats plus prefix and
 * suffix text, a parenthesis flag, a national standard and a cached internal unit index.
 * Properties about the primary unit read or write the first segment, while trailing precision and
 * trailing zeros use the last segment. The unit index comes from calculateUnits, which looks at
 * the primary and secondary unit strings and the segment count; it is cached, and it is recomputed
 * whenever the whole segment list is replaced. Setting Units pushes that unit's display conversion
 * factor and unit string into the first segment. The factory methods build new multi-segment
 * formats from a unit index and a DelimiterSet, while reset, repairFormat and
 * reconcileDistanceMeasurementFormat rewrite conversion factors in place.
 */
namespace com.renvonix.engineering
{
	
	using LString = com.renvonix.executive.locale.LString;
	using ApplicationContext = com.renvonix.utils.ApplicationContext;
	using Container = com.objectspace.jgl.Container;
	using Array = com.objectspace.jgl.Array;
	using Enumeration = com.objectspace.jgl.Enumeration;
	using ForwardIterator = com.objectspace.jgl.ForwardIterator;
	using InputIterator = com.objectspace.jgl.InputIterator;
	using Sequence = com.objectspace.jgl.Sequence;
	using Copying = com.objectspace.jgl.algorithms.Copying;

	[System.Serializable]
	public class MeasurementFormat
	{
		internal const long serialVersionUID = 2079011663637192388L;
		/// <summary>
		/// Internal angle unit indexes (DelimiterSet angle constants) that an angular dimension
		/// format can be set to.
		/// </summary>
		public const int DEGREES_UNITS = DelimiterSet.DEGREES;
		public const int RADIANS_UNITS = DelimiterSet.RADIANS;
		public const int ARC_DEGREES_UNITS = DelimiterSet.DEGREES_MINUTES_SECONDS;
		public const int PERCENT_UNITS = DelimiterSet.GRADES;
		private static DelimiterSet converter = new DistanceDelimiterSet(null);
		/// <summary>
		/// copy leaves this at the default 0 given by the parameterless constructor; only exactCopy
		/// carries it over.
		/// </summary>
		private int nationalStandard;
		private bool showParenthesis;

		/// <summary>
		/// Leaves the segment list empty and the unit index at -1, so the getters return their
		/// fallback values until segments are added.
		/// </summary>
		public MeasurementFormat() : this(0, "", "")
		{
		}

		/// <summary>
		/// Index 0 is the primary segment and the last element is the finest unit. Field
		/// initializers run before constructor bodies, so this list already exists when a
		/// constructor calls addSegmentFormat.
		/// </summary>
		private Sequence segmentFormats = new Array();
		private string prefixString = "";
		private string suffixString = "";
		/// <summary>
		/// -1 marks the index as not yet calculated; the Units getter fills it in lazily.
		/// </summary>
		private int internalUnitIndex = -1;

		/// <summary>
		/// Adds no segment, so the unit index stays -1.
		/// </summary>
		public MeasurementFormat(int nationalStandard, string prefixString, string suffixString)
		{
			this.nationalStandard = nationalStandard;
			this.prefixString = prefixString;
			this.suffixString = suffixString;
		}

		/// <summary>
		/// The rounding argument is overridden, because the delegated constructor forces Rounding
		/// to true on the new segment.
		/// </summary>
		public MeasurementFormat(bool parenthesis, bool rounding, bool showLeadingZero, double conversionFactor, double displayUnitConversionFactor, int intSegmentType, int leadingPrecision, int nationalStandard, int trailingPrecision, int trailingZerosStatus, string prefixString, string suffixString, string unitString) : this(new MeasurementSegmentFormat(parenthesis, rounding, showLeadingZero, conversionFactor, displayUnitConversionFactor, intSegmentType, leadingPrecision, nationalStandard, trailingPrecision, trailingZerosStatus, prefixString, suffixString, unitString))
		{
		}

		public MeasurementFormat(MeasurementSegmentFormat segmentFormat) : this(segmentFormat, "", "")
		{
		}

		public MeasurementFormat(MeasurementSegmentFormat segmentFormat, string prefixString, string suffixString)
		{
			// Mutates the caller's segment object, which addSegmentFormat then stores as-is.
			segmentFormat.Rounding = true;
			addSegmentFormat(segmentFormat);
			this.prefixString = prefixString;
			this.suffixString = suffixString;
			// Runs after the segment is added, so that PrimaryUnitString can be read.
			internalUnitIndex = calculateUnits();
		}

		public MeasurementFormat(Sequence segmentFormats, string prefixString, string suffixString, bool showParenthesis)
		{
			Copying.copy(segmentFormats, this.segmentFormats);
			this.prefixString = prefixString;
			this.suffixString = suffixString;
			this.showParenthesis = showParenthesis;
			// The unit index is derived from the copied segments and not passed in.
			internalUnitIndex = calculateUnits();
		}

		/// <summary>
		/// A null original is replaced by an empty default format. The result is null when the
		/// delimiters lack the unit, the original itself when nothing would change, and a new
		/// format otherwise.
		/// </summary>
		public static MeasurementFormat makeNewFormat(int internalUnitIndex, double conversionFactor, int newSegmentType, int newPrecision, int newTrailingZerosStatus, bool newShowLeadingZero, DelimiterSet delimiters, MeasurementFormat originalFormat)
		{
			if (originalFormat == null)
				originalFormat = new MeasurementFormat();

			return originalFormat.makeNewFormat(internalUnitIndex, conversionFactor, newSegmentType, newPrecision, newTrailingZerosStatus, newShowLeadingZero, delimiters);
		}

		/// <summary>
		/// The getter reads only the first segment and returns 1 when the list is empty. The setter
		/// writes every segment, so all of them share one factor; on an empty list the setter does
		/// nothing.
		/// </summary>
		public virtual double ConversionFactor
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).ConversionFactor;
				return 1;
			}
			set
			{
				System.Collections.IEnumerator e = segmentFormats.elements();
				while (e.MoveNext())
				{
					((MeasurementSegmentFormat) e.Current).ConversionFactor = value;
				}
			}
		}

		/// <summary>
		/// Reads the first segment, or returns 1 when the list is empty. The setter writes only the
		/// first segment and needs at least one to exist.
		/// </summary>
		public virtual double DisplayUnitConversionFactor
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).DisplayUnitConversionFactor;
				return 1;
			}
			set
			{
				((MeasurementSegmentFormat)segmentFormats.at(0)).DisplayUnitConversionFactor = value;
			}
		}

		/// <summary>
		/// The getter is false on an empty list; the setter needs a first segment.
		/// </summary>
		public virtual bool ShowLeadingZero
		{
			get
			{
				return !segmentFormats.isEmpty() && ((MeasurementSegmentFormat) segmentFormats.at(0)).ShowLeadingZero;
			}
			set
			{
				((MeasurementSegmentFormat)segmentFormats.front()).ShowLeadingZero = value;
			}
		}

		public virtual int LeadingPrecision
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).LeadingPrecision;
				return 0;
			}
			set
			{
				((MeasurementSegmentFormat)segmentFormats.front()).LeadingPrecision = value;
			}
		}

		/// <summary>
		/// Ratio of the first segment's two factors, e.g. a conversion factor of 2 and a display
		/// factor of 0.5 give 4.
		/// </summary>
		public virtual double PhysicalToDisplayUnitConversionFactor
		{
			get
			{
				return ConversionFactor / DisplayUnitConversionFactor;
			}
		}

		/// <summary>
		/// Read from the last segment, so in a two-segment format the second segment governs.
		/// Returns 1 when the list is empty.
		/// </summary>
		public virtual int TrailingPrecision
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.back()).TrailingPrecision;
				return 1;
			}
			set
			{
				((MeasurementSegmentFormat)segmentFormats.back()).TrailingPrecision = value;
			}
		}

		public virtual int TrailingZerosStatus
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.back()).TrailingZerosStatus;
				return 1;
			}
			set
			{
				((MeasurementSegmentFormat)segmentFormats.back()).TrailingZerosStatus = value;
			}
		}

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

		/// <summary>
		/// Unlike TrailingPrecision, this reads the first segment; it falls back to 3.
		/// </summary>
		public virtual int PrimaryPrecision
		{
			get
			{
				if (!segmentFormats.isEmpty())
					return ((MeasurementSegmentFormat) segmentFormats.at(0)).TrailingPrecision;
				return 3;
			}
		}

		/// <summary>
		/// A second segment with trailing precision 0 is treated the same as a missing one, and
		/// both cases return 3.
		/// </summary>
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

		public virtual bool ShowParenthesis
		{
			get
			{
				return showParenthesis;
			}
			set
			{
				this.showParenthesis = value;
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
			set
			{
				((MeasurementSegmentFormat)segmentFormats.at(0)).UnitString = value;
			}
		}

		public virtual string SecondaryUnitString
		{
			get
			{
				if (segmentFormats.size() >= 2)
					return ((MeasurementSegmentFormat) segmentFormats.at(1)).UnitString;
				return null;
			}
		}

		/// <summary>
		/// Reads back() rather than index 2, so it returns the last segment's unit string whenever
		/// there are three or more segments.
		/// </summary>
		public virtual string TertiaryUnitString
		{
			get
			{
				if (segmentFormats.size() >= 3)
					return ((MeasurementSegmentFormat) segmentFormats.back()).UnitString;
				return null;
			}
		}

		/// <summary>
		/// The getter hands out a Clone of the sequence rather than the field itself. The setter
		/// stores the given sequence directly and recomputes the unit index from it.
		/// </summary>
		public virtual Sequence SegmentFormats
		{
			get
			{
				return (Sequence) segmentFormats.Clone();
			}
			set
			{
				this.segmentFormats = value;
				internalUnitIndex = calculateUnits();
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

		/// <summary>
		/// The getter computes and caches the index on first use. The setter stores the index
		/// without checking it against the segments, then overwrites the first segment's display
		/// factor and unit string from the DelimiterSet tables; it therefore needs at least one
		/// segment.
		/// </summary>
		public virtual int Units
		{
			get
			{
				if (internalUnitIndex == -1)
				{
					internalUnitIndex = calculateUnits();
				}
				return internalUnitIndex;
			}
			set
			{
				internalUnitIndex = value;
				DisplayUnitConversionFactor = DelimiterSet.getUnitConversionFactor(value);
				PrimaryUnitString = DelimiterSet.getUnitString(value);
			}
		}

		/// <summary>
		/// Reading Units may trigger the lazy calculation.
		/// </summary>
		public virtual bool AngularUnits
		{
			get
			{
				return DelimiterSet.isValidAngleUnits(Units);
			}
		}

		public virtual bool DegreesMinutes
		{
			// Needs at least two segments; with fewer it returns false.
			get
			{
				if (segmentFormats.size() < 2)
					return false;
				MeasurementSegmentFormat primaryFormat = (MeasurementSegmentFormat) segmentFormats.at(0);
				MeasurementSegmentFormat secondaryFormat = (MeasurementSegmentFormat) segmentFormats.at(1);

				// The primary may use either of the two degree strings; the secondary must be the
				// minutes string.
				return (primaryFormat.UnitString.Equals(DelimiterSet.SPECIAL_DEGREES_STRING) || primaryFormat.UnitString.Equals(DelimiterSet.SPECIAL_ENGLISH_DEGREES_STRING)) && secondaryFormat.UnitString.Equals(DelimiterSet.SPECIAL_MINUTES_STRING);
			}
		}

		public virtual bool DistanceUnits
		{
			get
			{
				return DelimiterSet.isValidDistanceUnits(Units);
			}
		}

		/// <summary>
		/// Applies the type to every segment; nextElement both returns and advances.
		/// </summary>
		public virtual int SegmentType
		{
			set
			{
				ForwardIterator i = segmentFormats.start();
    		
				while (!i.atEnd())
				{
					((MeasurementSegmentFormat)i.nextElement()).SegmentType = value;
				}
			}
		}

		public virtual void addSegmentFormat(MeasurementSegmentFormat segmentFormat)
		{
			segmentFormats.add(segmentFormat);
		}

		/// <summary>
		/// Makes deep copies of the segments through each segment's copy. It ends with the Units
		/// setter, which rewrites the copy's first segment from the unit tables, so the copy needs
		/// at least one segment. nationalStandard is not carried over.
		/// </summary>
		public virtual MeasurementFormat copy()
		{
			MeasurementFormat fmt = new MeasurementFormat();

			ForwardIterator i = segmentFormats.start();
			while (!i.atEnd())
			{
				fmt.segmentFormats.add(((MeasurementSegmentFormat)i.nextElement()).copy());
			}

			fmt.showParenthesis = showParenthesis;
			fmt.PrefixString = prefixString;
			fmt.SuffixString = suffixString;
			fmt.Units = Units;
			return fmt;
		}

		/// <summary>
		/// Assigns fields directly instead of using the Units setter, so the segments stay exactly
		/// as copied. A cached -1 and nationalStandard are both kept.
		/// </summary>
		public virtual MeasurementFormat exactCopy()
		{
			MeasurementFormat fmt = new MeasurementFormat();

			ForwardIterator i = segmentFormats.start();
			while (!i.atEnd())
			{
				fmt.segmentFormats.add(((MeasurementSegmentFormat)i.nextElement()).copy());
			}

			fmt.prefixString = prefixString;
			fmt.suffixString = suffixString;
			fmt.nationalStandard = nationalStandard;
			fmt.showParenthesis = showParenthesis;
			fmt.internalUnitIndex = internalUnitIndex;
			return fmt;
		}

		/// <summary>
		/// Only the segment lists are compared, pairwise and in order; prefix, suffix, parenthesis,
		/// national standard and unit index play no part.
		/// </summary>
		public override bool Equals(object other)
		{
			if (!(other is MeasurementFormat))
			{
				return false;
			}

			MeasurementFormat otherFmt = (MeasurementFormat) other;

			if (segmentFormats.size() != otherFmt.segmentFormats.size())
			{
				return false;
			}

			for (int index = 0;index < segmentFormats.size();)
			{
				// The increment is in the second argument. C# evaluates operands left to right, so
				// both sides read the same position before index advances.
				if (!segmentFormats.at(index).Equals(otherFmt.segmentFormats.at(index++)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The first segment gets the per-degree factor when its unit string matches any of the
		/// listed degree spellings, and 1 otherwise. The second and third segments get per-minute
		/// and per-second factors whatever their unit strings.
		/// </summary>
		public virtual void fixV6AngleMeasurementSegments()
		{
			if (segmentFormats.size() > 0)
			{
				MeasurementSegmentFormat ms = (MeasurementSegmentFormat) segmentFormats.at(0);
				string str = ms.UnitString;
				if (str.Equals(DelimiterSet.STANDARD_DEGREES_STRING) || str.Equals(LString.getLocalizedString("DOM_DEGREES")) || str.Equals(LString.getLocalizedString("DOM_DEGREE")) || str.Equals(LString.getLocalizedString("DOM_DEGREES_1")) || str.Equals(LString.getLocalizedString("DOM_DEGREE_1")) || str.Equals(LString.getLocalizedString("DOM_DEG_1")) || str.Equals(DelimiterSet.SPECIAL_DEGREES_STRING) || str.Equals(DelimiterSet.SPECIAL_ENGLISH_DEGREES_STRING))
				{
					ms.DisplayUnitConversionFactor = (AngleDelimiterSet.RADIAN_PER_DEG);
				}
				else
				{
					ms.DisplayUnitConversionFactor = 1;
				}
			}
			if (segmentFormats.size() > 1)
				((MeasurementSegmentFormat)segmentFormats.at(1)).DisplayUnitConversionFactor = AngleDelimiterSet.RAD_PER_MIN;
			if (segmentFormats.size() > 2)
				((MeasurementSegmentFormat)segmentFormats.at(2)).DisplayUnitConversionFactor = AngleDelimiterSet.RAD_PER_SEC;
		}

		/// <summary>
		/// Returns a one-segment format built from a copy of the last segment, with an empty unit
		/// string and both factors set to 1. The unit index set during copy() is not recalculated
		/// after the segments are replaced. This needs at least one segment.
		/// </summary>
		public virtual MeasurementFormat getUnitlessFormat(string prefixString, string suffixString)
		{
			MeasurementFormat fmt = copy();
			fmt.SuffixString = suffixString;
			fmt.PrefixString = prefixString;

			MeasurementSegmentFormat lastSegmentFormat = ((MeasurementSegmentFormat)segmentFormats.back()).copy();
			lastSegmentFormat.UnitString = "";
			lastSegmentFormat.ConversionFactor = 1;
			lastSegmentFormat.DisplayUnitConversionFactor = 1;

			fmt.removeAllSegments();
			fmt.addSegmentFormat(lastSegmentFormat);

			return fmt;
		}

		/// <summary>
		/// Same shape as getUnitlessFormat, but the unit string and display factor are kept and
		/// only ConversionFactor is reset to 1.
		/// </summary>
		public virtual MeasurementFormat getToleranceMeasurementFormat(string prefixString, string suffixString)
		{
			MeasurementFormat fmt = copy();
			fmt.SuffixString = suffixString;
			fmt.PrefixString = prefixString;

			MeasurementSegmentFormat lastSegmentFormat = ((MeasurementSegmentFormat)segmentFormats.back()).copy();
			lastSegmentFormat.ConversionFactor = 1;

			fmt.removeAllSegments();
			fmt.addSegmentFormat(lastSegmentFormat);

			return fmt;
		}

		public virtual bool hasParenthesis()
		{
			return showParenthesis;
		}

		/// <summary>
		/// Builds a new format and leaves this one unchanged; the first segment only supplies the
		/// conversion factor. The feet-inches fractional index yields a feet segment followed by an
		/// inches segment.
		/// </summary>
		public virtual MeasurementFormat makeNewDistanceFormat(int newDisplayUnitIndex, bool showLeadingZero, int type, int precision, bool showDimTrailingZeros)
		{
			MeasurementSegmentFormat prototype = (MeasurementSegmentFormat)segmentFormats.front();

			double conversionFactor = 1;
			string unitString = null;
			string secondaryUnitString = null;

			if (newDisplayUnitIndex == DelimiterSet.UU_FEET_INCHES_FRACTIONAL)
			{
				unitString = DelimiterSet.SPECIAL_FEET_STRING;
				secondaryUnitString = DelimiterSet.SPECIAL_INCHES_STRING;
			}
			else
			{
				unitString = DelimiterSet.getUnitString(newDisplayUnitIndex);
			}

			// The display factor is looked up by unit string in the default distance delimiter
			// set.
			conversionFactor = DistanceDelimiterSet.DEFAULT_SET.getConversionFactor(unitString);

			// The arguments are no parentheses, rounding on, leading precision 1 and national
			// standard 1. Trailing zeros status is 1 when zeros are shown and 2 when they are not.
			MeasurementSegmentFormat msfPrimary = new MeasurementSegmentFormat(false, true, showLeadingZero, prototype.ConversionFactor, conversionFactor, type, 1, 1, precision, showDimTrailingZeros ? 1 : 2, "", "", unitString);
			com.objectspace.jgl.Array temp = new com.objectspace.jgl.Array();
			temp.add(msfPrimary);

			if (secondaryUnitString != null)
			{
				// When there are two segments, the first gets zero trailing precision and no
				// rounding, and the requested precision stays on the second, as in the private
				// makeNewFormat.
				msfPrimary.TrailingPrecision = 0;
				msfPrimary.Rounding = false;
				double sconversionFactor = 0;
				sconversionFactor = DistanceDelimiterSet.DEFAULT_SET.getConversionFactor(secondaryUnitString);
				MeasurementSegmentFormat msfSecondary = new MeasurementSegmentFormat(false, true, showLeadingZero, prototype.ConversionFactor, sconversionFactor, type, 1, 1, precision, showDimTrailingZeros ? 1 : 2, "", "", secondaryUnitString);
				temp.add(msfSecondary);
			}

			return new MeasurementFormat(temp, prefixString, suffixString, showParenthesis);
		}

		/// <summary>
		/// Mutates and returns this instance rather than a copy; the display factor reaches only
		/// the first segment.
		/// </summary>
		public virtual MeasurementFormat modify(string newSuffix, double newDisplayConversionFactor)
		{
			DisplayUnitConversionFactor = newDisplayConversionFactor;
			SuffixString = newSuffix;

			return this;
		}

		/// <summary>
		/// Shapes the destination's segment list to match this one in count and style, then applies
		/// the new conversion factor and unit index. For example, a 2-segment source and a
		/// 3-segment destination drop the destination's last segment, while a 1-segment destination
		/// gains a copy of the source's second segment.
		/// </summary>
		public virtual void reconcileDistanceMeasurementFormat(MeasurementFormat destinationFormat, double newConversionFactor, int newDisplayUnits)
		{
			// Works on the clone returned by the getter and writes it back at the end.
			Sequence destSegmentFormats = destinationFormat.SegmentFormats;

			while (destSegmentFormats.size() > segmentFormats.size())
			{
				destSegmentFormats.popBack();
			}

			for (int i = 0;i < segmentFormats.size();i++)
			{
				MeasurementSegmentFormat ms = (MeasurementSegmentFormat)segmentFormats.at(i);

				if (destSegmentFormats.size() < i + 1)
				{
					destSegmentFormats.pushBack(ms.copy());
				}

				MeasurementSegmentFormat destSegmentFormat = (MeasurementSegmentFormat)destSegmentFormats.at(i);

				MeasurementSegmentFormat.copySegmentStyle(ms, destSegmentFormat);
			}

			// The setter recomputes the unit index, and the Units assignment two lines down then
			// replaces it with newDisplayUnits and rewrites the first segment's display factor and
			// unit string.
			destinationFormat.SegmentFormats = destSegmentFormats;
			destinationFormat.ConversionFactor = newConversionFactor;
			destinationFormat.Units = newDisplayUnits;
		}

		/// <summary>
		/// Leaves internalUnitIndex unchanged.
		/// </summary>
		public virtual void removeAllSegments()
		{
			segmentFormats.clear();
		}

		public virtual MeasurementFormat reset(DelimiterSet delimiters)
		{
			// The base factor comes from the delimiter set's default unit. Each segment's display
			// factor then becomes the delimiter's factor times that base, e.g. base 2 and
			// delimiter 0.5 give 1.
			double newConversionFactor = DelimiterSet.getUnitConversionFactor(DelimiterSet.getInternalUnitIndex(delimiters.DefaultUnitString));
			Delimiter d = delimiters.findDelimiter(PrimaryUnitString);
    		
			// Returns before changing anything when the primary unit is not in the set.
			if (d == null)
			{
				return null;
			}
			// The setter writes every segment, including any secondary and tertiary ones.
			ConversionFactor = newConversionFactor;
			DisplayUnitConversionFactor = (d.ConversionFactor * newConversionFactor);

			if (SecondaryUnitString != null)
			{
				d = delimiters.findDelimiter(SecondaryUnitString);
				((MeasurementSegmentFormat)segmentFormats.at(1)).DisplayUnitConversionFactor = (d.ConversionFactor * newConversionFactor);
				((MeasurementSegmentFormat)segmentFormats.at(1)).ConversionFactor = newConversionFactor;
			}

			if (TertiaryUnitString != null)
			{
				d = delimiters.findDelimiter(TertiaryUnitString);
				((MeasurementSegmentFormat)segmentFormats.at(2)).DisplayUnitConversionFactor = (d.ConversionFactor * newConversionFactor);
				((MeasurementSegmentFormat)segmentFormats.at(2)).ConversionFactor = newConversionFactor;
			}
			return this;
		}

		/// <summary>
		/// When the index is still -1, the calculated value is printed without being cached.
		/// </summary>
		public override string ToString()
		{
			string me = com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this);
					me += "\n prefixString = " + prefixString;
					me += "\n suffixString = " + suffixString;
					me += "\n showParenthesis = " + showParenthesis.ToString();
							me += "\n internalUnitIndex = " + internalUnitIndex.ToString();
						if(internalUnitIndex == -1)
							{
								me += "\n calculateUnits() = " + calculateUnits().ToString();
							}
			me += "\n";
						
			return me;
		}

		public virtual void debugDump(string prefix)
		{
			if(prefix == null)
				prefix = "";
			
			System.Console.WriteLine(prefix + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			
			// Each nesting level indents by three more spaces, and segments dump themselves at the
			// next level.
			prefix += "   ";
			
			System.Console.WriteLine(prefix + "suffixString      --->" + suffixString + "<---");
			System.Console.WriteLine(prefix + "showParenthesis   = " + showParenthesis.ToString());
			System.Console.WriteLine(prefix + "internalUnitIndex = " + internalUnitIndex.ToString());
			
			System.Console.WriteLine(prefix + "showParenthesis   = " + showParenthesis.ToString());
			System.Console.WriteLine(prefix + "segmentFormats.size() = " + segmentFormats.size().ToString());
			{
				
				int index = 0;
				ForwardIterator it = segmentFormats.start();
				while (it.hasMoreElements())
				{
					System.Console.WriteLine(prefix + "segmentFormats[" + com.renvonix.utils.ApplicationContext.padString(new int?(index), 3) + "]:");
					System.Console.WriteLine(prefix + "--------------------");
					((MeasurementSegmentFormat)it.get()).debugDump(prefix + "   ");
					index++;
					it.advance();
				}
			}
		}

		/// <summary>
		/// Restores the first segment's display factor to the table value for the unit and moves
		/// the difference into the conversion factor. For example, a display factor of 6 with a
		/// table value of 3 gives oldFact 2, so a conversion factor of 10 becomes 5 on every
		/// segment.
		/// </summary>
		public virtual void repairFormat()
		{
			double oldFact = 1;

			// An unset index is resolved from the primary unit string before the table lookup.
			if (internalUnitIndex == -1)
			{
				internalUnitIndex = DelimiterSet.getInternalUnitIndex(PrimaryUnitString);
			}

			oldFact = DisplayUnitConversionFactor / DelimiterSet.getUnitConversionFactor(internalUnitIndex);
			((MeasurementSegmentFormat)segmentFormats.at(0)).DisplayUnitConversionFactor = DelimiterSet.getUnitConversionFactor(internalUnitIndex);
			if (oldFact != 1)
			{
				ConversionFactor = ConversionFactor / oldFact;
			}
		}

		/// <summary>
		/// Same normalization of the first segment, but the conversion factor is always recomputed
		/// from the given workspace factor: with oldFact 2 and a workspace factor of 8, every
		/// segment gets 4.
		/// </summary>
		public virtual void repairFormat(double workspaceConversionFactor)
		{
			double oldFact = 1;

			if (internalUnitIndex == -1)
			{
				internalUnitIndex = DelimiterSet.getInternalUnitIndex(PrimaryUnitString);
			}

			oldFact = DisplayUnitConversionFactor / DelimiterSet.getUnitConversionFactor(internalUnitIndex);
			((MeasurementSegmentFormat)segmentFormats.at(0)).DisplayUnitConversionFactor = DelimiterSet.getUnitConversionFactor(internalUnitIndex);
			ConversionFactor = workspaceConversionFactor / oldFact;
		}

		private int calculateUnits()
		{
			// The null check matters because the SegmentFormats setter can store any sequence it
			// is given.
			if (segmentFormats == null || segmentFormats.isEmpty())
			{
				return -1;
			}

			int units = DelimiterSet.getInternalUnitIndex(PrimaryUnitString);
			// Feet followed by the inches string is reported as the combined feet-inches
			// fractional unit. Degrees with two segments become degrees-minutes, and with three
			// become degrees-minutes-seconds; any other layout returns the primary unit's index.
			if (units == DelimiterSet.UU_FEET && DelimiterSet.SPECIAL_INCHES_STRING.Equals(SecondaryUnitString))
			{
				return DelimiterSet.UU_FEET_INCHES_FRACTIONAL;
			}
			else if (units == DelimiterSet.DEGREES)
			{
				if (segmentFormats.size() == 2)
				{
					return DelimiterSet.UU_DEGREES_MINUTES;
				}
				else if (segmentFormats.size() == 3)
				{
					return DelimiterSet.UU_DEGREES_MINUTES_SECONDS;
				}
			}
			return units;
		}

		private MeasurementFormat makeNewFormat(int internalUnitIndex, double conversionFactor, int newSegmentType, int newPrecision, int newTrailingZerosStatus, bool newShowLeadingZero, DelimiterSet delimiters)
		{
			MeasurementSegmentFormat trailingMeasurementFormat = null;

			string newUnit = DelimiterSet.getUnitString(internalUnitIndex);
			Delimiter d = delimiters.findDelimiter(newUnit);
			if (d == null)
			{
				return null;
			}

			string secondaryUnit = DelimiterSet.getSecondaryUnitString(internalUnitIndex);
			string tertiaryUnit = DelimiterSet.getTertiaryUnitString(internalUnitIndex);

			// Returns this unchanged only when every requested setting already matches. The
			// primary unit is compared ignoring case; the secondary and tertiary strings are
			// compared by value with case.
			if (ConversionFactor == conversionFactor && DisplayUnitConversionFactor == d.ConversionFactor)
			{
				if (string.Equals(newUnit, PrimaryUnitString, System.StringComparison.OrdinalIgnoreCase))
				{
					if (secondaryUnit == SecondaryUnitString)
					{
						if (tertiaryUnit == TertiaryUnitString && newSegmentType == PrimarySegmentType && newPrecision == TrailingPrecision && newTrailingZerosStatus == TrailingZerosStatus && newShowLeadingZero == ShowLeadingZero)
						{
							return this;
						}
					}
				}
			}

			// The conversionFactor argument is used only in the unchanged check above. New
			// segments take the delimiter set's default-unit factor, and their display factors are
			// delimiter factor times that base.
			double newSegmentConversionFactor = DelimiterSet.getUnitConversionFactor(DelimiterSet.getInternalUnitIndex(delimiters.DefaultUnitString));
			MeasurementSegmentFormat newMeasurementFormat = new MeasurementSegmentFormat(false, true, newShowLeadingZero, newSegmentConversionFactor, d.ConversionFactor * newSegmentConversionFactor, newSegmentType, 1, 1, newPrecision, newTrailingZerosStatus, "", "", newUnit);
			MeasurementFormat newFormat = new MeasurementFormat(newMeasurementFormat);
			// Overrides the index the constructor calculated and replaces the first segment's
			// display factor and unit string with the table values for internalUnitIndex.
			newFormat.Units = internalUnitIndex;

			if (secondaryUnit != null)
			{
				// The preceding segment becomes a whole-unit segment: zero precision and no
				// rounding.
				newMeasurementFormat.TrailingPrecision = 0;
				newMeasurementFormat.Rounding = false;
				d = delimiters.findDelimiter(secondaryUnit);
				// Trailing segments carry a single space as their prefix.
				trailingMeasurementFormat = new MeasurementSegmentFormat(false, true, newShowLeadingZero, newSegmentConversionFactor, d.ConversionFactor * newSegmentConversionFactor, newSegmentType, 1, 1, newPrecision, newTrailingZerosStatus, " ", "", secondaryUnit);
				newFormat.addSegmentFormat(trailingMeasurementFormat);
			}

			if (tertiaryUnit != null)
			{
				trailingMeasurementFormat.TrailingPrecision = 0;
				trailingMeasurementFormat.Rounding = false;
				d = delimiters.findDelimiter(tertiaryUnit);
				trailingMeasurementFormat = new MeasurementSegmentFormat(false, true, newShowLeadingZero, newSegmentConversionFactor, d.ConversionFactor * newSegmentConversionFactor, newSegmentType, 1, 1, newPrecision, newTrailingZerosStatus, " ", "", tertiaryUnit);
				newFormat.addSegmentFormat(trailingMeasurementFormat);
			}

			return newFormat;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
