/*
 * A tab feature that adds nothing beyond the members of SMFeatureInfo.
 */
namespace com.renvonix.design.SM
{
	public class SMTabInfo : SMFeatureInfo
	{
        public SMTabInfo()
            : base()
        {
        }

    }
}
