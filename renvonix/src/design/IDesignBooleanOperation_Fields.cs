namespace com.renvonix.design
{
	public struct IDesignBooleanOperation_Fields
	{
		/// <summary>
		/// Value 2 sets the autograph mode used inside a sub-design.
		/// </summary>
		public const int DESIGNBOOLEAN_AUTOGRAPH = 2; // For autographing in sub-design
	}
}
