/*
 * Integer codes for 2D constraints in three groups: single-bit flags that can be combined, a
 * separate numbering of constraint kinds, and two undo modes.
 */
namespace com.renvonix.constraint{
	public struct IConstraintTypesUV
	{
		/// <summary>
		/// The flags are successive powers of two from 1 to 32768, so any set of them fits in one
		/// int. For example, HORIZONTAL|VERTICAL is 3.
		/// </summary>
		public const int HORIZONTAL=1;
		public const int VERTICAL=2;
		public const int COLLINEAR=4;
		public const int CORADIAL=8;
		public const int COINCIDENT=16;
		public const int CONCENTRIC=32;  
		public const int PERPENDICULAR=64;
		public const int PARALLEL=128;
		public const int TANGENT=256;
		public const int EQUAL=512;
		public const int MIDPOINT=1024;
		public const int INTERSECTION=2048;
		public const int SYMMETRIC=4096;
		public const int FIX=8192;
		public const int NORMAL=16384;
		public const int ASSOCIATION=32768;
		
		/// <summary>
		/// These kind codes are not bit flags and overlap the flag values: CONCENTRIC_CONSTRAINT is
		/// 2, the same as VERTICAL. So a value cannot be told apart by number alone. Several of
		/// them equal the 3D kind numbers: concentric 2, parallel 4, perpendicular 5, coincident 6,
		/// tangent 7 and equal radius 12.
		/// </summary>
		public const int INTERSECTION_CONSTRAINT=20;
		public const int MIDPOINT_CONSTRAINT=14;
		public const int COLLINEAR_CONSTRAINT=21;
		public const int CONCENTRIC_CONSTRAINT=2;
		public const int COINCIDENT_CONSTRAINT=6;
		public const int PERPENDICULAR_CONSTRAINT=5;
		public const int NORMAL_CONSTRAINT=18;
		public const int PARALLEL_CONSTRAINT=4;
		public const int TANGENT_CONSTRAINT=7;
		public const int SYMMETRIC_CONSTRAINT=9;
		public const int EQUAL_RADIUS_CONSTRAINT=12;
		public const int EQUAL_DISTANCE_CONSTRAINT=13;
		
		
		public const int UNDO_TO_INITIAL=0;
		public const int UNDO_TO_PREVIOUS=1;
		
	}
}
