/*
 * Describes a remote object whose seed inclusions can be counted or listed overall or per
 * configuration, and which accepts transform listeners.
 */
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IPatternable:IRemote
	{
		int NumSeedInclusions
		{
			get;
		}

		int getNumSeedInclusionsForConfiguration(int? configID);

		com.objectspace.jgl.Sequence SeedInclusions
		{
			get;
		}

		com.objectspace.jgl.Sequence SeedInclusionsForAllConfigurations
		{
			get;
		}

		com.objectspace.jgl.Sequence getSeedInclusionsForConfiguration(int? configID);

		/// <summary>
		/// This is paired with unRegisterTransformListener below.
		/// </summary>
		void registerTransformListener(com.renvonix.geometry.ITransformListenerXYZ listener);
		void unRegisterTransformListener(com.renvonix.geometry.ITransformListenerXYZ listener);
	}
}
