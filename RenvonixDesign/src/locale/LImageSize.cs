namespace com.renvonix.executive.locale
{
	/// <summary>
	/// Summary description for LImageSize.
	/// </summary>
	public enum LImageSize {
		/// <summary>
		/// Sizes are ordered from smallest to largest; code comparing members relies on this order.
		/// </summary>
		Small,
		Medium,
		Large,
		ExLarge
	}
}
