using System;

using com.renvonix.net;
using com.renvonix.net.core;

namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Rethreading/Rerouting, Plumbing/Wiring Interface.
	/// </summary>
	public interface IThreadNegotiator
	{
		/// <summary>
		/// Access to the <see cref="CollaborationSessionAdmin">CollaborationSessionAdmin</see>'s
		/// %lock.  Requires the <see cref="CollaborationSessionAdmin">CollaborationSessionAdmin</see>
		/// to flush all client notifications when the call to
		/// <see cref="unlock">unlock</see> is made, regardless of the thread
		/// %lock count.
		/// </summary>
		void flushClientNotifications();

		/// <summary>
		/// Access to the <see cref="CollaborationSessionAdmin">CollaborationSessionAdmin</see>'s %lock.
		/// </summary>
		void Lock();

		/// <summary>
		/// Callback used by  the <see cref="IThreadManager">IThreadManager</see>
		/// instance to handoff a <see cref="CollaborationMessage">CollaborationMessage</see>.
		/// </summary>
		/// <param name="identifier">The <b>int</b> serving as a
		/// <see cref="CollaborationMessage">CollaborationMessage</see>'s unique identifier.
		/// </param>
		void lockAcceptHandoff(int identifier);

		/// <summary>
		/// Queue a client observer notification.
		/// </summary>
		/// <param name="observer">The <see cref="IRemoteObserver">IRemoteObserver</see>.</param>
		/// <param name="observable">The <see cref="IRemoteObservable">IRemoteObservable</see>.</param>
		/// <param name="argument">An <b>Object</b> used as notification data.</param>
		void queueClientNotification(IRemoteObserver observer, IRemoteObservable observable, object argument);

		/// <summary>
		/// Request for a handoff.
		/// </summary>
		/// <returns>The <b>int</b> serving as a
		/// <see cref="CollaborationMessage">CollaborationMessage</see>'s unique identifier.
		/// </returns>
		int setupHandoff();

		/// <summary>
		/// Access to the <see cref="CollaborationSessionAdmin">CollaborationSessionAdmin</see>'s %unlock.
		/// </summary>
		void unlock();
	}
}
