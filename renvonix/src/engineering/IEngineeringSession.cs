using System;
using System.Collections.Generic; 

namespace com.renvonix.engineering {
/**
 * An engineering session is a Mediator between an engineering workspace
 * and the remote engineering workstation.  It maintains the application state
 * while an authorized user edits the engineering data.
 *
 * @version   V1.0 October 01, 1999
 */
public interface IEngineeringSession : com.renvonix.utils.IStandardEditHandler, com.renvonix.utils.IStandardChangeHandler, com.renvonix.net.collaboration.IReplicatingSession, com.renvonix.net.IRemoteObservable, com.renvonix.net.IRemote, IEngineeringSessionReplicated, com.renvonix.net.collaboration.IReplicatedMethods
{
	/// <summary>
	/// Containers of every version reachable from this session, tool versions kept apart from
	/// design versions.
	/// </summary>
	com.objectspace.jgl.Container AllVersions {get;}
	com.objectspace.jgl.Container AllToolVersions {get;}
	AnnotationOptions AnnotationOptions {get;}
	com.objectspace.jgl.Sequence ChildSessions {get;}
	com.objectspace.jgl.Sequence CompleteSubSessions {get;}
	bool ContainsSurfaces {get;}
	/// <summary>
	/// When true, a version map is built while the session opens, so it must be set before loading
	/// starts.
	/// </summary>
	bool CreatingVersionMapOnOpening {get; set;}
	com.renvonix.repository.ConstituentMap ConstituentMapLocal {get; set;}
	com.objectspace.jgl.Sequence Configurations {get;}
	com.objectspace.jgl.HashMap ConstituentChangeMap {get;}
	com.renvonix.parametrics.IParameterTransaction CurrentParameterTransaction {get;}
	IConfiguration DefaultConfiguration {get;}
	DimensionStyle DefaultDimensionStyle {get;}
	IEngineeringWorkspace EngineeringWorkspace {get;}
	/// <summary>
	/// Keys are superseded references and values their replacements; getReplacedReferenceFromMap
	/// reads a map of this shape.
	/// </summary>
	com.objectspace.jgl.HashMap ReplacedReferencesMap {set;get;}
	
	com.renvonix.utils.IBusyBodyContextObject BusyBodyContextOnBroker { set;}
	
	int ParameterCount{get;}
	com.objectspace.jgl.Sequence ConstituentsFailedLoading{get;}
	/// <summary>
	/// Progress is an int array rather than a single value, so callers must not assume a fixed
	/// length.
	/// </summary>
	int[] LoadingProgress{get;}
	com.objectspace.jgl.Sequence Parameters { get;}
	void dumpParameterTable(string prefix,bool bVerbose);
	com.renvonix.repository.RepositoryVersionReference PreviousVersion{get;}
	bool RepositoryIOOperation {set;}
	string Hostname{get;}
	IEngineeringSession RootSession {get;}
  
	/// <summary>
	/// Write-only; sessionLoading() reports the value set here.
	/// </summary>
	bool SessionLoadingStatus { set;}
	int SessionType { set;}
	
	com.renvonix.utils.IThreadBroker UpdateThreadBroker{get;}
	bool UpdateAllVersions { set; }
	
	UnitOptions UnitOptions {get;}
	com.renvonix.admin.UserContext UserContext {get;}

	com.renvonix.topology.IHelperXYZ HelperXYZ {get;}

	
	/// <summary>
	/// True when pending changes only affect appearance, letting callers skip a model rebuild.
	/// </summary>
	bool IsCosmeticChangeOnly { get; }
  /**
	Setting to true indicates first constituent update of this workspace.
    @param bAnyConstituentsChanged true if any sub part/assembly updated/change detected.
   */
	bool AnyConstituentsChanged { set;}
	/// <summary>
	/// Reports the flag written through AnyConstituentsChanged, which has no getter.
	/// </summary>
	bool areAnyConstituentsChanged();
	
	/**
	Setting to true indicates callback called on a constituent.
	 @param bAnyConstituentsWithSameVersionChanged it can be minor version or guid change.
	*/
	bool AnyConstituentsVersionOrGuidChanged { set;}
	/// <summary>
	/// Reports the flag written through AnyConstituentsVersionOrGuidChanged, which has no getter.
	/// </summary>
	bool areAnyConstituentsVersionOrGuidChanged(); 


	/// <summary>
	/// Dirty tracks unsaved edits, while DirtyAfterAutosave tracks edits made since the last
	/// autosave; the two are cleared separately.
	/// </summary>
	bool Dirty {get;}
	bool DirtyAfterAutosave { get;}



	void resetFlagsForVersioning();

	void clearDirty();

	/// <summary>
	/// The pair holds the two dirty flags so a caller can snapshot them and hand the same pair back
	/// to restoreDirtyState.
	/// </summary>
	KeyValuePair<bool, bool>  getDirtyState();
	
	/// <summary>
	/// Takes the pair returned by getDirtyState; restoring a pair from another session mixes their
	/// flags.
	/// </summary>
	void restoreDirtyState(KeyValuePair<bool, bool>  dirtyStateBooleanPair);

	void addChildSession(IEngineeringSession childSession);
	void addFailedReference(com.renvonix.repository.RepositoryVersionReference reference);
	void addProblematicReference(com.renvonix.repository.RepositoryVersionReference reference);
	void addException(Exception throwable);
	void closeSession();
	
	/// <summary>
	/// Controls what happens when the observer count drops to zero.
	/// </summary>
	void enableOnZeroObservers(bool enable);
	com.renvonix.parametrics.IParameter findParameter(string name);

	void getConstituentsMissingConfigMessages(com.objectspace.jgl.Sequence messageArray);
	
	IConfiguration getCurrentConfiguration();
  /**
  * returns the current version of this engineering workspace
  */
	com.renvonix.repository.RepositoryVersionReference getCurrentVersion();
	
	/**
	Get a candidate equation for the target expression, using the stacked parameter table.
	*/
	com.renvonix.parametrics.IEquationPreprocessor getEquationPreprocessor(int parameterType, string inputString, MeasurementFormat distanceFormat, DelimiterSet currentDelimiterSet);

	com.objectspace.jgl.Sequence getExistingDatums(object component);
	/// <summary>
	/// The next datum label is chosen so it does not clash with the existing datums passed in,
	/// which getExistingDatums supplies for the same component.
	/// </summary>
	string getNextDatumNotation(com.objectspace.jgl.Sequence existingDatums, object component);

	com.objectspace.jgl.HashSet getObsoleteVersionSet();
  
	/**
    Returns the replaced version of the reference. Replacement refers to replacement of a constituent by design synchronization.
    @param oldReference Latest version which was being referenced.
    @return null if reference not replaced.  The replacement reference if replaced. Both replacement references and null means no change in version.
	*/
	com.renvonix.repository.RepositoryVersionReference getReplacedReference(com.renvonix.repository.RepositoryVersionReference oldReference);
  /**
  Returns the replaced version of the reference.  Replacement refers to replacement of a constituent by design synchronization.
  @param parentReference Parent assembly/part for which information need to be retrieved.
  @param oldReference Latest version which was being referenced.
  @return null if reference not replaced.  The replacement reference if replaced. Both replacement references and null means no change in version. 
  */
	com.renvonix.repository.RepositoryVersionReference getReplacedReference(com.renvonix.repository.RepositoryVersionReference parentReference, com.renvonix.repository.RepositoryVersionReference oldReference);
	
  /**
  Returns the replaced version of the reference.  Replacement refers to replacement of a constituent by design synchronization.
  @param inputRreplacedReferencesMap Map of old to replaced references for all session.
  @param parentReference Parent assembly/part for which information need to be retrieved.
  @param oldReference Latest version which was being referenced.
  @return null if reference not replaced.  The replacement reference if replaced. Both replacement references and null means no change in version. 
	*/
	com.renvonix.repository.RepositoryVersionReference  getReplacedReferenceFromMap(com.objectspace.jgl.HashMap inputRreplacedReferencesMap, com.renvonix.repository.RepositoryVersionReference parentReference, com.renvonix.repository.RepositoryVersionReference oldReference);
	
	/// <summary>
	/// Reports the value written through SessionType, which has no getter.
	/// </summary>
	int											  getsessionType();
		
	IEngineeringSession getSubSessionForVersion(com.renvonix.repository.RepositoryVersionReference version);
	/// <summary>
	/// With createIfNotFound false the lookup may return null instead of creating a sub session.
	/// </summary>
	IEngineeringSession getSubSessionForVersion(com.renvonix.repository.RepositoryVersionReference version, bool createIfNotFound);

	com.renvonix.admin.UserContext getRepositoryUserContext(com.renvonix.repository.RepositoryIdentifier repositoryIdentifier);


	bool isObsoleteVersion(com.renvonix.repository.RepositoryVersionReference candidateVersion);

	IBlockDefinition loadBlockDefinition(com.renvonix.utils.ISerializedWorkspace serializedWorkspace);

	com.renvonix.utils.IWorkspace loadWorkspace(com.renvonix.utils.ISerializedWorkspace serializedWorkspace);

  /**
   After its state has been modified, a Mediator is marked dirty and may
   be placed on a list of candidates to be fixed up after a transaction
   is closed.
   <P>There is no way to take a dirty Mediator out of the dirty state
   except by calling the fix up method.
  */
	void makeDirty();
	/// <summary>
	/// Both the parent and the child reference are needed because the same child can appear under
	/// several parents.
	/// </summary>
	void implementRegisterConstituentChange(com.renvonix.repository.RepositoryVersionReference parentRvr,com.renvonix.repository.RepositoryVersionReference childRvr);
	void registerOldAndReplacedVersions(com.renvonix.repository.RepositoryVersionReference oldReference, com.renvonix.repository.RepositoryVersionReference newReference);
	/// <summary>
	/// The parent overload records the replacement for one parent only; the two-argument form
	/// carries no parent.
	/// </summary>
	void registerOldAndReplacedVersions(com.renvonix.repository.RepositoryVersionReference parentReference, com.renvonix.repository.RepositoryVersionReference oldReference, com.renvonix.repository.RepositoryVersionReference newReference);
	
	void setDimensionPositions(com.objectspace.jgl.Sequence dimensionPositions, IBlockDefinitionOwner owner);
	/// <summary>
	/// Reports the flag written through RepositoryIOOperation, which has no getter.
	/// </summary>
	bool repositoryIOOperation();
	bool sessionLoading();
	/// <summary>
	/// Each start call pairs with a later stop call; the recording variants also track changes for
	/// undo or replication.
	/// </summary>
	void startObserving();
	void startRecordingAndObserving();
	void stopObserving();
	/// <summary>
	/// noteSummary controls whether a summary of the observed changes is recorded when observing
	/// stops.
	/// </summary>
	void stopObserving(bool noteSummary);
	void stopRecordingAndObserving();
	/// <summary>
	/// Change transactions must be closed with closeChangeTransaction or cancelled; nesting depends
	/// on the implementation.
	/// </summary>
	void openChangeTransaction();
	void closeChangeTransaction();
	/// <summary>
	/// Lock and unlock must be balanced or model updates stay suppressed.
	/// </summary>
	void lockModelUpdate();
	void unlockModelUpdate();
	string getName();
	/// <summary>
	/// With useRootContext true the context of the root session is returned rather than this
	/// session's.
	/// </summary>
	com.renvonix.utils.IBusyBodyContextObject getBusyBodyContext(bool useRootContext);
	void printTransactionCount();

	void clearDirtyAfterAutosave();
	/// <summary>
	/// Callers check canAutosave before calling beginAutoSave, then close with endAutoSave.
	/// </summary>
	bool canAutosave();
	void beginAutoSave();
	void endAutoSave();
	
	bool IsShadowSaving {get; set;}

	bool hasReferenceParameters();
	bool referenceParameterUpdaterHasErrors();

	
	com.renvonix.repository.RepositoryVersionReference GlobalParamVersion {get;}
	/// <summary>
	/// True while a parameter transaction has been pushed by stackCurrentParameterTransaction and
	/// not yet popped.
	/// </summary>
	bool HasStackedParameterTransaction {get;}
	
	bool HasMesh { get; set; }
	
	
}

}
