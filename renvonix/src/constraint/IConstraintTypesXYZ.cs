/*
 * Integer codes for 3D constraints: single-bit flags, a sparse numbering of constraint kinds, and
 * three custom codes above 1000.
 */
namespace com.renvonix.constraint{
	public struct IConstraintTypesXYZ
	{
		/// <summary>
		/// The flags run from 1 (bit 0) to 67108864 (bit 26). Bit 23 (8388608) has no name, so the
		/// values jump from ASSOCIATION 4194304 to FIX_DIRECTION 16777216. A combined mask such as
		/// DISTANCE|ANGLE|RADIUS is 1+2+8=11.
		/// </summary>
		public const int DISTANCE=1;						
		public const int ANGLE=2;							
		public const int CONCENTRIC=4;						
		public const int RADIUS=8;							
		public const int PARALLEL=16;						
		public const int PERPENDICULAR=32;					
		public const int COINCIDENT=64;					
		public const int TANGENT=128;						
		public const int MAJOR_RADIUS=256;					
		public const int MINOR_RADIUS=512;					
		public const int EQUAL_RADIUS=1024;					
		public const int DEPENDENCE=2048;					
		public const int EQUAL_PARAMETER=4096;				
		public const int EQUAL_DIRECTION=8192;				
		public const int EQUAL_CURVATURE=16384;				
		public const int EQUAL_FIRST_DERIVATIVE=32768;		
		public const int EQUAL_SECOND_DERIVATIVE=65536;		
		public const int SYMMETRIC=131072;					
		public const int HALF_ANGLE=262144;					
		public const int COINCIDENT_AROUND_SPINE=524288;	
		public const int COINCIDENT_WITH_SPINE=1048576;	
		public const int FIX=2097152;						
		public const int ASSOCIATION=4194304;				
		public const int FIX_DIRECTION=16777216;			
		public const int COLLINEAR=33554432;				
		public const int TANGENT_CONTINUOUS=67108864;		
		
		/// <summary>
		/// The kind numbers are sparse: 8, 9, 13, 14, 16, 18 and 23 to 49 have no name here. They
		/// also collide with flag values; RADIUS_CONSTRAINT is 3, which as a mask would read
		/// DISTANCE|ANGLE. So each value must be read within its own group.
		/// </summary>
		public const int DISTANCE_CONSTRAINT=0;
		public const int ANGLE_CONSTRAINT=1;
		public const int CONCENTRIC_CONSTRAINT=2;
		public const int RADIUS_CONSTRAINT=3;
		public const int PARALLEL_CONSTRAINT=4;
		public const int PERPENDICULAR_CONSTRAINT=5;
		public const int COINCIDENT_CONSTRAINT=6;
		public const int TANGENT_CONSTRAINT=7;
		public const int MAJOR_RADIUS_CONSTRAINT=10;
		public const int MINOR_RADIUS_CONSTRAINT=11;
		public const int EQUAL_RADIUS_CONSTRAINT=12;
		public const int DEPENDENCE_CONSTRAINT=15;
		public const int EQUAL_PARAMETER_CONSTRAINT=17;
		public const int EQUAL_DIRECTION_CONSTRAINT=19;
		public const int EQUAL_CURVATURE_CONSTRAINT=20;
		public const int EQUAL_FIRST_DERIVATIVE_CONSTRAINT=21;
		public const int EQUAL_SECOND_DERIVATIVE_CONSTRAINT=22;
		public const int SYMMETRIC_CONSTRAINT=50;
		public const int HALF_ANGLE_CONSTRAINT=51;
		public const int COINCIDENT_AROUND_SPINE_CONSTRAINT=52;
		public const int COINCIDENT_WITH_SPINE_CONSTRAINT=53;
		
		/// <summary>
		/// The custom codes sit at 1001 to 1003, clear of the other kind numbers. COLLINEAR and
		/// TANGENT_CONTINUOUS have a flag and a custom code but no plain kind number.
		/// </summary>
		public const int DCM3_CUSTOM_DIRECTION_CONSTRAINT=1001;
		public const int DCM3_CUSTOM_COLLINEAR_CONSTRAINT=1002;
		public const int DCM3_CUSTOM_TANGENT_CONTINUOUS_CONSTRAINT=1003;

	}
}
