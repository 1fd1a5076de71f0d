/*
 * Declares session operations on top of IReplicatedMethods: adding and removing annotations and
 * redlines, and opening, closing, cancelling and stacking parameter transactions. It also covers
 * creating and editing parameters, replacing repository versions, and updating constituents and
 * workspace properties. Parameter edits go through the session with the parameter as the first
 * argument, rather than through setters on the parameter. IEngineeringSession extends this
 * interface, so every session exposes these members.
 */
using System;
using System.Collections.Generic;

using com.renvonix.repository;
using com.renvonix.parametrics;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.net.collaboration;
using com.renvonix.utils;

namespace com.renvonix.engineering {
/**
 * An engineering session is a Mediator between an engineering workspace
 * and the remote engineering workstation.  It maintains the application state
 * while an authorized user edits the engineering data.
 *
 * @version   V1.0 October 01, 1999
 */
public interface IEngineeringSessionReplicated : IReplicatedMethods
{
	void setConstituentMap(ConstituentMap map);

  // containment / ownership management
  //
  void addAnnotation(Annotation annotation, com.objectspace.jgl.HashMap annotationOwnerAndPointHolderMap, IPointProducerXYZ oldRootPointProducer, IAnnotationHolder oldAnnotationHolder, bool resetAnnotationOwner );
  void addRedline(Redline redline);
  /// <summary>
  /// These take no arguments, so they act on whichever change or parameter transaction the session
  /// currently holds; openParameterTransaction returns that transaction to the caller.
  /// </summary>
  void cancelChangeTransaction();
  void cancelParameterTransaction();
  void closeParameterTransaction();
  /// <summary>
  /// Returns the new sub-session as an IEngineeringSession, so it carries the full session surface.
  /// </summary>
  IEngineeringSession createEmptyDesignSubSession();
  void evaluateParameterTable();
  com.objectspace.jgl.HashMap mapParameters(com.objectspace.jgl.Sequence fromParameters);
	/// <summary>
	/// Write-only: callers can set the current layer ids and the layer list here but cannot read
	/// them back through this interface.
	/// </summary>
	int			 CurrentEntityLayerId{set;}
	int			 CurrentDimensionEntityLayerId{set;}
	com.objectspace.jgl.Sequence EntityLayers{set;}


  
  /// <summary>
  /// Most parameter kinds come in two forms: a fixed value, or a normalized equation together with
  /// the expression text the user typed; newDoubleParameter has only the fixed-value form.
  /// </summary>
  IAngleParameter newAngleParameter(string name, AngleUV value);
  IAngleParameter newAngleParameter(string name, string normalizedEquation, String expressEnteredByUser);
  IDoubleParameter newDistanceParameter(string name, double value);
  IDoubleParameter newDistanceParameter(string name, string normalizedEquation, string expressEnteredByUser);
  IDoubleParameter newDoubleParameter(string name, double value);
  IIntegerParameter newIntegerParameter(string name, int value);
  IIntegerParameter newIntegerParameter(string name, string normalizedEquation, string expressEnteredByUser);
  IDoubleParameter newScaleParameter(string name, double value);
  IDoubleParameter newScaleParameter(string name, string normalizedEquation, string expressEnteredByUser );
  void noteStartChange();
  void noteStopChange();
  IParameterTransaction openParameterTransaction();
  com.renvonix.utils.Profile	WorkspaceProperties{set;}
  /// <summary>
  /// Takes a whole Profile, like the WorkspaceProperties setter and updateProperties, whereas
  /// setWorkspaceProperty changes a single key.
  /// </summary>
  void directSetWorkspaceProperyWithoutUpdates(Profile targetValuesProfile);
  void postProcessReplaceVersion(RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion);
  void registerConstituentChange(RepositoryVersionReference parentRvr, RepositoryVersionReference childRvr);
  void registerNewVersionToBeLoaded(RepositoryVersionReference parentReference, RepositoryVersionReference oldReference, RepositoryVersionReference newReference, bool isDefaultUpdate);
  /// <summary>
  /// Each overload adds one flag to the previous signature; the shorter ones leave checkRelatedView
  /// and removeForEditing to the implementation.
  /// </summary>
  void removeAnnotation(IAnnotationHolder annotationHolder);
  void removeAnnotation(IAnnotationHolder annotationHolder, bool checkRelatedView);
  void removeAnnotation(IAnnotationHolder annotationHolder, bool checkRelatedView, bool removeForEditing);
  void removeAllObservers();
  
  /// <summary>
  /// Returns a Restorer object, whereas restoreParameter takes the IParameter itself.
  /// </summary>
  Restorer removeParameter(IParameter parameter);
  void removeRedline(IRedlineHolder redlineholder);
  /// <summary>
  /// The three-argument overload adds a parent version, as do the parent-aware getReplacedReference
  /// and registerOldAndReplacedVersions overloads on IEngineeringSession.
  /// </summary>
  void replaceVersion(RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion);
  void replaceVersion(RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion, bool duringSaveAs);
  void replaceVersion(RepositoryVersionReference parentVersion, RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion);
  void resetConstituentChangeMap();
  void resetLoadingStatus();

   void restoreParameter(IParameter parameter);
   void setCurrentVersion(RepositoryVersionReference version);
   void setObsoleteVersionSet(com.objectspace.jgl.HashSet obsoleteVersionSet);
   void setParameterAsExternal(IParameter parameter,bool isExternallyDriven);
   void setParameterComment(IParameter parameter, string comment);
   void setParameterIsFavorite(IParameter parameter, bool bTargetIsFavorite);
   void setParameterUserExpression(IParameter parameter, string comment);
   void setParameterDriver(IParameter parameter, ExternalParameterDriver driver);
   void setParameterDrivenStatus(IParameter parameter,bool isDriven); // package access only, driven status come from the project
   void setParameterName(IParameter parameter,string name);
   void setParameterUnits(IParameter parameter,int units);
   void setParameterValue(IParameter parameter,object value);
   void setParameterValue(IParameter parameter, object value, bool sendNotifcation); // used when setting external parameters
   void setName(IRemoteNameProducer target, string name);
   void setWorkspaceProperty(string key, object value);

   void startChangingSession();
   void stopChangingSession();
   /// <summary>
   /// The overloads add a deepUpdate flag and then a configuration id that may be null.
   /// </summary>
   void updateAllVersions();
   void updateAllVersions(bool deepUpdate);
   void updateAllVersions(bool deepUpdate, int? configID);
   void updateConstituents();
   void updateConstituentsMinorVersions(com.objectspace.jgl.HashMap versionToMinorVersionMap);
   void updateProperties(Profile properties);

/// <summary>
/// Set-only here; IEngineeringWorkspace exposes a getter of the same name and type.
/// </summary>
object VaultMetaObject {set;}

/// <summary>
/// Pop after stacking; HasStackedParameterTransaction on IEngineeringSession reports whether a
/// transaction is stacked.
/// </summary>
void stackCurrentParameterTransaction();
void popStackedParameterTransaction();
}


}
