/*
 * Starts from the standard design properties and adds the item-number property under its ID.
 */
using com.renvonix.utils;
using com.renvonix.engineering;

namespace com.renvonix.BOM
{
    public class BOMProperties : StandardDesignProperties
	{
		public BOMProperties():base()
		{
			properties.add(IBOMTableConstants.ID_ITEM_NUMBER, new EngineeringProperty(IBOMTableConstants.ID_ITEM_NUMBER, 0, 4));
		}
	}
}
