/*
 * Loads hatch pattern definitions from pattern text into one list shared by every
 * HatchPatternManager, and answers lookups by name, by ID or by unit system. The first
 * construction while the shared list is empty sets a PropertiesDataProvider and calls
 * readPropertiesFile with a bundled resource and two file names. The retrievePropertiesData
 * override parses the text and hands each pattern body to retrieveHatchSegments, which passes each
 * line to retrieveHatchSegment. Lookups and DefaultPattern scan the shared list, so a pattern
 * added through addPattern is visible to every instance.
 */
using System;
using System.Collections;
using System.IO;
using bratenia.Properties;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class HatchPatternManager : PropertiesDataManager
    {
        /// <summary>
        /// DefaultPattern looks up this name when Localizer.useMetric() is true. getPattern matches
        /// exactly, so this string must equal a loaded pattern's Name character for character.
        /// </summary>
        private const string ISO_STEEL_PATTERN = "ISO (Steel), ISO Steel";

        private const string CUSTOM_PATTERN_FILE_NAME = "renvonix_unicode_custom.pat";

        private const string LOCAL_PATTERN_FILE_BASE_NAME = "renvonix_unicode.pat";

        /// <summary>
        /// These are the return codes of retrieveHatchSegment: 0 means the line starts the next
        /// pattern, 1 means a parsed segment and 2 means a line to skip. The methods compare
        /// against the literal numbers, not these names.
        /// </summary>
        private const int NEW_HATCHPATTERN = 0;

        private const int VALID_HATCHSEGMENT = 1;

        private const int INVALID_HATCHSEGMENT = 2;

        /// <summary>
        /// The list is static, so every manager instance reads and appends to the same list, and
        /// the shown code never reassigns it.
        /// </summary>
        private static Sequence hatchPatterns = new com.objectspace.jgl.Array();

        public HatchPatternManager()
        {
            // Loading happens only while the shared list is empty, so later instances reuse what
            // the first one read. If a load produced no patterns, the next construction tries
            // again.
            if (hatchPatterns == null || hatchPatterns.isEmpty())
            {
                DataProvider = new PropertiesDataProvider();
                readPropertiesFile(Resources.renvonix_unicode_pat, "renvonix_unicode_custom.pat", "renvonix_unicode.pat");
            }
        }

        public virtual void addPattern(HatchPattern hatchPattern)
        {
            // The pattern is appended without checking its name or ID, so with a duplicate name
            // getPattern returns whichever copy comes first.
            hatchPatterns.@add(hatchPattern);
        }

        public virtual HatchPattern DefaultPattern
        {
            get
            {
                HatchPattern hatchPattern = null;
                // Metric users get the ISO steel pattern. Others get the pattern whose name equals
                // the localized DOM_ANSI31_IRON_BRICKSTONE string.
                hatchPattern = (Localizer.useMetric() ? getPattern("ISO (Steel), ISO Steel") : getPattern(LString.getLocalizedString("DOM_ANSI31_IRON_BRICKSTONE")));
                // When the preferred name is not found, the first loaded pattern is used instead.
                // With an empty list the result is null.
                if (hatchPattern == null && hatchPatterns != null && hatchPatterns.size() > 0)
                {
                    hatchPattern = (HatchPattern)hatchPatterns.at(0);
                }
                return hatchPattern;
            }
        }

        public virtual HatchPattern getPattern(string patternName)
        {
            // This is a linear scan with case-sensitive Equals: the first match wins, and no match
            // gives null.
            IEnumerator enumerator = hatchPatterns.elements();
            while (enumerator.MoveNext())
            {
                HatchPattern hatchPattern = (HatchPattern)enumerator.Current;
                if (hatchPattern.Name.Equals(patternName))
                {
                    return hatchPattern;
                }
            }
            return null;
        }

        public virtual HatchPattern getPatternByID(string patternID)
        {
            foreach (HatchPattern hatchPattern in (IEnumerable)hatchPatterns)
            {
                // Patterns without an ID are skipped rather than compared.
                if (hatchPattern.ID != null && hatchPattern.ID.Equals(patternID))
                {
                    return hatchPattern;
                }
            }
            return null;
        }

        public virtual Sequence HatchPatterns
        {
            get
            {
                // Returns the shared list itself rather than a copy, so changes made through it
                // reach every manager.
                return hatchPatterns;
            }
        }

        /// <summary>
        /// Each pattern is a '*' line holding its name, then an ID line, a comma list line and
        /// segment lines up to the next '*' or end of text. Lines outside a pattern are skipped.
        /// </summary>
        protected override void retrievePropertiesData(object fileString)
        {
            // ID lookup is local to this read, so an ID repeated within one read updates the
            // earlier pattern instead of adding a second one.
            HashMap hashMap = new HashMap(false);
            StringReader stringReader = new StringReader((string)fileString);
            try
            {
                string text = stringReader.ReadLine();
                while (text != null)
                {
                    if (text.Length > 0 && text[0] == '*')
                    {
                        // The name is everything after the star, commas included; for example
                        // '*Steel, ISO' gives the name 'Steel, ISO'.
                        string name = text.Substring(1);
                        text = stringReader.ReadLine();
                        // When a pattern header is the last line of the text, ReadLine returns
                        // null here and Trim throws. The catch below turns that into the
                        // format-error exception.
                        string id = text.Trim();
                        Sequence sequence = new com.objectspace.jgl.Array();
                        text = stringReader.ReadLine();
                        // Empty entries are dropped and each category is trimmed, so 'Metal,,Steel
                        // ' yields the two categories 'Metal' and 'Steel'.
                        string[] array = text.Split(new string[1]
                        {
                            ","
                        }, StringSplitOptions.RemoveEmptyEntries);
                        if (array != null && array.Length != 0)
                        {
                            string[] array2 = array;
                            foreach (string category in array2)
                            {
                                sequence.@add(category.Trim());
                            }
                        }
                        Sequence sequence2 = new com.objectspace.jgl.Array();
                        // retrieveHatchSegments consumes lines up to the next star line and
                        // returns that line, or null at the end. The outer loop then examines the
                        // returned line without reading again; an extra read here would swallow
                        // the next pattern's header.
                        text = retrieveHatchSegments(sequence2, stringReader);
                        // A pattern with no categories or no valid segments is dropped, and its
                        // lines have already been consumed.
                        if (name != null && id != null && sequence.size() != 0 && sequence2.size() != 0)
                        {
                            HatchPattern hatchPattern = (HatchPattern)hashMap.get(id);
                            if (hatchPattern == null)
                            {
                                HatchPattern hatchPattern2 = new HatchPattern(name, id, sequence2, sequence);
                                hatchPatterns.@add(hatchPattern2);
                                hashMap.@add(id, hatchPattern2);
                            }
                            else
                            {
                                hatchPattern.updateProperties(name, sequence2, sequence);
                            }
                        }
                    }
                    else
                    {
                        text = stringReader.ReadLine();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while parsing, including the null ID line above, surfaces as one
                // SystemException whose localized message names the custom pattern file.
                throw new SystemException(LString.getLocalizedString("DOM_INVALILD_FORMAT_ON_INPUT", "renvonix_unicode_custom.pat"));
            }
        }

        private string retrieveHatchSegments(Sequence hatchSegments, StringReader stringReader)
        {
            try
            {
                string text = stringReader.ReadLine();
                // This counter becomes the line pattern name of each valid segment, so a pattern's
                // segments are named 1, 2, 3 in file order. Skipped lines do not advance it.
                int linePatternName = 1;
                while (text != null)
                {
                    HatchSegment hatchSegment = new HatchSegment();
                    switch (retrieveHatchSegment(text, hatchSegment, linePatternName))
                    {
                        case 0:
                            // A star line ends this pattern and is handed back so the caller can
                            // start the next pattern with it.
                            return text;
                        case 1:
                            hatchSegments.@add(hatchSegment);
                            linePatternName++;
                            break;
                    }
                    // Invalid lines (status 2) fall through to here and are skipped.
                    text = stringReader.ReadLine();
                }
                // At the end of the text this returns null, which ends the caller's loop.
                return text;
            }
            catch (Exception)
            {
                throw new SystemException(LString.getLocalizedString("DOM_INVALILD_FORMAT_ON_INPUT", "renvonix_unicode_custom.pat"));
            }
        }

        private int retrieveHatchSegment(string sourceString, HatchSegment hatchSegment, int linePatternName)
        {
            // Status starts as the skip code 2 and reaches 1 only after the five fixed fields
            // parse.
            int status = 2;
            // Empty lines are skipped. The check comes before sourceString[0] is read, so an empty
            // line never triggers an out-of-range access.
            if (sourceString.Length == 0)
            {
                return status;
            }
            // The fields are angle in degrees, start X, start Y, delta X, delta Y, then any number
            // of lengths. For example, '45,0,0,0,0.125' gives a 45-degree segment starting at
            // (0,0) with deltas 0 and 0.125 and no length segments. Empty entries are removed, so
            // ',,' does not count as a field.
            string[] array = sourceString.Split(new string[1]
            {
                ","
            }, StringSplitOptions.RemoveEmptyEntries);
            LinePattern linePattern = new LinePattern();
            linePattern.setName(Convert.ToString(linePatternName));
            try
            {
                if (sourceString[0] == '*')
                {
                    return 0;
                }
                if (array == null || array.Length < 5)
                {
                    return status;
                }
                // Parsing uses the invariant culture, so the decimal separator is always '.'
                // whatever the user's locale.
                double value = double.Parse(array[0], StringUtil.invariantCultureInfo);
                hatchSegment.Angle = AngleUV.fromDegrees(value);
                double x = double.Parse(array[1], StringUtil.invariantCultureInfo);
                double y = double.Parse(array[2], StringUtil.invariantCultureInfo);
                hatchSegment.StartPoint = new PointUV(x, y);
                double deltaX = double.Parse(array[3], StringUtil.invariantCultureInfo);
                hatchSegment.DeltaX = deltaX;
                double deltaY = double.Parse(array[4], StringUtil.invariantCultureInfo);
                hatchSegment.DeltaY = deltaY;
                // Status is set before the optional lengths are read. A bad length field after the
                // first five therefore leaves the segment valid, with only the lengths parsed up
                // to that point.
                status = 1;
                for (int i = 5; i < array.Length; i++)
                {
                    double length = double.Parse(array[i], StringUtil.invariantCultureInfo);
                    LengthSegment lengthSegment = new LengthSegment();
                    lengthSegment.Length = length;
                    linePattern.addLengthSegment(lengthSegment);
                }
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (FormatException)
            {
            }
            // Only a valid segment receives the line pattern. After a parse failure in the fixed
            // fields, status is still 2 and the caller discards the partly filled segment.
            if (status == 1)
            {
                hatchSegment.LinePattern = linePattern;
            }
            return status;
        }
    }
}
