using System.Drawing;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Provides access to an image on a drawing sheet.
	/// This is a partial interface at this point.
	/// </summary>
	public interface IImageView : ISheetInhabitant, IDragItem
	{
		/// <summary>
		/// Represents the raw bitmap image of this image view object.
		/// </summary>
		Image Image { get; }

		/// <summary>
		/// A simple encapsulation of the ImageSource to send this object across the wire.
		/// </summary>
		byte[] ImageSource { get; }

		/// <summary>
		/// Determines whether the image view supports hardware acceleration or not.
		/// If not intialize with an ImageSource (byte array), use ImageSource to 
		/// access the source of the native image.
		/// </summary>
		bool SupportsAcceleration { get; }
	}
}
