namespace com.renvonix.geometry
{
	/// <summary>
	/// Tolerances for comparing 2D (UV) values: E6 is 1e-6.
	/// </summary>
	public static class EpsilonUV
	{
		public const double E6 = 1.0E-6;
	}
}
