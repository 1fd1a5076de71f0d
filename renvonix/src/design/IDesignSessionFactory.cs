using System;
using com.renvonix.net;
using com.renvonix.engineering;
using com.renvonix.admin;
using com.renvonix.utils;
using com.renvonix.design ;
using com.renvonix.repository ;

namespace com.renvonix.design {
	/// <summary>
	/// Holds constants for the factory interface, since C# interfaces here do not carry the
	/// constant.
	/// </summary>
	public struct IDesignSessionFactory_Fields{
		public const String DEFAULT_MARKER = "DesignSessionFactory";
	}

	/// <summary>
	/// Opens design sessions in several ways: empty part or assembly, imported file, replicated
	/// collaboration copy, repository version, light part or replay.
	/// </summary>
	public interface IDesignSessionFactory : IEngineeringSessionFactory{
		IDesignSession newEmptyAssemblySession(UserContext userContext, Profile userProfile, String defaultName,
                        IEngineeringSession parentSession);

		/**
		* Similar to newEmptyAssemblySession().
		*/
		IDesignSession newEmptyPartSession(UserContext userContext, Profile userProfile, String defaultName,
			bool isSheetMetal, IEngineeringSession parentSession);

		/// <summary>
		/// Overload that also attaches a spreadsheet anchor to the new part session.
		/// </summary>
		IDesignSession newEmptyPartSession(UserContext userContext, Profile userProfile, String defaultName,
			bool isSheetMetal, IEngineeringSession parentSession,
			SpreadsheetAnchor spreadsheetAnchor);

		IDesignSession newEmptySubSession(UserContext userContext, IEngineeringSession parentSession);


		/// <summary>
		/// Failures can be passed back through throwedException, an array the caller provides,
		/// instead of being thrown.
		/// </summary>
		IDesignSession newImportedSession(UserContext userContext, Profile userProfile, RemoteFile remoteFile,
			IEngineeringSession parentSession, ImportFileOperationOptions importFileOptions, 
			Out outArg, Exception[] throwedException, IBusyBodyContextObject busyBodyKey);

		IDesignSession newReplaySession(UserContext userContext);

		IDesignSession newSubSession(IDesignWorkspace designWorkspace, IEngineeringSession parentSession);

		/// <summary>
		/// Opens a session that copies the given repository version through the collaboration
		/// moderator.
		/// </summary>
		IDesignSession newReplicatedSession(com.renvonix.net.collaboration.ICollaborationModerator collaborationModerator, UserContext userContext, Profile userProfile, RepositoryVersionReference copyVersion);

		/**
		 * Create a session from the parameters. We check to make sure the workspace
		 * will load in a reasonable amount of time. The workspace station should
		 * have been unserialized by the time we come into this function.
		 * @return the new session on the path.
		 */
		IDesignSession newRepositorySession(UserContext userContext,
			RepositoryVersionReference version, ISerializedWorkspace workspace,
            IEngineeringSession parentSession, IBusyBodyContextObject busyBodyKey);

		/// <summary>
		/// Light part sessions load from a serialized workspace, like repository sessions but
		/// without a busy-body key.
		/// </summary>
		IDesignSession newLightPartSession(UserContext userContext, RepositoryVersionReference version,
		    ISerializedWorkspace workspace, IEngineeringSession parentSession);
		
		/// <summary>
		/// Our function to replace theClientHandle.
		/// </summary>
		IDesignSession getSessionFromIdentifier(com.renvonix.utils.Guid targetIdentifier) ;

	}

}
