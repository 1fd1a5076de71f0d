/*
 * Measures a string on a Graphics through GDI calls and stores the results in public fields.
 * calculate first asks GetCharacterPlacement for the overall extent and the per-character advance
 * widths, and falls back to GetTextExtentPoint32 when every width is zero. It then narrows the
 * width by the A spacing of the first character and the C spacing of the last. Callers read
 * leading, width, trailing, height and characterWidths after calculate returns; reset clears them.
 */
using System;
using System.Drawing;

using GCP_RESULTS = com.renvonix.utils.windows.GCP_RESULTS;
using Gdi32 = com.renvonix.utils.windows.Gdi32;
using SIZE = com.renvonix.utils.windows.SIZE;
using ABC = com.renvonix.utils.windows.ABC;
using com.renvonix.utils.windows;
namespace com.renvonix.utils
{
	
	public class TextInfo
	{
		virtual public void  reset()
		{
			leading = 0;
			width = 0;
			trailing = 0;
			height = 0;
			characterWidths = null;
		}

        virtual public void calculate(System.Drawing.Graphics graphics, System.String text)
        {
            // Clearing first means this call keeps no values left over from a previously measured
            // string.
            reset();

            int textLength = text.Length;

            IntPtr deviceWidthsArray = IntPtr.Zero;
            try
            {
                // get extents 
                deviceWidthsArray = System.Runtime.InteropServices.Marshal.AllocHGlobal(4 * textLength);
                //
                // Init deviceWidthArray array to all zero.
                // The allocated memory is not initialized.
                //
                for (int i = 0; i < textLength; i++)
                {
                    System.Runtime.InteropServices.Marshal.WriteInt32(deviceWidthsArray, i * 4, 0);
                }

                GCP_RESULTS gcpResults = new GCP_RESULTS();
                // GDI writes one 32-bit advance width per character into this buffer, which is why
                // it was sized at 4 bytes per character.
                gcpResults.Dx = deviceWidthsArray;
                gcpResults.GlyphCount = textLength;

                // The device context must be released before the Graphics is used again, so each
                // GetHdc here is paired with a ReleaseHdc before the next one.
                IntPtr displayHandle = graphics.GetHdc();
                int size = (int) Gdi32.GetCharacterPlacement(displayHandle, text, textLength, 0, ref gcpResults,
                    (uint) (((int) GCPFlags.Fit | (int) GCPFlags.NoReorder |
                             (int) GCPFlags.NoLigate | (int) GCPFlags.Glyphs)));
                graphics.ReleaseHdc(displayHandle);

                // the extents come packed into one int: width low, height high
                width = size & 0xffff;
                height = (size >> 16) & 0xffff;

                int totalCharacterWidth = 0;
                // reset() has just set characterWidths to null, so a fresh array sized to the text
                // is made here.
                if (characterWidths == null || characterWidths.Length != textLength)
                {
                    characterWidths = new int[textLength];
                }
                for (int i = 0; i < textLength; i++)
                {
                    int deviceWidth = System.Runtime.InteropServices.Marshal.ReadInt32(deviceWidthsArray, i * 4);
                    characterWidths[i] = deviceWidth;
                    totalCharacterWidth += deviceWidth;
                }

                // if everything is 0 width, try GetTextExtentPoint32
                if (0 == totalCharacterWidth)
                {
                    // The fallback replaces only width and height, and only when the call
                    // succeeds; characterWidths keeps its zeros.
                    SIZE extent = new SIZE();
                    IntPtr displayHandle2 = graphics.GetHdc();
                    bool result = Gdi32.GetTextExtentPoint32(displayHandle2, text, textLength, ref extent);
                    if (result)
                    {
                        width = extent.cx;
                        height = extent.cy;
                    }
                    graphics.ReleaseHdc(displayHandle2);
                }
            }
            finally
            {
                if (deviceWidthsArray != IntPtr.Zero)
                {
                    // The unmanaged buffer is freed even if a GDI call throws.
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(deviceWidthsArray);
                }
            }

            // get leading and trailing ABC (Extra "spacing")
            // --------------
            // The leading value shifts the text origin.  Adjust the leading and 
            // trailing into the extents instead

            ABC[] abcArray = new ABC[1];
            IntPtr displayHandle3 = graphics.GetHdc();
            try
            {
                // The text must be non-empty, since its first and last characters are indexed
                // directly. If either ABC lookup fails, the method returns with only the
                // adjustments made so far.
                bool result = Gdi32.GetCharABCWidths(displayHandle3, text[0], text[0], abcArray);
                if (!result)
                {
                    return;
                }

                leading = abcArray[0].abcA;

                // the size of A should be subtracted from the width
                width = width - abcArray[0].abcA;

                int lastIndex = textLength - 1;
                result = Gdi32.GetCharABCWidths(displayHandle3, text[lastIndex], text[lastIndex], abcArray);
                if (!result)
                {
                    return;
                }

                // Example: an extent width of 100, a first-character A of -2 and a last-character
                // C of 3 give leading -2, trailing 3 and width 100 + 2 - 3 = 99.
                trailing = abcArray[0].abcC;

                // and C should be subtracted from the width
                width = width - abcArray[0].abcC;
            }
            finally
            {
                graphics.ReleaseHdc(displayHandle3);
            }
        }


        /// <summary>
        /// These fields are in the logical units of the device context and hold zero after reset
        /// until calculate fills them.
        /// </summary>
        public int leading;

		public int width;

		public int trailing;

		public int height;

		public int[] characterWidths;
	}
}
