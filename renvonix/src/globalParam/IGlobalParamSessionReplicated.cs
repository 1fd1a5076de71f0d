/*
 * Replicated session methods that manage design configurations: create, remove and activate them,
 * lock and unlock objects, set control modes and per-configuration properties, and set up the
 * repository workspace.
 */
using System;
using com.renvonix.design;
using com.renvonix.net.collaboration;
using com.renvonix.repository;

namespace com.renvonix.globalParam
{ 
	public interface IGlobalParamSessionReplicated : IReplicatedMethods
	{
		IDesignConfiguration ActiveDesignConfiguration { get; set;}
		/// <summary>
		/// Returns an int for the new configuration; configurationId is nullable, so it may be left
		/// unset.
		/// </summary>
		int newDesignConfiguration(String name, int? configurationId, int controlSetting, int customLocks,
				bool isInTable, int defaultColor, bool activate, IDesignConfiguration copyFromConfiguration);
		void removeDesignConfiguration(IDesignConfiguration configuration);
		/// <summary>
		/// Accepts any object, typed Object, and unlockConfiguration takes the same kind of
		/// argument.
		/// </summary>
		void lockConfiguration(Object objectToLock);
		void unlockConfiguration(Object objectToUnLock);
		void setConfigurationsControlMode(int globalControlSetting, com.objectspace.jgl.Sequence unlockedSubset);
		void setConfigurationProperties(IDesignConfiguration configuration, int localControlSetting, int customLocks);
		void initializeRepositoryWorkspace(RepositoryVersionReference version);
	} // IGlobalParamSessionReplicated
} // com.renvonix.globalParam
