/*
 * Builds RTF strings from plain text, edits existing RTF (font, size, colour, alignment) and
 * measures how large rich text renders. Many static helpers load the RTF into a temporary
 * RichTextBox, change it through the selection, read Rtf back and dispose the control. Others go
 * through Singleton to instance methods that marshal with Control.Invoke when needed and reuse one
 * shared InternalRichEdit, and a few scan RTF tokens or map code pages through tables. Plain text
 * becomes RTF in simpleMakeRichText, which fills RTF_FORMAT and escapes each character. Each
 * metafile measurement replaces the static rowHeights array that getLineHeightsInPixels returns.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using com.renvonix.geometry;
using com.renvonix.utils.windows;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    public class RichTextHelper
    {
        /// <summary>
        /// TOP, MIDDLE and BOTTOM are bit flags above the low four bits that hold a
        /// HorizontalAlignment value, so one int carries both axes. For example OVERLINE_ALIGNMENT
        /// is 0 | 64 = 64: alignment &amp; HORIZONTAL_MASK gives 0 (Left), and because BOTTOM
        /// matches neither the MIDDLE nor the TOP test in the extent code, it adds no vertical
        /// offset.
        /// </summary>
        private const int TOP = 16;
        private const int MIDDLE = 32;
        private const int BOTTOM = 64;
        /// <summary>
        /// Keeps the low four bits, the horizontal part; the code masks with it wherever an
        /// alignment argument becomes a HorizontalAlignment or an RTF \q letter, so vertical flags
        /// never reach the enum cast or the alignment switch.
        /// </summary>
        private const int HORIZONTAL_MASK = 15;

        /** What font? */
        public const int FONT = 0;	
	
        /** What color? */
        public const int COLOR = 1;	

        /** What horizontal alignment? */
        public const int HORZ_ALIGNMENT = 2;
	
        /// <summary>
        /// Further property codes for a Pair's first value, read only by setFontOnRichEdit's
        /// run-by-run rebuild: for BOLD, ITALICS, STRIKEOUT and UNDERLINE the second value must be
        /// a boxed bool that sets or clears that style bit, and for FONT_SIZE a boxed int giving
        /// the new size in points.
        /// </summary>
        public const int BOLD = 3;
        public const int ITALICS = 4;
        public const int STRIKEOUT = 5;
        public const int UNDERLINE = 6;
        public const int FONT_SIZE = 7;

        /// <summary>
        /// Alignment arguments: a HorizontalAlignment value, optionally with TOP, MIDDLE or BOTTOM.
        /// </summary>
        public const int CONTROL_LEFT_ALIGNED = (int) HorizontalAlignment.Left;
        public const int CONTROL_RIGHT_ALIGNED = (int) HorizontalAlignment.Right;
        public const int CONTROL_CENTER_ALIGNED = (int) HorizontalAlignment.Center;
        /// <summary> Left aligned, hanging below its point (the text top is on the point). </summary>
        public const int UNDERLINE_ALIGNMENT = CONTROL_LEFT_ALIGNED | TOP;
        /// <summary> Left aligned, centred on its point. </summary>
        public const int HATCH_ALIGNMENT = CONTROL_LEFT_ALIGNED | MIDDLE;
        /// <summary> Left aligned, standing on its point (the text bottom is on the point). </summary>
        public const int OVERLINE_ALIGNMENT = CONTROL_LEFT_ALIGNED | BOTTOM;

        /// <summary>
        /// Decimal separator settings of annotations: the culture's separator, or a forced comma
        /// (any other value forces a point).
        /// </summary>
        public const int CONTROL_SEPARATOR_BASED_ON_CULTURE = 1;
        public const int CONTROL_COMMA = 3;
	
        /// <summary>
        /// Control word pairs used by simpleMakeRichText: each ON word goes into the header before
        /// the text and its OFF word into the closing string after it, so a style taken from the
        /// FontDescription covers exactly the escaped text.
        /// </summary>
        public const string RTF_BOLD_ON = @"\b";
        public const string RTF_BOLD_OFF = @"\b0";
        public const string RTF_ITALICS_ON = @"\i";
        public const string RTF_ITALICS_OFF = @"\i0";
        public const string RTF_UNDERLINE_ON = @"\ul";
        public const string RTF_UNDERLINE_OFF = @"\ulnone";
        public const string RTF_STRIKE_ON = @"\strike";
        public const string RTF_STRIKE_OFF = @"\strike0";


        // This value is determined by testing when the RTF becomes corrupted. There is a poor method of finding extents from metafiles in the RTF, and this value is a work around. Yet not very clever!!
        public const float RTF_MAX_FONTSIZE_POINTS = 1600f;

        /// <summary>
        /// Header template for String.Format, where doubled braces become literal braces. Slots: 0
        /// code page, 1 font family keyword appended to \f (giving e.g. \fswiss), 2 charset, 3
        /// escaped font name, 4 language id used for both \deflang and \lang, 5 alignment letter
        /// appended to \q, 6 style control words, 7 size in half points for \fs. The group is left
        /// open; simpleMakeRichText appends the text, the closing words and the final brace.
        /// </summary>
        private const string RTF_FORMAT = @"{{\rtf1\ansi\ansicpg{0}\deff0\deflang{4}" + "{{\\fonttbl{{\\f0\\f{1}\\fcharset{2} {3};}}\n}}\n" + "{{\\colortbl ;}}\n" +
                                           @"\viewkind4\uc1\pard\lang{4}\q{5}\f0{6}\fs{7}";

        /// <summary>
        /// Appended to \q in the header, giving \ql, \qc or \qr; left is also the fallback for any
        /// unrecognised horizontal value.
        /// </summary>
        private const string RTF_ALIGN_LEFT = "l"; // left
        private const string RTF_ALIGN_CENTER = "c"; // centered
        private const string RTF_ALIGN_RIGHT = "r"; // right
        
        /// <summary>
        /// Parser shared by every call of setFontOnRichEdit, where it only splits the control's RTF
        /// into lines of text runs carrying font, text and foreground colour; getTextExtents builds
        /// its own RtfToMetafile per call instead.
        /// </summary>
        private static RtfToMetafile rtfParser = new RtfToMetafile();
        /// <summary>
        /// Row heights from the latest metafile measurement. getTextExtents(RichTextBox, ...)
        /// replaces the reference on every call and getLineHeightsInPixels hands out this same
        /// array, so a caller still holding it keeps the old array after another measurement runs;
        /// before any measurement it holds a single zero.
        /// </summary>
        private static int[] rowHeights = new int[1];
        /// <summary>
        /// Applied to the freshly created scratch control in internalmakeRichText before any text
        /// is loaded.
        /// </summary>
        private static readonly Color BACKCOLOR = Color.FromArgb(245, 245, 245);
        private static readonly Color FORECOLOR = Color.FromArgb(0, 0, 0);
        /// <summary>
        /// Public switch for getTextExtentsForPreparedFonts: true renders the RTF through a
        /// metafile so per-run fonts count, false measures only the plain text with the
        /// description's single font via TextRenderer.
        /// </summary>
        public static bool useMetafileToFindTextExtents = true;
        /// <summary>
        /// Proposed size for TextRenderer.MeasureText that is large enough to impose no limit on
        /// the measured width or height.
        /// </summary>
        private static Size MAXIMUM_SIZE = new Size(Int32.MaxValue, Int32.MaxValue);

        /// <summary>
        /// Scratch RichTextBox owned by each RichTextHelper instance; its default Font is the
        /// standard text font, so text set through the Text property, as in setInputText's
        /// fallback, starts in that font.
        /// </summary>
        [System.ComponentModel.ToolboxItem(true)]
        private class InternalRichEdit : RichTextBox
        {
            public InternalRichEdit()
            {
                Font = TextConstants.STANDARD_TEXT_FONT;
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Only Singleton and getSingleton construct instances. Each delegate is bound to its
        /// matching safe method so the internal methods can pass it to editHelper.Invoke with an
        /// object[] of arguments and get the method's result back as object.
        /// </summary>
        private RichTextHelper()
        {
            getTextExtentsPreparedInvoker = new GetTextExtentsPreparedInvoker(getTextExtentsForPreparedFonts);
            makeRichTextInvoker = new MakeRichTextInvoker(safeMakeRichText);
            appendRichStringsInvoker = new AppendRichStringsInvoker(safeAppendRichTextStrings);
            editHelper = new InternalRichEdit();
        }

        private AppendRichStringsInvoker appendRichStringsInvoker;
        private MakeRichTextInvoker makeRichTextInvoker;
        private GetTextExtentsPreparedInvoker getTextExtentsPreparedInvoker;
        /// <summary>
        /// Shared scratch buffer: safeAppendRichTextStrings, setInputText and the measurement path
        /// clear or overwrite its content, so each operation has to finish before another starts;
        /// internalmakeRichText disposes it and creates a new one on every call.
        /// </summary>
        private InternalRichEdit editHelper;

        /// <summary>
        /// The parameter lists match the safe methods so Control.Invoke can call them with the
        /// boxed argument array; Invoke blocks until the call on the control's thread returns.
        /// </summary>
        private delegate string AppendRichStringsInvoker(string[] text, int alignment, FontDescription fontDescription,
                                                         bool enableRightToLeft = true);

        private delegate ExtentUV GetTextExtentsPreparedInvoker(string text, int alignment, FontDescription fontDescription);

        private delegate string MakeRichTextInvoker(string text, int alignment, FontDescription fontDescription);

        private static RichTextHelper singleton;

        /// <summary>
        /// Lazily creates the shared instance and replaces it whenever its control reports
        /// InvokeRequired, that is, whenever the control's handle belongs to another thread; the
        /// replacement's control is created on the calling thread.
        /// </summary>
        public static RichTextHelper Singleton
        {
            get
            {
                if ((singleton == null) || singleton.editHelper.InvokeRequired)
                {
                    singleton = new RichTextHelper();
                }
                
                return singleton;
            }
        }

        /// <summary>
        /// Copies the sequence into an array by casting each element to string, so a non-string
        /// element throws InvalidCastException before any RTF is built; null elements pass the cast
        /// and are skipped later.
        /// </summary>
        public static string appendRichTextStrings(Sequence richTextStrings, int alignment, FontDescription fontDescription)
        {
            string[] result = new string[richTextStrings.size()];
            for (int i = 0; i < richTextStrings.size(); i++)
            {
                result[i] = (string)richTextStrings.at(i);                
            }
            return Singleton.internalAppendRichTextStrings(result, alignment, fontDescription);
        }

        public static string appendRichTextStrings(string[] richTextStrings, int alignment, FontDescription fontDescription)
        {
            return Singleton.internalAppendRichTextStrings(richTextStrings, alignment, fontDescription);
        }

        public static string appendRichTextStrings(string[] richTextStrings, int alignment, FontDescription fontDescription, bool enableRightToLeft)
        {
            return Singleton.internalAppendRichTextStrings(richTextStrings, alignment, fontDescription, enableRightToLeft);
        }

        /// <summary>
        /// Alignment 0 is HorizontalAlignment.Left with no vertical flag, so the joined text ends
        /// up left aligned.
        /// </summary>
        public static string appendRichTextStrings(string[] richTextStrings, FontDescription fontDescription)
        {
            return Singleton.internalAppendRichTextStrings(richTextStrings, 0, fontDescription);
        }

        /// <summary>
        /// With no font description the joined RTF keeps each piece's own fonts, and plain pieces
        /// are built with Control.DefaultFont by simpleMakeRichText.
        /// </summary>
        public static string appendRichTextStrings(string[] richTextStrings)
        {
            return Singleton.internalAppendRichTextStrings(richTextStrings, 0, null);
        }

        /// <summary>
        /// Runs the join on the scratch control's thread: when InvokeRequired the call is
        /// marshalled and its result cast back to string, otherwise it runs directly with
        /// enableRightToLeft left at its default of true.
        /// </summary>
        private string internalAppendRichTextStrings(string[] richTextStrings, int alignment, FontDescription fontDescription)
        {
            if (editHelper.InvokeRequired)
            {
                return (string) editHelper.Invoke(appendRichStringsInvoker, new object[] {richTextStrings, alignment, fontDescription});
            }

            return safeAppendRichTextStrings(richTextStrings, alignment, fontDescription);
        }

        /// <summary>
        /// Same routing as above, but forwards enableRightToLeft, which decides the charset written
        /// for plain pieces.
        /// </summary>
        private string internalAppendRichTextStrings(string[] richTextStrings, int alignment, FontDescription fontDescription, bool enableRightToLeft)
        {
            if (editHelper.InvokeRequired)
            {
                return (string)editHelper.Invoke(appendRichStringsInvoker, new object[] { richTextStrings, alignment, fontDescription, enableRightToLeft});
            }

            return safeAppendRichTextStrings(richTextStrings, alignment, fontDescription, enableRightToLeft);
        }

        /// <summary>
        /// Joins the pieces in order inside editHelper. Null or empty pieces are skipped; plain
        /// pieces become RTF with no closing \par, and RTF pieces go through removeTerminatingPar.
        /// The piece at index 0 replaces the control's content and every later one is pasted at the
        /// end. Afterwards the description's font is applied across all runs and, for a
        /// non-negative alignment, its horizontal bits to every paragraph. Example: {"Total",
        /// "{\rtf1 ...}"} with alignment 2 loads Total, appends the second RTF, then centres
        /// everything.
        /// </summary>
        private string safeAppendRichTextStrings(string[] richTextStrings, int alignment, FontDescription fontDescription, bool enableRightToLeft = true)
        {            
            editHelper.Clear();
            for (int i = 0; i < richTextStrings.Length; i++)
            {
                string text = richTextStrings[i];
                if ((text == null) || text.Equals(""))
                {
                    continue;
                }
                if (!text.StartsWith(@"{\rtf1"))
                {
                    text = simpleMakeRichText(text, alignment, fontDescription, 0, false, enableRightToLeft);
                }
                else
                {
                    text = removeTerminatingPar(text);
                }
                if (i > 0)
                {
                    editHelper.SelectAll();
                    // Selecting all and moving the start to its end collapses the selection to a
                    // caret after the last character, so assigning SelectedRtf appends instead of
                    // replacing the existing text.
                    if ((editHelper.SelectionStart + editHelper.SelectionLength) >= 0)
                    {
                        editHelper.SelectionStart = editHelper.SelectionStart + editHelper.SelectionLength;
                    }
                    editHelper.SelectedRtf = text;
                }
                else
                {
                    editHelper.Rtf = text;
                }
            }
            if (fontDescription != null)
            {
                // This method attempts to set all fonts to the specified font, but preserve the font styles that exist already in the rich edit control.
                setFontOnRichEdit(editHelper, fontDescription.getFont());
            }
            // A negative alignment keeps each paragraph's alignment as loaded; any other value is
            // masked to its horizontal bits and applied to the whole text, e.g.
            // UNDERLINE_ALIGNMENT (16) & 15 = 0 gives Left.
            if (alignment > (-1))
            {
                editHelper.SelectAll();
                editHelper.SelectionAlignment = (HorizontalAlignment) (alignment & HORIZONTAL_MASK);
            }
            editHelper.Multiline = true;
            return editHelper.Rtf;
        }

        /// <summary>
        /// Applies a font to stored RTF through a temporary control and returns the new RTF; plain
        /// text comes back unchanged, and null input throws on StartsWith.
        /// </summary>
        public static string setFontOnRichText(string richTextString, Font font)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return richTextString;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            setFontOnRichEdit(edit, font);
            string res = edit.Rtf;
            edit.Dispose();
            return res;
        }

        /// <summary>
        /// Applies font to all text of edit while keeping the whole-text alignment and colour
        /// captured at the start, and restores the caller's selection at the end. When the text has
        /// one font it is changed in place (only the size for the symbols font); when fonts are
        /// mixed, or the control still reports another font name, the content is rebuilt run by run
        /// from rtfParser's lines, and only there does modifiedPropertyPair change one property of
        /// each run's own font. Exceptions are logged and swallowed, leaving the control in
        /// whatever state it reached.
        /// </summary>
        public static void setFontOnRichEdit(RichTextBox edit, Font font, Pair modifiedPropertyPair = null)
        {
            try
            {
                edit.SuspendLayout();
                int selectionStart = edit.SelectionStart;
                int selectionEnd = edit.SelectionStart + edit.SelectionLength;
                edit.SelectAll();
                Font selectionFont = edit.SelectionFont;
                int alignment = (int) edit.SelectionAlignment;
                Color selectionColor = edit.SelectionColor;
                // After SelectAll a zero length means the control is empty; setting the control
                // Font then gives later input the new font, since there is no text for
                // SelectionFont to change.
                if (edit.SelectionLength == 0)
                {
                    edit.Font = font;
                }
                // SelectionFont is null when the selection spans more than one font, so a null
                // here marks mixed fonts and sends the work to the rebuild below.
                bool firstFontFullyCheckable = ((selectionFont != null) && (selectionFont.Name != null));
                bool firstFontNameChecked = false;
                if (firstFontFullyCheckable)
                {
                    if (selectionFont.Name.StartsWith(TextConstants.RENVONIX_SYMBOLS_FONT_NAME))
                    {
                        // Runs in the symbols font keep their font name; only every \fs size in
                        // the RTF is rewritten, e.g. font.Size 11.6 rounds to 12 points and
                        // becomes \fs24.
                        edit.Rtf = modifyRTFFontSize(edit.Rtf, font.Size);
                    }
                    else if (!selectionFont.Equals(font))
                    {
                        edit.SelectionFont = font;
                    }
                    // Reapplies the alignment and colour captured before the font change to the
                    // whole text, so the font is the only thing this step alters.
                    edit.SelectAll();
                    edit.SelectionAlignment = (HorizontalAlignment) alignment;
                    edit.SelectionColor = selectionColor;
                    // If the control still reports a font name other than the requested one after
                    // the change, the run-by-run rebuild below runs as well.
                    if (edit.SelectionFont.Name != font.Name)
                    {
                        firstFontNameChecked = true;
                    }
                }
                // Rebuild path: the current RTF is split into lines and runs, the control is
                // emptied, and each run is appended at the end with either the target font or its
                // own font with one property changed; runs in the symbols font keep that font at
                // the target size and style.
                if (!(firstFontFullyCheckable) || firstFontNameChecked)
                {
                    string editRtf = edit.Rtf;
                    Sequence lines = rtfParser.getLines(editRtf);
                    edit.Clear();
                    // Target font's style flags, size and unit combined with the symbols font
                    // name, built once and used for every run that is already in the symbols font.
                    Font renvonixSymbolsFont = SupportClass.Font(font.Style, font.Italic, font.Underline, font.Strikeout, font.Size, font.Unit,
                                                               TextConstants.RENVONIX_SYMBOLS_FONT_NAME);
                    for (ForwardIterator iter1 = lines.start(); iter1.hasMoreElements();)
                    {
                        RtfToMetafile.Line currentLine = (RtfToMetafile.Line) iter1.nextElement();
                        foreach (RtfToMetafile.TextRun textRun in currentLine.TextRuns)
                        {
                            Font newFont = null;
                            edit.SelectAll();
                            if ((edit.SelectionStart + edit.SelectionLength) >= 0)
                            {
                                edit.SelectionStart = edit.SelectionStart + edit.SelectionLength;
                            }
                            if (modifiedPropertyPair != null)
                            {
                                int modifiedPropertyCode = (int) modifiedPropertyPair.first;
                                Object modifiedPropertyValue = modifiedPropertyPair.second;
                                Font existingFont = textRun.Font;
                                FontStyle style = existingFont.Style;
                                // Worked example of the conversion: a parser size of 0.09 gives
                                // 0.09 * 100 / 0.9 = 10 points, which feeds the new Font unless
                                // FONT_SIZE replaces it.
                                float size = (existingFont.Size*100f)/0.9f; // Size already measured in the RTF parser, adjusted; needs to be fed through original scalar again
                                // Each style code sets or clears one FontStyle bit from the boxed
                                // bool; FONT, COLOR, HORZ_ALIGNMENT and unknown codes change
                                // neither style nor size, so the run is rebuilt with its own font
                                // at the converted size.
                                if (modifiedPropertyCode == ITALICS)
                                {
                                    if ((bool) modifiedPropertyValue)
                                    {
                                        style |= FontStyle.Italic;
                                    }
                                    else
                                    {
                                        style &= ~FontStyle.Italic;
                                    }
                                }
                                else if (modifiedPropertyCode == BOLD)
                                {
                                    if ((bool) modifiedPropertyValue)
                                    {
                                        style |= FontStyle.Bold;
                                    }
                                    else
                                    {
                                        style &= ~FontStyle.Bold;
                                    }
                                }
                                else if (modifiedPropertyCode == STRIKEOUT)
                                {
                                    if ((bool) modifiedPropertyValue)
                                    {
                                        style |= FontStyle.Strikeout;
                                    }
                                    else
                                    {
                                        style &= ~FontStyle.Strikeout;
                                    }
                                }
                                else if (modifiedPropertyCode == UNDERLINE)
                                {
                                    if ((bool) modifiedPropertyValue)
                                    {
                                        style |= FontStyle.Underline;
                                    }
                                    else
                                    {
                                        style &= ~FontStyle.Underline;
                                    }
                                }
                                else if (modifiedPropertyCode == FONT_SIZE)
                                {
                                    // Unboxed as int, so the value must be a boxed int; any other
                                    // type throws, the outer catch logs it and the rebuild stops
                                    // part way.
                                    size = (int) modifiedPropertyValue; // Will be used in the new font below
                                }
                                // Keeps the run's font name and GdiCharSet, so only the chosen
                                // property differs from the run's original font.
                                newFont = new Font(existingFont.Name, size, style, GraphicsUnit.Point, existingFont.GdiCharSet);
                            }
                            else
                            {
                                // Without a property pair every non-symbols run gets the target
                                // font, replacing its own name and styles; its colour is still
                                // restored below.
                                newFont = font;
                            }
                            // Symbols runs are inserted as plain text in the prepared symbols font
                            // rather than through generated RTF.
                            if (textRun.Font.Name.StartsWith(TextConstants.RENVONIX_SYMBOLS_FONT_NAME))
                            {
                                edit.SelectionFont = renvonixSymbolsFont;
                                edit.SelectedText = textRun.Text;
                            }
                            else
                            {
                                // Other runs are wrapped as standalone RTF using the whole-text
                                // alignment captured at entry, recoloured to the run's own
                                // foreground colour, passed through removeTerminatingPar and
                                // pasted at the caret.
                                string richText = simpleMakeRichText(textRun.Text, alignment, new FontDescription(newFont));
                                richText = modifyRTFFontColor(richText, textRun.format.foregroundColor);
                                richText = removeTerminatingPar(richText);
                                edit.SelectedRtf = richText;
                            }
                        }
                        edit.SelectAll();
                        if ((edit.SelectionStart + edit.SelectionLength) >= 0)
                        {
                            edit.SelectionStart = edit.SelectionStart + edit.SelectionLength;
                        }
                        // A newline goes in only between lines, so the rebuilt text has as many
                        // lines as rtfParser returned and no extra trailing one.
                        if (iter1.hasMoreElements())
                        {
                            edit.SelectedText = "\n";
                        }
                    }
                }
                // Restores the selection saved at entry; its end was computed before any rebuild,
                // so it refers to positions in the old text.
                if ((selectionStart >= 0) && (selectionEnd >= selectionStart))
                {
                    edit.SelectionStart = selectionStart;
                    edit.SelectionLength = selectionEnd - selectionStart;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in RichTextHelper.setFontOnRichEdit () - " + e.Message);
                ApplicationContext.logException(e);
            }
            // Placed after the catch so the SuspendLayout from the try is matched even when a
            // later step throws.
            edit.ResumeLayout();
        }

        /// <summary>
        /// Returns the font of the whole text, or null for plain text and for text whose runs use
        /// different fonts, since SelectionFont is then null.
        /// </summary>
        public static Font getFontOfRichText(string richTextString)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return null;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            edit.SelectAll();
            Font result = edit.SelectionFont;
            edit.Dispose();
            return result;
        }

        /// <summary>
        /// Colour of the whole text as the control reports it; plain text reports Color.Black
        /// without loading anything.
        /// </summary>
        public static Color getFontColorOfRichText(string richTextString)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return Color.Black;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            edit.SelectAll();
            Color result = edit.SelectionColor;
            edit.Dispose();
            return result;
        }

        private string getPlainText(string rtfString)
        {
            return RtfToPlainText.decode(rtfString);
        }

        public static ExtentUV getTextExtents(string plainText, int alignment, FontDescription fontDescription)
        {
            return getTextExtents(plainText, alignment, fontDescription, false);
        }

        /// <summary>
        /// Null or empty text gives ExtentUV.EMPTY_UV without touching the control; otherwise the
        /// text, plain or RTF, goes to the singleton, which loads it into editHelper and measures
        /// it.
        /// </summary>
        public static ExtentUV getTextExtents(string plainText, int alignment, FontDescription fontDescription, bool useFontScaleFactor)
        {
            if ((plainText == null) || (plainText == ""))
            {
                return ExtentUV.EMPTY_UV;
            }
            string text = plainText;

            return Singleton.internalGetTextExtentsPrepared(text, alignment, fontDescription, useFontScaleFactor);
        }

        /// <summary>
        /// Measures the text with the standard text font only to refresh rowHeights, then returns
        /// that shared array; empty text gets a new one-element zero array instead.
        /// </summary>
        public static int[] getLineHeightsInPixels(string richText)
        {
            if ((richText == null) || (richText == ""))
            {
                return new int[1];
            }
            getSingleton().internalGetTextExtentsPrepared(richText, 0, new FontDescription(TextConstants.STANDARD_TEXT_FONT), false);
            return rowHeights;
        }

        private com.renvonix.geometry.ExtentUV internalGetTextExtentsPrepared(string text, int alignment, FontDescription fontDescription, bool useFontScaleFactor)
        {
            if (editHelper.InvokeRequired)
            {
                return (com.renvonix.geometry.ExtentUV) editHelper.Invoke(getTextExtentsPreparedInvoker, new object[] {text, alignment, fontDescription});
            }
            return getTextExtentsForPreparedFonts(text, alignment, fontDescription, useFontScaleFactor);
        }

        private com.renvonix.geometry.ExtentUV getTextExtentsForPreparedFonts(string text, int alignment, FontDescription fontDescription)
        {
            return getTextExtentsForPreparedFonts(text, alignment, fontDescription, false);
        }

        /// <summary>
        /// Returns the size of text in points, offset for alignment. The TextRenderer branch
        /// measures the plain text in pixels with the description's single font and multiplies by
        /// 72 / dpi, e.g. 128 px at 96 dpi gives 128 * 0.75 = 96. The metafile branch loads the
        /// text into editHelper, possibly at a reduced size, and measures the rendered RTF.
        /// </summary>
        private com.renvonix.geometry.ExtentUV getTextExtentsForPreparedFonts(string text, int alignment, FontDescription fontDescription, bool useFontScaleFactor)
        {
            if (!useMetafileToFindTextExtents)
            {
                Graphics g = Graphics.FromHwndInternal(IntPtr.Zero);
                IntPtr deviceContext = g.GetHdc();
                double scaleFactor = 72.0 / Gdi32.GetDeviceCaps(deviceContext, (int) GetDeviceCaps.LogicalPixelsPerInch);
                g.ReleaseHdc(deviceContext);
                Size s = TextRenderer.MeasureText(g, getTextFromRTF(text), fontDescription.getFont(), MAXIMUM_SIZE);
                int height = (int) (s.Height*scaleFactor);
                int width = (int) (s.Width*scaleFactor);
                ExtentUV result = new ExtentUV(0, height, width, 0);
                return adjustTextExtentsForAlignment(text, alignment, result);
            }

            // Optimisations for font scales which are outside of the MAX_FONT_SIZE allowed in a Metafile
            float fontSize = fontDescription.Size;
            // Metafile rendering is limited to RTF_MAX_FONTSIZE_POINTS, so larger fonts are
            // measured smaller and scaled back: a 4000 point font gives a factor of 4000 / 1600 =
            // 2.5, RTF text has its \fs words rewritten to the size of the font from getFont(1 /
            // 2.5), and the measured extent is multiplied by 2.5 at the end. Sizes at or below the
            // limit use factor 1.
            double extraScaleFactor = (fontSize > RTF_MAX_FONTSIZE_POINTS) ? (fontSize / RTF_MAX_FONTSIZE_POINTS) : 1f;
            Font remodelledFont = null;
            string restOfText = text;
            if (extraScaleFactor != 1)
            {
                remodelledFont = fontDescription.getFont(1 / extraScaleFactor);
                restOfText = modifyRTFFontSize(restOfText, remodelledFont.Size);
            }

            // If loading the RTF threw, setInputText has put the string in as plain text; the
            // whole text then gets the possibly reduced font and the horizontal part of alignment,
            // so the measurement still follows the description.
            if (!setInputText(restOfText, editHelper, alignment, fontDescription))
            {
                // We were not able to set the RTF typed RTF. Put it in as simple RTF.
                editHelper.SelectAll();
                if (remodelledFont == null)
                {
                    remodelledFont = fontDescription.getFont(1 / extraScaleFactor);
                }
                editHelper.SelectionFont = remodelledFont;
                editHelper.SelectionAlignment = (HorizontalAlignment) (alignment & HORIZONTAL_MASK);
            }

            // Vertical offsets come from alignment inside getTextExtents, and scale restores the
            // size that was removed for very large fonts.
            return getTextExtents(editHelper, alignment, useFontScaleFactor).scale(extraScaleFactor, false);
        }

        public static ExtentUV getTextExtents(RichTextBox edit, int alignment)
        {
            return getTextExtents(edit, alignment, false);
        }

        /// <summary>
        /// Renders the control's RTF into an in-memory metafile created against the screen device
        /// context, with the page unit at 0.01 millimetre, and passes scaleFactor 10 to the
        /// renderer. The size reported by RtfToMetafile is divided by 10 and multiplied by 72 / dpi
        /// with rounding: at 96 dpi a width of 1920 gives 1920 / 10 * 0.75 + 0.5, truncated to 144.
        /// The extent is then offset for alignment, and rowHeights is replaced as a side effect.
        /// </summary>
        public static ExtentUV getTextExtents(RichTextBox edit, int alignment, bool useFontScaleFactor)
        {
            float scaleFactor = 10;
            MemoryStream m = new MemoryStream();
            Graphics g = Graphics.FromHwndInternal(IntPtr.Zero);
            IntPtr deviceContext = g.GetHdc();
            Metafile f = new Metafile(m, deviceContext);
            double scaleFactor2 = 72.0 / Gdi32.GetDeviceCaps(deviceContext, (int)GetDeviceCaps.LogicalPixelsPerInch);
            g.ReleaseHdc(deviceContext);
            g.Dispose();
            g = Graphics.FromImage(f);
            g.PageUnit = GraphicsUnit.Millimeter;
            g.PageScale = 0.01f;
            RtfToMetafile tm = new RtfToMetafile();
            if (useFontScaleFactor)
            {
                tm.rtfToGraphics(edit.Rtf, g, scaleFactor, Point.Empty, Color.Empty, false, true);
            }
            else
            {
                tm.rtfToGraphics(edit.Rtf, g, scaleFactor, Point.Empty);                
            }
            g.Dispose();
            rowHeights = tm.RowHeights;
            Point s = tm.getSize(f, true);
            f.Dispose();
            m.Dispose();
            // the metafile scale is temporarily set to 0.01, so the width and height will need to be
            // converted into the current screen scale
            int convertedHeight = (int) (((float) s.Y/scaleFactor)*scaleFactor2 + 0.5);
            int convertedWidth = (int) (((float) s.X/scaleFactor)*scaleFactor2 + 0.5);
            ExtentUV result = new ExtentUV(0, convertedHeight, convertedWidth, 0);

            // The horizontal offset comes from the paragraph alignment stored in the RTF, not from
            // the alignment argument, while the vertical offset comes from the argument's flags.
            // Center (2) is tested before Right (1), and Left (0) matches neither. MIDDLE wins
            // over TOP when both are set, and BOTTOM or no flag adds nothing. Example: a centred
            // 100 by 20 extent with HATCH_ALIGNMENT is offset by -50 and -10.
            edit.SelectAll();
            int alignmentCode = (int) edit.SelectionAlignment;
            double fontOffsetU = 0;
            if ((alignmentCode & (int)HorizontalAlignment.Center) == (int)HorizontalAlignment.Center)
            {
                fontOffsetU = -result.Width/2;
            }
            else if ((alignmentCode & (int)HorizontalAlignment.Right) == (int)HorizontalAlignment.Right)
            {
                fontOffsetU = -result.Width;
            }
            double fontOffsetV = 0;
            if ((alignment & MIDDLE) == MIDDLE)
            {
                fontOffsetV = -result.Height/2;
            }
            else if ((alignment & TOP) == TOP)
            {
                fontOffsetV = -result.Height;
            }

            return result.offset(fontOffsetU, fontOffsetV);
        }

        /// <summary>
        /// Applies the same offsets as the metafile path to an extent measured by TextRenderer,
        /// reading the horizontal alignment from the RTF in a temporary control. Text that does not
        /// start with {\rtf is returned without any offset, so its TOP and MIDDLE flags are not
        /// applied.
        /// </summary>
        private static ExtentUV adjustTextExtentsForAlignment(string rtfText, int alignment, ExtentUV extents)
        {
            if ((rtfText == null) || (!rtfText.StartsWith(@"{\rtf")))
            {
                return extents;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = rtfText;
            edit.SelectAll();
            int alignmentCode = (int)edit.SelectionAlignment;
            double fontOffsetU = 0;
            if ((alignmentCode & (int)HorizontalAlignment.Center) == (int)HorizontalAlignment.Center)
            {
                fontOffsetU = -extents.Width / 2;
            }
            else if ((alignmentCode & (int)HorizontalAlignment.Right) == (int)HorizontalAlignment.Right)
            {
                fontOffsetU = -extents.Width;
            }
            double fontOffsetV = 0;
            if ((alignment & MIDDLE) == MIDDLE)
            {
                fontOffsetV = -extents.Height / 2;
            }
            else if ((alignment & TOP) == TOP)
            {
                fontOffsetV = -extents.Height;
            }
            edit.Dispose();
            return extents.offset(fontOffsetU, fontOffsetV);
        }

        public static string makeRichText(string text, int alignment, FontDescription fontDescription)
        {
            return makeRichText(text, alignment, fontDescription, null);
        }

        /// <summary>
        /// Builds RTF from the text with the description's font, then recolours all of it when
        /// fontColor has a value; without one the text keeps the colour it was built with.
        /// </summary>
        public static string makeRichText(string text, int alignment, FontDescription fontDescription, Color? fontColor)
        {
            string result = Singleton.internalmakeRichText(text, alignment, fontDescription);
            if (fontColor != null)
            {
                result = modifyRTFFontColor(result, (Color) fontColor);
            }
            return result;
        }

        /// <summary>
        /// Disposes the shared scratch control and creates a new one with fixed fore and back
        /// colours before every build, so content and settings left by earlier appends or
        /// measurements do not carry into the result.
        /// </summary>
        private string internalmakeRichText(string text, int alignment, FontDescription fontDescription)
        {
            if (editHelper != null)
            {
                editHelper.Dispose();                
            }            
            editHelper = new InternalRichEdit();
            editHelper.ForeColor = FORECOLOR;
            editHelper.BackColor = BACKCOLOR;
            if (editHelper.InvokeRequired)
            {
                return (string) editHelper.Invoke(makeRichTextInvoker, new object[] {text, alignment, fontDescription});
            }
            return safeMakeRichText(text, alignment, fontDescription);
        }

        /// <summary>
        /// setInputText loads the text, converting plain text first, then setFontOnRichEdit forces
        /// the description's font across every run while keeping alignment and colour.
        /// fontDescription must not be null here, because getFont is called on it directly.
        /// </summary>
        private string safeMakeRichText(string text, int alignment, FontDescription fontDescription)
        {
            setInputText(text, editHelper, alignment, fontDescription);
            setFontOnRichEdit(editHelper, fontDescription.getFont());
            return editHelper.Rtf;
        }

        /// <summary>
        /// Returns the first \fs size in points, or 0 for null input, plain text or RTF without
        /// one. Tokens are split at backslashes and spaces, and a token counts only if digits
        /// follow fs, so family words such as fswiss are skipped. Example: \fs24 gives token fs24,
        /// digits 24, result 12. A failure is logged with the text and the current token, and the
        /// result stays 0.
        /// </summary>
        public static double firstRTFFontSizeInPoints(string rtfText)
        {
            double result = 0;
            if ((rtfText == null) || (!rtfText.StartsWith(@"{\rtf")))
            {
                return result;
            }
            string token = "";
            try
            {
                SupportClass.Tokenizer st = new SupportClass.Tokenizer(rtfText, @"\ ", true); // flag will say "return delimiters in list"
                while (st.HasMoreTokens())
                {
                    token = st.NextToken();
                    if (token.StartsWith(@"fs"))
                    {
                        string finalNumber = "";
                        for (int i = 2; (i < token.Length) && Char.IsDigit(token[i]); i++)
                        {
                            finalNumber += token[i];
                        }
                        if (finalNumber != "")
                        {
                            result = double.Parse(finalNumber)/2;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("TEXT: " + rtfText);
                Console.WriteLine("WORD: " + token);
                ApplicationContext.logException(e);
            }
            return result;
        }

        /// <summary>
        /// Rewrites every size to one value: the new size is rounded to whole points and doubled,
        /// e.g. 11.6 becomes fs24. Every token beginning with fs is replaced whole, whatever
        /// follows those letters, and all tokens, delimiters included, are joined back in order.
        /// Null and plain text are returned unchanged.
        /// </summary>
        public static string modifyRTFFontSize(string rtfText, double newSizeIn)
        {
            if ((rtfText == null) || !rtfText.StartsWith(@"{\rtf"))
            {
                return rtfText;
            }
            int newSizeInTwoTimesPointsSize = ((int) (newSizeIn + 0.5))*2;
            string fontSizeToken = @"fs" + newSizeInTwoTimesPointsSize;
            string modifiedText = "";
            SupportClass.Tokenizer st = new SupportClass.Tokenizer(rtfText, @"\ ", true); // flag will say "return delimiters in list"
            while (st.HasMoreTokens())
            {
                string token = st.NextToken();
                if (token.StartsWith(@"fs"))
                {
                    token = fontSizeToken;
                }
                modifiedText += token;
            }
            return modifiedText;
        }

        /// <summary>
        /// Sets one property on stored RTF through a temporary control. COLOR colours all text when
        /// any non-whitespace text exists, otherwise it sets the control's ForeColor.
        /// HORZ_ALIGNMENT expects a boxed int and applies it to the current selection, which covers
        /// all text only when text is present. Other codes just round-trip the RTF through the
        /// control. Plain text is returned unchanged.
        /// </summary>
        public static string modifyPropertyOnRTF(string richTextString, Pair propertyPair)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return richTextString;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            bool isTextPresent = getTextFromRTF(richTextString).Trim().Length != 0;
            if (isTextPresent)
            {
                edit.SelectAll();
            }
            int code = (int) propertyPair.first;
            Object obj = propertyPair.second;
            if (code == COLOR)
            {
                if (isTextPresent)
                {
                    edit.SelectionColor = (Color) obj;
                }
                else
                {
                    edit.ForeColor = (Color) obj;
                }
            }
            else if (code == HORZ_ALIGNMENT)
            {
                edit.SelectionAlignment = (HorizontalAlignment) (int) obj;
            }
            string result = edit.Rtf;
            edit.Dispose();
            return result;            
        }

        /// <summary>
        /// Follows the same colour rule as the COLOR branch of modifyPropertyOnRTF: empty or
        /// whitespace-only text changes only the control's ForeColor.
        /// </summary>
        private static string modifyRTFFontColor(string richTextString, Color newColor)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return richTextString;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            if (getTextFromRTF(richTextString).Trim().Length != 0)
            {
                edit.SelectAll();
                edit.SelectionColor = newColor;
            }
            else
            {
                edit.ForeColor = newColor;
            }
            string result = edit.Rtf;
            edit.Dispose();
            return result;
        }

        /// <summary>
        /// Plain text that does not start with {\rtf is returned as is; RTF is decoded by
        /// RtfToPlainText through the singleton. Null input throws on StartsWith.
        /// </summary>
        public static string getTextFromRTF(string rtfString)
        {
            if (!rtfString.StartsWith(@"{\rtf"))
            {
                return rtfString;
            }
            return Singleton.getPlainText(rtfString);
        }

        /// <summary>
        /// Requires the {\rtf1 prefix, while several helpers here accept any {\rtf prefix.
        /// </summary>
        public static bool isRichText(string textString)
        {
            return textString.StartsWith(@"{\rtf1");
        }

        /// <summary>
        /// Input text to the given rich edit control.
        /// </summary>
        /// <returns>true if the given rich text was set in the specified RichEdit</returns>
        private bool setInputText(string richText, RichTextBox richEdit, int alignment, FontDescription font)
        {
            // Plain text is first converted using only the horizontal bits of alignment. If
            // loading the RTF throws, the string is placed in the control as plain Text, and false
            // tells the caller to apply font and alignment itself.
            try
            {
                if (!richText.StartsWith(@"{\rtf"))
                {
                    richText = simpleMakeRichText(richText, alignment & HORIZONTAL_MASK, font);
                }

                richEdit.Clear();
                richEdit.Rtf = richText;
                return true;
            }
            catch (Exception)
            {
                richEdit.Text = richText;
                return false;
            }
        }

        /// <summary>
        /// Make but do not set the rich text code.
        /// </summary>
        public static string simpleMakeRichText(string text)
        {
            // Left aligned, with a default FontDescription, code page 0 and a closing \par.
            return simpleMakeRichText(text, 0, new FontDescription());
        }

        public static string simpleMakeRichText(string text, int alignment, FontDescription font)
        {
           return simpleMakeRichText(text, alignment, font, 0, true);
        }

        /// <summary>
        /// Left aligned with code page 0; terminateWithPar decides whether \par is written before
        /// the closing brace.
        /// </summary>
        public static string simpleMakeRichText(string text, FontDescription font, bool terminateWithPar)
        {
            return simpleMakeRichText(text, 0, font, 0, terminateWithPar);
        }

        public static string simpleMakeRichText(string text, int alignment, FontDescription fontDescription, uint codepage)
        {
            return simpleMakeRichText(text, alignment, fontDescription, codepage, true);
        }

        /// <summary>
        /// Builds a complete RTF document from plain text. A null description uses
        /// Control.DefaultFont, and text already starting with {\rtf1 is returned untouched. The
        /// eight header slots are filled from code page, font and alignment, every character is
        /// escaped, and the closing style words and brace follow. Example: a{b in a 10 point bold
        /// font at code page 0 gives a header ending \f0\b\fs20, then a space, a\{b, \b0 and \par}.
        /// Code page 0 takes its charset from the process ANSI code page but is still written as
        /// \ansicpg0.
        /// </summary>
        public static string simpleMakeRichText(string text, int alignment, FontDescription fontDescription, uint codepage, bool terminateWithPar, bool enableRightToLeft = true)
        { // added terminateWithPar to control whether to kill RTF at the end or leave partially complete so more text streams can be appended to it
            if (fontDescription == null)
            {
                fontDescription = new FontDescription(Control.DefaultFont);
            }
            if (text.StartsWith(@"{\rtf1"))
            {
                return text;
            }
            string[] rtfReplacements = new string[8];
            rtfReplacements[0] = Convert.ToString(codepage);
            string familyName = fontDescription.getFont().FontFamily.Name;
            // The font family name is compared with the generic monospace, serif and sans serif
            // families; the matching keyword follows \f in the font table, e.g. \fswiss, and any
            // other family gets nil.
            if (familyName == FontFamily.GenericMonospace.Name)
            {
                rtfReplacements[1] = @"modern";
            }
            else if (familyName == FontFamily.GenericSerif.Name)
            {
                rtfReplacements[1] = @"roman";
            }
            else if (familyName == FontFamily.GenericSansSerif.Name)
            {
                rtfReplacements[1] = @"swiss";
            }
            else
            {
                rtfReplacements[1] = @"nil"; 
            }
            // The symbols font always gets charset 0, and enableRightToLeft false forces 0 for
            // every font; otherwise the charset comes from the code page table.
            if (enableRightToLeft)
            {
                rtfReplacements[2] = fontDescription.FontName.Equals(TextConstants.RENVONIX_SYMBOLS_FONT_NAME) ? @"0" : Convert.ToString(getCharSetForCodepage(codepage));                
            }
            else
            {
                rtfReplacements[2] = @"0";
            }
            // The font name is written with characters above 127 as hex escapes, so the font table
            // entry stays within the character range this RTF writes literally.
            rtfReplacements[3] = unicodeToMBCS_RTF(fontDescription.FontName);
            rtfReplacements[4] = Convert.ToString(getLangForCodepage(codepage));
            switch (alignment & HORIZONTAL_MASK)
            {
                case (int)HorizontalAlignment.Right:
                    rtfReplacements[5] = RTF_ALIGN_RIGHT;
                    break;
                case (int)HorizontalAlignment.Center:
                    rtfReplacements[5] = RTF_ALIGN_CENTER;
                    break;
                default:
                    rtfReplacements[5] = RTF_ALIGN_LEFT;
                    break;
            }
            // Slot 6 collects the style words for the header and closingString their matching off
            // words, in the same order. Only a Weight of exactly 1 counts as bold. The size is
            // written in half points and truncated, e.g. 10.5 points gives \fs21.
            rtfReplacements[6] = "";
            string closingString = "";
            if (fontDescription.Weight == 1)
            {
                rtfReplacements[6] += RTF_BOLD_ON;
                closingString += RTF_BOLD_OFF;
            }
            if (fontDescription.Underline)
            {
                rtfReplacements[6] += RTF_UNDERLINE_ON;
                closingString += RTF_UNDERLINE_OFF;
            }
            if (fontDescription.Italic)
            {
                rtfReplacements[6] += RTF_ITALICS_ON;
                closingString += RTF_ITALICS_OFF;
            }
            if (fontDescription.StrikeOut)
            {
                rtfReplacements[6] += RTF_STRIKE_ON;
                closingString += RTF_STRIKE_OFF;
            }
            rtfReplacements[7] = Convert.ToString((int) (fontDescription.SizeInPoints*2));
            string result;
            try
            {
                /* use a StringBuilder to construct the entire RTF in one pass */
                StringBuilder temp = new StringBuilder(text);
                StringBuilder rest = new StringBuilder();
                bool alreadyHaveSymbolsFont = false;
                for (int i = 0; i < temp.Length; i++)
                {
                    char c = temp[i];
                    switch (c)
                    {
                        // These three characters are written as the letter n in font 1. The first
                        // one appends the symbols font after the main font name in slot 3, which
                        // places a second entry inside the same font table group; later ones reuse
                        // it.
                        case ('\u2205'):
                        case ('\u2300'):
                        case ('\u0158'):
                            if (!alreadyHaveSymbolsFont)
                            {
                                rtfReplacements[3] += ";" + @"\f1\fsymbols\fcharset0 Renvonix Symbols";
                                alreadyHaveSymbolsFont = true;
                            }
                            rest.Append(@"\f1 n\f0 ");
                            break;

                        default:
                            if (c > 255 || c == '\u00d8')
                            {
                                rest.Append(@"\u");
                                rest.Append(Convert.ToString((int) c));
                                rest.Append(@"?");
                            }
                            else if (Kernel32.IsDBCSLeadByteEx(codepage, (byte) c) && (i + 1 < temp.Length))
                            {
                                // A lead byte of a double-byte code page, as Kernel32 reports for
                                // codepage, takes the next character as its trail byte; both are
                                // written as two-digit lowercase hex escapes and i skips the
                                // trail, e.g. 0x82 then 0xA0 gives \'82\'a0. A lead byte in last
                                // position falls through to the single-character cases.
                                rest.Append(@"\'");
                                rest.Append(String.Format("{0:" + @"x" + 2 + "}", (int) c));
                                rest.Append(@"\'");
                                rest.Append(String.Format("{0:" + @"x" + 2 + "}", (int) temp[++i]));
                            }
                            else if (c == '\n')
                            {
                                // A newline ends the paragraph; carriage returns are dropped
                                // below, so \r\n yields a single \par.
                                rest.Append(@"\par"+"\n");
                            }
                            else if (c == '\r')
                            {
                                // carriage returns are dropped
                            }
                            else if (c == '\u00b0')
                            {
                                // The degree sign is written as a Unicode escape instead of the
                                // byte escape it would otherwise get below.
                                rest.Append(@"\u176?");
                            }
                            else
                            {
                                switch (c)
                                {
                                    // Braces and backslashes are escaped so they do not open or close RTF groups or start control words.
                                    case '{':
                                    case '}':
                                    case '\\':
                                        rest.Append(@"\");
                                        rest.Append(c);
                                        break;
                                    default:
                                        // Remaining characters from 128 to 255 become two-digit
                                        // hex escapes, e.g. 233 gives \'e9; anything below 128 is
                                        // copied literally.
                                        if (c > 127 && c < 256)
                                        {
                                            rest.Append(@"\'");
                                            rest.Append(String.Format("{0:" + @"x" + 2 + "}", (int) c));
                                        }
                                        else
                                        {
                                            rest.Append(c);
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
                result = rest.ToString();
            }
            catch (Exception)
            {
                // If escaping throws, the raw text is used with no escapes at all.
                result = text;
            }
            string rtf = RTF_FORMAT;
            string format = String.Format(rtf, rtfReplacements);
            // A space ends the last header control word when the body starts with something other
            // than a backslash; without it \fs20 followed by abc would read as the single word
            // \fs20abc.
            if ((result.Length > 0) && (result[0] != '\\'))
            {
                format += " ";
            }
            // The off words close the styles before the optional \par and the final brace, which
            // closes the group opened by the header.
            return format + result + closingString + (terminateWithPar ? @"\par}"  : "}");
        }

        /// <summary>
        /// Converts the name with CharacterEncoder.getMBCSString, then escapes each character above
        /// 127 as \' plus its hex code, e.g. 0xE9 gives \'e9; other characters are copied.
        /// </summary>
        public static string unicodeToMBCS_RTF(string str)
        {
            str = CharacterEncoder.getMBCSString(str, 0);
            StringBuilder result = new StringBuilder();
            int length = str.Length;
            for (int i = 0; i < length; i++)
            {
                char characterToConvert = str[i];
                if (characterToConvert > (char) 127)
                {
                    result.Append(@"\'");
                    result.Append(Convert.ToString(characterToConvert, 16));
                }
                else
                {
                    result.Append(characterToConvert);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Maps a Windows code page to the RTF charset number written in \fcharset. Code page 0 is
        /// replaced with the process ANSI code page from GetACP before the lookup, and unlisted
        /// code pages give 0.
        /// </summary>
        public static int getCharSetForCodepage(uint codepage)
        {
            if (codepage == 0)
            {
                codepage = Kernel32.GetACP();
            }
            switch (codepage)
            {
                case 437:
                    return 254;
                case 708:
                    return 178;
                case 709:
                    return 178;
                case 710:
                    return 178;
                case 711:
                    return 178;
                case 720:
                    return 178;
                case 819:
                    return 255;
                case 850:
                    return 255;
                case 852:
                    return 238;
                case 860:
                    return 0;
                case 862:
                    return 181;
                case 863:
                    return 0;
                case 864:
                    return 178;
                case 865:
                    return 0;
                case 866:
                    return 204;
                case 874:
                    return 222;
                case 932:
                    return 128;
                case 936:
                    return 134;
                case 949:
                    return 129;
                case 950:
                    return 136;
                case 1250:
                    return 238;
                case 1251:
                    return 204;
                case 1252:
                    return 0;
                case 1253:
                    return 161;
                case 1254:
                    return 162;
                case 1255:
                    return 177;
                case 1256:
                    return 178;
                case 1257:
                    return 186;
                case 1258:
                    return 163;
                case 1361:
                    return 130;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reverse lookup from charset to code page, with 1252 for anything unlisted. Several code
        /// pages share a charset, so a round trip need not return the start: 708 maps to 178, and
        /// 178 maps back to 1256.
        /// </summary>
        public static int getCodepageForCharset(int charset)
        {
            switch (charset)
            {
                case 128:
                    return 932;
                case 129:
                    return 949;
                case 130:
                    return 1361;
                case 134:
                    return 936;
                case 136:
                    return 950;
                case 161:
                    return 1253;
                case 162:
                    return 1254;
                case 177:
                    return 1255;
                case 178:
                    return 1256;
                case 179:
                    return 710;
                case 180:
                    return 711;
                case 181:
                    return 862;
                case 186:
                    return 1257;
                case 204:
                    return 866;
                case 222:
                    return 874;
                case 238:
                    return 1250;
                case 254:
                    return 437;
                case 255:
                    return 850;
                default:
                    return 1252;
            }
        }

        /// <summary>
        /// Charset to language id table; unlisted charsets give 1033.
        /// </summary>
        public static int getLangForCharset(int charset)
        {
            switch (charset)
            {
                case 0:
                    return 1033;  // 0x0409 English (USA)
                case 1:
                    return 1033;  // 0x0409 English (USA)
                case 2:
                    return 1033;  // 0x0409 English (USA)
                case 3:
                    return 1033;  // 0x0409 English (USA)
                case 77:
                    return 1033;  // 0x0409 English (USA)
                case 128:
                    return 1041; // 0x0411 Japanese
                case 129:
                    return 1028; // 0x0404 Chinese
                case 130:
                    return 1042; // 0x0412 Korean
                case 134:
                    return 1028; // 0x0404 Chinese
                case 136:
                    return 1028; // 0x0404 Chinese
                case 161:
                    return 1033;  // 0x0409 English (USA)
                case 162:
                    return 1033;  // 0x0409 English (USA)
                case 163:
                    return 1033;  // 0x0409 English (USA)
                case 177:
                    return 1037; // 0x040D Hebrew
                case 178:
                    return 1;  // 0x0001 Arabic
                case 179:
                    return 1;  // 0x0001 Arabic
                case 180:
                    return 1;  // 0x0001 Arabic
                case 181:
                    return 1037; // 0x040D Hebrew
                case 186:
                    return 9;  // 0x0009 English
                case 204:
                    return 3098;
                case 222:
                    return 1054; // 0x041E Thai
                case 238:
                    return 9;  // 0x0009 English
                case 254:
                    return 1033; // 0x0409 English (USA)
                case 255:
                    return 1033; // 0x0409 English (USA)
                default:
                    return 1033;  // 0x0409 English (USA)
            }
        }

        /// <summary>
        /// Code page to the language id written in \deflang and \lang. Unlike getCharSetForCodepage
        /// it does not resolve code page 0, so 0 falls to the default 1033.
        /// </summary>
        public static int getLangForCodepage(uint codepage)
        {
            switch (codepage)
            {
                case 437:
                    return 9;  // 0x0009 English
                case 708:
                    return 1;  // 0x0001 Arabic
                case 709:
                    return 1;  // 0x0001 Arabic
                case 710:
                    return 1;  // 0x0001 Arabic
                case 711:
                    return 1;  // 0x0001 Arabic
                case 720:
                    return 1;  // 0x0001 Arabic
                case 819:
                    return 1033;  // 0x0409 English (USA)
                case 850:
                    return 9;  // 0x0009 English
                case 852:
                    return 9;  // 0x0009 English
                case 860:
                    return 2070; // 0x0816 Portuguese
                case 862:
                    return 1037; // 0x040D Hebrew
                case 863:
                    return 3084; // 0x0C0C French (CAN)
                case 864:
                    return 1;  // 0x0001 Arabic
                case 865:
                    return 2068; // 0x0814 Norwegian (Nynorsk)
                case 866:
                    return 1049; // 0x0419 Russian
                case 874:
                    return 1054; // 0x041E Thai
                case 932:
                    return 1041; // 0x0411 Japanese
                case 936:
                    return 2052; // 0x0804 Chinese
                case 949:
                    return 1042; // 0x0412 Korean
                case 950:
                    return 1028; // 0x0404 Chinese
                case 1250:
                    return 9;  // 0x0009 English
                case 1251:
                    return 3098;
                case 1252:
                    return 9;  // 0x0009 English
                case 1253:
                    return 1032; // 0x0408 Greek
                case 1254:
                    return 1055; // 0x041F Turkish
                case 1255:
                    return 1037; // 0x040D Hebrew
                case 1256:
                    return 1;  // 0x0001 Arabic
                case 1257:
                    return 9;  // 0x0009 English
                case 1258:
                    return 1066; // 0x042A Vietnamese
                case 1361:
                    return 2066; // 0x0812 Korean
                default:
                    return 1033;  // 0x0409 English (USA)
            }
        }

        /// <summary>
        /// Same lazy creation and replacement rule as the Singleton property.
        /// </summary>
        public static RichTextHelper getSingleton()
        {
            if ((singleton == null) || singleton.editHelper.InvokeRequired)
            {
                singleton = new RichTextHelper();
            }
            return singleton;
        }

        /// <summary>
        /// True when the whole text spans more than one font, which the control signals with a null
        /// SelectionFont; plain text and null give false.
        /// </summary>
        public static bool hasMultipleFonts(string rtfText)
        {
            if ((rtfText == null) || (!rtfText.StartsWith(@"{\rtf")))
            {
                return false;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = rtfText;
            edit.SelectAll();
            bool result = (edit.SelectionFont == null);
            edit.Dispose();
            return result;
        }

        /// <summary>
        /// Deletes every character but keeps the rest of the document, such as the font table, and
        /// returns the resulting RTF; plain text is returned unchanged.
        /// </summary>
        public static string clearTextOnRTF(string richTextString)
        {
            if (!richTextString.StartsWith(@"{\rtf1"))
            {
                return richTextString;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = richTextString;
            edit.SelectAll();
            edit.SelectedText = "";
            string result = edit.Rtf;
            edit.Dispose();
            return result;
        }

        public static int getHorizontalAlignment(string rtfText)
        {
            // Plain text is accepted here and reports left alignment, because setting Rtf to non-RTF throws.
            if ((rtfText == null) || (!rtfText.StartsWith(@"{\rtf")))
            {
                return (int) HorizontalAlignment.Left;
            }
            RichTextBox edit = new RichTextBox();
            edit.Rtf = rtfText;
            edit.SelectAll();
            int result = (int) edit.SelectionAlignment;
            edit.Dispose();
            return result;
        }

        /// <summary>
        /// Rebuilds a Font from the list that getFirstRTFFontProperties returns, relying on its
        /// order: name, size, bold, italics, strikeout, underline. A null or empty list gives null,
        /// and so does any exception while casting or creating the font.
        /// </summary>
        public static Font getFirstRTFFont(string rtfText)
        {
            Sequence sequence = getFirstRTFFontProperties(rtfText);
            if ((sequence == null) || sequence.isEmpty())
            {
                return null;
            }
            try
            {
                string fontName = (string) sequence.at(0);
                float fontSize = (float) sequence.at(1);
                bool bold = (bool) sequence.at(2);
                bool italics = (bool) sequence.at(3);
                bool strikeout = (bool) sequence.at(4);
                bool underline = (bool) sequence.at(5);
                FontStyle font_style = FontStyle.Regular;
                if (bold)
                {
                    font_style = font_style | FontStyle.Bold;
                }
                if (italics)
                {
                    font_style = font_style | FontStyle.Italic;
                }
                if (strikeout)
                {
                    font_style = font_style | FontStyle.Strikeout;
                }
                if (underline)
                {
                    font_style = font_style | FontStyle.Underline;
                }
                return new Font(fontName, fontSize, font_style, GraphicsUnit.Point);
            }
            catch (Exception)
            {
                return null;
            }            
        }

        /// <summary>
        /// Scans the RTF for the first font table entry with fcharset0 whose name is not the
        /// symbols font, and for style words anywhere in the text. After an fcharset0 token the
        /// following tokens, space delimiters included, are joined up to the first semicolon and a
        /// leading space is removed; \fcharset0 Arial;} yields Arial. A symbols font name is
        /// discarded and the search continues at the next fcharset0. Bold, italics, strikeout and
        /// underline turn true on any exact b, i, strike or ul token, so b0 does not count.
        /// </summary>
        public static Sequence getFirstRTFFontProperties(string rtfText)
        {
            if ((rtfText == null) || (!rtfText.StartsWith(@"{\rtf")))
            {
                return null;
            }
            Sequence sequence = new com.objectspace.jgl.Array();
            string fontName = string.Empty;
            bool foundTimesRoman = false;
            bool foundSemicolon = false;
            bool foundBold = false;
            bool foundItalics = false;
            bool foundStrikeout = false;
            bool foundUnderline = false;
            try
            {
                SupportClass.Tokenizer st = new SupportClass.Tokenizer(rtfText, @"\ ", true); // flag says "return delimiters in list"
                while (st.HasMoreTokens())
                {
                    string token = st.NextToken();
                    if (foundTimesRoman && (!foundSemicolon))
                    {
                        int semicolonIndex = token.IndexOf(";");
                        if (semicolonIndex == -1)
                        { 
                            fontName += token;                            
                        }
                        else
                        {
                            fontName += token.Substring(0, semicolonIndex);
                            if (fontName.StartsWith(" "))
                            {
                                fontName = fontName.Substring(1, fontName.Length - 1);
                            }
                            if (fontName.Equals(TextConstants.RENVONIX_SYMBOLS_FONT_NAME))
                            {
                                foundTimesRoman = false;
                                fontName = "";
                            }
                            else
                            {
                                foundSemicolon = true;
                            }
                        }
                    }
                    if (!foundTimesRoman && !foundSemicolon && token.StartsWith(@"fcharset0"))
                    {
                        foundTimesRoman = true;
                    }
                    else if (token.Equals(@"b"))
                    {
                        foundBold = true;
                    }
                    else if (token.Equals(@"i"))
                    {
                        foundItalics = true;
                    }
                    else if (token.Equals(@"strike"))
                    {
                        foundStrikeout = true;
                    }
                    else if (token.Equals(@"ul"))
                    {
                        foundUnderline = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in RichTextHelper.getFirstRTFFontProperties () - " + e.Message);
                ApplicationContext.logException(e);
            }
            // The list always has six entries in this order; the name is empty when no fcharset0
            // entry other than the symbols font was found.
            sequence.add(fontName);
            sequence.add((float) firstRTFFontSizeInPoints(rtfText));
            sequence.add(foundBold);
            sequence.add(foundItalics);
            sequence.add(foundStrikeout);
            sequence.add(foundUnderline);
            return sequence;
        }

        /// <summary>
        /// Trims whitespace, then cuts a trailing \r\n\0 and afterwards a trailing \par\r\n} while
        /// keeping the brace, e.g. ...text\par\r\n} becomes ...text}. Null, empty and plain text
        /// are returned as is.
        /// </summary>
        public static string removeTerminatingNewLine(string richText)
        {
            if ((richText == null) || (richText.Equals("")) || (!richText.StartsWith(@"{\rtf1")))
            {
                return richText;
            }
            richText = richText.Trim();
            if (richText.EndsWith("\r\n\0"))
            {
                int lastParIndex = richText.LastIndexOf("\r\n\0");
                if (lastParIndex != -1)
                {
                    richText = richText.Substring(0, lastParIndex);
                }
            }
            if (richText.EndsWith("\\par\r\n}"))
            {
                int lastParIndex = richText.LastIndexOf("\\par\r\n}");
                if (lastParIndex != -1)
                {
                    richText = richText.Substring(0, lastParIndex) + "}";
                }
            }
            return richText;
        }

        /// <summary>
        /// Trims whitespace and, if the text ends in \r\n\par}, \r\n\par } or \par\r\n}, checked in
        /// that order, cuts from the last occurrence of the match and adds the closing brace back,
        /// e.g. abc\r\n\par } becomes abc}. Other endings are left alone.
        /// </summary>
        public static string removeTerminatingPar(string richText)
        {
            if ((richText == null) || (richText.Equals("")) || (!richText.StartsWith(@"{\rtf1")))
            {
                return richText;
            }
            richText = richText.Trim();
            bool has1 = richText.EndsWith("\r\n\\par}");
            bool has2 = richText.EndsWith("\r\n\\par }");
            bool has3 = richText.EndsWith("\\par\r\n}");
            if (has1 || has2 || has3)
            {
                int lastParIndex = -1;
                
                if (has1)
                {
                    lastParIndex = richText.LastIndexOf("\r\n\\par}");
                }
                else if (has2)
                {
                    lastParIndex = richText.LastIndexOf("\r\n\\par }");
                }
                else if (has3)
                {
                    lastParIndex = richText.LastIndexOf("\\par\r\n}");
                }
                if (lastParIndex != -1)
                {
                    richText = richText.Substring(0, lastParIndex) + "}";
                }
            }
            return richText;
        }
    }
}
