namespace com.renvonix.utils
{
	/// <summary>
	/// Array helpers.
	/// </summary>
	public sealed class ArrayUtils
	{
		private ArrayUtils()
		{
		}

		/// <summary>
		/// Creates an array of the given element type and length.
		/// </summary>
		public static System.Array CreateInstance(System.Type elementType, int length)
		{
			return System.Array.CreateInstance(elementType, length);
		}
	}
}
