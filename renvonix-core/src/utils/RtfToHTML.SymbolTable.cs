/*
 * Fills the keyword table that translateKeyword looks up. Each RTF control word or symbol, stored
 * without its backslash, maps to a SymbolProcessor, which gets the parsed number and a flag saying
 * whether a number was present. The constructor runs this once, so each converter has its own
 * table. A keyword missing from the table is ignored without error. Being listed still matters to
 * splat, which skips a starred group only when its keyword is absent, so a keyword listed here,
 * even one mapped to skip, keeps splat from skipping that group.
 */
using System.Windows.Forms;

namespace com.renvonix.utils
{
	public partial class RtfToHTML
	{
		/// <summary>
		/// buildSymbolTable
		/// Initializes the Symbol Table with a mapping between Keywords and the functions that handle them.
		/// <BR>
		/// Keywords that don't need to be handled are mapped to the <B>skip</B> method.
		/// By mapping these keywords to the skip method, we eliminate the need for large switch blocks.
		/// </summary>
		private void buildSymbolTable()
        { 
			symbolTable.add ("panose",new SymbolProcessor (fontPanose));
			symbolTable.add ("fcpg",new SymbolProcessor (fontCodepage));
			symbolTable.add ("fnil",new SymbolProcessor (fontFamilyDefault));
			symbolTable.add ("froman",new SymbolProcessor (fontFamilyRoman));
			// Lookup uses the exact key, and parseKeyword reads the whole run of letters before
			// looking it up, so \fs24 finds fs with parameter 24, not f.
			symbolTable.add ("f",new SymbolProcessor (font));
			// fs counts half-points: fontSize halves its parameter, so \fs24 gives a 12-point
			// font, times zoom.
			symbolTable.add ("fs",new SymbolProcessor (fontSize));
			symbolTable.add ("fname",new SymbolProcessor (fontName));
			symbolTable.add ("fcharset",new SymbolProcessor (fontCharSet));
			// fonttbl puts the current group into font table mode. A following \fN then starts a
			// font definition, and encode reads the face name up to ';'.
			symbolTable.add ("fonttbl",new SymbolProcessor (fontTable));
			// colortbl reads the whole colour table itself, up to the closing brace, instead of
			// going through further table lookups.
			symbolTable.add ("colortbl",new SymbolProcessor (colorTable));
			// cf and cb index colorTableInternal by position, so \cf1 picks the colour added at
			// the second ';' of the table.
			symbolTable.add ("cf",new SymbolProcessor (foregroundColor));
			symbolTable.add ("cb",new SymbolProcessor (backgroundColor));
			// par writes a line break. pard only resets the text format and writes no markup.
			symbolTable.add ("par",new SymbolProcessor (par));
			symbolTable.add ("pard",new SymbolProcessor (pard));
			// b, i and ul switch on whether a number is present, not on its value: a bare \b opens
			// <B>, and any number, even \b1, closes it.
			symbolTable.add ("b",new SymbolProcessor (bold));
			symbolTable.add ("ul",new SymbolProcessor (underline));
			// ulnone always closes underline, whatever the parameter.
			symbolTable.add ("ulnone",new SymbolProcessor (underlineNone));
			symbolTable.add ("i",new SymbolProcessor (italic));
			// qc opens <CENTER>. ql and qr map to empty methods and write nothing.
			symbolTable.add ("qc",new SymbolProcessor (center));
			symbolTable.add ("ql",new SymbolProcessor (left));
			symbolTable.add ("qr",new SymbolProcessor (right));
			symbolTable.add ("tab",new SymbolProcessor (tab));
			// Both curly-quote keywords render as a straight double quote.
			symbolTable.add ("ldblquote",new SymbolProcessor (doubleQuote));
			symbolTable.add ("rdblquote",new SymbolProcessor (doubleQuote));
			// bin only switches the group to binary mode. encode then copies characters until a
			// brace or a backslash, and the byte count in the parameter is not read.
			symbolTable.add ("bin",new SymbolProcessor (bin));
			// The hex escape \'hh: hex calls getHexCodes, which reads the digits right after the
			// quote.
			symbolTable.add ("'",new SymbolProcessor (hex));
			symbolTable.add ("uc",new SymbolProcessor (unicodeStep));
			symbolTable.add ("u",new SymbolProcessor (unicode));
			// The control symbols \{, \} and \\ print the literal character.
			symbolTable.add ("{",new SymbolProcessor (leftBrace));
			symbolTable.add ("}",new SymbolProcessor (rightBrace));
			symbolTable.add ("\\",new SymbolProcessor (backWhack));
			// lang looks up the default ANSI code page of the language, and later hex escapes are
			// decoded with it.
			symbolTable.add ("lang",new SymbolProcessor (lang));
			symbolTable.add ("li",new SymbolProcessor (skip));
			symbolTable.add ("ri",new SymbolProcessor (skip));
			symbolTable.add ("fi",new SymbolProcessor (skip));
			symbolTable.add ("cols",new SymbolProcessor (skip));
			symbolTable.add ("sbknone",new SymbolProcessor (skip));
			symbolTable.add ("sbkcol",new SymbolProcessor (skip));
			symbolTable.add ("sbkeven",new SymbolProcessor (skip));
			symbolTable.add ("sbkodd",new SymbolProcessor (skip));
			symbolTable.add ("sbkpage",new SymbolProcessor (skip));
			symbolTable.add ("pgnx",new SymbolProcessor (skip));
			symbolTable.add ("pgny",new SymbolProcessor (skip));
			symbolTable.add ("pgndec",new SymbolProcessor (skip));
			symbolTable.add ("pgnucrm",new SymbolProcessor (skip));
			symbolTable.add ("pgnlcrm",new SymbolProcessor (skip));
			symbolTable.add ("pgnucltr",new SymbolProcessor (skip));
			symbolTable.add ("pgnlcltr",new SymbolProcessor (skip));
			symbolTable.add ("qj",new SymbolProcessor (skip));
			symbolTable.add ("paperw",new SymbolProcessor (skip));
			symbolTable.add ("paperh",new SymbolProcessor (skip));
			symbolTable.add ("margl",new SymbolProcessor (skip));
			symbolTable.add ("margr",new SymbolProcessor (skip));
			symbolTable.add ("margt",new SymbolProcessor (skip));
			symbolTable.add ("margb",new SymbolProcessor (skip));
			symbolTable.add ("pgnstart",new SymbolProcessor (skip));
			symbolTable.add ("facingp",new SymbolProcessor (skip));
			symbolTable.add ("landscape",new SymbolProcessor (skip));
			symbolTable.add ("\0x0a",new SymbolProcessor (skip));
			symbolTable.add ("\0x0d",new SymbolProcessor (skip));
			symbolTable.add ("author",new SymbolProcessor (skip));
			symbolTable.add ("buptim",new SymbolProcessor (skip));
			symbolTable.add ("comment",new SymbolProcessor (skip));
			symbolTable.add ("creatim",new SymbolProcessor (skip));
			symbolTable.add ("doccomm",new SymbolProcessor (skip));
			symbolTable.add ("footer",new SymbolProcessor (skip));
			symbolTable.add ("footerf",new SymbolProcessor (skip));
			symbolTable.add ("footerl",new SymbolProcessor (skip));
			symbolTable.add ("footerr",new SymbolProcessor (skip));
			symbolTable.add ("footnote",new SymbolProcessor (skip));
			symbolTable.add ("ftncn",new SymbolProcessor (skip));
			symbolTable.add ("ftnsep",new SymbolProcessor (skip));
			symbolTable.add ("ftnsepc",new SymbolProcessor (skip));
			symbolTable.add ("header",new SymbolProcessor (skip));
			symbolTable.add ("headerf",new SymbolProcessor (skip));
			symbolTable.add ("headerl",new SymbolProcessor (skip));
			symbolTable.add ("headerr",new SymbolProcessor (skip));
			symbolTable.add ("info",new SymbolProcessor (skip));
			symbolTable.add ("keywords",new SymbolProcessor (skip));
			symbolTable.add ("operator",new SymbolProcessor (skip));
			symbolTable.add ("pict",new SymbolProcessor (pict));
			symbolTable.add ("printim",new SymbolProcessor (skip));
			symbolTable.add ("private1",new SymbolProcessor (skip));
			symbolTable.add ("revtim",new SymbolProcessor (skip));
			symbolTable.add ("rxe",new SymbolProcessor (skip));
			symbolTable.add ("stylesheet",new SymbolProcessor (skip));
			// * goes to splat, which skips the whole group of a starred destination whose keyword
			// is not in this table.
			symbolTable.add ("*",new SymbolProcessor (splat));
			symbolTable.add ("subject",new SymbolProcessor (skip));
			symbolTable.add ("tc",new SymbolProcessor (skip));
			symbolTable.add ("title",new SymbolProcessor (skip));
			symbolTable.add ("txe",new SymbolProcessor (skip));
			symbolTable.add ("xe",new SymbolProcessor (skip));

		}
	}
}
