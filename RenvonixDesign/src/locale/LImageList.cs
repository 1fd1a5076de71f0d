using System.Collections.Generic;

namespace com.renvonix.executive.locale {
	
	using ImageList = System.Windows.Forms.ImageList;
	
	/// <summary>Localized version of an image list. This class cannot be
	/// instantiated out of the scope of Localizer.</summary>
	/// <seealso cref="Localizer"/>
	public class LImageList:Localizable {
		
		internal LImageList(string resourceID):base(resourceID) {
		}
		
		public static ImageList getLocalizedImageList(string resourceID) {
			return getLImageList(resourceID).toLocalizedImageList();
		}

		/// <summary>
		/// Chooses the size the same way as LImage.getScaledLocalizedResourceID. iconSizes must be
		/// ascending, and its first entry is the base size, which gets no suffix.
		/// </summary>
		public static ImageList getScaledLocalizedImageList(string resourceID, List<int> iconSizes, int scale)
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
			if (bestAvailableSize == -1) 
			{
				bestAvailableSize = iconSizes[0];
			}

			// Generate a resourceID
			// Note we don't add the size to resourceIDs of the base size image.
			string scaledResourceID = resourceID;
			if(bestAvailableSize != iconSizes[0])
			{
				string sizeSuffix = string.Format("_{0:D}x{0:D}", bestAvailableSize);
				scaledResourceID = scaledResourceID + sizeSuffix;
			}

			return getLocalizedImageList(scaledResourceID);
		}

		public static ImageList getLocalizedImageList(string resourceID, LImageSize size) {
			return getLImageList(resourceID, size).toLocalizedImageList();
		}
		
		/// <remarks> Should be used with care.</remarks>
		public static LImageList getLImageList(string resourceID) {
			return Localizer.getLImageList(resourceID);
		}
		
		public static LImageList getLImageList(string resourceID, LImageSize size) {
			// The size suffix picks the size-specific resource entry.
			resourceID = resourceID + Localizer.getImageSizeSuffix(size);
			
			return Localizer.getLImageList(resourceID);
		}
		
		public virtual ImageList toLocalizedImageList() {
			// The cast throws if the localized object is not an ImageList; a null object returns
			// null.
			return (ImageList) LocalizedObject;
		}
	}
}
