namespace com.renvonix.design
{
	/// <summary> Constants related to scale operations.
	/// 
	/// </summary>
	public struct IScaleOperation_Fields
	{
        /// <summary> 
        /// ScaleType represents the operation (uniform, non-uniform or mirror).
        /// </summary>
        public const int UNDEFINED_SCALE_TYPE   = 0;
        /// <summary>
        /// Scale type codes are mutually exclusive values from 0 to 3, not bit flags.
        /// </summary>
        public const int UNIFORM_SCALE_TYPE     = 1;
        public const int NON_UNIFORM_SCALE_TYPE = 2;
        public const int MIRROR_SCALE_TYPE      = 3;

        /// <summary> 
        /// Mirror plane
        /// </summary>
		public const int XY_PLANE_BIT = 1; // mirror plane - XY, YZ, ZX
		public const int YZ_PLANE_BIT = 2; // mirror plane - XY, YZ, ZX
		public const int ZX_PLANE_BIT = 4; // mirror plane - XY, YZ, ZX
	}
}
