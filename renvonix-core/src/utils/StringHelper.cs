/*
 * Builds RTF text from styled pieces and offers small string and resource-lookup helpers. A caller
 * creates a TextInfo with an alignment and codepage, adds TextMarkup pieces in display order, then
 * reads AsRTF. Each add records the piece's font and color, so the font and color tables written
 * in the header hold every entry the body refers to by position. TextMarkup.toRTF writes one
 * piece's style switches and escaped characters, reading them through TextStream. The static
 * methods replace substrings, test for non-blank text, and look up a localized string through
 * several fallback kinds, removing '&' from the result.
 */
using System.Text;

using com.renvonix.executive.locale;

using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary> A static class that provides the routines necessary to access the Renvonix legacy text, allowing
	/// manipulation from Java.
	/// </summary>
	public sealed class StringHelper
	{
		public const int RTF_FORMAT = 0;
		public const int MTEXT_FORMAT = 1;
		
		/// <summary>
		/// Alignment codes; generateViewkind writes \qc for CENTER, \qr for RIGHT and no tag for
		/// LEFT or any other value, which leaves RTF's default left alignment.
		/// </summary>
		public const int CENTER = 2;
		public const int RIGHT = 1;
		public const int LEFT = 0;

		public const int STACKED_NORMAL = 0;
		public const int STACKED_OVER = 1;
		public const int STACKED_UNDER = 2;
		
		private StringHelper() {}
		
		
		public class TextInfo
		{
		    /// <summary>
		    /// Pairs of font name and charset; entry 0 is the default font added by the
		    /// constructor, and each entry's position becomes its \f number in the font table.
		    /// </summary>
		    private readonly Array fonts = new Array();


            /// <summary>
            /// Pairs of packed color and RTF color entry; position i is written as color i+1,
            /// because the color table opens with an empty auto entry.
            /// </summary>
            private readonly Array colors = new Array();


            private readonly Array textMarkups = new Array();
		    private int alignment;
			private uint codepage;
			private int stackingCode;

		    /// <summary>
		    /// Copies only alignment and codepage; the copy starts with the default font and color
		    /// and none of the source's markups or stacking code.
		    /// </summary>
		    public TextInfo (TextInfo copy):this(copy.alignment, copy.codepage)
			{
			}

		    public TextInfo(int alignment, uint codepage)
			{
				this.alignment = alignment;
				this.codepage = codepage;
			    fonts.add(new Pair("Arial Unicode MS", RichTextHelper.getCharSetForCodepage(codepage)));
			    // Seeding font 0 and black as color 1 backs the \deff0 and \cf1 defaults in the
			    // RTF and the fallbacks of getFontIndex and unstyled markups.
			    colors.add(new Pair(0, "\\red0\\green0\\blue0"));
			}
			
			public void  add(TextMarkup textMarkup)
			{
				Pair font = new Pair(textMarkup.fontName, textMarkup.charSet);
				if (!fonts.contains(font))
					fonts.add(font);
				textMarkups.add(textMarkup);
				if (textMarkup.hasColor())
				{
					string colorUnit = "\\red" + textMarkup.Red + "\\green" + textMarkup.Green + "\\blue" + textMarkup.Blue;
					Pair color = new Pair(textMarkup.color, colorUnit);
					int colorIndex = colors.indexOf(color);
					// A color not yet in the table is appended, taking the list size before the
					// append as its index. Example: the first markup with color 0x336699 finds no
					// match in the one-entry list, gets index 1 and is written as \cf2.
					if (colorIndex == - 1)
					{
						colorIndex = colors.size();
						colors.add(color);
					}
					// The +1 skips the empty auto entry that generateColorTable writes first;
					// markups with color 0 keep their default of 1, the seeded black.
					textMarkup.ColorIndex = colorIndex + 1;
				}
			}
			
			public string getAsMtext(double baseTextHeight)
			{
                return "";
            }
			
			public string AsRTF
			{
				get
				{
					StringBuilder stringBuf = new StringBuilder();
					// The tables are written before the body because the body selects fonts and
					// colors by their table positions.
					stringBuf.Append("{\\rtf1\\ansi\\ansicpg");
					stringBuf.Append(codepage);
					stringBuf.Append("\\deff0\\deflang");
					stringBuf.Append(RichTextHelper.getLangForCodepage(codepage));
					stringBuf.Append("{");
					stringBuf.Append(generateFontTable());
					stringBuf.Append("}");
					stringBuf.Append(generateColorTable());
					stringBuf.Append(generateViewkind());
					stringBuf.Append("}");
					return stringBuf.ToString();
				}
				
			}
			public int StackingCode
			{
				get
				{
					return stackingCode;
				}
				
				set
				{
					stackingCode = value;
				}
			}
		    public Sequence TextMarkups => textMarkups;

		    private string generateColorTable()
			{
				StringBuilder stringBuf = new StringBuilder("{\\colortbl ;");
				for (int i = 0; i < colors.size(); i++)
				{
					string colorUnit = (string) ((Pair) colors.at(i)).second;
					stringBuf.Append(colorUnit);
					stringBuf.Append(";");
				}
				stringBuf.Append("}");
				
				return stringBuf.ToString();
			}
			
			private string generateFontTable()
			{
				// Each entry becomes {\fN\fnil\fcharsetC Name;} with N the list position, which
				// getFontIndex returns for the same name.
				StringBuilder stringBuf = new StringBuilder("\\fonttbl");
				for (int i = 0; i < fonts.size(); i++)
				{
					Pair font = (Pair) fonts.at(i);
					string fontName = (string) font.first;
					
					stringBuf.Append("{\\f");
					stringBuf.Append(i);
					stringBuf.Append("\\fnil\\fcharset");
					stringBuf.Append((int) font.second);
					stringBuf.Append(" ");
					stringBuf.Append(fontName);
					stringBuf.Append(";}");
				}
				
				return stringBuf.ToString();
			}
			
			private string generateViewkind()
			{
				StringBuilder stringBuf = new StringBuilder();
				string alignTag = "";
				if (alignment == CENTER)
				{
					alignTag = "\\qc";
				}
				else if (alignment == RIGHT)
				{
					alignTag = "\\qr";
				}
				stringBuf.Append("\\viewkind4\\uc1\\lang");
				stringBuf.Append(RichTextHelper.getLangForCodepage(codepage));
				stringBuf.Append("\\pard");
				stringBuf.Append(alignTag);
				stringBuf.Append("\\cf1");
				// Each markup selects its font by table position and its size; RTF reads the \fs
				// value in half-points, and the size is written unchanged.
				for (int i = 0; i < textMarkups.size(); i++)
				{
					TextMarkup textMarkup = (TextMarkup) textMarkups.at(i);
					int fontIndex = getFontIndex(textMarkup.fontName);
					int fontSize = textMarkup.fontSize;
					
					stringBuf.Append("\\f");
					stringBuf.Append(fontIndex);
					stringBuf.Append("\\fs");
					stringBuf.Append(fontSize);
					stringBuf.Append(" ");

					stringBuf.Append(textMarkup.toRTF(codepage));
				}
				
				stringBuf.Append("\\par");
				
				return stringBuf.ToString();
			}

			/// <summary>
			/// Matches on name only, so with one name listed under two charsets the first entry
			/// wins; a name not listed falls back to font 0.
			/// </summary>
			private int getFontIndex(string fontName)
			{
				for (int i = 0; i < fonts.size(); i++)
				{
					if (fontName.Equals((string) ((Pair) fonts.at(i)).first))
						return i;
				}
				return 0;
			}
		}
		
		public class TextMarkup
		{
			private string textData;
			public readonly int fontSize;
			public readonly string fontName;
			public readonly bool bold, italics, underline, strikeout;
			public readonly int verticalOffset;
			public readonly int charSet;
			/// <summary>
			/// Packed as 0xRRGGBB: Red, Green and Blue take out the three bytes, so 0x336699 gives
			/// 51, 102 and 153. Zero means no color of its own.
			/// </summary>
			public readonly int color;
			public TextMarkup(string textData, int fontSize, string fontName, bool bold, bool italics, bool underline, bool strikeout, int charSet, int color):this(textData, fontSize, fontName, bold, italics, underline, strikeout, 0, charSet, color)
			{
			}

		    public int colorIndex = 1;

            public TextMarkup(string textData, int fontSize, string fontName, bool bold, bool italics, bool underline, bool strikeout, int verticalOffset, int charSet, int color)
			{
				this.textData = textData;
				this.fontSize = fontSize;
				this.fontName = fontName;
				this.bold = bold;
				this.italics = italics;
				this.underline = underline;
				this.strikeout = strikeout;
				this.charSet = charSet;
				this.color = color;
				this.verticalOffset = verticalOffset;
			}
			
			public int Blue
			{
				get
				{
					return color & 0xff;
				}
				
			}
			public int ColorIndex
			{
				set
				{
					this.colorIndex = value;
				}
				
			}
			public int Green
			{
				get
				{
					return (color >> 8) & 0xff;
				}
				
			}
			public bool hasColor()
			{
				return color != 0;
			}
			public int Red
			{
				get
				{
					return (color >> 16) & 0xff;
				}
				
			}
			public string toRTF(uint codepage)
			{
				TextStream stream = new TextStream(textData);
				StringBuilder buf = new StringBuilder();
				StringBuilder endTag = new StringBuilder();
				// Each style switch opened here has its closing switch added to endTag, which is
				// written after the text so the style ends with this piece.
				if (bold)
				{
					buf.Append("\\b");
					endTag.Append("\\b0");
				}
				if (italics)
				{
					buf.Append("\\i");
					endTag.Append("\\i0");
				}
				if (underline)
				{
					buf.Append("\\ul");
					endTag.Append("\\ulnone");
				}
				if (strikeout)
				{
					buf.Append("\\strike");
					endTag.Append("\\strike0");
				}
				
				if (verticalOffset != 0)
				{
					buf.Append((verticalOffset > 0?"\\up":"\\dn") + (System.Math.Abs(verticalOffset)) + " ");
					endTag.Append("\\up0 ");
				}
				
				buf.Append("\\cf" + colorIndex);
				buf.Append(" ");
				while (stream.hasMoreChar())
				{
					char c = stream.Char;
					if (c == '\n')
					{
						buf.Append("\n\r\\par ");
					}
					else if (c > 0xff)
					{
						System.Int32 unicode = System.BitConverter.ToInt32(new UTF32Encoding().GetBytes(c + ""), 0);
						buf.Append("\\u");
						buf.Append(unicode);
						//dialog would crash if there are no symblols at the end - need to put in something.
						buf.Append("?");
					}
					else if (c == '\\' || c == '{' || c == '}')
					{
						// Backslash and braces are RTF control characters and must be escaped to
						// appear as text.
						buf.Append('\\');
						buf.Append(c);
					}
					else
						buf.Append(c);
				}
				buf.Append(endTag.ToString());
				return buf.ToString();
			}
			
		}
		
		public class TextStream
		{
			/// <summary>
			/// Returns the character at the current position and then advances; reading past the
			/// end throws, so callers check hasMoreChar first.
			/// </summary>
			public char Char
			{
				get
				{
					//Stacking code will be already handled by caller.
					if (__index < text.Length && __index >= 0)
						return text[__index++];
					
					throw new System.SystemException("index out of bound in getChar () index;  " + __index + " for textStream   " + text);
				}
				
			}
			private string text;
			private int __index;
			public TextStream(string text)
			{
				this.text = text;
			}
			public bool hasMoreChar()
			{
				return __index < text.Length;
			}
			public void  unGetChar()
			{
				__index--;
			}
		}
		
		
		public static string stringReplace(string source, string stringToBeReplaced, string replaceWithString)
		{
			// Replaces each non-overlapping occurrence from left to right by recursing on the text
			// after the match, so inserted text is never scanned again; stringReplace("a-b-c",
			// "-", "+") gives "a+b+c", one recursion level per match.
			int index = source.IndexOf(stringToBeReplaced);
			
			if (index >= 0)
			{
				string first = source.Substring(0, (index) - (0));
				string last = stringReplace(source.Substring((index) + (stringToBeReplaced.Length), (source.Length) - ((index) + (stringToBeReplaced.Length))), stringToBeReplaced, replaceWithString);
				
				return first + replaceWithString + last;
			}
			else
				return source;
		}
		
		public static bool containsCharacters(string inputString)
		{
			// Only spaces and newlines count as blank, so a tab or carriage return makes the
			// result true; an empty string gives false.
			bool yesOrNo = false;
			StringBuilder buffer = new StringBuilder(inputString);
			for (int i = 0; i < buffer.Length; i++)
			{
				char currentChar = buffer[i];
				if ((currentChar != ' ') && (currentChar != '\n'))
				{
					yesOrNo = true;
					break;
				}
			}
			return yesOrNo;
		}
		/// <summary>
		/// This will return the localized value for the incoming resourceID throwing out little things that won't be used (i.e. '&' and anything with less than 2 char).
		/// This method is simply a wrapper on LString.getLocalizedString, it foces '&' removal and strips trailing spaces.
		/// </summary>
		/// <param name="resourceID">The resource string to search for localization.</param>
		/// <returns>The localized value for resourceId clean of specified tokens.</returns>
		public static string parseResourceString(string resourceID, LStringToken preferred = LStringToken.MenuText)
		{
			// The preferred kind is tried first, then a fixed order of other kinds, then the
			// lookup without a kind; the first non-empty result wins, and if none is found the
			// resource ID itself is returned with ampersands left in.
			string initialString = LString.getLocalizedString(resourceID, preferred);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.MenuText);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.PopupMenuText);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.ToolbarHint);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.StatusBarHint);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.RibbonButtonText);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID, LStringToken.RibbonHintCaption);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			initialString = LString.getLocalizedString(resourceID);
			if (!string.IsNullOrEmpty(initialString))
				return stripAmpersands(initialString);

			return resourceID;
		}

		public static string stripAmpersands(string str)
		{
			// Null or empty input gives null rather than an empty string.
			if (string.IsNullOrEmpty(str))
				return null;

			return str.Replace("&", "");
		}
	}
}
