using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{
	
	/// <summary> Class for specifying parameters on a component of an object collection type.  There must be a corresponding
	/// instance of WebObjectComponentClass in the set passed to WebObjectClass' constructor for each component of the object
	/// collection type.</summary>
	public class WebObjectComponentClass
	{

		#region instance count management
        static int intstanceCount;
		public static int InstanceCount
		{
			get { throw new ObsoleteException(); }
		}
		#endregion

		
		public readonly System.String name;
		public readonly int componentID;
		public readonly int attributes;
		/// <summary>
		/// Gives a key producer for a component that acts as a key.
		/// </summary>
		public readonly WebObjectKeyProducer keyProducer;
		
		public WebObjectComponentClass(System.String name, int componentID, int attributes, WebObjectKeyProducer keyProducer)
		{
            throw new ObsoleteException();
		}
		
		~WebObjectComponentClass()
		{
			lock (typeof(WebObjectComponentClass))
			{
				intstanceCount--;
			}
		}

        /// <summary>
        /// These are bit flags, so they combine with OR; for example, 0x0003 lets a component be
        /// both replaced and nulled.
        /// </summary>
        public const int ATTRIBUTE_CAN_REPLACE = 0x0001;
        public const int ATTRIBUTE_CAN_BE_NULL = 0x0002;
	}
}
