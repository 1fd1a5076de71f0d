namespace com.renvonix.xml
{
	/// <summary>
	/// Summary description for IXmlSerializable.
	/// </summary>
	public interface IXmlSerializable
	{
		/// <summary>
		/// Called when the class is registered for XML serialization.
		/// </summary>
		void onXmlSerializedClassRegistration();
	}
}
