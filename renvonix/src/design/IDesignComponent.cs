/*
 * Base contract for design components, reporting the owning workspace and testing ownership
 * against a given workspace.
 */
using com.renvonix.net;
using com.renvonix.engineering;
namespace com.renvonix.design
{
	/// <summary> Design Component.
	/// 
	/// </summary>
	
	public interface IDesignComponent:global::com.renvonix.net.IRemote, ISuppressible
	{
		IDesignWorkspace Owner
		{
			get;
		}
		bool isOwnedBy(IDesignWorkspace workspace);
	}
}
