/*
 * Factory contract for global-parameter sessions, with a constant marker string and two ways to
 * create a session: an empty one under a default name, or one tied to a repository version and a
 * serialized workspace.
 */
using System;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.utils;
using com.renvonix.admin;
using com.renvonix.engineering;

namespace com.renvonix.globalParam
{
	public struct IGlobalParamSessionFactory_Fields
	{
		/// <summary>
		/// Compile-time constant string that names this factory kind.
		/// </summary>
		public const String DEFAULT_MARKER = "GlobalParamSessionFactory";
	} // IGlobalParamSessionFactory_Fields

	public interface IGlobalParamSessionFactory : IEngineeringSessionFactory, IServiceAdapter, IRemoteObservable, IRemote
	{
		IGlobalParamSession newEmptyGlobalParamSession(UserContext userContext, Profile userProfile, String defaultName);

		IGlobalParamSession newRepositorySession(UserContext userContext, RepositoryVersionReference version, 
				ISerializedWorkspace workspace, IBusyBodyContextObject busyBodyKey);
	} // IGlobalParamSessionFactory
} // com.renvonix.globalParam
