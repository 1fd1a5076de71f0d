namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface for reading a type of serialized properties data.</summary>
	public interface IPropertiesDataProvider
	{
		/// <summary>
		/// The default data arrives as bytes while custom data is named by file, so callers can
		/// ship defaults without a file on disk; localFileBaseName is optional.
		/// </summary>
		void readPropertiesFile(byte[] defaultPropertiesDataAsBytes, string customFileName, com.objectspace.jgl.UnaryFunction predicate,
				string localFileBaseName = null);
		void readCustomPropertiesFile(string customFileName, com.objectspace.jgl.UnaryFunction predicate, string localFileBaseName = null);
	} // IPropertiesDataProvider
} // com.renvonix.engineering
