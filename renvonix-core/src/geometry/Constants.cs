namespace com.renvonix.geometry
{
	/// <summary>
	/// Small numeric constants used by mesh and area code.
	/// </summary>
	public sealed class Constants
	{
		public const int ZERO = 0;
		public const int ONE = 1;
		public const int TWO = 2;
		public const int THREE = 3;
		public const double HALF = 0.5;
	}
}
