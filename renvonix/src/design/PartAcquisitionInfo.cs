namespace com.renvonix.design
{
	/// <summary>Simple record for holding all of the micellanaeous acquisition info.
	/// for a part.
	/// </summary>
	public class PartAcquisitionInfo
	{
		/// <summary>
		/// Null configuration IDs mean none was chosen. By default the path includes the root and
		/// assembly-feature configurations are excluded.
		/// </summary>
		public System.Nullable<int> assemblyConfigurationID = null;
		public System.Nullable<int> partConfigId = null;
		public com.renvonix.repository.RepositoryVersionReference partRVR = null;
		public string pathToRoot = "";
        public bool includeRootInPath = true;
		public IDesign configurationSeedDesign = null;
		public IDesign assmFeatConfigSeedDesign = null;
        public AssmFeatConfigFilter assemblyFeatureFilter = AssmFeatConfigFilter.EXCLUDE_CONFIGS;
	}
}
