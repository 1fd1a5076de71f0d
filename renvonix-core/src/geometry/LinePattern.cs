using System;
using jgl = com.objectspace.jgl;

namespace com.renvonix.geometry
{

    /// <summary>This models a dashed, phantom, or other non-continuous line
    /// pattern. It is a sequence of length segments whose lengths alternate
    /// between the positive and negative regions of the real number line.</summary>
    [Serializable]
    public class LinePattern : ILinePattern, ICloneable
    {
        /// <summary>This is the continuous line pattern string (used in ID and name).</summary>
        public const System.String CONTINUOUS_STRING = "CONTINUOUS";

        /// <summary>This is the center line pattern string (used in ID and name).</summary>
        public const System.String CENTER_STRING = "CENTER";

        /// <summary>This is the dashed line pattern string (used in ID and name).</summary>
        public const System.String DASHED_STRING = "DASHED";

        /// <summary>This is the hidden line pattern string (used in ID and name).</summary>
        public const System.String HIDDEN_STRING = "HIDDEN";

        /// <summary>This is the phantom line pattern string (used in ID and name).</summary>
        public const System.String PHANTOM_STRING = "PHANTOM";

        /// <summary>Line pattern ID for continuous. Intended for faster operations.</summary>
        public const int CONTINUOUS_ID = 0;

        /// <summary>Line pattern ID for center. Intended for faster operations.</summary>
        public const int CENTER_ID = 1;

        /// <summary>Line pattern ID for dashed. Intended for faster operations.</summary>
        public const int DASHED_ID = 2;

        /// <summary>Line pattern ID for hidden. Intended for faster operations.</summary>
        public const int HIDDEN_ID = 3;

        /// <summary>Line pattern ID for phantom. Intended for faster operations.</summary>
        public const int PHANTOM_ID = 4;

        // InstanceFields
        private System.String id;
        private System.String name;
        private jgl.Sequence lengthSegments = new jgl.Array();
        // EndOfInstanceFields

        /// <summary>This is called by the protected constructor for use by derived
        /// classes. It assigns internal fields.</summary>
        public LinePattern()
        {
            // EndConstructor
        }

        /// <summary>This is called by the protected constructor for use by derived
        /// classes. It assigns internal fields.</summary>
        public LinePattern(System.String id, System.String name, jgl.Sequence lengthSegments)
        {
            this.id = id;
            this.name = name;
            this.lengthSegments = lengthSegments;
            // EndConstructor
        }

        /// <summary>This predicate returns whether or not this is a continuous line
        /// pattern. At least one positive length segment must be present to make
        /// this a continuous line pattern.</summary>
        /// <returns>True if this is a continuous line pattern; false, otherwise.</returns>
        public virtual bool IsContinuous
        {
            get
            {
                // not continuous if there are no length segments
                if (lengthSegments.size() < 1)
                {
                    // An empty pattern counts as not continuous, so a pattern with no segments is
                    // never treated as a solid line.
                    return false;
                }

                // not continuous if there are any negative or invisible length segments
                for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); iter.advance())
                {
                    // A segment of length zero counts as visible here, so a pattern of only
                    // zero-length segments is still continuous.
                    if (((LengthSegment)iter.get()).Length < 0)
                        return false;
                }

                return true;
            }
        }

        /// <summary>This predicate returns whether or not the line pattern has
        /// a visible pattern.  At least one positive length segment must be
        /// present.</summary>
        /// <returns>True if the line is visible; false, otherwise.</returns>
        public virtual bool IsVisible
        {
            get
            {
                // An empty pattern is invisible, which also makes every LineStyle that uses it
                // invisible.
                if (lengthSegments.size() < 1)
                    return false;
                for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); iter.advance())
                {
                    // Zero counts as visible, matching IsContinuous, so one dot-length segment is
                    // enough to show the line.
                    if (((LengthSegment) iter.get()).Length >= 0)
                        return true;
                }
                return false;
            }
        }

        /// <summary>This method gets the sequence of length segments </summary>
        virtual public jgl.Sequence LengthSegments
        {
            get
            {
                // The live sequence is returned, so callers that add to it change this pattern and
                // every clone sharing it.
                return lengthSegments;

            }

            set
            {
                this.lengthSegments = value;

            }

        }

        /// <summary>This property gets the pattern length. This is the sum of
        /// all visible and invisible pattern lengths. This is positive definite.</summary>
        /// <returns>The positive definite pattern length.</returns>
        virtual public double PatternLength
        {
            get
            {
                // Example: segments 0.5, -0.25, 0.5, -0.25 give a length of 1.5, since gaps count
                // by their absolute value.
                double length = 0.0;

                // The length is the sum of absolute values of all length segments.
                for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); )
                {
                    LengthSegment lengthSegment = (LengthSegment) iter.nextElement();
                    length += System.Math.Abs(lengthSegment.Length);
                }
                return length;
            }

        }

        /// <summary>This property gets the hash code of this.</summary>
        /// <returns>The hash code of this.</returns>
        virtual public int HashCode
        {
            get
            {
                // The hash code is the sum of points along length segments.
                int sum = 0;
                for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); )
                {
                    // Lengths are scaled by 100 and truncated, so segments that differ by less
                    // than 0.01 can add the same amount; equal patterns still hash alike.
                    sum += (int) System.Math.Abs(((LengthSegment) iter.nextElement()).Length * 100.0);
                }
                return sum;
            }

        }

        /// <summary>This factory method creates a <code>LinePattern</code> with all
        /// default values:
        /// <blockquote>
        /// <table  BORDER COLS=2 >
        /// <tr>
        /// <td><b>ID</b></td>
        /// <td><b>Default Value</b></td>
        /// </tr>
        /// <tr>
        /// <td>&nbsp;</td>
        /// <td><code>""</code></td>
        /// </tr>
        /// <tr>
        /// <td><b>Name</b></td>
        /// <td><b>Default Value</b></td>
        /// </tr>
        /// <tr>
        /// <td>&nbsp;</td>
        /// <td><code>""</code></td>
        /// </tr>
        /// </table>
        /// </blockquote></summary>
        /// <returns>A new instance of a linePattern with default characteristics.</returns>
        public static LinePattern newLinePattern()
        {
            return new LinePattern();
            // EndMethod
        }

        /// <summary> This method adds a length segment to the end of this line pattern.</summary>
        /// <param name="lengthSegment">Segment to add to this linePattern.</param>
        public virtual void addLengthSegment(LengthSegment lengthSegment)
        {
            lengthSegments.add(lengthSegment);
        }

        /// <summary>This checks to equality of line patterns. It returns true if
        /// the length of the segments are the same.</summary>
        /// <param name="obj">Object to compare against this.</param>
        /// <returns>True, if masterLinePattern is equivalent to this; false, otherwise.</returns>
        public override bool Equals(System.Object obj)
        {
            // Only the segment lengths are compared, in order; ID and name play no part, so
            // differently named patterns with the same lengths are equal.
            if (!(obj is LinePattern))
                return false;
            LinePattern other = (LinePattern) obj;
            int cnt = this.lengthSegments.size();
            if (cnt != other.lengthSegments.size())
            {
                return false;
            }
            for (int i = 0; i < cnt; i++)
            {
                // Lengths are compared exactly, so values that differ only by rounding make the
                // patterns unequal.
                if (((LengthSegment)(lengthSegments.at(i))).Length != ((LengthSegment)(other.lengthSegments.at(i))).Length)
                    return false;
            }
            return true;
        }

        /// <summary>This method clones a linePattern object. The clone shares
        /// the sequence of length segments with this.</summary>
        /// <returns>A clone of this.</returns>
        public virtual System.Object Clone()
        {
            LinePattern cloneLinePattern = new LinePattern();
            cloneLinePattern.id = this.id;
            cloneLinePattern.name = this.name;
            // The sequence is shared, not copied, so adding a segment to the clone also changes
            // this pattern.
            cloneLinePattern.lengthSegments = this.lengthSegments;
            return cloneLinePattern;
        }

        /// <summary>This method gets the last length segment index that crosses the
        /// length parameter specified. This treats a length segment value
        /// &lt; 0.0 as a gap (not visible) in the line pattern.</summary>
        /// <param name="length">Distance to find the ending length segment within the
        /// line pattern length.</param>
        /// <param name="scaleFactor">The scale factor to apply to this line pattern length</param>
        /// <returns>
        /// Index of square segment at length NOTE: if greater than or equal to
        /// lengthSegments.size() then it contains a partial range of
        /// the length parameter.
        /// </returns>
        public virtual int getEndSegment(double length, double scaleFactor)
        {
            // If the scaled pattern length is zero, the modulo below gives NaN and every
            // comparison with it fails.
            double patternLength = scaleFactor * PatternLength;
            // A length exactly equal to the pattern length is not wrapped, so it runs past every
            // segment and returns the segment count.
            if (length > patternLength)
            {
                // Example: pattern length 1.5 at scale 2 gives 3.0; a length of 7.0 wraps to 1.0.
                length %= patternLength;
            }

            double testLength = 0.0;
            int cnt = 0;

            for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); iter.advance())
            {
                LengthSegment lengthSegment = (LengthSegment) iter.get();
                double segLength = scaleFactor * lengthSegment.Length;
                testLength += System.Math.Abs(segLength);
                // The strict test means a length that lands exactly on a segment boundary is
                // counted into the next segment.
                if (testLength > length)
                    break;
                // The count is the number of segments wholly used up before the given length; when
                // it reaches the segment count, the length lies at or past the end of the pattern.
                cnt++;
            }
            return cnt;
        }

        /// <summary>This method gets the percentage of the remaining length in segment specified that crosses the
        /// length parameter specified. This treats a length segment value
        /// &lt; 0.0 as a gap (not visible) in the line pattern.</summary>
        /// <param name="length">Distance to find the ending length segment within the
        /// line pattern length.</param>
        /// <param name="scaleFactor">The scale factor from desired units to document units</param>
        /// <returns>
        /// The percentage remaining in the end segment.
        /// </returns>
        public virtual double getEndSegmentPercentage(double length, double scaleFactor)
        {
            // Stays 0.0 when the length reaches or passes the end of the pattern, as for an empty
            // pattern or a length equal to the pattern length.
            double endSegPer = 0.0;

            double patternLength = scaleFactor * PatternLength;
            if (length > patternLength)
            {
                length %= patternLength;
            }

            double testLength = 0.0;

            for (jgl.ForwardIterator iter = lengthSegments.start(); !iter.atEnd(); iter.advance())
            {
                LengthSegment lengthSegment = (LengthSegment) iter.get();
                double segLength = scaleFactor * lengthSegment.Length;
                testLength += System.Math.Abs(segLength);
                if (testLength > length)
                {
                    // Example: segments 0.5, -0.25 at scale 1 and length 0.6 end in the second
                    // segment with a running total of 0.75, so 1 - 0.15 / 0.25 gives 0.4 of that
                    // segment used.
                    endSegPer = 1 - (testLength - length) / System.Math.Abs(segLength);
                    break;
                }
            }

            return endSegPer;
        }

        /// <summary>This gets the Id string of this.</summary>
        /// <returns>Id of this.</returns>
        public virtual System.String getID()
        {
            return id;
            // EndMethod
        }

        /// <summary>This gets the name of this.</summary>
        /// <returns>Name of this.</returns>
        public virtual System.String getName()
        {
            return name;
            // EndMethod
        }

        /// <summary>This method sets the ID of this.</summary>
        /// <param name="id">ID (identifier) of this.</param>
        public virtual void setID(System.String id)
        {
            this.id = id;
            // EndMethod
        }

        /// <summary>This method sets the name of this.</summary>
        /// <param name="name">Name of this.</param>
        public virtual void setName(System.String name)
        {
            this.name = name;
            // EndMethod
        }

        /// <summary>This method dumps the contents for debugging.</summary>
        /// <returns>A string detailing the contents of this line pattern.</returns>
        public override System.String ToString()
        {
            System.String strRet = base.ToString();
            strRet += "\n";
            strRet = strRet + "             .id                    = " + id + "\n";
            strRet = strRet + "             .name                  = " + name + "\n";
            strRet = strRet + "             .lengthSegments.size() = " + lengthSegments.size().ToString() + "\n";
            if (lengthSegments.size() > 0)
                strRet += "             ---- BEGIN LinePattern.lengthSegments ----\n";
            for (int i = 0; i < lengthSegments.size(); i++)
            {
                strRet = strRet + "                  lengthSegments[" + i.ToString() + "].length = " + ((LengthSegment)lengthSegments.at(i)).Length.ToString() + "\n";
            }
            if (lengthSegments.size() > 0)
                strRet += "             ---- END   LinePattern.lengthSegments ----\n";
            return strRet;
        }

        /// <summary>This gets the hashcode on this.</summary>
        /// <returns>Hashcode on this.</returns>
        public override int GetHashCode()
        {
            return HashCode;
        }

    }
}
