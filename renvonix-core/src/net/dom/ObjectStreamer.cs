using System;

using com.renvonix.utils;

using com.renvonix.net.core;

namespace com.renvonix.net.dom
{
	/// <summary>Serializes objects and remote process proxies. </summary>
	public abstract class ObjectStreamer : NetStreamable
	{
		/// <summary>
		/// Tag name for the custom serialization path described on writeObject.
		/// </summary>
		public const System.String NET_SERIALIZATION = "NetSerializing";

		/// <summary>
		/// Both constructors throw, so no derived streamer (Invocation, InvocationResult) can be
		/// built.
		/// </summary>
		protected internal ObjectStreamer()
		{
            throw new ObsoleteException();
        }

		protected internal ObjectStreamer(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		/// <returns> the object that was read from the stream.
		/// </returns>
		protected internal Object readObject(DistributedObjectManager dom, sbyte[] javaObjectStream)
		{
            // Reverse of writeObject; needs the manager to resolve remote objects in the byte
            // stream.
            throw new ObsoleteException();
        }


		/// <summary>Writes an object's serialized byte format onto a java stream for the purpose
		/// that this serialized object may be transported to another process with the
		/// reverse operation of a readObject or streamed back to us at a later
		/// time with the reverse operation of a readObject.
		/// 
		/// <p>The silliest issue we face here is that we would like to identify the fact
		/// that an object is a IRemote object in the process of serializing
		/// it and send it Java NetSerializing and Remote mark. Unfortunately this
		/// means we need to bind to the DistributedObjectManager for every serialization
		/// in our system, which would be a huge performance issue. To get around this
		/// we create a stream to a temporary DistributedObjectManager when we serialize a
		/// IRemote object. This temporary DistributedObjectManager could be a single
		/// one, but there might be threading issues. This is not very desirable
		/// and there might be a better way to do this fix in the future.
		/// 
		/// <p>The jist of this is that 99% of all serialized objects are traditional
		/// objects. We need to make an exception for this and provide proper tagging
		/// and flagging for Renvonix Technologies' Domain Object Model support.
		/// </summary>
		protected internal sbyte[] writeObject(DistributedObjectManager dom, Object object_Renamed, bool isMoving, bool[] outFoundSelfCopressing)
		{
            // outFoundSelfCopressing is a one-element out array the callee would set; the method
            // throws before touching it.
            throw new ObsoleteException();
        }
	}
}
