/*
 * Holds shared font names, sizes and Font objects, read once from FontDescription when the class
 * is first used; the UI and text entries both come from DEFAULT_GUI, so they start out equal.
 */
namespace com.renvonix.utils
{
	using System;
	
	
	public class TextConstants
	{
		public static readonly System.String DEFAULT_UI_FONT_NAME = FontDescription.DEFAULT_GUI.FontName;
		public static float DEFAULT_UI_FONTSIZE = FontDescription.DEFAULT_GUI.SizeInPoints;
		public static System.Drawing.Font STANDARD_UI_FONT = FontDescription.DEFAULT_GUI.getFont();

		public static readonly System.String DEFAULT_TEXT_FONT_NAME = FontDescription.DEFAULT_GUI.FontName;
		public static float DEFAULT_TEXT_FONTSIZE = FontDescription.DEFAULT_GUI.SizeInPoints;
		public static System.Drawing.Font STANDARD_TEXT_FONT = FontDescription.DEFAULT_GUI.getFont();

		public static readonly System.String RENVONIX_SYMBOLS_FONT_NAME = FontDescription.RENVONIX_SYMBOLS.FontName;
		public static System.Drawing.Font RENVONIX_SYMBOL_FONT = FontDescription.RENVONIX_SYMBOLS.getFont();
		
		/// <summary>
		/// The private constructor keeps the class from being instantiated, so only the static
		/// members are used.
		/// </summary>
		private TextConstants()
		{
		}
	}
}
