using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Constants used when loading property values into annotations.</summary>
	public struct IPropertyAnnotation 
	{
		/// <summary>
		/// A sentinel for a value not yet set; it sits outside the range of valid status values,
		/// which start at zero.
		/// </summary>
		public const int NOT_DEFINED = -1;
		public const int DEGREES_OF_FREEDOM_STATUS = 0;
		/// <summary>
		/// The gap between an annotation and its leader, in model units.
		/// </summary>
		public const double ANNOTATION_DIST_FROM_LEADER = 2.0;
	} // IPropertyAnnotation
} // com.renvonix.engineering
