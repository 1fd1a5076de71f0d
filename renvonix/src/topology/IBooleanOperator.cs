/*
 * Holds integer codes naming boolean operations, as constants in a struct that has no other
 * members.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.utils;


	// Added in new ACIS
	public struct IBooleanOperator
	{
		/// <summary>
		/// Uses a negative value, below the 0 to 3 range of the other codes, to mark that no
		/// operation is chosen.
		/// </summary>
		public const int NULL_OPERATION_CODE = -1;
		public const int UNION_OPERATION_CODE = 0;
		public const int SUBTRACTION_OPERATION_CODE = 1;
		public const int INTERSECTION_OPERATION_CODE = 2;
		public const int NONREG_UNION_OPERATION_CODE = 3;
	}
}
