/*
 * An immutable name and value with value-based equality, used as the element of MRUHelper.MRUList
 * and convertible to an XML wrapper.
 */
using System;

namespace com.renvonix.utils
{

	using IXmlSerializable = com.renvonix.xml.IXmlSerializable;
	using XmlWrapperBase = com.renvonix.xml.XmlWrapperBase;
	using XmlSerialization = com.renvonix.xml.XmlSerialization;

	[Serializable]
	public class NameValuePair : IXmlSerializable
	{
		public virtual string Name
		{
			get { return name; }
		}
		public virtual object Value
		{
			get { return value; }
		}

		public NameValuePair(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public NameValuePair()
		{
			name = null;
			value = null;
		}

		public virtual void onXmlSerializedClassRegistration()
		{
		}

		public override bool Equals(object that)
		{
			if (that is NameValuePair)
			{
				var nvp = (NameValuePair)that;
				// object.Equals is used so that null names or values compare equal to nulls.
				return object.Equals(name, nvp.name) && object.Equals(value, nvp.value);
			}
			else
				return base.Equals(that);
		}

		public override string ToString()
		{
			// A null name or value adds nothing to the text; for example, (null, 5) prints "=5".
			return name + "=" + value;
		}

		public virtual NameValuePairXmlWrapper toXmlWrapper()
		{
			return new NameValuePairXmlWrapper(this);
		}

		public override int GetHashCode()
		{
            // The hash combines name and value, so equal pairs hash alike. This matters for
            // hashed collections.
            unchecked
            {
                return (name == null ? 0 : name.GetHashCode()) * 31 + (value == null ? 0 : value.GetHashCode());
            }
        }

		private readonly string name;
		private readonly object value;

		private const long serialVersionUID = 5907239889572533471L;
	}
}
