/*
 * Session contract for global parameters that joins the engineering-session, edit, change,
 * replication and remote-observation contracts into one type.
 */
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.engineering;
using com.renvonix.net.collaboration;
using com.renvonix.design;

namespace com.renvonix.globalParam
{
	public interface IGlobalParamSession : IEngineeringSession, IStandardEditHandler, IStandardChangeHandler, IReplicatingSession,
			IRemoteObservable, IRemote, IEngineeringSessionReplicated, IReplicatedMethods, IGlobalParamSessionReplicated
	{
		/// <summary>
		/// Creates a serialized workspace; Workspace gives the live one.
		/// </summary>
		ISerializedWorkspace newSerializedWorkspace();
		IGlobalParamWorkspace Workspace { get; }
	} // IGlobalParamSession
} // com.renvonix.globalParam
