namespace com.renvonix.parametrics
{
	/// <summary>
	/// Constants for the parameter types.</summary>
	public struct IParametricsConstants
	{
		/// <summary>
		/// TYPE_UNKNOWN is -1 so that the known types start at zero.
		/// </summary>
		public const int TYPE_UNKNOWN = -1;
		public const int TYPE_DISTANCE = 0;
		public const int TYPE_ANGLE = 1;
		public const int TYPE_INTEGER = 2;
		public const int TYPE_SCALE = 3;
	} // IParametricsConstants
} // com.renvonix.parametrics
