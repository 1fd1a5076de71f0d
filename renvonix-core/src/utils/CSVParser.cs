using System;
using System.IO;
using System.Text;
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.utils
{
    /// <summary>
    /// Reads CSV into a Sequence of rows, each a Sequence of field strings, treating quotes the way
    /// Excel does.
    /// </summary>
    public class CSVParser
    {
        public virtual string Separator
        {
            set
            {
                // A null or empty value leaves the separator unchanged; only the first character
                // is used.
                if (value == null || value.Length == 0)
                    return;
                csvSeparator = value[0];
            }

        }

        StreamReader streamReader;
        Stream inputStream;

        // Make sure we read csv the way that excel would
        char DOUBLEQUOTE = '\"';
        char NEWLINE = '\n';
        char CARRAIGERETURN = '\r';
        char csvSeparator = ',';



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputStream"></param>
        public CSVParser(Stream inputStream)
        {
            this.inputStream = inputStream;
        }


        /// <summary>
        /// Parse the CSV. This will parse the csv file into a Sequence of Sequences
        /// of columns and rows.  It uses a StreamReader so that it can parse an input stream
        /// without taking up many resources and it also uses StringBuilder to do the fast string
        /// processing.
        /// </summary>
        /// <returns></returns>
        public virtual Sequence parse()
        {
            Sequence returnSequence = new com.objectspace.jgl.Array();
            Sequence rowSequence = new com.objectspace.jgl.Array();
            StringBuilder rowInQuoteStringBuilder = new StringBuilder();
            bool isAllQuote = false;
            try
            {
                if (inputStream == null)
                    return null;
                // Encoding.Default is the system ANSI code page, so the input is expected in that
                // encoding.
                streamReader = new StreamReader(inputStream, Encoding.Default);
                char currentChar, nextChar;
                // StreamReader.Read returns -1 at the end; cast to char that becomes
                // char.MaxValue, so a real U+FFFF in the data also ends the parse.
                for (currentChar = (char)streamReader.Read(); currentChar != char.MaxValue; currentChar = nextChar)
                {
                    nextChar = (char)streamReader.Read();
                    //Read until we find the Comma char
                    if (currentChar == csvSeparator)
                    {
                        if (isAllQuote)
                        {
                            rowInQuoteStringBuilder.Append(currentChar);
                        }
                        else
                        {
                            rowSequence.add(new string(rowInQuoteStringBuilder.ToString().ToCharArray()));
                            //Start a New StringBuilder
                            rowInQuoteStringBuilder = new StringBuilder();
                        }

                    }
                    else if (currentChar == DOUBLEQUOTE)
                    {
                        //If we are in the middle of a quote column
                        if (isAllQuote)
                        {
                            // A doubled quote inside a quoted field stands for one literal quote;
                            // both characters are used up.
                            if (nextChar == DOUBLEQUOTE)
                            {
                                rowInQuoteStringBuilder.Append(DOUBLEQUOTE);
                                //Get to the Next NextChar
                                currentChar = nextChar;
                                nextChar = (char)streamReader.Read();
                            }
                            else
                            {
                                // Text after a closing quote is skipped up to the next separator
                                // or line end. If a separator follows directly, the field is added
                                // when that separator is reached.
                                if (nextChar != csvSeparator)
                                {
                                    rowSequence.add(new string(rowInQuoteStringBuilder.ToString().ToCharArray()));
                                    rowInQuoteStringBuilder = new StringBuilder();
                                    //Seek until the first comma
                                    while (nextChar != char.MaxValue && nextChar != csvSeparator && nextChar != NEWLINE && nextChar != CARRAIGERETURN)
                                    {
                                        currentChar = nextChar;
                                        nextChar = (char)streamReader.Read();
                                    }
                                }
                                isAllQuote = false;
                            }
                        }
                        else //We are at the begining of the quote
                        {
                            // A quote opens a quoted field only at the start of a field; elsewhere
                            // it is kept as a literal character.
                            if (rowInQuoteStringBuilder.Length == 0)
                            {
                                isAllQuote = true;
                            }
                            else
                            {
                                rowInQuoteStringBuilder.Append(currentChar);
                            }
                        }
                    }
                    else if (currentChar == NEWLINE ||
                              currentChar == CARRAIGERETURN)
                    {
                        if (isAllQuote)
                        {
                            rowInQuoteStringBuilder.Append(currentChar);
                        }
                        else
                        {
                            // An empty last field is dropped, so "a,\n" gives a single field. CRLF
                            // gives an empty line that the next check skips.
                            if (rowInQuoteStringBuilder.Length != 0)
                            {
                                rowSequence.add(new string(rowInQuoteStringBuilder.ToString().ToCharArray()));
                            }

                            rowInQuoteStringBuilder = new StringBuilder();

                            //We need to be careful not to add empty rows to the
                            //return value
                            if (rowSequence.size() > 0)
                            {
                                returnSequence.add(rowSequence);
                                rowSequence = new com.objectspace.jgl.Array();
                            }
                        }
                    }
                    else
                    {
                        rowInQuoteStringBuilder.Append(currentChar);
                    }
                }
                // A last line without a line end is added as if one followed it.
                if (rowInQuoteStringBuilder.Length != 0)
                {
                    rowSequence.add(new string(rowInQuoteStringBuilder.ToString().ToCharArray()));
                }
                if (rowSequence.size() > 0)
                {
                    returnSequence.add(rowSequence);
                }
            }
            catch (IOException)
            {
                rowSequence.add(new string(rowInQuoteStringBuilder.ToString().ToCharArray()));
                returnSequence.add(rowSequence);
            }
            return returnSequence;
        }
    }
}
