/*
 * Groups the static XML serialization helpers that wrapper classes such as PairXmlWrapper call
 * from their property getters and setters. The class keeps no state.
 */
using System;
namespace com.renvonix.xml
	{
	public class XmlSerialization
		{
		public static IXmlSerializable deserializeObjectFromFile(Type xmlSerializableClass, string fileName)
			{
			return null;
			}
		public static void registerXmlSerializableClass(Type xmlSerializableClass)
			{ }
		public static void serializeObjectToFile(IXmlSerializable obj, string fileName)
			{ }
		public static object unwrapObject(object obj)
			{
			return null;
			}
		public static object wrapObject(object obj)
			{
			return null;
			}
		}
	}
