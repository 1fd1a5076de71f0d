// Stands for the GDIPLUSUTILSLib COM interop types IGPContext/GPContextClass (a GDI+ helper that
// returns glyph outlines). Written from its only caller, com.renvonix.geometry.TextFigureUV, through
// com.renvonix.utils.GdiPlusContext; outlines come from System.Drawing's GraphicsPath.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;

namespace GDIPLUSUTILSLib
{
	public interface IGPContext
	{
		/// <summary>
		/// Fills glyphData (an int[]) with: the character count; per character its x advance and
		/// contour count; per contour its primitive count; per primitive its type (1 = polyline)
		/// and point count, then that many x,y pairs. Units are the font's size units, y up from
		/// the baseline.
		/// </summary>
		void getGlyphInformation(string text, long hFont, ref Array glyphData);
	}

	public class GPContextClass : IGPContext
	{
		private const int TT_PRIM_LINE = 1;

		public void getGlyphInformation(string text, long hFont, ref Array glyphData)
		{
			string familyName;
			float size;
			FontStyle style;
			fontFromHandle(new IntPtr(hFont), out familyName, out size, out style);

			System.Collections.Generic.List<int> data = new System.Collections.Generic.List<int>();
			data.Add(text.Length);
			using (FontFamily family = new FontFamily(familyName))
			using (Font pixelFont = new Font(family, size, style, GraphicsUnit.Pixel))
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
			{
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
				graphics.PageUnit = GraphicsUnit.Pixel;
				// Font units per em equal size here, so the ascent is scaled from design units.
				double ascent = size * family.GetCellAscent(style) / (double)family.GetEmHeight(style);

				foreach (char ch in text)
				{
					string glyph = ch.ToString();
					data.Add((int)Math.Round(graphics.MeasureString(glyph, pixelFont, PointF.Empty, format).Width));

					using (GraphicsPath path = new GraphicsPath())
					{
						path.AddString(glyph, family, (int)style, size, PointF.Empty, format);
						path.Flatten();
						addContours(data, path, ascent);
					}
				}
			}
			glyphData = data.ToArray();
		}

		/// <summary>
		/// Each closed figure of the flattened path becomes one contour with one polyline.
		/// </summary>
		private static void addContours(System.Collections.Generic.List<int> data, GraphicsPath path, double ascent)
		{
			int countIndex = data.Count;
			data.Add(0);
			if (path.PointCount == 0)
				return;

			PointF[] points = path.PathPoints;
			byte[] types = path.PathTypes;
			int contours = 0;
			int start = 0;
			for (int i = 1; i <= points.Length; i++)
			{
				if (i == points.Length || (types[i] & 0x07) == 0)
				{
					int count = i - start;
					if (count > 1)
					{
						data.Add(1);
						data.Add(TT_PRIM_LINE);
						data.Add(count);
						for (int p = start; p < i; p++)
						{
							data.Add((int)Math.Round(points[p].X));
							data.Add((int)Math.Round(ascent - points[p].Y));
						}
						contours++;
					}
					start = i;
				}
			}
			data[countIndex] = contours;
		}

		/// <summary>
		/// On Windows the handle is a GDI HFONT; under Mono, Font.ToHfont hands out the GDI+ font
		/// itself, which the flat API describes.
		/// </summary>
		private static void fontFromHandle(IntPtr handle, out string familyName, out float size, out FontStyle style)
		{
			try
			{
				using (Font font = Font.FromHfont(handle))
				{
					familyName = font.FontFamily.Name;
					size = font.Size;
					style = font.Style;
					return;
				}
			}
			catch (Exception)
			{
			}

			IntPtr family;
			check(GdipGetFamily(handle, out family));
			StringBuilder name = new StringBuilder(32);
			check(GdipGetFamilyName(family, name, 0));
			familyName = name.ToString();
			check(GdipGetFontSize(handle, out size));
			int fontStyle;
			check(GdipGetFontStyle(handle, out fontStyle));
			style = (FontStyle)fontStyle;
		}

		private static void check(int status)
		{
			if (status != 0)
				throw new ExternalException("GDI+ status " + status);
		}

		[DllImport("gdiplus", CharSet = CharSet.Unicode)]
		private static extern int GdipGetFamily(IntPtr font, out IntPtr family);

		[DllImport("gdiplus", CharSet = CharSet.Unicode)]
		private static extern int GdipGetFamilyName(IntPtr family, StringBuilder name, int language);

		[DllImport("gdiplus")]
		private static extern int GdipGetFontSize(IntPtr font, out float size);

		[DllImport("gdiplus")]
		private static extern int GdipGetFontStyle(IntPtr font, out int style);
	}
}
