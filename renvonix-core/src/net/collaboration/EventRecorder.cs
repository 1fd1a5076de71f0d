/*
 * Serializes collaboration session records to a binary writer. Each record method wraps its input
 * in a nested serializable type, or writes the ReplicationUpdate directly, then flushes at once.
 * The nested types are InitializedMarker for the initialized point, Data for keyed data, and
 * SessionMessage for messages. Every record method does nothing while objectStream is null, and it
 * reports exceptions through ApplicationContext.report instead of throwing. The constructor and
 * ReplayDirPath always throw ObsoleteException. The finalizer closes the writer and then the file
 * stream through FileHelper.
 */
using System;
using System.IO;

using com.renvonix.utils;

using com.objectspace.jgl;

using Timer = System.Windows.Forms.Timer;

namespace com.renvonix.net.collaboration
{
	public sealed class EventRecorder
	{
		[Serializable]
		internal class Identification
		{
			private const long serialVersionUID = 1L;
			
			internal readonly int targetObjectType;
			
			internal Identification(int targetObjectType)
			{
				this.targetObjectType = targetObjectType;
			}
		}
		[Serializable]
		internal class SessionMessage
		{
			private const long serialVersionUID = 1L;
			
			internal readonly com.renvonix.executive.locale.LStringWithArguments message;
			
			internal SessionMessage(com.renvonix.executive.locale.LStringWithArguments message)
			{
				this.message = message;
			}
		}
		[Serializable]
		internal class InitializedMarker
		{
		}
		/// <summary>
		/// Serializable key made of two parts, compared part by part in Equals.
		/// </summary>
		[Serializable]
		internal class DataKey
		{
			internal readonly object key1;
			internal readonly object key2;
			
			internal DataKey(object key1, object key2)
			{
				this.key1 = key1;
				this.key2 = key2;
			}
			
			public override bool Equals(System.Object that)
			{
				// The is-check also returns false for null, so only a DataKey ever reaches the
				// cast.
				if (!(that is DataKey))
					return false;
				DataKey data = (DataKey) that;
				// Calls Equals on the other key's parts, so a null key1 or key2 in that key throws
				// NullReferenceException.
				return data.key1.Equals(key1) && data.key2.Equals(key2);
			}
			
			public override int GetHashCode()
			{
				// Hashes only key1. Keys that are equal always share key1, so this matches Equals,
				// but keys differing only in key2 land in the same bucket.
				return key1.GetHashCode();
			}
		}
		[Serializable]
		internal class Data
		{
			internal readonly object key1;
			internal readonly object key2;
			internal readonly object data;
			
			internal Data(object key1, object key2, object data)
			{
				this.key1 = key1;
				this.key2 = key2;
				this.data = data;
			}
		}

		public const string REPLAY_FILE_DIR = "replay";
		public const string FILE_EXTENSION = ".asr";
		private const long REPLAY_FILE_LIFESPAN_IN_HOURS = 2L;
		private System.IO.FileStream fileStream;
		private System.IO.BinaryWriter objectStream;

		public static string ReplayDirPath
		{
			get
			{
				throw new ObsoleteException();
			}
		}

		internal EventRecorder(int targetObjectType)
		{
			throw new ObsoleteException();
		}

		~EventRecorder()
		{
			FileHelper.closeStream(objectStream);
			FileHelper.closeStream(fileStream);
		}

		internal void  noteInitialized()
		{
			if (objectStream != null)
			{
				try
				{
					SupportClass.Serialize(objectStream, new InitializedMarker());
					// Flushing after every record pushes it out of the writer's buffer at once.
					// Records written before a later failure are therefore not held back.
					objectStream.Flush();
				}
				catch (System.Exception exception)
				{
					// A failure is reported and swallowed, so recording never interrupts the
					// caller.
					ApplicationContext.report(exception, false, false);
				}
			}
		}
		
		internal void  recordData(System.Object key1, System.Object key2, System.Object data)
		{
			if (objectStream != null)
			{
				try
				{
					SupportClass.Serialize(objectStream, new Data(key1, key2, data));
					objectStream.Flush();
				}
				catch (System.Exception exception)
				{
					ApplicationContext.report(exception, false, false);
				}
			}
		}
		
		internal void  recordReplicationUpdate(ReplicationUpdate replicationUpdate)
		{
			if (objectStream != null)
			{
				try
				{
					SupportClass.Serialize(objectStream, replicationUpdate);
					objectStream.Flush();
				}
				catch (System.Exception exception)
				{
					ApplicationContext.report(exception, false, false);
				}
			}
		}
		
		internal void  recordSessionMessage(com.renvonix.executive.locale.LStringWithArguments message)
		{
			if (objectStream != null)
			{
				try
				{
					SupportClass.Serialize(objectStream, new SessionMessage(message));
					objectStream.Flush();
				}
				catch (System.Exception exception)
				{
					ApplicationContext.report(exception, false, false);
				}
			}
		}
		
		private long getHourInHistory(System.DateTime time)
		{
			// Rounds up to whole hours, where one hour is 36,000,000,000 ticks of 100 ns. Example:
			// 72,000,000,000 ticks gives 2, and one tick more gives 3.
			return (time.Ticks + 36000000000L - 1)/36000000000L;
		}
	}
}
