using System;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Describes the state of arguments and the return value which resulted from
	/// invoking a designated method.
	/// 
	/// <p>For efficiency reasons, Invocation results are serialized smartly. The
	/// getArguments method will only deserialize the indicated
	/// method arguments, and the result will only deserialize the indicated method return value.
	/// Each method requires access to the DistributedObjectManager because that object
	/// provides the correct object input stream resolver to use for deserializing the results.
	/// 
	/// </summary>
	public class InvocationResult : ObjectStreamer
	{
		/// <summary>
		/// Field bundle for a result; per the field note, result and arguments are meaningful only
		/// when exception is null.
		/// </summary>
		[Serializable]
		public class Fields
		{
			internal String methodName;

			/// <summary>if exception is null, result and arguments exist </summary>
			internal Object result;
			internal Object[] arguments;

			internal Exception exception;

			/// <summary>
			/// Text form of the exception, kept alongside the exception object itself.
			/// </summary>
			internal String formattedException;

			internal Fields(String methodName, Object result, Object[] arguments, Exception exception)


			{
                throw new ObsoleteException();
            }


			public override String ToString()
			{
                throw new ObsoleteException();
            }
		}


		/// <summary>
		/// Throws, so even the text of a remote failure is unavailable.
		/// </summary>
		public virtual String FormattedException
		{
			get
			{ 
                throw new ObsoleteException();
            }
		}

		/// <summary>
		/// Holds the serialized fields when compress is set; the getters take a manager because
		/// deserializing needs its resolver.
		/// </summary>
		private sbyte[] serializedFields;

		/// <summary>Indicates whether or not a specific Invocation object actually stores
		/// serialized fields. Because Invocation can be used on a local connection, the compress
		/// flag is set to false in that case.
		/// </summary>
		private bool compress;

		private Fields fields;


		/// <summary>
		/// Always throws; no result object can be created locally or read from a stream.
		/// </summary>
		public InvocationResult(DistributedObjectManager dom, String methodName, Object result, Object[] arguments, Exception exception)
		{
            throw new ObsoleteException();
        }

		public InvocationResult(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		/// <summary>
		/// Each getter takes the manager to deserialize lazily, but all three throw before doing
		/// so.
		/// </summary>
		public virtual Object[] getArguments(DistributedObjectManager dom)
		{
            throw new ObsoleteException();
        }


		public virtual Object getResult(DistributedObjectManager dom)
		{
            throw new ObsoleteException();
        }


		public virtual Exception getException(DistributedObjectManager dom)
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
		/// Lazy deserialization step shared by the getters; it also throws.
		/// </summary>
		private void checkDeserialized(DistributedObjectManager dom)
		{
            throw new ObsoleteException();
        }
	}
}
