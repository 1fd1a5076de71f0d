namespace com.renvonix.drawing
{
	/// <summary>
	/// Constants for General Tables.
	/// </summary>
	public struct IGeneralTableConstants
	{
		/// <summary>
		/// A new general table with these defaults has 3 × 3 = 9 cells.
		/// </summary>
		public const int DEFAULT_NO_OF_ROWS = 3;
		public const int DEFAULT_NO_OF_COLUMNS = 3;
	};
}
