/*
 * Serializes a Profile as two named entries, its map and its prototype, and writes them back onto
 * the object being deserialized; the modified and cycle-check flags are not stored, so they are
 * not restored from the stream.
 */
using System;
using System.Runtime.Serialization;

namespace com.renvonix.utils
{	
	public class ProfileSerializationSurrogate: ISerializationSurrogate
	{
		private const string SERIALIZATION_ID_LINEAR_MAP	= "LinearMap";
		private const string SERIALIZATION_ID_PROTOTYPE		= "Prototype";

		public virtual void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{						
			// The lock is on the surrogate instance, not on the profile.
			lock (this) 
			{
				Profile profile			= (Profile) obj;
				LinearMap linearMap		= profile.Mapping;
				Profile prototype		= profile.Prototype;

				info.AddValue(SERIALIZATION_ID_LINEAR_MAP,	linearMap);
				info.AddValue(SERIALIZATION_ID_PROTOTYPE,	prototype);
			}
		}

		public virtual object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			lock (this) 
			{
				Profile profile				= (Profile) obj;
				profile.onDeserializingChild();
				profile.Mapping				= (LinearMap) info.GetValue(SERIALIZATION_ID_LINEAR_MAP,	Type.GetType("com.renvonix.utils.LinearMap"));
				profile.Prototype			= (Profile)   info.GetValue(SERIALIZATION_ID_PROTOTYPE,		Type.GetType("com.renvonix.utils.Profile"));
				return null;
			}
		}
	}
}
