using System;
using System.Windows.Forms;
using com.renvonix.utils.windows;

namespace com.renvonix.executive.locale
{

	using Icon = System.Drawing.Icon;
	using Image = System.Drawing.Image;
	using Bitmap = System.Drawing.Bitmap;
	using Graphics = System.Drawing.Graphics;
	using Cursor = System.Windows.Forms.Cursor;
	using InterpolationMode = System.Drawing.Drawing2D.InterpolationMode;

	using StreamReader = System.IO.StreamReader;
	using File = System.IO.File;

	/// <summary>
	/// Localized version of an image. There is no way to create a LImage
	/// outside the confines of Localizer.
	/// </summary>
	/// <seealso cref="Localizer" />
	public sealed class LImage:Localizable
	{
		/// <summary>
		/// Cursors are cached per resourceID for the life of the process; DisposeCursorCache
		/// disposes them but leaves their entries in the dictionary.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, System.Windows.Forms.Cursor> colorCursorCache = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.Cursor>();
		internal LImage(System.String resourceID):base(resourceID)
		{
		}

		public static System.Drawing.Image getLocalizedImage(System.String resourceID)
		{
			return getLImage(resourceID).toLocalizedImage();
		}
		
		public static System.Drawing.Image getScaledLocalizedImage(System.String resourceID, System.Collections.Generic.List<int> iconSizes, int scale, bool bDebug=false)
		{
			System.Drawing.Image scaledImage = LImage.getLocalizedImage(LImage.getScaledLocalizedResourceID(resourceID, iconSizes, scale, bDebug));
			// Runs only in debug mode; it shows a message box with the size of the loaded image.
			if (bDebug && scaledImage != null)
			{
				System.Drawing.Size bitmapSize = scaledImage.Size;
				System.Windows.Forms.MessageBox.Show("image size = (" + bitmapSize.Width + ", " + bitmapSize.Height + ")", "Debug LImage.getScaledLocalizedImage()", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			return scaledImage;
		}

		public static System.Drawing.Icon getLocalizedIcon(System.String resourceID)
		{
			return getLImage(resourceID).toLocalizedIcon();
		}

		public static System.Drawing.Icon getScaledLocalizedIcon(System.String resourceID, System.Collections.Generic.List<int> iconSizes, int scale)
		{
		    string scaledResourceID = getScaledLocalizedResourceID(resourceID, iconSizes, scale);
			return getLocalizedIcon(scaledResourceID);
		}

        private static string getScaledLocalizedResourceID(string resourceID, System.Collections.Generic.List<int> iconSizes, int scale, bool bDebug=false)
		{
			// Work out which scaled image we should load
			// Note minimum size is iconSizes[0]
			double desiredSize = (double)iconSizes[0] * ((double)scale / 100.0);
			int bestAvailableSize = -1;
			foreach (int size in iconSizes) {
				if (size <= desiredSize)
				{
					bestAvailableSize = size;
				}
				else 
				{
					break;
				}
			}
			// Reached only if every size is above desiredSize, which can happen when the scale is
			// below 100; the base size is then used.
			if (bestAvailableSize == -1) 
			{
				bestAvailableSize = iconSizes[0];
			}

			// Generate a resourceID
			// Note we don't add the size to resourceIDs of the base size image.
			string scaledResourceID = resourceID;
			if(bestAvailableSize != iconSizes[0])
			{
				// Example: size 24 becomes "_24x24". The base size gets no suffix, so its ID stays
				// the plain resourceID.
				string sizeSuffix = string.Format("_{0:D}x{0:D}", bestAvailableSize);
				scaledResourceID = scaledResourceID + sizeSuffix;
			}

			if (bDebug)
			{
				System.Windows.Forms.MessageBox.Show("scale = (" + scale + "),\n best available size = (" + bestAvailableSize + "),\n resourceID = (" + scaledResourceID + ")", "Debug LImage.getScaledLocalizedResourceID()", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}

			return scaledResourceID;
		}

		public static System.Windows.Forms.Cursor getLocalizedCursor(System.String resourceID)
		{
			return getLImage(resourceID).toLocalizedCursor();
		}

		/// <remarks> Should be used with care.</remarks>
		public static LImage getLImage(System.String resourceID)
		{
			return Localizer.getLImage(resourceID);
		}
		public static void DisposeCursorCache()
		{
			foreach (System.Windows.Forms.Cursor cursor in colorCursorCache.Values)
			{
				try
				{
					cursor.Dispose();
				}
				catch (System.Exception)
				{
				}
			}
		}
		/// <remarks> Might return null. </remarks>
		public Image toLocalizedImage()
		{
			if (LocalizedObject is Image)
			{
				return (Image) LocalizedObject;
			}
			else if (LocalizedObject is Icon)
			{
				// Produces a new Bitmap on each call. The cursor branch below also returns a new
				// Bitmap, which the caller owns.
				return ((Icon) LocalizedObject).ToBitmap();
			}
			else if (LocalizedObject is Cursor)
			{
				try
				{
					Cursor cursor = (Cursor) LocalizedObject;
					Bitmap cursorBmp = new Bitmap(cursor.Size.Width, cursor.Size.Height);
					// Disposed only on the normal path; if Draw throws, the Graphics is left to
					// the finalizer.
					Graphics graph = Graphics.FromImage(cursorBmp);
					cursor.Draw(graph, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), cursor.Size));
					graph.Dispose();
					return cursorBmp;
				}
				catch (System.Exception ex)
				{
					System.Console.WriteLine("Exception converting cursor to image: " + ex);
				}
			}
			return null;
		}
		/// <remarks> Might return null. </remarks>
		public System.Drawing.Icon toLocalizedIcon()
		{
			if (LocalizedObject is Icon)
			{
				return (Icon) LocalizedObject;
			}
			
			// Assume it is System.Drawing.Image
			return makeIcon((Image)LocalizedObject);
		}
		/// <remarks> Might return null.</remarks>
		public System.Windows.Forms.Cursor toLocalizedCursor()
		{
			if (LocalizedObject is Cursor)
			{
				return (System.Windows.Forms.Cursor)LocalizedObject;
			}
			
			// Assume it is System.IO.Stream
			if (LocalizedObject is System.IO.Stream)
			{
				// The resource stream is read only once; after that the cached cursor is returned,
				// even if the stream has already been closed.
				if (colorCursorCache.ContainsKey(resourceID))
				{
					return colorCursorCache[resourceID];
				}
				string fileTempName = null;
				Cursor cursor = null;				
				
				try
				{
					System.IO.Stream cursorStream = (System.IO.Stream)LocalizedObject;
					System.IO.BinaryReader reader = new System.IO.BinaryReader(cursorStream);

					byte[] bytes = reader.ReadBytes((int) cursorStream.Length);

					// Closing the reader also closes the stream that LocalizedObject holds.
					reader.Close();

					// LoadCursorFromFile works only from a file path, so the bytes are written to
					// a temporary file, which the finally block always deletes.
					fileTempName = System.IO.Path.GetTempFileName();

					File.WriteAllBytes(fileTempName, bytes);

					cursor = LoadCustomCursor(fileTempName);
					
					cursor.Tag = resourceID;

					colorCursorCache.Add(resourceID, cursor);
					return cursor;
				}
				finally
				{
					if (File.Exists(fileTempName))
						File.Delete(fileTempName);
				}
			}
			
			return null;
		}

	    private static Cursor LoadCustomCursor(string path)
	    {
	        nint hCurs = User32.LoadCursorFromFile(path);
	        // A zero handle means the load failed. Win32Exception with no arguments picks up the
	        // last Win32 error.
	        if (hCurs == System.IntPtr.Zero) throw new System.ComponentModel.Win32Exception();
	        var cursor = new Cursor(hCurs);
	        // Note: force the cursor to own the handle so it gets released properly
	        var ownHandleField = typeof(Cursor).GetField("ownHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
	        ownHandleField.SetValue(cursor, true);
	        return cursor;
	    }

	    private static Icon makeIcon(Image img)
		{
			// The square is sized by the image's height and the image is stretched to fill it.
			return makeIcon(img, img.Height, false);
		}
		
		/// Icon.FromHandle does not own the HICON, so a copy is returned and the HICON destroyed.
		internal static Icon iconFromBitmap(Bitmap bitmap)
		{
			IntPtr HIcon = bitmap.GetHicon();
			Icon icon;
			using (Icon tempIcon = Icon.FromHandle(HIcon))
			{
				icon = (Icon) tempIcon.Clone();
			}
			User32.DestroyIcon(HIcon);
			return icon;
		}
		
		private static Icon makeIcon(Image img, int size, bool keepAspectRatio)
		{
			Bitmap square = new Bitmap(size, size); // create new bitmap
			Graphics g = Graphics.FromImage(square); // allow drawing to it
			try
			{
				int x, y, width, height;
				if (!keepAspectRatio || img.Height == img.Width) 
				{
					// just fill the square
					x = y = 0; // set up components
					width = height = size; // of target rectangle
				}
				else
				{
					// work out the aspect ratio
					float aspect = (float) img.Width / (float) img.Height;
					
					// calculate spacing around image
					if (aspect > 1)
					{
						// width larger, so centre vertically
						width = size; //
						// Example: a 64x32 image into a 32 square has aspect 2, so height is 16
						// and y is 8.
						height = (int)(size / aspect);
						x = 0;
						y = (size - height) / 2; //  centre vertically
					}
					else
					{
						// height larger, so centre horizontally
						width = (int)(size * aspect);
						height = size;
						y = 0;
						x = (size - width) / 2; //  centre horizontally
					}
				}
				// ready to draw - set up best quality
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				
				// perform the resize - image shrunk, so try to improve 
				// appearance by using correct interpolation..
				g.DrawImage(img, x, y, width, height);
				g.Flush();
				return iconFromBitmap(square);
			}
			catch (System.Exception) 
			{
				// whether exception or return value, finally is still executed, so
				// clean up before you return the value.

				return null; // return null on exception
			}
			finally
			{
				square.Dispose();
			}
		}
	}
}
