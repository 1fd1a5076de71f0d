/*
 * Abstract base for IXmlSerializable wrappers, supplying a registration hook that does nothing
 * unless overridden.
 */
namespace com.renvonix.xml
	{
	public abstract class XmlWrapperBase : IXmlSerializable
		{
		public virtual void onXmlSerializedClassRegistration()
			{
			}
		}
	}
