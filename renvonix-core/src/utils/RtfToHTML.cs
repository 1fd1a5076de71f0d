/*
 * Converts an RTF string to HTML in one forward pass. encode walks the buffer one character at a
 * time. A brace pushes or pops a StackedFormat, so changes made inside a group are undone when it
 * closes. A backslash goes to parseKeyword, which runs the handler found in the symbol table.
 * Plain text runs are collected by printString and wrapped by renderString in a FONT tag that
 * carries the current face, colours and size. Bold, italic, underline, strike and center live as
 * bits in formatFlags and are written as opening and closing tags whenever they change.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace com.renvonix.utils
{
	public partial class RtfToHTML
	{
		/// <summary>
		/// One saved group state. mode decides how encode and popState treat the group, and
		/// pushState copies the font, colours and flags into it so that popState can restore them.
		/// </summary>
		class StackedFormat : System.ICloneable {
			internal StringFormat textFormat;
			internal Font font;
			internal Color foregroundColor;
			internal Color backgroundColor;
			internal long flags;
			internal int mode;
			
			internal StackedFormat()
			{
				textFormat = StringFormat.GenericDefault;
 				mode = NORMAL_MODE;
			}
			
			/// <summary>
			/// Copy constructor used by pushState and Clone. The reference fields textFormat and
			/// font are shared with the prototype, not duplicated.
			/// </summary>
			internal StackedFormat(StackedFormat prototype)
			{
				textFormat = prototype.textFormat;
				font = prototype.font;
				mode = prototype.mode;
				foregroundColor = prototype.foregroundColor;
				backgroundColor = prototype.backgroundColor;
				flags = prototype.flags;
			}

			public virtual object Clone()
			{
				return new StackedFormat(this);
			}
		}

		/// <summary>
		/// Every parser error derives from this, so a caller can catch them all as one type.
		/// </summary>
		internal class RtfParserException : com.renvonix.executive.locale.LRuntimeException
		{
			internal RtfParserException(string message)
				: base(message, false)
			{
			}
		}

		internal class StackUnderflowException : RtfParserException
		{
			internal StackUnderflowException()
				: base("Stack underflow")
			{
			}
		}

		internal class StackOverflowException : RtfParserException
		{
			internal StackOverflowException()
				: base("Stack overflow")
			{
			}
		}
		
		internal class InvalidHexException : RtfParserException
		{
			internal InvalidHexException()
				: base("Invalid hex")
			{
			}
		}
		
		internal class AssertionException : RtfParserException
		{
			internal AssertionException()
				: base("Assertion")
			{
			}
		}

		internal class EndOfStringException : RtfParserException
		{
			internal EndOfStringException()
				: base("End of string")
			{
			}
		}
		

		/// <summary>
		/// Group modes decide how encode reads the text of a group and how popState closes it. Only
		/// a NORMAL_MODE group, or any mode not listed in popState, brings back the font, colours
		/// and tags on close.
		/// </summary>
		private const int NORMAL_MODE		= 0;
		private const int FONT_TABLE_MODE	= 1;
		private const int DEFINE_FONT_MODE	= 2;
		private const int COLOR_TABLE_MODE	= 3;
		private const int DEFINE_COLOR_MODE	= 4;
		private const int STYLE_TABLE_MODE	= 5;
		private const int DEFINE_STYLE_MODE	= 6;
		private const int HEX_MODE			= 7;
		private const int BIN_MODE			= 8;

		
		/// <summary>
		/// Bit values in formatFlags. Each is a distinct power of two, so getFlag and setFlag can
		/// test or change one without touching the others.
		/// </summary>
		private const int BOLD			= 1;
		private const int ITALICS		= 2;
		private const int UNDERLINE		= 4;
		private const int STRIKETHROUGH	= 8;
		
		private const int CENTER		= 16;

		/// <summary>
		/// Records which tags are open in the output at this moment. pushState saves it, and
		/// popState compares the live value with the saved one.
		/// </summary>
		private long					formatFlags		= 0;
		private com.objectspace.jgl.HashMap		symbolTable	= new com.objectspace.jgl.HashMap();
		/// <summary>
		/// Keys are boxed longs, as parsed from \fN, so a lookup must also pass a long, which is
		/// why defaultFont casts its index.
		/// </summary>
		private com.objectspace.jgl.HashMap		fontTableInternal	= new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap		styleTable	= new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap		fileTable	= new com.objectspace.jgl.HashMap();
		/// <summary>
		/// Colours in the order their ';' appears in the colour table. \cfN and \cbN index into it.
		/// </summary>
		private com.objectspace.jgl.Array		colorTableInternal	= new com.objectspace.jgl.Array();
		private int						defaultFontIndex= 0;
		/// <summary>
		/// Index of the next unread character, shared by every parsing method. Each method leaves
		/// it after what it consumed, or on a brace that encode must see next.
		/// </summary>
		private int						position;
		/// <summary>
		/// Number of open groups: pushState raises it and every branch of popState lowers it.
		/// </summary>
		private int						groupCount		= 0;
		private Font					previousFont;
		private com.objectspace.jgl.DList		formatStack		= new com.objectspace.jgl.DList();
		private com.objectspace.jgl.SList		lineBuffers		= new com.objectspace.jgl.SList();
		private int[]					rowHeights		= new int[1];
		private StringBuilder			result			= new StringBuilder();
		private Font					currentFont		= Control.DefaultFont;
		private long					currentID		= 0;
		private StackedFormat			currentFormat;
		private string					buffer;
		private int						bufferLength;
		private int						fontOffset		= 0;
		private int						maxWidth		= 0;
		/// <summary>
		/// When not empty, this colour replaces every colour chosen with \cf, and it is also the
		/// starting text colour.
		/// </summary>
		private Color					overrideTextColor = Color.Empty;
		private Color					currentColor	= SystemColors.WindowText;
		private Color					currentBackColor= SystemColors.Window;
		private int						maxHeightInLine = 0;
		private long					unicodeStepInternal = 1;	// no. of bytes to skip after a \uN
		/// <summary>
		/// Code page used to decode \'hh bytes, set by \fcpg or \lang. It stays 0 until one of
		/// those appears.
		/// </summary>
		private uint					codepage;
		/// <summary>
		/// Non-null only while encode reads a font name. getHexCodes checks it and adds decoded
		/// characters to the name instead of the output.
		/// </summary>
		private string					tempFontName = null;
		private float					zoom = 1.0f;

		/// <summary>
		/// Signature of every keyword handler. param is the number after the control word (0 when
		/// there is none, negated after '-'), and useParam says whether a number was present.
		/// </summary>
		private delegate void SymbolProcessor(long param, bool useParam);

		public RtfToHTML()
		{
			buildSymbolTable();
		}

		/// <summary>
		/// Whole-document form: no colour override, and the result is wrapped in HEAD and BODY.
		/// </summary>
		public virtual string encode(string buffer)
		{
			return encode(buffer, Color.Empty, true);
		}
		public virtual string encode(string buffer, Color overrideColor, bool createHeader)
		{
			// The override must be set before parsing so that both the starting colour and every
			// later \cf use it.
			overrideTextColor = overrideColor;
			if (!overrideTextColor.IsEmpty)
			{
				currentColor = overrideTextColor;
			}
			this.buffer			= buffer;
			bufferLength		= buffer.Length;

			result = new StringBuilder();
			if (createHeader == true) {
				result.Append("<HEAD> </HEAD><BODY>");
			}

			currentFormat = new StackedFormat();
			// The loop stops with one character unread. For a document that ends with its closing
			// brace, that brace is never popped, and closeAllFlags closes whatever tags are still
			// open.
			while (position + 1 < bufferLength)
			{
				if (groupCount < 0) {
					throw new StackUnderflowException();
				}

				// Binary mode is left only when a brace ends the group, so text up to a brace or
				// backslash is printed; the brace or backslash itself goes to the switch below.
				if (currentFormat.mode == BIN_MODE && "{}\\".IndexOf(buffer[position]) < 0)
				{
					position++;
					printString();
					continue;
				}
				
				char ch;
				switch (ch = buffer[position++]) 
				{
				// Line breaks in RTF source are not content, so they are dropped.
				case '\n':	
				case '\r':	// drop
					continue;
				case '{':
					pushState();
					continue;
				case '}':
					popState();
					continue;
				case '\\':
					// Inside a font definition a backslash falls through, so the name loop below
					// can handle \' escapes itself.
					if (currentFormat.mode != DEFINE_FONT_MODE)
					{
						parseKeyword();
						continue;
					}
					break;
				}

				// Font definition mode: ch is the first character of the name, or a backslash.
				// Everything up to ';' becomes the face name, \'hh escapes are decoded and other
				// keywords are dispatched. Example: in \f0\fnil\fcharset0 Arial; the keywords are
				// parsed, the space after \fcharset0 is eaten as a delimiter, and font id 0 is
				// stored as Arial.
				if (currentFormat.mode == DEFINE_FONT_MODE)
				{
					// A non-null tempFontName tells getHexCodes to add decoded characters to the
					// name.
					tempFontName = string.Empty;
					while (ch != ';')
					{
						if (ch == '\\' && buffer[position] == '\'')
						{
							position++;
							getHexCodes();
						}
						else if (ch == '\\')
						{
							parseKeyword();
						}
						else
						{
							tempFontName += ch.ToString();
						}
						ch = buffer[position++];
					}

					if (ch == ';')
					{
						// The new face keeps the size, style, unit and charset of the current
						// font, which font() reset to the control default when the definition
						// began.
						currentFont = new Font(tempFontName, currentFont.Size, currentFont.Style, currentFont.Unit, currentFont.GdiCharSet);
						fontTableInternal.add(currentID, currentFont);
					}
					// Back to null so that later hex escapes render into the output again.
					tempFontName = null;
					continue;
				}
				// Anything else is a text character. printString starts its run at position - 1,
				// the character just read.
				printString();
			}
			// Closes the tags still open at the end so the HTML stays balanced.
			closeAllFlags();
			if (createHeader == true)
			{
				result.Append("</BODY>");
			}
			return result.ToString();

		}
		

		/// <summary>
		/// The current format, with the current font, colours and open tags, goes onto the stack
		/// and the group continues with a copy, so changes made inside the group are undone when
		/// it closes.
		/// </summary>
		private void pushState()
		{
			// Copies the live values into the format being pushed. The copy that follows also
			// inherits mode, so a group nested inside the font table is in font table mode too.
			currentFormat.font = currentFont;
			currentFormat.foregroundColor = currentColor;
			currentFormat.backgroundColor = currentBackColor;
			currentFormat.flags = formatFlags;
			formatStack.pushFront(currentFormat);
			currentFormat = new StackedFormat(currentFormat);
			groupCount++;
		}

		/// <summary>
		/// Every branch restores the outer format. The font table branch also reapplies the default
		/// font, and the font definition branch stores the font being defined under its id. The
		/// default branch, which closes groups of text, also brings back the outer font and colours
		/// and closes or reopens the tags the group changed.
		/// </summary>
		private void popState()
		{
			if (currentFormat == null) {
				throw new StackUnderflowException();
			}
			
			switch (currentFormat.mode) {
			case FONT_TABLE_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				// Runs after the pop, so font() sees the outer mode and looks the default id up
				// instead of defining a font.
				font(defaultFontIndex, true);
				break;
			case DEFINE_FONT_MODE:
				fontTableInternal.add(currentID, currentFont);
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case COLOR_TABLE_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case DEFINE_COLOR_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case STYLE_TABLE_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case DEFINE_STYLE_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case HEX_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			case BIN_MODE:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				break;
			default:
				currentFormat = (StackedFormat)formatStack.popFront();
				groupCount--;
				currentFont = currentFormat.font;
				currentColor = currentFormat.foregroundColor;
				currentBackColor = currentFormat.backgroundColor;
				// A tag the group opened is closed, and one it closed is opened again.
				long changed = formatFlags ^ currentFormat.flags;
				// Example: outer flags 0, and {\b text} sets BOLD inside the group. changed = 1 ^
				// 0 = 1, so bold(0, true) appends </B> and clears the bit.
				if ((changed & CENTER) != 0) center(0, getFlag(CENTER));
				if ((changed & STRIKETHROUGH) != 0) strikeout(0, getFlag(STRIKETHROUGH));
				if ((changed & UNDERLINE) != 0) underline(0, getFlag(UNDERLINE));
				if ((changed & ITALICS) != 0) italic(0, getFlag(ITALICS));
				if ((changed & BOLD) != 0) bold(0, getFlag(BOLD));
				break;
			}
		}
		
		/// <summary>
		/// Appends a closing tag for each flag still set, without clearing any flag.
		/// </summary>
		private void closeAllFlags() 
		{
			if (getFlag(BOLD))
				result.Append("</B>");
			if (getFlag(ITALICS))
				result.Append("</I>");
			if (getFlag(UNDERLINE))
				result.Append("</U>");
			if (getFlag(STRIKETHROUGH))
				result.Append("</S>");
			if (getFlag(CENTER))
				result.Append("</CENTER>");
		}
		
		/// <summary>
		/// Gathers text from the character before position up to the next brace, or a backslash not
		/// followed by another backslash, and renders it HTML-encoded. A doubled backslash stays
		/// doubled in the output. \n and \r are dropped.
		/// </summary>
		private void printString()
		{
			string output = string.Empty;
			char ch = buffer[position - 1];
			while (position-1 < bufferLength)
			{
				switch (ch)
				{
					case '\\' :
						if (position < bufferLength)
						{
							if (buffer[position] != '\\')
							{
								goto case '{';
							}
							output += ch.ToString();
							output += ch.ToString();
							position++;
						}
						else
						{
							goto case '{';
						}
						break;

					case '{':
					case '}':
						// HtmlEncode keeps <, > and & in the text from turning into markup.
						renderString(System.Net.WebUtility.HtmlEncode(output));
						// Leaves position on the stopping character so encode reads it next.
						// Example: for "ab}" entered at position 1, the loop ends with position 3,
						// and this step leaves position at 2, on the brace.
						position--;
						return;
					case '\n':
						break;
					case '\r':
						break;
					default:
						output += ch.ToString();
						break;
				}

				if (position < bufferLength)
				{
					ch = buffer[position];
				}
				position++;
			}
		}

		/// <summary>
		/// Wraps text that is already HTML-encoded in a FONT tag with the current face, colours and
		/// a size on the HTML 1–7 scale.
		/// </summary>
		private void renderString(string output)
		{
			float fontsize = currentFont.Size;
			// Points map to SIZE as follows: under 6 gives 1, under 8 gives 2, 8 to 11 gives 3,
			// over 11 up to 16 gives 4, over 16 up to 18 gives 5, and over 18 gives 7. Example:
			// \fs20 means 10 points and gives 3, and \fs24 means 12 points and gives 4.
			int convertedSize = 3;
			if (fontsize < 6)
				convertedSize = 1;
			else if (fontsize < 8)
				convertedSize = 2;
			else if (fontsize > 18)
				convertedSize = 7;
			else if (fontsize > 16)
				convertedSize = 5;
			else if (fontsize > 12)
				convertedSize = 4;
			else if (fontsize > 11)
				convertedSize = 4;

			
			// Each colour is written as six hex digits of the integer from
			// ColorScheme.convertWFCColorToColorInt. The face name is encoded because it sits in a
			// quoted attribute.
			result.Append("<FONT FACE=\"" + System.Net.WebUtility.HtmlEncode(currentFont.Name) + "\" COLOR=#" + ColorScheme.convertWFCColorToColorInt(currentColor).ToString("x" + 6) + " BGCOLOR=#" + ColorScheme.convertWFCColorToColorInt(currentBackColor).ToString("x" + 6) + " SIZE=" + convertedSize + ">");
			result.Append(output);
			result.Append("</FONT>");
		}

		/// <summary>
		/// Called with position just after a backslash. A non-letter is a one-character control
		/// symbol. Otherwise the run of letters is the control word, optionally followed by '-' and
		/// digits as its parameter, and one space delimiter is consumed. Example: "fs24 Hi" gives
		/// keyword fs, param 24, useParam true, and position on H.
		/// </summary>
		private void parseKeyword()
		{
			bool negative = false;
			bool useParam = false;
			long param = 0;
			string keyword = string.Empty;
			string ignored = string.Empty;
			if (position >= bufferLength) 
			{
				throw new EndOfStringException();
			}
			
			char ch = buffer[position++];
			if (!char.IsLetter(ch)) 
			{
				// control symbol
				keyword += ch.ToString();
			}
			else 
			{
				// control word
				while (char.IsLetter(ch)) 
				{
					keyword += ch.ToString();
					// The loop reads one character past the last letter, and the step back puts
					// position on it.
					ch = buffer[position++];
				}
				position--;

				if (ch == '-') 
				{
					negative = true;
					position++;
					if (position == buffer.Length) 
					{
						throw new EndOfStringException();
					}
					ch = buffer[position];
				}
				
				if (char.IsDigit(ch)) 
				{
					useParam = true;
					param = parseNumeric();
					if (negative) 
					{
						param = -param;
					}
				}
				
				// A single space after a control word is its delimiter, not text.
				if (buffer[position] == ' ') 
				{
					position++;
				}
			}
			
			translateKeyword(keyword, param, useParam);
		}

		/// <summary>
		/// An unknown keyword is dropped without error, and its parameter has already been
		/// consumed.
		/// </summary>
		private void translateKeyword(string keyword, long param, bool useParam)
		{
			object o = symbolTable.get(keyword);
			if (o == null) {
				return;
			}

			SymbolProcessor proc = (SymbolProcessor)o;

			proc(param, useParam);
		}

		private void skip(long param, bool useParam)
		{
		}

		/// <summary>
		/// Switches on whether a number is present, not on its value. popState passes the current
		/// flag as useParam, so a set tag is closed and a cleared one is reopened. italic,
		/// underline, strikeout and center work the same way.
		/// </summary>
		private void bold(long param, bool useParam)
		{
			result.Append(useParam ? "</B>" : "<B>");
			setFlag(BOLD, !useParam);
		}
   
		private void italic(long param, bool useParam)
		{
			result.Append(useParam ? "</I>" : "<I>");
			setFlag(ITALICS, !useParam);
		}		
   
		private void underline(long param, bool useParam)
		{
			result.Append(useParam ? "</U>" : "<U>");
			setFlag(UNDERLINE, !useParam);
		}    
    
		private void underlineNone(long param, bool useParam)
		{
			result.Append("</U>");
			setFlag(UNDERLINE, false);
		}

   
		private void strikeout(long param, bool useParam)
		{
			result.Append(useParam ? "</S>" : "<S>");
			setFlag(STRIKETHROUGH, !useParam);
		}

		private void center(long param, bool useParam)
		{
			result.Append(useParam ? "</CENTER>" : "<CENTER>");
			setFlag(CENTER, !useParam);
		}

		private void left(long param, bool useParam)
		{
		}

		private void right(long param, bool useParam)
		{
		}

		private void plain(long param, bool useParam)
		{
		}

		/// <summary>
		/// In font table mode, \fN starts a definition: it records the id, resets to the control's
		/// default font and switches to definition mode. Inside a definition, \fN starts it over.
		/// Anywhere else, \fN looks the id up and takes only the family name, keeping the style and
		/// size; an unknown id leaves the font as it is.
		/// </summary>
		private void font(long param, bool useParam)
		{
			if (currentFormat.mode == FONT_TABLE_MODE)
			{
				currentID = param;
				currentFont = Control.DefaultFont;
				currentFormat.mode = DEFINE_FONT_MODE;
			}
			else if (currentFormat.mode == DEFINE_FONT_MODE)
			{
				currentID = param;
				currentFont = Control.DefaultFont;
			}
			else
			{
				object o = fontTableInternal.get(param);
				if (o != null)
				{
					Font f = (Font)o;
					currentFont = SupportClass.Font(currentFont.Style, currentFont.Italic, currentFont.Underline, currentFont.Strikeout, currentFont.Size, currentFont.Unit, f.FontFamily.Name);
				}
			}

		}

		private void fontSize(long param, bool useParam)
		{
			// Example: \fs24 at zoom 1 gives 24 * 0.5 = 12 points. The new Font keeps the face and
			// unit, but this constructor sets a regular style.
			if (currentFont != null)
				currentFont = new Font(new FontFamily(currentFont.Name), (float)(param * 0.5 * zoom), currentFont.Unit);
		}
   
		/// <summary>
		/// Shrinks the font to 0.665 of its size and keeps the previous font so that fontNoSuperSub
		/// can restore it.
		/// </summary>
		private void fontSub(long param, bool useParam)
		{
			fontNoSuperSub(0, false);
			previousFont = currentFont;
			currentFont = SupportClass.Font(FontStyle.Regular, false, false, false, currentFont.Size * .665F, currentFont.Unit, currentFont.FontFamily.Name);
		}
		private void fontSuper(long param, bool useParam)
		{
			fontNoSuperSub(0, false);
			previousFont = currentFont;
			fontOffsetUp((long)(currentFont.FontFamily.GetEmHeight(FontStyle.Regular) * 0.5), true);
			currentFont = SupportClass.Font(FontStyle.Regular, false, false, false, currentFont.Size * .665F, currentFont.Unit, currentFont.FontFamily.Name);
		}
   
		private void fontNoSuperSub(long param, bool useParam)
		{
			if (previousFont != null)
			{
				currentFont = previousFont;
			}
			fontOffsetUp(0, true);
			previousFont = null;
		}

		private void fontOffsetUp(long param, bool useParam)
		{
		}
		private void fontOffsetDown(long param, bool useParam)
		{
		}
   
		private void fontCharSet(long param, bool useParam)
		{
			currentFont = SupportClass.Font(currentFont.Style, currentFont.Italic, currentFont.Underline, currentFont.Strikeout, currentFont.Size, currentFont.Unit, currentFont.Name);
		}

		private void fontPitch(long param, bool useParam)
		{
		}
		private void fontPanose(long param, bool useParam)
		{
		}
		private void fontName(long param, bool useParam)
		{
		}
		private void fontFamilyDefault(long param, bool useParam)
		{
		}
		private void fontFamilyRoman(long param, bool useParam)
		{
		}
		
		private void fontCodepage(long param, bool useParam)
		{
			codepage = (uint)param;
		}
  
		private void fontTable(long param, bool useParam)
		{
			currentFormat.mode = FONT_TABLE_MODE;
		}

		/// <summary>
		/// Switches to the default font only if its id is already in the font table. The long cast
		/// matches the key type used when fonts are added.
		/// </summary>
		private void defaultFont(long param, bool useParam)
		{
			defaultFontIndex = (int)param;
			if (defaultFontIndex < fontTableInternal.size ())
			{
				Font f = ((Font)fontTableInternal.get((long)defaultFontIndex));
				if (f != null)
				{
					currentFont = f;
				}
			}
		}

		private void bin(long param, bool useParam)
		{
			currentFormat.mode = BIN_MODE;
		}

		/// <summary>
		/// \langN is a Windows locale id. GetLocaleInfo with LOCALE_IDEFAULTANSICODEPAGE returns
		/// that locale's default ANSI code page as decimal digits. An empty result leaves the code
		/// page unchanged.
		/// </summary>
		private void lang(long param, bool useParam)
		{
			StringBuilder keyword = new StringBuilder(6);
			com.renvonix.utils.windows.Kernel32.GetLocaleInfo((uint)param, com.renvonix.utils.windows.Kernel32.LOCALE_IDEFAULTANSICODEPAGE, keyword, keyword.Capacity);
			long localCodepage = (keyword.ToString().Length > 0) ? long.Parse(keyword.ToString()) : 0;
			if (localCodepage != 0)
				this.fontCodepage(localCodepage, false);
		}

		/// <summary>
		/// Called with position on the first hex digit after \'. It reads four characters ahead to
		/// see whether a double-byte lead byte is followed by a second \'hh escape. If so, both
		/// bytes are decoded and position ends after the second escape. Otherwise position moves
		/// back two, so only one escape is consumed. A lead byte without a following escape
		/// produces no output.
		/// </summary>
		void getHexCodes()
		{
			byte  firstCode        = (byte)buffer[position++];
			byte  secondCode       = (byte)buffer[position++];
			byte  thirdCode        = (byte)buffer[position++];
			byte  fourthCode       = (byte)buffer[position++];
			
			int           firstDigit;
			int           secondDigit;
			int           thirdDigit;
			int           fourthDigit;
			firstDigit  = getHexValue ((char)firstCode);
			secondDigit = getHexValue ((char)secondCode);
			thirdDigit  = getHexValue ((char)thirdCode);
			fourthDigit = getHexValue ((char)fourthCode);
			
			// Two hex digits form one byte: '4' and '1' give (4 << 4) | 1 = 0x41.
			byte ch1 = (byte)((firstDigit << 4)  | secondDigit);
			byte ch2 = (byte)((thirdDigit << 4)  | fourthDigit);
			
			byte[] bytes = new byte[] {ch1};
			
			if(windows.Kernel32.IsDBCSLeadByteEx (codepage, ch1)) {
				if (thirdCode == '\\' && fourthCode == '\'') {
					thirdCode  = (byte)buffer[position++];
					fourthCode = (byte)buffer[position++];
					thirdDigit  = getHexValue ((char)thirdCode);
					fourthDigit = getHexValue ((char)fourthCode);
					ch2 = (byte)((thirdDigit << 4)  | fourthDigit);
					bytes = new byte[] {ch1, ch2};
				} else {
					position -= 2;
					return;
				}
			} else {
				position -= 2;
			}

			// The first call returns the length needed and the second does the conversion. buf[0],
			// the first byte of the converted output, is written as &#N;.
			int ucLength = windows.Kernel32.MultiByteToWideChar (codepage, 0, bytes, -1, null, 0);
			if (ucLength > 0) {
				byte [] buf = new byte[ucLength * 2];
				windows.Kernel32.MultiByteToWideChar (codepage, 0, bytes, -1, buf, ucLength);
				if (tempFontName == null)
					renderString ("&#" + buf[0] + ";");
				else
					tempFontName = tempFontName + "\\u" + buf[0];
			} else {
				// When conversion returns nothing, the raw bytes are used instead.
				for (int i = 0; i < bytes.Length; i++) {
					if (tempFontName == null)
						renderString ("&#" + bytes[0] + ";");
					else
						tempFontName += ((char)bytes[i]).ToString();
				}
			}
		}
		
		private void hex(long param, bool useParam)
		{
			getHexCodes();
		}

		private void par(long param, bool useParam)
		{
			result.Append("\r\n<BR>");
		}

		private void pard(long param, bool useParam)
		{
			currentFormat.textFormat = SupportClass.TextFormat.Left();
		}

		/// <summary>
		/// Reads the table itself, starting just after \colortbl and stopping at its closing brace.
		/// \redN, \greenN and \blueN set the components, matched without regard to case, and each
		/// ';' adds Color.FromArgb of them and resets all three to 0. Example:
		/// ;\red255\green0\blue0; adds black at index 0 and red at index 1.
		/// </summary>
		private void colorTable(long param, bool useParam)
		{
			currentFormat.mode = DEFINE_COLOR_MODE;
			char ch = buffer[position++];
			int red = 0;
			int green = 0;
			int blue = 0;
			while (ch != '}' && position < buffer.Length)
			{
				switch(ch)
				{
					case ';' :
						colorTableInternal.add(Color.FromArgb (red, green, blue));
						red = green = blue = 0;
						break;
					case '\\' :
						if (buffer.Substring(position, 3).ToUpper().Equals("red".ToUpper()))
						{
							position = position + 3;
							red = (int)parseNumeric();
						} else if (buffer.Substring(position, (position + 5)-position).ToUpper().Equals("green".ToUpper()))
						{
							position = position + 5;
							green = (int)parseNumeric();
						} else if (buffer.Substring(position, (position + 4)-position).ToUpper().Equals("blue".ToUpper()))
						{
							position = position + 4;
							blue = (int)parseNumeric();
						}
						
						break;
				}
				ch = buffer[position++];
			}
			// Leaves position on the '}' so that encode pops the group, which is in
			// DEFINE_COLOR_MODE.
			position--;
		}
   
		/// <summary>
		/// Reads a run of digits at position and leaves position on the first non-digit. It returns
		/// 0 without moving if no digit is there. Int64.Parse throws on a run too long for a long.
		/// </summary>
		private long parseNumeric()
		{
			string digits = string.Empty;
			char ch = buffer[position];

			// if the first character isn't numeric, return zero
			if (!char.IsDigit(ch))
				return 0;

			position++;
			while (char.IsDigit(ch))
			{
				digits = digits + ch;
				ch = buffer[position++];
			}
			position--;
			return Int64.Parse(digits);
		}

		/// <summary>
		/// \cfN indexes the table by position. A non-empty override colour wins over the table
		/// entry.
		/// </summary>
		private void foregroundColor(long param, bool useParam)
		{
			Color c = (Color)colorTableInternal.at((int)param);
			if (!c.IsEmpty)
			{
				currentColor = (!overrideTextColor.IsEmpty) ? overrideTextColor : c;
			}
		}

		private void backgroundColor(long param, bool useParam)
		{
			Color c = (Color)colorTableInternal.at((int)param);
			if (!c.IsEmpty)
			{
				currentBackColor = c;
			}
		}

		private void pict(long param, bool useParam)
		{
		}

		/// <summary>
		/// After \* (an ignorable destination such as {\*\generator ...}): when the destination's
		/// keyword has no processor, the rest of the group is skipped up to its closing brace, which
		/// is left to end the group as usual. Readers that do not know a starred destination must not
		/// show its text.
		/// </summary>
		private void splat(long param, bool useParam)
		{
			position = skipUnknownDestination(buffer, bufferLength, position, symbolTable);
		}

		/// <summary>
		/// The skip of splat, shared with RtfToMetafile's parser: returns the position of the
		/// group's closing brace when the starred destination at position has no processor in
		/// symbolTable, else position unchanged.
		/// </summary>
		internal static int skipUnknownDestination(string buffer, int bufferLength, int position, com.objectspace.jgl.HashMap symbolTable)
		{
			// Only a control word right after \* counts. Anything else, or a keyword found in the
			// table, leaves position unchanged.
			int scan = position;
			if (scan + 1 >= bufferLength || buffer[scan] != '\\' || !Char.IsLetter(buffer[scan + 1]))
				return position;
			int start = ++scan;
			while (scan < bufferLength && Char.IsLetter(buffer[scan]))
				scan++;
			if (symbolTable.get(buffer.Substring(start, scan - start)) != null)
				return position;
			// Scans from the backslash of the keyword and counts nested groups. A backslash skips
			// the next character, so escaped braces are not counted. Example: for \generator x{y}}
			// the '{' raises depth to 1, the first '}' brings it back to 0, and the second '}' is
			// returned. With no closing brace, the scan returns bufferLength.
			int depth = 0;
			while (position < bufferLength)
			{
				char ch = buffer[position];
				if (ch == '\\')
					position++;
				else if (ch == '{')
					depth++;
				else if (ch == '}' && depth-- == 0)
					return position;
				position++;
			}
			return position;
		}

		private void tab(long param, bool useParam)
		{
			// HTML collapses ordinary spaces, so a tab becomes eight non-breaking spaces.
			result.Append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
		}
		
		private void backWhack(long param, bool useParam)
		{
			renderString("\\");
		}

		private void leftBrace(long param, bool useParam)
		{
			renderString("{");
		}

		private void rightBrace(long param, bool useParam)
		{
			renderString("}");
		}		

		/// <summary>
		/// A negative N stands for N + 65536. Skips the \uc fallback characters after the \uN; a
		/// \'hh escape counts as one character.
		/// </summary>
		private void unicode(long param, bool useParam)
		{
			renderString ("&#" + (param < 0 ? param + 65536 : param) + ";");
			for (long i = 0; i < unicodeStepInternal && position < bufferLength; i++)
				position += (buffer[position] == '\\' && position + 1 < bufferLength && buffer[position + 1] == '\'') ? 4 : 1;
		}

		/// <summary>
		/// A character that is not a hex digit gives 0, so it decodes as a zero digit instead of
		/// raising an error.
		/// </summary>
		private char getHexValue(char ch)
		{
			switch (ch)
			{
				case '0':
					return (char)0 ;
				case '1':
					return (char)1 ;
				case '2':
					return (char)2 ;
				case '3':
					return (char)3 ;
				case '4':
					return (char)4 ;
				case '5':
					return (char)5 ;
				case '6':
					return (char)6 ;
				case '7':
					return (char)7 ;
				case '8':
					return (char)8 ;
				case '9':
					return (char)9 ;
				case 'a':
				case 'A':
					return (char)10 ;
				case 'b':
				case 'B':
					return (char)11 ;
				case 'c':
				case 'C':
					return (char)12 ;
				case 'd':
				case 'D':
					return (char)13 ;
				case 'e':
				case 'E':
					return (char)14 ;
				case 'f':
				case 'F':
					return (char)15 ;
				default:
					return (char)0 ;
			}
		}
   
		private void unicodeStep(long param, bool useParam)
		{
			unicodeStepInternal = param;
		}

		private void doubleQuote(long param, bool useParam)
		{
			renderString("\"");
		}
   
		/// <summary>
		/// True only when every bit of flag is set.
		/// </summary>
		private bool getFlag(int flag)
		{
			return ((formatFlags & flag) == flag);
		}
		
		private void  setFlag(int flag, bool value)
		{
			if (value)
				formatFlags |= flag;
			else
				formatFlags &= ~flag;
		}
		
		/// <summary>
		/// Preview entry point: reads the RTF file named by the second argument, loads it into the
		/// preview editor and shows the form. Reading stops at the first empty line, and the lines
		/// are joined without their line breaks.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			try
			{
				StringBuilder buffer = new StringBuilder();
				if (args != null && args.Length > 1)
				{
					System.IO.FileInfo file = new System.IO.FileInfo(args[1]);
					System.IO.StreamReader stream = new System.IO.StreamReader(file.FullName, System.Text.Encoding.Default);
					while (true)
					{
						string line = stream.ReadLine();
						
						if ((line == null) || (line.Length <= 0))
						{
							break;
						}
						buffer.Append(line.ToString());
					}
					stream.Close();
				}
				AxSHDocVw.AxWebBrowser  outputPanel = new AxSHDocVw.AxWebBrowser();
				outputPanel.BackColor	= System.Drawing.Color.White;
				outputPanel.Location	= new System.Drawing.Point(8, 158);
				outputPanel.Size		= new System.Drawing.Size(278, 138);
				outputPanel.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(OnDocumentComplete);

				RichTextBox rtfEdit         = new HTMLOutputRichEdit(outputPanel);
				rtfEdit.Location            = new System.Drawing.Point(8, 8); 
				rtfEdit.Size				= new System.Drawing.Size(278, 138); 
				rtfEdit.Font                = new System.Drawing.Font(new System.Drawing.FontFamily ("Arial"), 18);
				rtfEdit.Rtf                 = buffer.ToString();
				// Mono's RichTextBox raises no TextChanged when Rtf is set; an empty append raises it
				// there, and does nothing where setting Rtf already raised it.
				rtfEdit.AppendText("");
				Form f						= new RtfToHTMLForm(rtfEdit, outputPanel);
				f.Size						= new System.Drawing.Size(300, 300); 
				f.Text                      = "Rtf to HTML Parser";
				f.Controls.AddRange(new Control[] { outputPanel, rtfEdit } );

				// Changing Size after CreateControl raises OnResize with both controls attached,
				// which lays them out before the dialog is shown.
				f.CreateControl();
				f.Size                      = new System.Drawing.Size(300, 320); 
				f.ShowDialog();
			}
			catch (System.Exception e)
			{
				SupportClass.WriteStackTrace(e, Console.Error);
			}
		}

		/// <summary>
		/// Deletes the temporary .htm written by the preview once the browser has loaded it, using
		/// the reported URL as the file path.
		/// </summary>
		static void OnDocumentComplete (object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			System.IO.File.Delete ((string)e.uRL);
		}
	}
}
