/*
 * Holds a constant string key named for blank-part inclusions.
 */
using System;
namespace com.renvonix.design
{
	
	public struct IDesignInclusion_Fields
	{
		public const System.String IS_BLANK_PART_KEY = "IsBlankPart";
	}
}
