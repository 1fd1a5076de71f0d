/*
 * Holds a Guid for XML serialization as a string property: the getter gives the upper-case Guid
 * text, and the setter parses it back into a new Guid.
 */
using System;
using com.renvonix.xml;

namespace com.renvonix.utils
{
	public class GuidXmlWrapper:XmlWrapperBase
	{
		virtual public System.String Guid
		{
			get
			{
				return guid.ToString();
			}
			
			set
			{
				this.guid = new Guid(value);
			}
			
		}
		private Guid guid;
		
		public GuidXmlWrapper(Guid guid)
		{
			this.guid = guid;
		}
		
		public GuidXmlWrapper()
		{
		}
		
		public virtual Guid toWrappedObject()
		{
			return guid;
		}
	}
}
