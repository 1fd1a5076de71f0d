using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using com.renvonix.utils.windows;
using com.renvonix.utils;

namespace com.renvonix.utils
{
    /// <summary>
    /// Class containing helpers to and from MBCS values.
    /// </summary>
    public class CharacterEncoder
    {
        /// <summary>
        /// Converts a unicode string to its MBCS western string representation.  
        /// If culture is anything other than a western-european language, the
        /// input unicode string is simply returned. 
        /// </summary>
        /// <param name="unicodeText">An input unicode string.</param>
        /// <returns>An MBCS western string representation of unicodeText.</returns>
        public static string getWesternMBCSString(string unicodeText)
        {
            // The conversion follows the ANSI code page of the current culture, so the same input
            // gives different bytes under different cultures.
            int codePage = Application.CurrentCulture.TextInfo.ANSICodePage;
            switch (codePage)
            {
                // don't touch
                //
                case 932:       // japan/kanji
                case 936:       // china
                case 949:       // korea
                case 950:       // taiwan
                    return unicodeText;
            }
            return getMBCSString(unicodeText, codePage);
        }

        /// <summary>
        /// Converts a unicode string to its equivalent MBCS string as per the specified
        /// code page.
        /// </summary>
        /// <param name="unicodeText">An input unicode string.</param>
        /// <param name="codepage">A code page (See Win32 documentation for details)</param>
        /// <returns></returns>
        public static string getMBCSString(string unicodeText, int codepage)
        {
            if (unicodeText == null || unicodeText.Length == 0)
                return unicodeText;

            // This stream keeps written bytes as chars, so it can carry the encoded bytes back as
            // a string.
            StringStream stream = new StringStream();
            // Each encoded byte becomes one char in the range 0 to 255, so the result holds the
            // raw code-page bytes, not readable text. In 1252, "é" comes back as the single char
            // 0xE9; in 932 a kanji comes back as two chars.
            // The bytes are written without the encoding's preamble (a StreamWriter would put a
            // byte order mark first for UTF-8 and UTF-16 code pages).
            byte[] encoded = System.Text.Encoding.GetEncoding(codepage).GetBytes(unicodeText);
            stream.Write(encoded, 0, encoded.Length);

            return stream.Buffer;
        }

        /// <summary>
        /// Converts an input MBCS code page dependent string to bring it back into
        /// unicode based on the current ANSI code page in Windows.
        /// </summary>
        /// <param name="mbcsText">The input MBCS text.</param>
        /// <returns></returns>
        public static string getUnicodeString(string mbcsText)
        {
            // A code page of 0 is CP_ACP, the current Windows ANSI code page.
            return getUnicodeString(mbcsText, 0u);
        }

        /// <summary>
        /// Converts an input MBCS code page dependent string to bring it back into unicode.
        /// </summary>
        /// <param name="mbcsText"></param>
        /// <param name="codepage"></param>
        /// <returns></returns>
        public static string getUnicodeString(string mbcsText, uint codepage)
        {
            // Null and empty input come back as they are, before any Win32 call is made.
            int strLength = mbcsText == null ? 0 : mbcsText.Length;
            if (mbcsText == null || strLength == 0)
                return mbcsText;

            // check if the incoming text already has high-ascii 
            // values signifying a unicode character hiding inside.
            //
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder mbcsBlock = new System.Text.StringBuilder();
            for (int i = 0; i < strLength; i++)
            {
                char letter = mbcsText[i];

                // only high-ascii values move forward.
                //
                if (letter > 0x00FF)
                {
                    // what did we append so far?
                    //
                    if (mbcsBlock.Length > 0)
                    {
                        string run = encodeMbcsRun(mbcsBlock.ToString(), codepage);
                        builder.Append(run);
                    }

                    builder.Append(letter);
                    // Start a new run so already decoded bytes are not decoded again.
                    mbcsBlock = new System.Text.StringBuilder();
                }

                // check if the letter is a lead-byte for 
                // a two-byte character in an asian language.
                //
                else if (i + 1 < strLength && Kernel32.IsDBCSLeadByteEx(codepage, (byte)letter))
                {
                    // The lead and trail bytes go into the same run so that MultiByteToWideChar
                    // sees them together and makes one character from them.
                    mbcsBlock.Append(letter);
                    ++i;

                    letter = mbcsText[i];
                    mbcsBlock.Append(letter);
                }
                else
                {
                    // okay, otherwise, it's got to be an SBCS character
                    //
                    mbcsBlock.Append(letter);
                }
            }

            // Decode the bytes that are left after the last Unicode char.
            if (mbcsBlock.Length > 0)
            {
                string run = encodeMbcsRun(mbcsBlock.ToString(), codepage);
                builder.Append(run);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Converts unicode sequences qualified within a \U+sequence into unicode characters.
        /// </summary>
        public static string processUnicodeCharacters(string input)
        {
            string working = input;
            try {
                int unicodePrefix = working.IndexOf("\\U+");
                while (unicodePrefix >= 0)
                {
                    StringBuilder unicodeMarker = new StringBuilder();
                    // A marker is always 7 chars long: the "\U+" prefix and 4 hex digits. For
                    // example "\U+00E9" becomes 'é'.
                    StringBuilder unicodeValue = new StringBuilder(working.Substring(unicodePrefix,unicodePrefix + 7 - unicodePrefix));
                    // These are the 4 hex digits that follow the prefix.
                    unicodeMarker.Append(working.Substring(unicodePrefix + 3,unicodePrefix + 7 - (unicodePrefix + 3)));
                    try {
                        char unicodeLetter = (char)(short)int.Parse(unicodeMarker.ToString(), System.Globalization.NumberStyles.HexNumber);
                        working = StringHelper.stringReplace(working, unicodeValue.ToString(), new string(new char[] { unicodeLetter }));
                    } catch (System.FormatException en) {
                        ApplicationContext.logException(en);
                        // A marker that does not parse is removed, so the next search does not
                        // find it again and the loop still ends.
                        working = StringHelper.stringReplace(working, unicodeValue.ToString(), "");
                    }
                    // The search starts again from the beginning, because the replacement has
                    // changed the string.
                    unicodePrefix = working.IndexOf("\\U+");
                }
            }
            catch (Exception) { }
            return working;
        }

        private static string encodeMbcsRun(string mbcsRun, uint codepage)
        {
            int strLength = mbcsRun.Length;
            byte[] mbcsValues = new byte[strLength];
            for (int i = 0; i < strLength; i++)
            {
                // Each char is cut to its low byte, which fits the 0 to 255 values that
                // getMBCSString produces.
                mbcsValues[i] = (byte)mbcsRun[i];
            }

            // The first call, with a null buffer, only returns how many UTF-16 chars are needed.
            int requiredSize = Kernel32.MultiByteToWideChar(codepage, 0, mbcsValues, strLength, null, 0);
            if (requiredSize > 0)
            {
                // There are two bytes for each UTF-16 char. If 3 chars are needed, the buffer is 6
                // bytes.
                Byte[] buffer = new byte[requiredSize * 2];
                Kernel32.MultiByteToWideChar(codepage, 0, mbcsValues, strLength, buffer, requiredSize);

                // Trailing NULs are trimmed from the decoded text.
                return System.Text.Encoding.Unicode.GetString(buffer).TrimEnd("\0".ToCharArray());
            }

            // A size of 0 means the call failed, and then the run is returned undecoded.
            return mbcsRun;
        }

        /// <summary>
        /// A cheapo class for allowing us to write a string to a stream and fix up the contents.
        /// to be filled with pertinent methods as we need them.
        /// </summary>
        private class StringStream : Stream
        {
            private System.Text.StringBuilder stringData = new System.Text.StringBuilder();
            private int position = 0;

            public StringStream()
            {
            }

            public StringStream(string input)
            {
                this.stringData = new System.Text.StringBuilder(input);
            }

            public override bool CanWrite
            {
                get { return true; }
            }

            public override bool CanRead
            {
                get { return true; }
            }

            public override bool CanSeek
            {
                get { return true; }
            }

            public override long Position
            {
                get
                {
                    return this.position;
                }
                set
                {
                    this.position = (int)value;
                }
            }

            public override long Length
            {
                get
                {
                    return stringData.Length;
                }
            }

            public virtual string Buffer
            {
                get { return this.stringData.ToString(); }
            }

            public override void Close()
            {
            }

            public override int Read(byte[] buffer, int index, int count)
            {
                if (stringData.Length == 0 && index == 0 && count == 0)
                    return 0;

                if (index >= stringData.Length)
                    throw new System.IndexOutOfRangeException("Attempt to access index " + index.ToString() + " when data length is " + stringData.Length.ToString());
                if (index < 0)
                    throw new System.IndexOutOfRangeException("Attempt to access index " + index.ToString());

                int i;
                // Reading goes on from the current position and stops at the end of the data. The
                // count read is returned, and it is 0 at the end.
                for (i = 0; i < count && this.position < this.stringData.Length; ++i)
                {
                    buffer[i] = (byte)this.stringData[this.position++];
                }
                return i;
            }

            public override void Write(byte[] buffer, int index, int count)
            {
                int i = 0;
                stringData.EnsureCapacity(this.position + count);
                while (i < count)
                {
                    // Writing past the end appends; writing at an earlier position overwrites, as
                    // with a file stream.
                    if (this.stringData.Length <= this.position)
                    {
                        // Masking keeps every stored char in the range 0 to 255, the same as one
                        // byte.
                        this.stringData.Append((char)(buffer[i++] & 0xFF));
                    }
                    else
                    {
                        this.stringData[this.position] = (char)(buffer[i++] & 0xFF);
                    }

                    ++(this.position);
                }
            }

            public override void Flush()
            {
            }

            public override void SetLength(long length)
            {
                this.stringData.Length = (int)length;
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Exception which occurs whenever a circular reference is detected.
    /// </summary>
    public class CircularReferenceException : com.renvonix.executive.locale.LRuntimeException
    {
        /// <summary>
        /// A <see cref="CircularReferenceException"/>
        /// </summary>
        /// <param name="messageOrResourceID">A message or message-Resource-ID</param>
        /// <param name="isResourceID">Whether the ID is a resource ID or not</param>
        public CircularReferenceException(string messageOrResourceID, bool isResourceID)
            : base(messageOrResourceID, isResourceID)
        {
        }

    }

    /// <summary>
    /// A timer that notifies its observers on every tic.
    /// </summary>
    public class Clock : com.renvonix.utils.ExtendedObservable
    {
        private readonly System.Timers.Timer timer;
        private long ticCount;
        private bool isNotifyingInternal = false;

        /// <summary>
        /// Constructs a clock.
        /// </summary>
        /// <param name="ticInterval">Number of milliseconds between NoteAlls</param>
        public Clock(long ticInterval)
            : base(1)
        {
            timer = new System.Timers.Timer(ticInterval);
            // When 'Elapsed' event fires, call 'timeTriggered' event handler
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timeTriggered);
            // The timer starts when the clock is constructed, so ticks can come in before the
            // constructor returns to its caller.
            timer.Start();
        }

        public virtual long TicCount
        {
            get { return this.ticCount; }
        }

        /// <returns>True when the clock is processing a tic.</returns>
        public virtual bool Notifying
        {
            get { return this.isNotifyingInternal; }
        }

        /// <summary>
        /// Eventhandler which fires every 'NoteAll' ticks of the clock, calls 'noteChanges'.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public virtual void timeTriggered(Object source, System.Timers.ElapsedEventArgs e)
        {
            // The count goes up before observers are notified, so during noteChanges it already
            // counts the current tick. Elapsed runs on a thread-pool thread.
            ticCount++;
            // Observers can read Notifying to find out whether they are being called from a tick.
            isNotifyingInternal = true;
            try
            {
                noteChanges();
            }
            catch (Exception exception)
            {
                // treat it as we would have if enterprise had caught the exception
                ApplicationContext.report(exception, false, false);
            }
            finally { isNotifyingInternal = false; }
        }

        /// <summary>
        /// Terminate the clock.
        /// </summary>
        public virtual void terminate()
        {
            // After Stop, no more Elapsed events are raised.
            timer.Stop();
        }
   }
}
