/*
 * ObjectStreamer that describes a method call on an object identified by an ObjectReference. The
 * method name, argument class names and arguments are grouped in a serializable Fields object, and
 * a serialized byte form is kept alongside. Every constructor and method shown throws
 * ObsoleteException when called.
 */
using System;
using System.Reflection;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Describes a method invocation. </summary>
	public sealed class Invocation : ObjectStreamer
	{
		/// <summary>
		/// The Serializable attribute marks Fields for standard .NET serialization, apart from the
		/// outer class's toStream path.
		/// </summary>
		[Serializable]
		public class Fields
		{
			internal String methodName;
			/// <summary>
			/// Argument types are held here as class name strings, while the public constructor
			/// receives them as System.Type values.
			/// </summary>
			internal String[] argumentClassNames;
			internal Object[] arguments;

			internal Fields(String methodName, String[] argumentClassNames, Object[] arguments)
			{
                throw new ObsoleteException();
            }

			public override String ToString()
			{
                throw new ObsoleteException();
            }
		}


		internal ObjectReference objectReference;

		/// <summary>
		/// Signed bytes, the same sbyte[] form that ObjectStreamer.readObject takes and writeObject
		/// returns.
		/// </summary>
		private sbyte[] serializedFields;

		/// <summary>Indicates whether or not a specific Invocation object actually stores
		/// serialized fields. Because Invocation can be used on a local connection, the compress
		/// flag is set to false in that case.
		/// </summary>
		private bool compress;

		private Fields fields;



		public String MethodName
		{
			get
			{
                throw new ObsoleteException();
            }
		}
		public String ClassName
		{
			get
			{
                throw new ObsoleteException();
            }
		}


		public Invocation(DistributedObjectManager dom, ObjectReference objectReference, String methodName, System.Type[] argumentClasses, Object[] arguments)
		{
            throw new ObsoleteException();
        }

		public Invocation(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }

		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}


		public override String ToString()
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Internal; takes the DistributedObjectManager and the target IRemote and returns an
		/// InvocationResult.
		/// </summary>
		internal InvocationResult invoke(DistributedObjectManager dom, IRemote object_Renamed)
		{
            throw new ObsoleteException();
        }


		private bool isMethodExported(System.Type targetClass, MethodInfo method)
		{
            throw new ObsoleteException();
        }

		private void checkDeserialized(DistributedObjectManager dom)
		{
            throw new ObsoleteException();
        }
	}
}
