/*
 * Describes a font as serializable fields (face name, size, units, FontStyle flags, decoration
 * flags, character set, orientation) and builds GDI+ Font objects from them through
 * SupportClass.Font. Constructors given a Font or a non-World unit, and the SizeInPoints setter,
 * convert the size into World units by building a temporary Font and storing the negated LOGFONT
 * height. The point size is kept in a non-serialized cache that the Size setter resets to 0 and
 * SizeInPoints refills on demand. The static constructor builds DEFAULT_GUI from the Windows Forms
 * default font, then derives two copies that differ only in face name.
 */
using System;
using System.Drawing;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{
	
	[Serializable]
	public class FontDescription
	{
		private String getValidFontName(String fontName)
		{
			// Keeps only the text before the first NUL character, e.g. "Arial\0xyz" becomes
			// "Arial"; a name without NUL is returned as is.
			int index = fontName.IndexOf('\0');
			if (index != - 1)
			{
				return fontName.Substring(0, index);
			}
			else
			{
				return fontName;
			}
		}
		public const int ORIENTATION_NORMAL = 1;
		public const int ORIENTATION_MIRRORED = 2;
		/// <summary> Weights are FontStyle values (see getFont). </summary>
		public const int NORMAL = (int) FontStyle.Regular;
		public const int BOLD = (int) FontStyle.Bold;
		/// <summary> Units value for a size given in pixels. </summary>
		public const int SIZE_IN_PIXELS = (int) GraphicsUnit.Pixel;
		public static FontDescription DEFAULT_GUI;
		public static FontDescription RENVONIX_SYMBOLS;
		
		/// <summary> The unicode capable font.</summary>
		public static FontDescription DEFAULT_UNICODE;
		
		private const long serialVersionUID = - 4448313177969433612L;
		private const String INVALID_STRING = "\0";
		
		private System.String fontName;
		
		private float size;
		
		private int units;
		private int weight;
		private bool italic;
		private bool underline;
		private bool strikeOut;
		private int charSet;
		private int orientation;
		
		/// <summary>Cached size in points, 0 when not yet calculated </summary>
		[NonSerialized()]
		private float sizeInPoints;
		
		/// <summary>
		/// Weight 0 is FontStyle.Regular, and DPI scaling is on, so at 120 dpi the stored size
		/// becomes 12 * 120 / 96 = 15.
		/// </summary>
		public FontDescription()
			: this("Arial", 12.0f, (int) GraphicsUnit.World, true, 0, false, false, false, 1, 0)
		{
		}
		
		public FontDescription(float sizeFactor)
			: this("Arial", 12.0f * sizeFactor, (int) GraphicsUnit.World, true, 0, false, false, false, 1, 0)
		{
		}
		
		/// <summary>
		/// Scaling is off because the source size is already in device units; the point-size cache
		/// is not copied and is recomputed on first use.
		/// </summary>
		public FontDescription(FontDescription source)
			: this(source.fontName, source.size, source.units, false, source.weight, source.italic, source.underline, source.strikeOut, source.charSet, source.orientation)
		{
		}
		
		public FontDescription(Font font)
		{
			LOGFONT lf = new LOGFONT();
			font.ToLogFont(lf);
			
			this.fontName = getValidFontName(font.Name);
			// A negative LOGFONT height gives the character height, so negating it yields a
			// positive World size.
			this.size = - lf.lfHeight;
			this.units = (int) GraphicsUnit.World;
			// The whole FontStyle bit set is stored, so bold, italic and other style bits travel
			// together in weight.
			this.weight = (int) font.Style;
			this.italic = font.Italic;
			this.underline = font.Underline;
			this.strikeOut = font.Strikeout;
			this.charSet = font.GdiCharSet;
			this.orientation = lf.lfEscapement * 10;
		}
		
		public FontDescription(System.String fontName, float size, int units, bool needsDpiScaling, int weight, bool italic, bool underline, bool strikeOut, int charSet, int orientation)
		{
			this.fontName = getValidFontName(fontName);
			this.size = size;
			this.units = units;
			this.weight = weight;
			this.italic = italic;
			this.underline = underline;
			this.strikeOut = strikeOut;
			this.charSet = charSet;
			this.orientation = orientation;
			
			// For a size in points or another unit, the font is realised once so that its point
			// size can be cached and the size replaced by the device height GDI reports.
			if (units != (int) System.Drawing.GraphicsUnit.World)
			{
				// size is not in display coordinates.  We stash the actual size in
				// points and set up the font size in device coordinates.
				Font font = getFont();
				sizeInPoints = font.SizeInPoints;
				{
					LOGFONT lf = new LOGFONT();
					font.ToLogFont(lf);
					this.size = - lf.lfHeight;
					this.units = (int) GraphicsUnit.World;
				}
				// The temporary Font is only used to read metrics, so it is disposed here.
				font.Dispose();
			}
			else
			{
				// Going through the Size setter also clears the point-size cache.
				if (needsDpiScaling)
				{
					// Fonts are defined at 96 dpi.
					Size = size * System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero).DpiY / 96;
				}
			}
		}
		
		/// <summary>
		/// The default constructor's DPI-scaled Arial size is overwritten by the property copies,
		/// and Units is assigned after Size.
		/// </summary>
		public virtual FontDescription copy()
		{
			FontDescription newFont = new FontDescription();
			newFont.FontName = FontName;
			newFont.Size = Size;
			newFont.Units = Units;
			newFont.Weight = Weight;
			newFont.Italic = Italic;
			newFont.Underline = Underline;
			newFont.StrikeOut = StrikeOut;
			newFont.setCharacterSet(getCharacterSet());
			newFont.Orientation = Orientation;
			
			return newFont;
		}
		
		public  override bool Equals(System.Object obj)
		{
			if (!(obj is FontDescription))
				return false;
			
			FontDescription fd = (FontDescription) obj;
			// Names are compared ordinally, so case differences make two descriptions unequal;
			// units is not part of the comparison.
			return ((System.String.CompareOrdinal(fontName, fd.fontName) == 0) && (size == fd.size) && (weight == fd.weight) && (italic == fd.italic) && (underline == fd.underline) && (strikeOut == fd.strikeOut) && (charSet == fd.charSet) && (orientation == fd.orientation));
		}
		
		public virtual System.String FontName
		{
			get
			{
				return fontName;
			}
			
			set
			{
				this.fontName = getValidFontName(value);
			}
			
		}
		
		public virtual int getCharacterSet()
		{
			return charSet;
		}
		
		
		public virtual Font getFont()
		{
			return getFont(1.0);
		}
		
		public virtual Font getFont(double scale)
		{
			// The stored size is multiplied by scale before the Font is built, e.g. size 16 with
			// scale 1.5 gives 24.
			return SupportClass.Font((FontStyle) weight, italic, underline, strikeOut, (float) (size * scale), (GraphicsUnit) units, fontName);
		}
		
		// this returns the hashCode value for this object.
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public virtual bool Italic
		{
			get
			{
				return italic;
			}
			
			set
			{
				this.italic = value;
			}
			
		}
		
		public virtual int Orientation
		{
			get
			{
				return orientation;
			}
			
			set
			{
				this.orientation = value;
			}
			
		}
		
		public virtual FontFamily RealizedMetrics
		{
			get
			{
				// The family is read from a temporary Font, which is disposed before the family is
				// returned.
				Font font = getFont();
				FontFamily realizedFamily = font.FontFamily;
				font.Dispose();
				return realizedFamily;
			}
			
		}
		
		/// <summary> Define the desired character set and return the proven character set.
		/// 
		/// </summary>
		/// <param name="charSet">- desired character set</param>
		/// <returns> proven character set (not yet)
		/// </returns>
		public virtual int setCharacterSet(int charSet)
		{
			// The stored value is returned unchanged; no check against available character sets is
			// made.
			return this.charSet = charSet;
		}
		
		public virtual float Size
		{
			get
			{
				return size;
			}
			
			set
			{
				this.size = value;
				// Zero marks the cache as stale, so the next SizeInPoints read realises a font
				// again.
				sizeInPoints = 0;
			}
			
		}
		
		public virtual float SizeInPoints
		{
			get
			{
				// Zero doubles as "not computed", so a font whose point size really is 0 is
				// recomputed on every read.
				if (sizeInPoints == 0)
				{
					// Need to calculate and cache it.
					Font font = getFont();
					sizeInPoints = font.SizeInPoints;
					font.Dispose();
				}
				return sizeInPoints;
			}
			
			set
			{
				// A value of 0 is ignored; otherwise the size is set in points, converted to a
				// World height through LOGFONT and the given value cached.
				if (value != 0)
				{
					this.units = (int) System.Drawing.GraphicsUnit.Point;
					this.size = value;
					Font font = getFont();
					{
						LOGFONT lf = new LOGFONT();
						font.ToLogFont(lf);
						this.size = - lf.lfHeight;
						this.units = (int) GraphicsUnit.World;
					}
					font.Dispose();
					sizeInPoints = value;
				}
			}
			
		}
		
		public virtual bool StrikeOut
		{
			get
			{
				return strikeOut;
			}
			
			set
			{
				this.strikeOut = value;
			}
			
		}
		
		public virtual bool Underline
		{
			get
			{
				return underline;
			}
			
			set
			{
				this.underline = value;
			}
			
		}
		
		public virtual int Units
		{
			get
			{
				return units;
			}
			
			set
			{
				this.units = value;
			}
			
		}
		
		public virtual int Weight
		{
			get
			{
				return weight;
			}
			
			set
			{
				this.weight = value;
			}
			
		}
		/// <summary>
		/// DEFAULT_GUI must exist before the other two, since both are copied from it before their
		/// face names are changed.
		/// </summary>
		static FontDescription()
		{
			DEFAULT_GUI = new FontDescription(System.Windows.Forms.Control.DefaultFont);
			
			RENVONIX_SYMBOLS = new FontDescription(DEFAULT_GUI);
			RENVONIX_SYMBOLS.FontName = "Renvonix Symbols";
			
			DEFAULT_UNICODE = new FontDescription(DEFAULT_GUI);
            DEFAULT_UNICODE.FontName = "Arial Unicode MS";
        }
    }
}
