/*
 * Declares a five-member enum with implicit values from 0 to 4, so OTHER_HANDED is 0 and is the
 * enum's default value.
 */
using com.renvonix.design;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>	
	/// MirrorComponentType
	/// </summary>
	/// <accessability>Public</accessability>
	public enum MirrorComponentType
	{
		OTHER_HANDED,
		/// <summary>
		/// Values follow declaration order, so inserting or reordering members changes the integer
		/// value of each later member.
		/// </summary>
		OPTION_1,
		OPTION_2,
        OPTION_3,
		OPTION_4
	}
}
