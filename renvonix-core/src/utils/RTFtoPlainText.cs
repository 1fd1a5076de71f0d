namespace com.renvonix.utils
{

    public class RtfToPlainText
    {
        private RtfToPlainText()
        {
        }

        public static string decode(string buffer)
        {
            // Anything not starting with the RTF header is treated as plain text already and
            // returned unchanged.
            if (!buffer.StartsWith("{\\rtf1"))
            {
                return buffer;
            }
            else
            {
                // Each line's runs are concatenated and the line is closed with a CRLF pair.
                System.Text.StringBuilder converted = new System.Text.StringBuilder();
                //Resulting List of Contained Lines 
                com.objectspace.jgl.Container lines = new RtfToMetafile().getLines(buffer);
                System.Collections.IEnumerator enumOfLine = lines.elements();

                //While there are lines
                while (enumOfLine.MoveNext())
                {

                    RtfToMetafile.Line currentLine = (RtfToMetafile.Line)enumOfLine.Current;

                    //Gets Text Runs in Line
                    com.objectspace.jgl.Container textRuns = currentLine.TextRuns;

                    //Enumerates through Runs in Line
                    for (System.Collections.IEnumerator enumOfTextRun = textRuns.elements(); enumOfTextRun.MoveNext(); )
                    {
                        RtfToMetafile.TextRun run = (RtfToMetafile.TextRun)enumOfTextRun.Current;
                        converted.Append(run.Text);
                    }

                    converted.Append("\r\n"); //Lines end with \r\n

                }

                // Drops the CRLF after the last line so the result has no trailing line break.
                // When no line was produced the result is empty and nothing is removed.
                if (converted.Length >= 2)
                {
                    converted.Remove(converted.Length - 2, 2); //Lines end with \r\n
                }
                return converted.ToString();

            }
        }
    }
}
