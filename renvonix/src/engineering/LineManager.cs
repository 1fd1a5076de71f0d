/*
 * Loads line patterns (an identifier, a name and a list of segment lengths) from pattern text into
 * a static list that every LineManager instance shares, and finds them by identifier. The
 * constructor loads only while that list is empty. retrievePropertiesData walks the text and, for
 * each header line starting with '*', hands the reader to retrieveLengthSegments, which reads that
 * pattern's lengths and returns the next line still to be examined. Any failure while reading is
 * rethrown as a SystemException with a localized format message.
 */
using System;
using System.Collections;
using LString = com.renvonix.executive.locale.LString;
using com.objectspace.jgl;
using com.renvonix.geometry;
using bratenia.Properties;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    /// <summary>   Manager for line. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>
    public class LineManager : PropertiesDataManager
	{
        /// <summary>
        /// Static, so patterns loaded or added through one instance are seen by all of them.
        /// </summary>
        private static Sequence linePatterns = new com.objectspace.jgl.Array();

        private const String CUSTOM_LINE_FILE_NAME = "renvonix_unicode_custom.lin";
        private const String LOCAL_LINE_FILE_BASE_NAME = "renvonix_unicode.lin";

        /// <summary>   Instantiates this class. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        public LineManager()
        {
            // Only the first construction reads the text; if reading produces no patterns, each
            // later construction reads it again.
            if ( linePatterns == null || linePatterns.isEmpty() )
            {
                DataProvider = new PropertiesDataProvider();
                readPropertiesFile( Resources.renvonix_unicode_lin, CUSTOM_LINE_FILE_NAME, LOCAL_LINE_FILE_BASE_NAME );
            }
        }

        /// <summary>   Adds a pattern. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="linePattern">  The line pattern. </param>
        public virtual void addPattern( LinePattern linePattern )
        {
            // Appends without checking for an existing identifier, so getPatternById keeps
            // returning an earlier pattern with the same identifier.
            linePatterns.add( linePattern );
        }

        /// <summary>   Gets the pattern by identifier. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="patternId">    Identifier for the pattern. </param>
        ///
        /// <returns>   The pattern by identifier. </returns>
        public virtual LinePattern getPatternById( String patternId )
        {
            IEnumerator iter = linePatterns.elements();
            while ( iter.MoveNext() )
            {
                LinePattern linePattern = (LinePattern)iter.Current;
                // The comparison ignores case under the current culture, and the first match in
                // list order wins; null is returned when nothing matches.
                if ( linePattern.getID().Equals( patternId, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    return linePattern;
                }
            }
            return null;
        }

        /// <summary>   Gets the line patterns. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The line patterns. </value>
        public virtual Sequence LinePatterns
        {
            get
            {
                return linePatterns;
            }
        }

        protected override void retrievePropertiesData( Object fileString )
        {
            // Local to one call, so only headers repeated within the same text are merged;
            // patterns already in the static list are not looked up.
            HashMap linePatternIDMap = new HashMap( false );
            System.IO.StringReader stringReader = new System.IO.StringReader( (String)fileString );
            try
            {
                String line = stringReader.ReadLine();
                while ( line != null )
                {
                    // Lines starting with * describe a line pattern.
                    if ( line.Length > 0 && line[0] == '*' )
                    {
                        SupportClass.Tokenizer lnTokenizer = new SupportClass.Tokenizer( line, ",", false );
                        try
                        {
                            // The header is "*id,name"; dropping the first character strips the
                            // star, so "*DASH,Dashed" gives id "DASH" and name "Dashed".
                            String id = lnTokenizer.NextToken().Substring( 1 );
                            String name = lnTokenizer.NextToken();
                            Sequence lengthSegments = new com.objectspace.jgl.Array();
                            // The reader has already moved past the segment line, so the returned
                            // line replaces the current one and the loop continues from it.
                            line = retrieveLengthSegments( lengthSegments, stringReader );
                            // A header with no usable segment line is skipped, and nothing is
                            // added for it.
                            if ( id != null && name != null && lengthSegments.size() != 0 )
                            {
                                LinePattern tmpLnePtrn = (LinePattern)linePatternIDMap.get( id );
                                if ( tmpLnePtrn == null )
                                {
                                    LinePattern linePattern = new LinePattern( id, name, lengthSegments );
                                    linePatterns.add( linePattern );
                                    linePatternIDMap.add( id, linePattern );
                                }
                                else
                                {
                                    // A repeated identifier overwrites the earlier pattern's name
                                    // and segments in place instead of adding a second entry.
                                    tmpLnePtrn.setName( name );
                                    tmpLnePtrn.LengthSegments = lengthSegments;
                                }
                            }
                        }
                        catch ( System.ArgumentOutOfRangeException )
                        {
                            // A header with too few tokens is dropped and reading resumes at the
                            // next line.
                            line = stringReader.ReadLine();
                        }
                        // line already holds the next unread line, so the ReadLine below must be
                        // skipped.
                        continue;
                    }
                    line = stringReader.ReadLine();
                }
            }
            catch ( System.Exception )
            {
                // The message names the custom file constant whether the text came from the
                // built-in resource or elsewhere.
                throw new System.SystemException( LString.getLocalizedString( "DOM_INVALILD_FORMAT_ON_INPUT", CUSTOM_LINE_FILE_NAME ) );
            }
        }

        private String retrieveLengthSegments( Sequence lengthSegments, System.IO.StringReader stringReader )
        {
            try
            {
                String line = stringReader.ReadLine();
                while ( line != null )
                {
                    if ( line.Length > 0 )
                    {
                        // look for lines starting with A or I.
                        if ( line[0] == 'A' || line[0] == 'I' )
                        {
                            SupportClass.Tokenizer stringTokenizer = new SupportClass.Tokenizer( line, ",", false );
                            try
                            {
                                String unitType = stringTokenizer.NextToken(); // Units of Angle(A) or Inches(I) are using as just a numbers in this context.
                                String intervalString;
                                // Each remaining token becomes one segment, so "A,0.5,-0.25"
                                // yields lengths 0.5 and -0.25.
                                while ( ( intervalString = stringTokenizer.NextToken() ) != null )
                                {
                                    double interval = Double.Parse( intervalString, StringUtil.invariantCultureInfo );
                                    if ( unitType == "I" )
                                    {
                                        interval = interval / 25.4;
                                    }
                                    LengthSegment lengthSegment = new LengthSegment();
                                    lengthSegment.Length = interval;
                                    lengthSegments.add( lengthSegment );
                                }
                            }
                            catch ( System.ArgumentOutOfRangeException )
                            {
                            }
                            catch ( System.FormatException )
                            {
                            }
                            // A bad number or running out of tokens ends that line early, but
                            // segments already added are kept.
                            return stringReader.ReadLine();
                        }
                    }
                    if ( line.Length > 0 && line[0] == '*' )
                    {
                        // A new header reached before any segment line is handed back so the
                        // caller processes it as the next pattern.
                        return line;
                    }
                    line = stringReader.ReadLine();
                }
                // Null means the text ended, which also ends the caller's loop.
                return null;
            }
            catch ( System.Exception )
            {
                throw new System.SystemException( LString.getLocalizedString( "DOM_INVALILD_FORMAT_ON_INPUT", CUSTOM_LINE_FILE_NAME ) );
            }
        }


    }
}
