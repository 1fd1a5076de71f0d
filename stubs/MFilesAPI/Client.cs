// Stands for the M-Files client application and vault objects of the MFilesAPI COM interop (a
// document-vault host). No vault client is installed here: creating the client application fails
// as an unregistered COM class does, so no connection or vault object is ever handed out. The
// members below are the ones the vault bridge (com.renvonix.repository.VaultManager) calls.
using System;
using System.Runtime.InteropServices;

namespace MFilesAPI
{
	public class MFilesClientApplication
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public MFilesClientApplication()
		{
			throw new COMException("The M-Files client is not installed on this machine.", REGDB_E_CLASSNOTREG);
		}

		/// <summary>
		/// The real client returns its drive letter and vault connections; here each of these
		/// members throws the same class-not-registered COMException as the constructor.
		/// </summary>
		public string GetDriveLetter() => throw NoVault();
		public VaultConnections GetVaultConnections() => throw NoVault();
		public VaultConnection GetVaultConnection(string vaultName) => throw NoVault();

		internal static Exception NoVault() => new COMException("No vault is available.", REGDB_E_CLASSNOTREG);
	}

	public class VaultConnection
	{
		public string Name { get; set; }
		/// <summary>
		/// Throws instead of returning the bound vault, or null when the user cancels the login and
		/// returnNullIfCancelledByUser is true, as the real connection does.
		/// </summary>
		public Vault BindToVault(int parentWindow, bool canLogIn, bool returnNullIfCancelledByUser) => throw MFilesClientApplication.NoVault();
	}

	public class VaultConnections : OneBasedList<VaultConnection> { }

	/// <summary>
	/// Each operation object below is created empty, and every one of its methods throws the
	/// class-not-registered COMException, so even a Vault built directly reaches no vault data.
	/// </summary>
	public class Vault
	{
		public VaultObjectOperations ObjectOperations { get; } = new VaultObjectOperations();
		public VaultObjectFileOperations ObjectFileOperations { get; } = new VaultObjectFileOperations();
		public VaultObjectPropertyOperations ObjectPropertyOperations { get; } = new VaultObjectPropertyOperations();
		public VaultObjectSearchOperations ObjectSearchOperations { get; } = new VaultObjectSearchOperations();
		public VaultPropertyDefOperations PropertyDefOperations { get; } = new VaultPropertyDefOperations();
		public VaultValueListItemOperations ValueListItemOperations { get; } = new VaultValueListItemOperations();
		public VaultClassOperations ClassOperations { get; } = new VaultClassOperations();
		public VaultClientOperations ClientOperations { get; } = new VaultClientOperations();
	}

	public class VaultObjectOperations
	{
		public ObjectVersion CheckIn(ObjVer objVer) => throw MFilesClientApplication.NoVault();
		public ObjectVersion CheckOut(ObjID objId) => throw MFilesClientApplication.NoVault();
		public ObjVer GetLatestObjVer(ObjID objId, bool allowCheckedOut, bool updateFromServer) => throw MFilesClientApplication.NoVault();
		public ObjectVersionAndProperties GetLatestObjectVersionAndProperties(ObjID objId, bool allowCheckedOut, bool updateFromServer) => throw MFilesClientApplication.NoVault();
		public ObjectVersionAndProperties CreateNewEmptySingleFileDocument(PropertyValues properties, string title, string extension, AccessControlList acl) => throw MFilesClientApplication.NoVault();
		public ObjectVersionAndProperties CreateNewObject(int objectType, PropertyValues properties, SourceObjectFiles sourceFiles, AccessControlList acl) => throw MFilesClientApplication.NoVault();
		public ObjectWindowResult ShowNewObjectWindow(int parentWindow, MFObjectWindowMode mode, ObjectCreationInfo info) => throw MFilesClientApplication.NoVault();
		public ObjectWindowResult ShowPrefilledNewObjectWindow(int parentWindow, MFObjectWindowMode mode, ObjectCreationInfo info, PropertyValues prefilled, AccessControlList acl) => throw MFilesClientApplication.NoVault();
		public ObjectWindowResult ShowBasicEditObjectWindow(int parentWindow, ObjVer objVer) => throw MFilesClientApplication.NoVault();
	}

	public class VaultObjectFileOperations
	{
		public ObjectFiles GetFiles(ObjVer objVer) => throw MFilesClientApplication.NoVault();
		public string GetPathInDefaultView(ObjID objId, int objVersion, int fileId, int fileVersion, MFLatestSpecificBehavior behavior, bool updateFromServer) => throw MFilesClientApplication.NoVault();
	}

	public class VaultObjectPropertyOperations
	{
		public PropertyValue GetProperty(ObjVer objVer, int propertyDef) => throw MFilesClientApplication.NoVault();
		public ObjectVersionAndProperties SetProperty(ObjVer objVer, PropertyValue value) => throw MFilesClientApplication.NoVault();
		public ObjectVersionAndProperties SetAllProperties(ObjVer objVer, bool allowModifyingCheckedInObject, PropertyValues values) => throw MFilesClientApplication.NoVault();
	}

	public class VaultObjectSearchOperations
	{
		public ObjectSearchResults SearchForObjectsByConditions(SearchConditions conditions, MFSearchFlags flags, bool sortResults) => throw MFilesClientApplication.NoVault();
	}

	public class VaultPropertyDefOperations
	{
		public PropertyDef GetPropertyDef(int propertyDef) => throw MFilesClientApplication.NoVault();
	}

	public class VaultValueListItemOperations
	{
		public ValueListItem AddValueListItem(int valueList, ValueListItem item, bool adminMode) => throw MFilesClientApplication.NoVault();
		public ValueListItemSearchResults SearchForValueListItems(int valueList, SearchConditions conditions, bool updateFromServer, MFExternalDBRefreshType refreshType) => throw MFilesClientApplication.NoVault();
	}

	public class VaultClassOperations
	{
		public ObjectClass GetObjectClass(int classId) => throw MFilesClientApplication.NoVault();
	}

	public class VaultClientOperations
	{
		public bool IsOffline() => throw MFilesClientApplication.NoVault();
	}
}
