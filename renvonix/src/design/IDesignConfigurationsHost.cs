using System;
using com.objectspace.jgl;
namespace com.renvonix.design
{
	
	/// <summary>
	/// Contract for an object that owns a list of configurations and one active configuration.
	/// </summary>
	public interface IDesignConfigurationsHost
	{
		/// <summary> Get the Active Configuration</summary>
		IDesignConfiguration ActiveConfiguration
		{
			get;
		}
		
		/// <summary> Get the number of Configurations</summary>
		int ConfigurationCount
		{
			get;
		}
		
		/// <summary> Get the list of Configurations
		/// 
		/// </summary>
		Sequence Configurations
		{
			get;
		}
		
		/// <summary> Get whether to create configurations automatically</summary>
		int ConfigurationsControlMode
		{
			// Returned as an int mode code, not a bool.
			get;
		}

        /// <summary> Get the ID of the current pseudo configuration (or null for actual configurations)</summary>
        int? DeclassifiedConfigurationID
        {
            // Non-null only while a pseudo configuration is current.
            get;
        }

		/// <summary> Get the next available Configuration ID</summary>
		int NextAvailableConfigurationId
		{
			get;
		}
		
		//	access methods for the Configurations
		IDesignConfiguration getConfigurationById(System.Nullable<int> inputId);
		
		/// <summary> Get all the configurations ordered from first to last.
		/// The first configuration is the default configuration.
		/// 
		/// </summary>
		Sequence getConfigurations(bool includeDesignPartAssmFeaturesConfigurations = true);
		
		/// <summary> Activate the parameter values for a particular Configuration.
		/// 
		/// </summary>
		Sequence activateParametersForConfiguration(System.Nullable<int> configurationId, Sequence ownerUpdateRequiredValues);
		
		/// <summary> Get an indexed new configuration name
		/// 
		/// </summary>
		string getIndexedNewConfigurationName(string prefix);
	}
}
