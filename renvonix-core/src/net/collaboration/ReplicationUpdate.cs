/*
 * Declares a serializable record of a replicated method call. It holds a sequence number, an
 * origin, the method name and the session id, plus the argument class names, the arguments
 * tokenized as bytes, and the next token value. The constructor and every method throw
 * ObsoleteException, so instances can't be made or used here.
 * EventRecorder.recordReplicationUpdate serializes instances passed to it.
 */
using System;

using com.renvonix.executive.locale;
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.net.collaboration
{
	[Serializable]
	public sealed class ReplicationUpdate
	{
		[Serializable]
		private class RemoteFileAgentToken
		{
			internal int index;
			
			internal RemoteFileAgentToken(int index)
			{
				this.index = index;
			}
		}
		
		internal long sequenceNumber;
		internal System.Object origin;
		internal System.String methodName;
		internal int sessionID;
		
		private System.String[] argumentClassNames;
		private sbyte[] tokenizedArguments;
		private TokenValue nextTokenValue;
		
		/// <summary>
		/// The fields marked NonSerialized are left out by .NET serialization: the remote file
		/// agents and files, the last-session cache, the failed token and the raw arguments. Only
		/// the tokenized form of the arguments travels with the record.
		/// </summary>
		[NonSerialized]
		private com.objectspace.jgl.Array remoteFileAgents;
		[NonSerialized]
		private com.objectspace.jgl.Array remoteFiles;
		[NonSerialized]
		private int lastSessionID;
		[NonSerialized]
		private IReplicatingSession lastSession;
		[NonSerialized]
		private ReplicationToken failedToken;
		[NonSerialized]
		private System.Object[] arguments;
		
		internal ReplicationUpdate(ReplicatingSession session, System.String methodName, System.Type[] argumentClasses, System.Object[] arguments, long sequenceNumber)
		{
			throw new ObsoleteException();
		}
		public override bool Equals(System.Object that)
		{
			throw new ObsoleteException();
		}
		
		public override int GetHashCode()
		{
			throw new ObsoleteException();
		}
		
		public override System.String ToString()
		{
			throw new ObsoleteException();
		}
		
		internal bool hasRemoteFiles()
		{
			throw new ObsoleteException();
		}
		
		internal void  invoke(ReplicatingSession session)
		{
			throw new ObsoleteException();
		}
		
		internal void  prepareToInvoke(ReplicatingSession session)
		{
			throw new ObsoleteException();
		}
		
		private ReplicationUpdate.RemoteFileAgentToken addRemoteFileAgent(IRemoteFileAgent remoteFileAgent)
		{
			throw new ObsoleteException();
		}
		
		private void  addRemoteFile(RemoteFile remoteFile)
		{
			throw new ObsoleteException();
		}
		
        private IRemoteFileAgent getRemoteFileAgent(ReplicationUpdate.RemoteFileAgentToken remoteFileAgentToken)
		{
			throw new ObsoleteException();
		}
	}
}
