/*
 * Describes a topology operation that carries an appearance; of its members, only AppearanceTarget
 * can be changed through this interface.
 */
using com.renvonix.engineering;

namespace com.renvonix.design
{
	public interface IFaceAppearanceOperation : ITopologyOperation
	{
		RenvonixAppearance Appearance
		{
			get;
		}

		RenvonixAppearanceTarget AppearanceTarget
		{
			get;
			set;
		}

		RenvonixAppearance getConfiguredAppearance();
	}
}
