/*
 * Declares a remotely observable replicated session that exposes its agent, flags, checksum, size
 * and identifiers, looks up replicated objects by token, sets up a transfer of a given size and
 * supplies a progress context.
 */
using System;

using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Summary description for IReplicatingSession.
	/// </summary>
	public interface IReplicatingSession : IRemoteObservable
	{
		ICollaborationSessionAgent CollaborationSessionAgent { get; }
		int ReplicationFlags { get; }
		long SessionChecksum { get; }
		long SessionSize { get; }
		int SessionID { get; }
		com.renvonix.utils.Guid Identifier { get; }

		ReplicatableObject getReplicatableObjectForToken(TokenValue tokenValue);
		void initializeTransfer(long size);
		IBusyBodyContextObject getBusyBodyContext();
	}
}
