using com.renvonix.utils.windows;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing;
using System;
using com.renvonix.executive.locale;
using System.Collections.Generic;


namespace com.renvonix.utils {
    public class ImageHelper {
        /// <summary>
        /// Cursor images mark recolourable pixels with REPLACEMENT_TARGET_COLOR; only exact ARGB
        /// matches are replaced.
        /// </summary>
        public static readonly Color INVERTED_CURSOR_COLOR = Color.FromArgb(255,242,244,243);
        public static readonly Color REPLACEMENT_TARGET_COLOR = Color.FromArgb(255,255,0,167);
        /// <summary>
        /// Cursors built for the current colour, keyed by cursor Tag; a null value records that a
        /// cursor has no pixels to recolour.
        /// </summary>
        private static Dictionary<string, Cursor> cursorCache = new Dictionary<string, Cursor>();
        private static Color previousColor = REPLACEMENT_TARGET_COLOR;

        static ImageHelper() {
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
        }

        public static bool ColorEquals(Color a, Color b) {
            return a.ToArgb().Equals(b.ToArgb());
        }

        /// <param name="xHotSpot">The column that the cursor "pointer" is on in this image.</param>
        /// <param name="yHotSpot">The row that the cursor "pointer" is on in this image.</param>
        /// <param name="cursorID">Pass in a unique ID if you wish to reuse this cursor.</param>
        public static Cursor CreateCursor(Bitmap bmp, int xHotSpot, int yHotSpot, string cursorID = null) {
            // GetHicon makes a temporary icon handle; it is destroyed once CreateIconIndirect has
            // built a separate cursor handle from its info.
            IntPtr hIcon = IntPtr.Zero;
            try {
                hIcon = bmp.GetHicon();
                IconInfo tmp = new IconInfo();
                User32.GetIconInfo(hIcon, ref tmp);
                tmp.xHotspot = xHotSpot;
                tmp.yHotspot = yHotSpot;
                // fIcon false makes CreateIconIndirect build a cursor that honours the hotspot.
                tmp.fIcon = false;
                return new Cursor(User32.CreateIconIndirect(ref tmp)) { Tag = cursorID };
            } finally {
                if (hIcon != IntPtr.Zero) {
                    User32.DestroyIcon(hIcon);
                }
            }
        }

        /// <exception cref="ArgumentException">Throws if either the width or height is greater than the graphics device can handle.</exception>
        public static Bitmap SafeCreateBitmap(int width, int height) {
            Bitmap image = null;
            try {
                image = new Bitmap(width, height);
            } catch (ArgumentException) {
                // When using RDP in some configurations, our images exceed the available VRAM on the server.  
                // Gracefully handle this.
                if (width < 10 || height < 10) {
                    return null;
                }
                return SafeCreateBitmap((int)(width * .5), (int)(height * .5));
            }
            return image;
        }

        /// <param name="baseCursor">Cursor who's design will be updated to use user's color scheme.</param>
        public static Cursor getColorziedCursor(Cursor baseCursor, int colorArgb) {
            return getColorziedCursor(baseCursor, Color.FromArgb(colorArgb));
        }

        /// <param name="baseCursor">Cursor who's design will be updated to use user's color scheme.</param>
        public static Cursor getColorziedCursor(Cursor baseCursor, Color color) {
            Cursor userCursor = null;
            bool pixelsChanged = false;
            try {
                // Only cursors made with an ID can be recoloured and cached; others come back
                // unchanged.
                string id = baseCursor.Tag as string;
                if (id == null) {
                    return baseCursor;
                }
                // A colour change drops and disposes every cached cursor before any are rebuilt.
                if (!ImageHelper.ColorEquals(color, previousColor)) {
                    disposeCache();
                    previousColor = color;
                } else if (cursorCache.ContainsKey(id)) {
                    return cursorCache[id] ?? baseCursor;
                }

                // LImage will use the cursor specified to this pc's locale.
                baseCursor = LImage.getLocalizedCursor(id);

                Bitmap bitmap = new Bitmap(baseCursor.Size.Width, baseCursor.Size.Height);
                using (Graphics g = Graphics.FromImage(bitmap)) {
                    g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                    g.DrawIconUnstretched(Icon.FromHandle(baseCursor.Handle), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    for (int x = 0; x < bitmap.Width; x++) {
                        for (int y = 0; y < bitmap.Height; y++) {
                            if (ColorEquals(bitmap.GetPixel(x, y), ImageHelper.REPLACEMENT_TARGET_COLOR)) {
                                pixelsChanged = true;
                                bitmap.SetPixel(x, y, color);
                            }
                        }
                    }
                }
                if (pixelsChanged) {
                    userCursor = CreateCursor(bitmap, baseCursor.HotSpot.X, baseCursor.HotSpot.Y, id);
                    cursorCache.Add(id, userCursor);
                } else {
                    // Caching null avoids rescanning cursors with nothing to recolour; lookups
                    // then fall back to the base cursor.
                    cursorCache.Add(id, null);
                }
            } catch (Exception e) {
                Console.WriteLine(e.ToString());
            }
            // On any failure the base cursor, possibly the localised one, is returned.
            return userCursor ?? baseCursor;
        }

        private static void disposeCache() {
            if (cursorCache.Keys.Count == 0) {
                return;
            }
            foreach (string id in cursorCache.Keys) {
                if (cursorCache[id] != null) {
                    cursorCache[id].Dispose();
                }
            }
            cursorCache.Clear();
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e) {
            // No need to dispose unmanaged resources created via CreateCursor because we explicitly
            // call DestoryIcon right before returning from this function.
            disposeCache();
        }
    }
}
