/*
 * A mutable XML-facing copy of a NameValuePair. It stores the raw value, converts it through
 * XmlSerialization when Value is read or written, and builds a fresh pair from the raw value in
 * toWrappedObject.
 */
namespace com.renvonix.utils
{
	using XmlWrapperBase = com.renvonix.xml.XmlWrapperBase;
	using XmlSerialization = com.renvonix.xml.XmlSerialization;

	public class NameValuePairXmlWrapper : XmlWrapperBase
	{
		public virtual string Name
		{
			get { return name; }
			set { this.name = value; }
		}
		public virtual object Value
		{
			get { return XmlSerialization.wrapObject(valueInternal); }
			set { this.valueInternal = XmlSerialization.unwrapObject(value); }
		}

		public NameValuePairXmlWrapper(NameValuePair nameValuePair)
		{
			name = nameValuePair.Name;
			valueInternal = nameValuePair.Value;
		}

		public NameValuePairXmlWrapper()
		{
		}

		public virtual NameValuePair toWrappedObject()
		{
			return new NameValuePair(name, valueInternal);
		}

		private string name;
		private object valueInternal;
	}
}
