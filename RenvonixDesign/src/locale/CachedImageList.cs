/*
 * Hands out Bitmap, Icon and Image copies of the entries of a wrapped ImageList, keeping each
 * object it makes only through a weak reference, so the object can be collected once callers drop
 * it and is rebuilt on the next request. weakImages holds one slot per image index. Every method
 * that changes the wrapped list calls reset afterwards, so the slots line up with the new indexes
 * and all cached objects are forgotten.
 */
namespace com.renvonix.executive.locale {

	using Image = System.Drawing.Image;
	using Bitmap = System.Drawing.Bitmap;
	using Icon = System.Drawing.Icon;
	using ImageList = System.Windows.Forms.ImageList;
	using ImageListStreamer = System.Windows.Forms.ImageListStreamer;
	
	/// Implementation of an image list whose images will be
	/// loaded when getting called. Supports unloading the images when they
	/// are not referenced by the application any more.
	[System.ComponentModel.ToolboxItem(true)]
	public sealed class CachedImageList : System.ICloneable {
		
		private ImageList pImageList;
		/// <summary>
		/// One WeakReference or null per image index; a slot holds whichever kind of object was
		/// last made for that index.
		/// </summary>
		private System.Collections.ArrayList weakImages = new System.Collections.ArrayList();
		
		internal CachedImageList(ImageListStreamer imageListStream) : base() {
			pImageList = new ImageList();
			pImageList.ImageStream = imageListStream;
			// Sizes weakImages to the number of images the stream supplied; without this, every
			// lookup would index past the end of the list.
			reset();
		}
		
		public Bitmap getBitmap(int index) {
			System.WeakReference wReference = (System.WeakReference) weakImages[index];
			// A slot filled by getIcon holds an Icon, so this as-cast yields null and a new Bitmap
			// replaces that entry.
			Bitmap bitmap = wReference == null?null:wReference.Target as Bitmap;
			
			if (Localizer.isDisposed(bitmap)) {
				bitmap = null;
			}
			
			if (bitmap == null) {
				bitmap = new Bitmap(pImageList.Images[index]);
				weakImages[index] = new System.WeakReference(bitmap);
			}
			
			return bitmap;
		}
		
		public Icon getIcon(int index) {
			System.WeakReference wReference = (System.WeakReference) weakImages[index];
			Icon icon = wReference == null?null:wReference.Target as Icon;
			
			if (Localizer.isDisposed(icon)) {
				icon = null;
			}
			
			if (icon == null) {
				// The icon is a copy of an HICON taken from a temporary Bitmap, and this method never
				// disposes that Bitmap.
				icon = LImage.iconFromBitmap(new Bitmap(pImageList.Images[index]));
				weakImages[index] = new System.WeakReference(icon);
			}
			
			return icon;
		}
		
		public Image getImage(int index) {
			System.WeakReference wReference = (System.WeakReference) weakImages[index];
			Image image = wReference == null?null:wReference.Target as Image;
			
			if (Localizer.isDisposed(image)) {
				image = null;
			}
			
			if (image == null) {
				image = pImageList.Images[index];
				// Only Bitmaps are cached; other Image kinds are fetched from the list again on
				// every call.
				if (image is Bitmap) {
					weakImages[index] = new System.WeakReference(image);
				}
			}
			
			return image;
		}
		
		public Image[] getImages() {
			// Sized from weakImages, which reset keeps equal to the image count.
			Image[] images = new Image[weakImages.Count];
			
			for (int i = 0; i < images.Length; i++) {
				images[i] = getImage(i);
			}
			
			return images;
		}
		
		public void removeAll() {
			pImageList.Images.Clear();
			reset();
		}
		
		public void removeImage(int index) {
			pImageList.Images.RemoveAt(index);
			reset();
		}
		
		public void replaceImage(int index, Image newImage) {
			pImageList.Images[index] = newImage;
			reset();
		}
		
		public void setImages(Image[] images) {
			pImageList.Images.Clear();
			pImageList.Images.AddRange(images);
			reset();
		}
		
		private void  reset() {
			weakImages.Clear();
			weakImages.Capacity = pImageList.Images.Count;
			for (int i = 0; i < pImageList.Images.Count; i++) {
				weakImages.Add(null);
			}
		}
		
		public object Clone() {
			return null;
		}
	}
}
