/*
 * Creates table sessions in four ways: for a design with a template, empty with a default name,
 * from a stored repository version, or as a sub-session over an existing workspace. All variants
 * except the empty one take a parent session.
 */
namespace com.renvonix.BOM{
	public interface IBOMTableSessionFactory: engineering.IEngineeringSessionFactory{
		IBOMTableSession newBOMTableSessionForDesignWithTemplate(
			admin.UserContext userContext,
			utils.ISerializedWorkspace workspace,
			utils.IBusyBodyContextObject busyBodyKey,
			repository.RepositoryVersionReference templateVersion,
			engineering.IEngineeringSession parentSession);
		IBOMTableSession newEmptyBOMTableSession(
			admin.UserContext userContext,
			string defaultName);
		IBOMTableSession newRepositorySession(
			admin.UserContext userContext,
			repository.RepositoryVersionReference version,
			utils.ISerializedWorkspace workspace,
			engineering.IEngineeringSession parentSession,
			utils.IBusyBodyContextObject busyBodyKey);
		IBOMTableSession newSubSession(IBOMTableWorkspace workspace, engineering.IEngineeringSession parentSession);
	}

	/// <summary>
	/// C# interfaces of this style cannot hold constants, so the marker string sits in a companion
	/// struct.
	/// </summary>
	public struct IBOMTableSessionFactory_Fields
	{
		public const string DEFAULT_MARKER="BOMTableSessionFactory";
	}
}
