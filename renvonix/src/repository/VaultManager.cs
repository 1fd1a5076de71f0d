/*
 * Bridges design documents and M-Files vaults through the MFilesAPI client library. VaultManager
 * is a lock-guarded singleton that creates the client once, keeps vault connections by name and
 * binds a vault on demand in checkMFilesVault, which reuses the last bound vault held in
 * cachedMVault. Public methods resolve an MVault from a vault name or repository reference and
 * forward to it. MVault turns a file path into an object ID by parsing the "(ID n)" tag in the
 * file name before each vault call. Profiles and vault property sets are copied both ways through
 * MVault's static ID and type maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.renvonix.utils;
using com.renvonix.engineering;
using com.objectspace.jgl;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.CompilerServices;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.repository
{
    /// <summary>
    /// Holds one process-wide instance, created by initializeClass and reached through Singleton.
    /// Most public members resolve a vault by name and return null or false when M-Files is
    /// unavailable or the vault cannot be bound.
    /// </summary>
    public class VaultManager : IAutoSingleton
    {
        /// <summary>
        /// Separator for multi-value lookup text handed to setMVaultProperty: a value of
        /// "Steel;Brass" is split on it into two names, and each name is resolved to its own value
        /// list item ID.
        /// </summary>
        public static char LIST_DELIMITER = ';';
        /// <summary>
        /// Wraps one bound vault together with the name it was looked up under. checkMFilesVault
        /// compares that name, ignoring case, to decide whether the cached wrapper can be reused.
        /// </summary>
        internal class MVault
        {
            private MFilesAPI.Vault vault;
            private string name;
            public MVault(MFilesAPI.Vault vault, string name)
            {
                this.vault = vault;
                this.name = name;
            }
            public virtual string Name => this.name;

            /// <summary>
            /// Creates a new item named value in the value list that the property definition points
            /// to, and returns the new item's ID. On any failure it logs the stack trace and
            /// returns 0, and setMVaultProperty then stores that 0 as the lookup ID.
            /// </summary>
            public virtual int addListItem(int property, string value)
            {
                try
                {
                    // The property definition's ValueList field supplies the list ID, so the
                    // property must be a lookup onto a value list for the add to succeed.
                    int classId = (int)((MFilesAPI.PropertyDef)vault.PropertyDefOperations.GetPropertyDef(property)).ValueList;
                    MFilesAPI.ValueListItem valueListItemObj = new MFilesAPI.ValueListItem();
                    valueListItemObj.Name = value;
                    valueListItemObj.ValueListID = classId;
                    return ((MFilesAPI.ValueListItem)vault.ValueListItemOperations.AddValueListItem(classId, valueListItemObj, false)).ID;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.StackTrace);
                }
                return 0;
            }


            /// <summary>
            /// Indexed by design item type: the position is the type number, and each pair holds
            /// the vault class ID and the class name. For example, index 2 gives (89, "Renvonix
            /// Assembly") and index 7 gives (88, "Renvonix Sheet Metal Part").
            /// doesDocumentClassExist accepts entries with ID 0 without asking the vault. Only
            /// indexes 0 to 11 exist; any other type throws IndexOutOfRangeException.
            /// </summary>
            private Pair[] ADTypeToVaultClassOrderedSet = new Pair[] {
           new Pair( 0, "Unclassified Document" ),
           new Pair( 87, "Renvonix Part" ),
           new Pair( 89, "Renvonix Assembly" ),
           new Pair( 90, "Renvonix Drawing" ),
           new Pair( 94, "Renvonix Custom Symbol" ),
           new Pair( 0, "Unclassified Document" ),
           new Pair( 91, "Renvonix Bill of Materials" ),
           new Pair( 88, "Renvonix Sheet Metal Part" ),
           new Pair( 93, "Renvonix Catalog Feature" ),
           new Pair( 93, "Renvonix Catalog Feature" ),
           new Pair( 0, "Unclassified Document" ),
           new Pair( 0, "Unclassified Document" )};

            /// <summary>
            /// Returns the pair for a type straight from the table with no range check, so callers
            /// must pass a type from 0 to 11.
            /// </summary>
            public virtual Pair ADToMFDocType(int adType)
            {
                return this.ADTypeToVaultClassOrderedSet[adType];
            }

            /// <summary>
            /// Resolves the file path to its latest object version and checks that version in.
            /// Every exception, including one from a path without a parsable "(ID n)" tag, is
            /// swallowed and reported only as false.
            /// </summary>
            public virtual bool checkinDocument(String filePath)
            {
                try
                {
                    MFilesAPI.ObjectVersionAndProperties objVerProps = getObjectVersionPropsFromFilePath(filePath);
                    vault.ObjectOperations.CheckIn(objVerProps.ObjVer);
                    return true;
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// Re-reads the latest version. If that version is already checked out, it returns true
            /// without a second checkout; otherwise it checks the object out. Errors give false, so
            /// false does not tell a failed checkout apart from an unknown path.
            /// </summary>
            public virtual bool checkoutDocument(String filePath)
            {
                try
                {
                    MFilesAPI.ObjVer objver = (getObjectVersionPropsFromFilePath(filePath)).ObjVer;
                    // Reads the latest version instead of relying on the version found from the
                    // path, because the checkout state is judged on that latest version.
                    MFilesAPI.ObjectVersionAndProperties objVerProps = vault.ObjectOperations.GetLatestObjectVersionAndProperties(objver.ObjID, true, true);
                    if (((MFilesAPI.ObjectVersion)objVerProps.VersionData).ThisVersionCheckedOut)
                    {
                        return true;
                    }
                    else
                    {
                        vault.ObjectOperations.CheckOut(((MFilesAPI.ObjVer)objVerProps.ObjVer).ObjID);
                        return true;
                    }
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// Creates an empty single-file document from propertiesObject, which must be a
            /// PropertyValues object. Returns the path of its first file as seen in the vault's
            /// default view, or null after logging on any error.
            /// </summary>
            public virtual String createNewDocumentObject(String filename, String extension, Object propertiesObject, com.renvonix.utils.Guid guid)
            {
                try
                {
                    MFilesAPI.PropertyValues properties = (MFilesAPI.PropertyValues)propertiesObject;
                    MFilesAPI.AccessControlList acl = null;
                    MFilesAPI.ObjVer objVer = (vault.ObjectOperations.CreateNewEmptySingleFileDocument(properties, filename, extension, acl)).ObjVer;
                    // Vault API collections in this class are indexed from 1, so [1] is the first
                    // file of the single-file document.
                    MFilesAPI.FileVer fileVer = (vault.ObjectFileOperations.GetFiles(objVer))[1].FileVer;
                    // When a Guid is supplied, its text is written into property 78 of the new
                    // version. getConstituentPathFromGuid later searches property 78 for that
                    // text, so both methods must use the same property ID and the same string
                    // form.
                    if (guid != null)
                    {
                        MFilesAPI.ObjID objId = objVer.ObjID;
                        String stringForm = guid.ToString();
                        MFilesAPI.PropertyValue pv = new MFilesAPI.PropertyValue();
                        pv.PropertyDef = 78;
                        MFilesAPI.TypedValue tv = new MFilesAPI.TypedValue();
                        tv.SetValue(MFilesAPI.MFDataType.MFDatatypeText, stringForm);
                        pv.TypedValue = tv;
                        vault.ObjectPropertyOperations.SetProperty(objVer, pv);
                    }
                    return vault.ObjectFileOperations.GetPathInDefaultView(objVer.ObjID, -1, fileVer.ID, -1, MFilesAPI.MFLatestSpecificBehavior.MFLatestSpecificBehaviorNormal, true);
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Shows the vault's new-object dialog in insert mode for a single-file document of
            /// object type 0, with object creation disabled so the dialog only collects metadata.
            /// Returns the entered PropertyValues, or null when the user cancels or after an error
            /// is logged.
            /// </summary>
            public virtual Object createNewPropertiesObject(int hWnd)
            {
                try
                {
                    MFilesAPI.ObjectCreationInfo objCreationInfo = new MFilesAPI.ObjectCreationInfo();
                    objCreationInfo.SetObjectType(0, false);
                    objCreationInfo.SetSingleFileDocument(true, false);
                    objCreationInfo.SetDisableObjectCreation(true);
                    // hWnd is passed through as the dialog's parent window handle.
                    MFilesAPI.ObjectWindowResult objWindowResult = vault.ObjectOperations.ShowNewObjectWindow(hWnd, MFilesAPI.MFObjectWindowMode.MFObjectWindowModeInsert, objCreationInfo);
                    if (objWindowResult.Result == MFilesAPI.MFObjectWindowResultCode.MFObjectWindowResultCodeOk)
                    {
                        return objWindowResult.Properties;
                    }
                    else
                    { // user backed out
                        return null;
                    }

                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Works like createNewPropertiesObject, but prefills the dialog with
            /// initialProperties, which must be PropertyValues. It also sets the metadata card
            /// title, and takes the window title from the property with ID 0 in those values.
            /// </summary>
            public virtual Object createNewPropertiesObjectWithInitialValues(int hWnd, Object initialProperties, String metaCardTitle)
            {
                try
                {
                    MFilesAPI.ObjectCreationInfo objCreationInfo = new MFilesAPI.ObjectCreationInfo();
                    objCreationInfo.SetObjectType(0, false);
                    objCreationInfo.SetSingleFileDocument(true, false);
                    objCreationInfo.SetDisableObjectCreation(true);
                    objCreationInfo.SetMetadataCardTitle(metaCardTitle);

                    // extractPropertyValueAsText returns null when property 0 is absent or cannot
                    // be read, and that null is then set as the title text.
                    String name = extractPropertyValueAsText((MFilesAPI.PropertyValues)initialProperties, 0);
                    MFilesAPI.TypedValue docName = new MFilesAPI.TypedValue();
                    docName.SetValue(MFilesAPI.MFDataType.MFDatatypeText, name);
                    objCreationInfo.SetTitle(docName, false);

                    MFilesAPI.AccessControlList acl = null;

                    // The initial values and a null access control list go straight to the
                    // prefilled dialog. What comes back is the dialog's property set, not
                    // initialProperties.
                    MFilesAPI.ObjectWindowResult objWindowResult = vault.ObjectOperations.ShowPrefilledNewObjectWindow(hWnd, MFilesAPI.MFObjectWindowMode.MFObjectWindowModeInsert, objCreationInfo, (MFilesAPI.PropertyValues)initialProperties, acl);
                    if (objWindowResult.Result == MFilesAPI.MFObjectWindowResultCode.MFObjectWindowResultCodeOk)
                    {
                        return objWindowResult.Properties;
                    }
                    else
                    { // user backed out
                        return null;
                    }

                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Builds a property set without showing a dialog. It holds a class lookup chosen from
            /// the profile's item type, a boolean property 22 set to true, and then the common
            /// profile values added by copyCommonPropertiesFromProfile. Returns the PropertyValues,
            /// or null after logging.
            /// </summary>
            public virtual Object createNewPropertiesObjectSilent(Profile profile, String vaultName, String defaultMaterialName = null)
            {
                try
                {
                    MFilesAPI.PropertyValues propertyValues = new MFilesAPI.PropertyValues();

                    // Set document class
                    MFilesAPI.PropertyValue objectTypeProperty = new MFilesAPI.PropertyValue();
                    objectTypeProperty.PropertyDef = 100;
                    // The item type indexes ADTypeToVaultClassOrderedSet directly, so a type
                    // outside 0 to 11 throws, is logged, and gives null.
                    int itemType = RepositoryReference.determineItemType(profile);
                    Pair vaultIdNamePair = ADTypeToVaultClassOrderedSet[itemType];
                    int iDocType = 0;
                    // Falls back to class 0 when the mapped class is missing or its name lacks
                    // "Renvonix". For example, a profile of type 2 uses class 89 only when that
                    // class passes the check in this vault.
                    if (doesDocumentClassExist(vaultIdNamePair))
                    {
                        iDocType = (int)vaultIdNamePair.first;
                    }
                    MFilesAPI.TypedValue docTypeProperty = new MFilesAPI.TypedValue();
                    docTypeProperty.SetValue(MFilesAPI.MFDataType.MFDatatypeLookup, iDocType);
                    objectTypeProperty.TypedValue = docTypeProperty;
                    // Index -1 is the position this code passes whenever it appends a new value to
                    // a PropertyValues collection.
                    propertyValues.Add(-1, objectTypeProperty);

                    MFilesAPI.PropertyValue CheckInImmediatelyProperty = new MFilesAPI.PropertyValue();
                    CheckInImmediatelyProperty.PropertyDef = 22;
                    MFilesAPI.TypedValue CheckInImmediatelyPropertyTypedValue = new MFilesAPI.TypedValue();
                    CheckInImmediatelyPropertyTypedValue.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, true);
                    CheckInImmediatelyProperty.TypedValue = CheckInImmediatelyPropertyTypedValue;
                    propertyValues.Add(-1, CheckInImmediatelyProperty);

                    // Set Desription, Version Comment, Std props, Custom Item Props
                    VaultManager.Singleton.copyCommonPropertiesFromProfile(profile, propertyValues, vaultName, defaultMaterialName);
                    
                    return propertyValues;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Class id 0 always counts as present. Any other class must exist and have "Renvonix"
            /// in its name; a lookup error counts as absent.
            /// </summary>
            public virtual bool doesDocumentClassExist(Pair vaultIdNamePair)
            {
                int id = (int)vaultIdNamePair.first;
                if (id == 0)
                {
                    return true;
                }
                MFilesAPI.ObjectClass docClassDef = null;
                try
                {
                    docClassDef = vault.ClassOperations.GetObjectClass(id);
                    if (docClassDef != null && docClassDef.Name.Contains("Renvonix"))
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// Returns true only when the definition exists and its data type equals dataType.
            /// setMVaultProperty uses this to skip values whose vault definition is missing or has
            /// another type, unless its caller turns the check off.
            /// </summary>
            public virtual bool doesPropertyDefExist(int propertyDef, MFilesAPI.MFDataType dataType)
            {
                try
                {
                    MFilesAPI.PropertyDef propDef = vault.PropertyDefOperations.GetPropertyDef(propertyDef);
                    if (propDef != null)
                    {
                        if (propDef.DataType.Equals(dataType))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// Returns the class's associated property definitions, or null when the class lookup
            /// fails. getCustomDesignProperties walks the result from index 1 to Count.
            /// </summary>
            public virtual MFilesAPI.AssociatedPropertyDefs getAssociatedPropertyDefs(int classId)
            {
                MFilesAPI.AssociatedPropertyDefs retlist = null;
                try
                {
                    MFilesAPI.ObjectClass objClassDef = vault.ClassOperations.GetObjectClass(classId);
                    retlist = objClassDef.AssociatedPropertyDefs;
                }
                catch (Exception e)
                {
                }
                return retlist;
            }

            /// <summary>
            /// Searches the vault for objects whose property 78 holds the Guid's text, the value
            /// createNewDocumentObject writes. Each hit becomes its first file's default-view path,
            /// and hits whose path cannot be built are skipped. Errors are logged and the paths
            /// collected so far are returned; the returned list is not null.
            /// </summary>
            public virtual List<String> getConstituentPathFromGuid(com.renvonix.utils.Guid constituentGuid)
            {
                List<String> pathList = new List<String>();
                try
                {

                    MFilesAPI.SearchConditions searchConditions = new MFilesAPI.SearchConditions();
                    MFilesAPI.TypedValue tv = new MFilesAPI.TypedValue();
                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeText, constituentGuid.ToString());

                    int searchStatsPropDef = 78;
                    MFilesAPI.Expression expressionObj = new MFilesAPI.Expression();
                    expressionObj.DataPropertyValuePropertyDef = searchStatsPropDef;

                    MFilesAPI.SearchCondition giudConditionObj = new MFilesAPI.SearchCondition();
                    giudConditionObj.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    giudConditionObj.TypedValue = tv;
                    giudConditionObj.Expression = expressionObj;

                    searchConditions.Add(0, giudConditionObj);

                    bool docDisplayed = false;
                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, docDisplayed);

                    expressionObj.DataStatusValueType = MFilesAPI.MFStatusType.MFStatusTypeDeleted;
                    giudConditionObj.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    giudConditionObj.TypedValue = tv;
                    giudConditionObj.Expression = expressionObj;

                    searchConditions.Add(1, giudConditionObj);

                    MFilesAPI.ObjectSearchResults searchResults = vault.ObjectSearchOperations.SearchForObjectsByConditions(searchConditions, MFilesAPI.MFSearchFlags.MFSearchFlagNone, true);
                    MFilesAPI.ObjectVersions objectVersions = searchResults.ObjectVersions;
                    int cntObjects = objectVersions.Count;
                    // Search results are indexed from 1 to Count inclusive.
                    for (int i = 1; i <= cntObjects; i++)
                    {
                        MFilesAPI.ObjVer objVer = ((MFilesAPI.ObjectVersion)objectVersions[i]).ObjVer;
                        // getFilePath logs its own failures and returns null, so one unreadable
                        // hit does not end the loop.
                        String searchPath = getFilePath(objVer);
                        if (searchPath != null)
                        {
                            pathList.Add(searchPath);
                        }
                    }
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }

                return pathList;
            }

            /// <summary>
            /// Reads the multi-select property 48 of the owner document, the same property
            /// setConstituents writes. Each referenced object ID becomes the default-view path of
            /// its latest version's first file. Any error ends the loop and returns the paths
            /// gathered so far, which can be an empty sequence.
            /// </summary>
            public virtual Sequence getMFilesConstituents(String ownerFilePath)
            {
                Sequence constituentSequence = new Array();
                try
                {
                    MFilesAPI.ObjVer objver = (getObjectVersionPropsFromFilePath(ownerFilePath)).ObjVer;
                    // The property value comes back as a two-dimensional object array, and column
                    // 0 of each row is read as an object ID.
                    Object[,] guidsAndRevs = ((Object[,])((MFilesAPI.TypedValue)(vault.ObjectPropertyOperations.GetProperty(objver, 48)).TypedValue).Value);
                    int guidCount = guidsAndRevs.Length / 4;
                    for (int i = 0; i < guidCount; i++)
                    {
                        MFilesAPI.ObjVer constituentObjVer = new MFilesAPI.ObjVer();
                        constituentObjVer.Type = 0;
                        int constituentObjId = (int)guidsAndRevs[i, 0];
                        constituentObjVer.ID = constituentObjId;
                        constituentObjVer.Version = -1;
                        MFilesAPI.ObjectFile objFile = (vault.ObjectFileOperations.GetFiles(constituentObjVer))[1];
                        // Paths are added in the same row order the property returned, so the
                        // sequence order follows the stored lookup order.
                        constituentSequence.add(vault.ObjectFileOperations.GetPathInDefaultView(constituentObjVer.ObjID, -1, objFile.FileVer.ID, -1, MFilesAPI.MFLatestSpecificBehavior.MFLatestSpecificBehaviorNormal, true));
                    }
                    return constituentSequence;
                }
                catch (Exception e)
                {
                }
                return constituentSequence;
            }

            /// <summary>
            /// Returns the latest version's PropertyValues for the document at filePath as a plain
            /// object. Returns null after logging when the path has no ID tag or the lookup fails.
            /// </summary>
            public virtual Object getDocumentPropertiesObject(String filePath)
            {
                try
                {
                    MFilesAPI.ObjectVersionAndProperties objVerProps = getObjectVersionPropsFromFilePath(filePath);
                    return objVerProps.Properties;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Opens the vault's basic edit dialog for the document's latest version. Returns the
            /// dialog's PropertyValues, or null when the user cancels or after an error is logged.
            /// </summary>
            public virtual Object getEditedDocumentPropertiesObject(int hWnd, String filePath)
            {
                try
                {
                    MFilesAPI.ObjVer objVer = (getObjectVersionPropsFromFilePath(filePath)).ObjVer;
                    MFilesAPI.ObjectWindowResult objWindowResult = vault.ObjectOperations.ShowBasicEditObjectWindow(hWnd, objVer);
                    if (objWindowResult.Result == MFilesAPI.MFObjectWindowResultCode.MFObjectWindowResultCodeOk)
                    {
                        return objWindowResult.Properties;
                    }
                    else
                    { // user backed out
                        return null;
                    }
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Maps an object version to the default-view path of its first file. Returns null
            /// after logging when the object has no file or the path call fails. The GUID search
            /// and the name search both use it to turn hits into paths.
            /// </summary>
            public virtual String getFilePath(MFilesAPI.ObjVer objVer)
            {
                try
                {
                    MFilesAPI.ObjectFile file = (vault.ObjectFileOperations.GetFiles(objVer))[1];
                    MFilesAPI.FileVer fileVer = file.FileVer;
                    return vault.ObjectFileOperations.GetPathInDefaultView(objVer.ObjID, -1, fileVer.ID, -1, MFilesAPI.MFLatestSpecificBehavior.MFLatestSpecificBehaviorNormal, true);
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Takes the ID n from the "(ID n)" tag, asks the vault for the latest version of
            /// document object n (object type 0), and returns the first file path of that version.
            /// Any failure, including a malformed path, is logged with a fixed message and gives
            /// null.
            /// </summary>
            public virtual String getLatestDocumentVersionFilepath(String filePath)
            {
                try
                {
                    int objId = getDocumentIdFromFilePath(filePath);
                    MFilesAPI.ObjID objIdObjId = new MFilesAPI.ObjID();
                    objIdObjId.SetIDs(0, objId);
                    // The object is looked up by ID alone, so the version named in the incoming
                    // path plays no part in the result.
                    MFilesAPI.ObjVer latestObjver = vault.ObjectOperations.GetLatestObjVer(objIdObjId, true, false);
                    MFilesAPI.ObjectFile objFile = vault.ObjectFileOperations.GetFiles(latestObjver)[1];
                    return vault.ObjectFileOperations.GetPathInDefaultView(objIdObjId, -1, objFile.FileVer.ID, -1, MFilesAPI.MFLatestSpecificBehavior.MFLatestSpecificBehaviorNormal, true);
                }
                catch
                {
                    ApplicationContext.log("VaultManager::getLatestDocumentVersionFilepath - could not bind filepath to object");
                }
                return null;
            }

            /// <summary>
            /// Builds a map from vault property name to property definition ID. Only values with
            /// non-empty display text are included, and built-in definitions are skipped, except
            /// 26. For example, a definition 1050 named "Finish" with a value adds ("Finish",
            /// 1050). Any exception discards the whole map and returns null.
            /// </summary>
            public virtual HashMap getPropertyNamesFromProperties(Object properties)
            {
                HashMap propertyMap = new HashMap();
                try
                {
                    MFilesAPI.PropertyValues propertyValues = (MFilesAPI.PropertyValues)properties;
                    int iCount = ((MFilesAPI.PropertyValues)properties).Count;
                    for (int i = 1; i <= iCount; i++)
                    {
                        MFilesAPI.PropertyValue property = ((MFilesAPI.PropertyValues)properties)[i];
                        int propDef = property.PropertyDef;
                        if (!string.IsNullOrEmpty(property.TypedValue.DisplayValue))
                        {
                            // Definition 26 is listed in builtInPropDefs but is kept anyway; it is
                            // also one of the keys of MFToADPropertyIDMap.
                            if (propDef == 26 || !isBuiltInPropertyDef(propDef))
                            {
                                // The name comes from a fresh definition lookup for each value. If
                                // two values share a definition, the map add receives the same
                                // name twice.
                                propertyMap.add(((MFilesAPI.PropertyDef)vault.PropertyDefOperations.GetPropertyDef(propDef)).Name, propDef);
                            }
                        }
                    }
                }
                catch
                {
                    return null;
                }
                return propertyMap;
            }

            /// <summary>
            /// Definition IDs that getPropertyNamesFromProperties leaves out of its name map;
            /// isBuiltInPropertyDef checks them with a linear scan.
            /// </summary>
            private static int[] builtInPropDefs = new int[] { 0, 20, 21, 22, 23, 24, 25, 26, 27, 28,
            29, 30, 31, 32, 33, 35,
             36, 37, 38, 39, 40, 41, 42, 43, 44, 45,
            46, 47, 48, 75, 76, 77, 78, 100, 101};

            private bool isBuiltInPropertyDef(int propDefID)
            {
                bool isBuiltIn = false;
                for (int i = 0; i < builtInPropDefs.Length; i++)
                {
                    if (propDefID == builtInPropDefs[i])
                    {
                        isBuiltIn = true;
                        break;
                    }
                }
                return isBuiltIn;
            }

            /// <summary>
            /// Finds the items in the value list behind property whose property 2 equals adValue as
            /// text. Returns the raw search results, or null after logging the stack trace.
            /// setMVaultProperty then compares the item names itself, ignoring case, to pick one.
            /// </summary>
            public virtual MFilesAPI.ValueListItemSearchResults getValueList(int property, String adValue)
            {
                try
                {
                    int classId = (int)((MFilesAPI.PropertyDef)vault.PropertyDefOperations.GetPropertyDef(property)).ValueList;
                    MFilesAPI.SearchConditions searchConditions = new MFilesAPI.SearchConditions();
                    MFilesAPI.TypedValue tv = new MFilesAPI.TypedValue();
                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeText, adValue);
                    int searchStatsPropDef = 2;
                    MFilesAPI.Expression expressionObj = new MFilesAPI.Expression();
                    expressionObj.DataPropertyValuePropertyDef = (int)searchStatsPropDef;
                    MFilesAPI.SearchCondition giudConditionObj = new MFilesAPI.SearchCondition();
                    giudConditionObj.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    giudConditionObj.TypedValue = tv;
                    giudConditionObj.Expression = expressionObj;
                    searchConditions.Add(0, giudConditionObj);

                    // The list ID is read from the property definition first, so property must be
                    // a lookup definition for the search to run.
                    return vault.ValueListItemOperations.SearchForValueListItems((int)classId, searchConditions, true, MFilesAPI.MFExternalDBRefreshType.MFExternalDBRefreshTypeNone);
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.StackTrace);
                }
                return null;
            }

            /// <summary>
            /// Returns true only when the document's first file has a logical size of 0. Any error
            /// is logged and reported as false, so false also covers unknown paths.
            /// </summary>
            public virtual bool isEmptyDoc(String filePath)
            {
                try
                {
                    MFilesAPI.ObjVer objver = (getObjectVersionPropsFromFilePath(filePath).ObjVer);
                    MFilesAPI.ObjectFiles fileVers = vault.ObjectFileOperations.GetFiles(objver);
                    MFilesAPI.ObjectFile file = fileVers[1];
                    if (file.LogicalSize == 0)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.StackTrace);
                }
                return false;
            }

            /// <summary>
            /// Reads the latest version state and returns true when that version is not checked
            /// out. Errors also give false, so isFileCheckedIn and isFileCheckedOut can both be
            /// false for the same path.
            /// </summary>
            public virtual bool isFileCheckedIn(String filePath)
            {
                try
                {
                    MFilesAPI.ObjVer objver = (getObjectVersionPropsFromFilePath(filePath)).ObjVer;
                    MFilesAPI.ObjectVersionAndProperties latestObjVerProps = vault.ObjectOperations.GetLatestObjectVersionAndProperties(objver.ObjID, true, true);
                    if (((MFilesAPI.ObjectVersion)latestObjVerProps.VersionData).ThisVersionCheckedOut)
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// Checks the version returned by getObjectVersionPropsFromFilePath, which passes false
            /// as the third argument to GetLatestObjectVersionAndProperties where isFileCheckedIn
            /// passes true. Errors are written to the console instead of the application log, and
            /// give false.
            /// </summary>
            public virtual bool isFileCheckedOut(String filePath)
            {
                try
                {
                    MFilesAPI.ObjectVersionAndProperties objVerProps = getObjectVersionPropsFromFilePath(filePath);
                    if (objVerProps.VersionData.ThisVersionCheckedOut)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("IsFileCheckedOut - " + filePath + ": " + e.Message);
                }
                return false;
            }

            /// <summary>
            /// A vault without client operations counts as offline, so this returns true in that
            /// case instead of throwing.
            /// </summary>
            public virtual bool isOffline()
            {
                MFilesAPI.VaultClientOperations vco = vault.ClientOperations;
                return (vco == null || vco.IsOffline());
            }


            /// <summary>
            /// Turns a vault property definition into an EngineeringProperty. Its ID is the
            /// definition number as text, its data type comes from MFToADDataType, and its property
            /// type is 32. With checkForPredefinedDef true, predefined definitions give null;
            /// lookup errors also give null. copyToMVaultPropertiesObject parses the ID back to the
            /// same integer.
            /// </summary>
            public virtual EngineeringProperty MFToADCustomProperty(int propDefId, bool checkForPredefinedDef)
            {
                try
                {
                    MFilesAPI.PropertyDef propDef = vault.PropertyDefOperations.GetPropertyDef(propDefId);
                    // When checkForPredefinedDef is false, predefined and custom definitions are
                    // both converted.
                    if (!checkForPredefinedDef || !propDef.Predefined)
                    {
                        EngineeringProperty prop = new EngineeringProperty(propDefId.ToString(), MFToADDataType(propDef.DataType), 32);
                        prop.DisplayName = propDef.Name;
                        return prop;
                    }
                }
                catch (Exception e)
                {
                }
                return null;
            }

            /// <summary>
            /// Searches by the text of property 0 and returns the vault's ObjectVersions collection
            /// typed as object, or null after logging. Callers cast the result back to
            /// ObjectVersions.
            /// </summary>
            public virtual object searchForObject(String objName)
            {
                try
                {
                    bool bdvChecked = false;
                    MFilesAPI.SearchConditions searchConditions = new MFilesAPI.SearchConditions();
                    MFilesAPI.TypedValue tv = new MFilesAPI.TypedValue();
                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeText, objName);

                    MFilesAPI.Expression expressionObj = new MFilesAPI.Expression();
                    expressionObj.DataPropertyValuePropertyDef = 0;

                    MFilesAPI.SearchCondition searchConditionObj = new MFilesAPI.SearchCondition();
                    searchConditionObj.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    searchConditionObj.TypedValue = tv;
                    searchConditionObj.Expression = expressionObj;

                    searchConditions.Add(0, searchConditionObj);

                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, bdvChecked);
                    expressionObj.DataStatusValueType = MFilesAPI.MFStatusType.MFStatusTypeDeleted;
                    searchConditionObj.ConditionType = MFilesAPI.MFConditionType.MFConditionTypeEqual;
                    searchConditionObj.TypedValue = tv;
                    searchConditionObj.Expression = expressionObj;

                    searchConditions.Add(1, searchConditionObj);

                    // The final argument true is passed to the search call unchanged, as in
                    // getConstituentPathFromGuid.
                    MFilesAPI.ObjectSearchResults results = (MFilesAPI.ObjectSearchResults)vault.ObjectSearchOperations.SearchForObjectsByConditions(searchConditions, MFilesAPI.MFSearchFlags.MFSearchFlagNone, true);
                    return results.ObjectVersions;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Writes property 48 of the owner document as a multi-select lookup of the object IDs
            /// parsed from each constituent path, in sequence order. IDs in the offline-only range
            /// are not written. Any error, including a constituent path without an ID tag, gives
            /// false.
            /// </summary>
            public virtual bool setConstituents(String ownerFilePath, Sequence constituentFilePaths)
            {
                try
                {
                    MFilesAPI.ObjVer objver = (getObjectVersionPropsFromFilePath(ownerFilePath)).ObjVer;
                    MFilesAPI.PropertyValue pv = new MFilesAPI.PropertyValue();
                    pv.PropertyDef = 48;
                    int csize = constituentFilePaths.size();
                    object[] elements = new object[csize];
                    int ctr = 0;
                    // ctr advances once per element in the loop header, so it stays aligned with
                    // the element's position in the sequence.
                    for (ForwardIterator i = constituentFilePaths.start(); !i.atEnd(); ctr++)
                    {
                        String constituentPath = (String)i.nextElement();
                        int objId = getDocumentIdFromFilePath(constituentPath);
                        if (!IsOfflineOnlyObjectID(objId))
                        {
                            elements[ctr] = objId;
                        }
                    }
                    MFilesAPI.TypedValue tv = new MFilesAPI.TypedValue();
                    tv.SetValue(MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup, elements);
                    pv.TypedValue = tv;

                    vault.ObjectPropertyOperations.SetProperty(objver, pv);
                    return true;
                }
                catch (Exception e)
                {
                }
                return false;
            }

            /// <summary>
            /// These two constants bound the inclusive range -999999 to -1001. For example, -1001
            /// and -5000 are offline-only, while -1000 and 0 are not.
            /// </summary>
            const int OBJECTID_LARGEST_OFFLINE_ONLY_ID = -1001;
            const int OBJECTID_SMALLEST_OFFLINE_ONLY_ID = -999999;
            private bool IsOfflineOnlyObjectID(int lID)
            {
                return ((lID >= OBJECTID_SMALLEST_OFFLINE_ONLY_ID) && (lID <= OBJECTID_LARGEST_OFFLINE_ONLY_ID));
            }

            /// <summary>
            /// Replaces all properties of the document's latest version with the given
            /// PropertyValues. Returns the properties the vault reports back, or null after
            /// logging; the argument false is passed to SetAllProperties unchanged.
            /// </summary>
            public virtual Object setDocumentPropertiesObject(String filePath, Object propertyValues)
            {
                try
                {
                    MFilesAPI.ObjectVersionAndProperties objVerProps = getObjectVersionPropsFromFilePath(filePath);
                    objVerProps = vault.ObjectPropertyOperations.SetAllProperties(objVerProps.ObjVer, false, (MFilesAPI.PropertyValues)propertyValues);
                    return objVerProps.Properties;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Returns true when an object whose property 0 equals name already exists, or has just
            /// been created as object type 101 and checked in. Returns false when the property set
            /// cannot be built or any call throws.
            /// </summary>
            public virtual bool checkForProjectObjectAndCreateIfNotPresent(String name)
            {
                try
                {
                    MFilesAPI.PropertyValues projectProperties = (MFilesAPI.PropertyValues)createNewPropertiesObjectForProject(name);
                    MFilesAPI.ObjectVersionAndProperties objectVersionAndProperties = null;
                    if (projectProperties != null)
                    {
                        MFilesAPI.SourceObjectFiles sourceFiles = new MFilesAPI.SourceObjectFiles();
                        MFilesAPI.ObjectVersions objectVersions = (MFilesAPI.ObjectVersions)searchForObject(name);
                        // An object is created only when the name search finds nothing, so
                        // repeated calls with the same name reuse the existing object.
                        if (objectVersions.Count == 0)
                        {
                            // The source file collection is empty, so the project object is
                            // created without files.
                            objectVersionAndProperties = vault.ObjectOperations.CreateNewObject(101, projectProperties, sourceFiles, null);
                            if (objectVersionAndProperties != null)
                            {
                                vault.ObjectOperations.CheckIn(objectVersionAndProperties.ObjVer);
                            }
                        }
                        if (objectVersionAndProperties != null || objectVersions.Count > 0)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return false;
            }

            /// <summary>
            /// Returns the display text of the first value for propertyDef, or null when that
            /// property is absent or the lookup throws. Being static, it lets VaultManager read
            /// names and materials without binding a vault.
            /// </summary>
            public static String extractPropertyValueAsText(MFilesAPI.PropertyValues srcProperties, int propertyDef)
            {
                try
                {
                    MFilesAPI.PropertyValue property = srcProperties.SearchForProperty(propertyDef);
                    if (property != null)
                    {
                        return property.TypedValue.DisplayValue;
                    }
                }
                catch (Exception e)
                {
                }
                return null;
            }
            /// <summary>
            /// Material property definition. Its entry in MFToADPropertyIDMap carries the key that
            /// both copy methods treat specially, and getMaterialProperty reads values through it.
            /// </summary>
            internal const int MF_MATERIAL_DEF_ID = 63;

            /**
             * Maps vault property definition ids to pairs of
             * standard design property id and vault data type.
             */
            public static HashMap MFToADPropertyIDMap = null;
            /// <summary>
            /// Indexed by the numeric value of an MFDataType, and holds the matching design data
            /// type; filled in initMappings.
            /// </summary>
            static private int[] MFToADDataTypeMap = new int[15];
            /// <summary>
            /// Indexed by design data type 0 to 14, and holds the numeric MFDataType;
            /// ADToMFDataType throws for any other index.
            /// </summary>
            static private int[] ADToMFDataTypeMap = new int[15];

            /// <summary>
            /// Runs once, before MVault's statics are first used, so the maps are filled before any
            /// conversion or copy reads them.
            /// </summary>
            static MVault()
            {
                initMappings();
            }

            /// <summary>
            /// Each map entry pairs a vault definition ID with a design property key and the vault
            /// data type a value must have to be copied back into the profile.
            /// </summary>
            private static void initMappings()
            {
                // Map MF Properties back into AD Properties
                MFToADPropertyIDMap = new HashMap();

                MFToADPropertyIDMap.add(50, new Pair("ID_703E63AD_2069_4CFC_B884_E876EFCBBA62", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(53, new Pair("ID_E310F753_638C_4FD4_B4C1_E6E290F95FA8", MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup));
                MFToADPropertyIDMap.add(54, new Pair("ID_3C5166E4_AD01_4766_A78E_6C797A0FC039", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(56, new Pair("ID_B879C5D5_23A7_40ab_9B39_DC47E96AA659", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(55, new Pair("ID_4CB7AABE_C9E9_4faa_8082_F9C3934B1D72", MFilesAPI.MFDataType.MFDatatypeDate));
                MFToADPropertyIDMap.add(57, new Pair("ID_21D13FF4_60F5_4dca_8178_67E25A0865C0", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(58, new Pair("ID_5140E82D_BD86_4688_8FEA_B95AE66C105C", MFilesAPI.MFDataType.MFDatatypeDate));
                MFToADPropertyIDMap.add(59, new Pair("ID_C7A7C85C_2799_4d21_B30F_9112639A48F9", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(60, new Pair("ID_48BEDB45_76D6_486a_85C6_35DC4EF14B53", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(26, new Pair("ID_321C9A1F_1AB2_45b1_8A32_849027F0D4D3", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(61, new Pair("ID_D6332117_4AD2_49c5_AB02_46CD4300145E", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(62, new Pair("ID_242BA30D_CE86_4acf_B1E4_62D713F51E90", MFilesAPI.MFDataType.MFDatatypeDate));
                MFToADPropertyIDMap.add(MF_MATERIAL_DEF_ID, new Pair("ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6", MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup));
                MFToADPropertyIDMap.add(64, new Pair("ID_75B0C521_4D1B_417c_89E6_4728FD9E4947", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(65, new Pair("ID_F40BEF92_8A2E_41c5_9CF1_AEE44C34F7E3", MFilesAPI.MFDataType.MFDatatypeDate));
                MFToADPropertyIDMap.add(66, new Pair("ID_9E3BE6A3_4B14_4a85_AB53_902F81C9EA87", MFilesAPI.MFDataType.MFDatatypeDate));
                MFToADPropertyIDMap.add(67, new Pair("ID_4B076A93_C9BF_4269_96AF_C29594B76B4C", MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup));
                MFToADPropertyIDMap.add(68, new Pair("ID_75C0FA48_F849_468c_821F_7DCA927CD4D7", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(69, new Pair("ID_15A5CE98_780F_455C_9268_6E60571591E1", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(70, new Pair("ID_E063E6DB_F5FB_405D_8809_814412957B9D", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(71, new Pair("ID_B10871FD_4858_4E25_9615_6A368AE53A8F", MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup));
                MFToADPropertyIDMap.add(73, new Pair("ID_050FB185_45EB_4fda_9DFA_2C70E6A49063", MFilesAPI.MFDataType.MFDatatypeText));
                MFToADPropertyIDMap.add(72, new Pair("ID_A048931E_476A_4AFB_B148_563BD18CDB64", MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup));
                MFToADPropertyIDMap.add(74, new Pair("ID_D2DD516E_B836_49d3_9979_23D317918408", MFilesAPI.MFDataType.MFDatatypeText));

                // The two arrays are inverses for design types 1, 2 and 4 to 14: for example,
                // design type 2 maps to MFDatatypeDate, and MFDatatypeDate maps back to 2. Types 0
                // and 3 do not round-trip: 0 becomes MFDatatypeInteger, which reads back as 4.
                ADToMFDataTypeMap[1] = (int)MFilesAPI.MFDataType.MFDatatypeText;
                ADToMFDataTypeMap[4] = (int)MFilesAPI.MFDataType.MFDatatypeInteger;
                ADToMFDataTypeMap[5] = (int)MFilesAPI.MFDataType.MFDatatypeFloating;
                ADToMFDataTypeMap[2] = (int)MFilesAPI.MFDataType.MFDatatypeDate;
                ADToMFDataTypeMap[6] = (int)MFilesAPI.MFDataType.MFDatatypeTime;
                ADToMFDataTypeMap[7] = (int)MFilesAPI.MFDataType.MFDatatypeTimestamp;
                ADToMFDataTypeMap[8] = (int)MFilesAPI.MFDataType.MFDatatypeBoolean;
                ADToMFDataTypeMap[9] = (int)MFilesAPI.MFDataType.MFDatatypeLookup;
                ADToMFDataTypeMap[10] = (int)MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup;
                ADToMFDataTypeMap[11] = (int)MFilesAPI.MFDataType.MFDatatypeInteger64;
                ADToMFDataTypeMap[12] = (int)MFilesAPI.MFDataType.MFDatatypeFILETIME;
                ADToMFDataTypeMap[13] = (int)MFilesAPI.MFDataType.MFDatatypeMultiLineText;
                ADToMFDataTypeMap[14] = (int)MFilesAPI.MFDataType.MFDatatypeACL;
                ADToMFDataTypeMap[0] = (int)MFilesAPI.MFDataType.MFDatatypeInteger;
                ADToMFDataTypeMap[3] = (int)MFilesAPI.MFDataType.MFDatatypeUninitialized;

                int[] typeMap = MFToADDataTypeMap;

                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeText] = 1;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeInteger] = 4;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeFloating] = 5;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeDate] = 2;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeTime] = 6;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeTimestamp] = 7;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeBoolean] = 8;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeLookup] = 9;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup] = 10;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeInteger64] = 11;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeFILETIME] = 12;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeMultiLineText] = 13;
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeACL] = 14;
                // An uninitialized vault type reads back as design type 1, the same as text.
                typeMap[(int)MFilesAPI.MFDataType.MFDatatypeUninitialized] = 1;
            }

            public static int ADToMFDataType(int adType)
            {
                return ADToMFDataTypeMap[adType];
            }
            public static int MFToADDataType(MFilesAPI.MFDataType mfType)
            {
                return MFToADDataTypeMap[(int)mfType];
            }

            /// <summary>
            /// Resolves a path to object ID n through getDocumentIdFromFilePath, then fetches the
            /// latest version and properties of document object n. It catches nothing, so parse
            /// errors and vault errors reach each caller's own catch block.
            /// </summary>
            private MFilesAPI.ObjectVersionAndProperties getObjectVersionPropsFromFilePath(String filePath)
            {
                int objId = getDocumentIdFromFilePath(filePath);

                MFilesAPI.ObjID objIdObjId = new MFilesAPI.ObjID();
                objIdObjId.SetIDs(0, objId);
                return vault.ObjectOperations.GetLatestObjectVersionAndProperties(objIdObjId, true, false);
            }


            /// <summary>
            /// Builds the property set for a new project object: definition 100 as a lookup set to
            /// 80, the name as text on definition 0, and boolean true on definition 1095. Returns
            /// null after logging on error.
            /// </summary>
            private Object createNewPropertiesObjectForProject(String value)
            {
                try
                {
                    MFilesAPI.PropertyValues propertyValues = new MFilesAPI.PropertyValues();
                    MFilesAPI.PropertyValue valueTypeProperty = new MFilesAPI.PropertyValue();
                    valueTypeProperty.PropertyDef = 100;
                    MFilesAPI.TypedValue valueType = new MFilesAPI.TypedValue();
                    valueType.SetValue(MFilesAPI.MFDataType.MFDatatypeLookup, 80);
                    valueTypeProperty.TypedValue = valueType;
                    propertyValues.Add(-1, valueTypeProperty);

                    MFilesAPI.PropertyValue valueProperty = new MFilesAPI.PropertyValue();
                    valueProperty.PropertyDef = 0;
                    MFilesAPI.TypedValue valueProp = new MFilesAPI.TypedValue();
                    valueProp.SetValue(MFilesAPI.MFDataType.MFDatatypeText, value);
                    valueProperty.TypedValue = valueProp;
                    propertyValues.Add(-1, valueProperty);
                    MFilesAPI.PropertyValue singleFileProperty = new MFilesAPI.PropertyValue();
                    singleFileProperty.PropertyDef = 1095;
                    MFilesAPI.TypedValue sfProp = new MFilesAPI.TypedValue();
                    sfProp.SetValue(MFilesAPI.MFDataType.MFDatatypeBoolean, true);
                    singleFileProperty.TypedValue = sfProp;
                    propertyValues.Add(-1, singleFileProperty);

                    return propertyValues;
                }
                catch (Exception e)
                {
                    com.renvonix.utils.ApplicationContext.log(e.Message);
                }
                return null;
            }

            /// <summary>
            /// Extracts the object ID from a vault file name that ends in "(ID n)". Example:
            /// "C:\Vault\Parts\Bracket (ID 123).prt" becomes "Bracket (ID 123).prt", then "Bracket
            /// (ID 123)", then "123)", then "123", giving 123. Input without that tag is not
            /// detected here; whatever text the substring steps leave goes to int.Parse, which
            /// throws on non-numeric text.
            /// </summary>
            private int getDocumentIdFromFilePath(String filePath)
            {
                // Backslashes become slashes, so paths written with either separator style yield
                // the same file name.
                String path = filePath.Replace('\\', '/');
                path = path.Substring(path.LastIndexOf("/") + 1);
                // Only the last dot counts as the start of the extension, so dots inside the name
                // itself stay.
                int lIndex = path.LastIndexOf(".");
                if (lIndex != -1)
                {
                    path = path.Substring(0, lIndex);
                }
                path = path.Substring(path.LastIndexOf("(ID ") + 4);
                path = path.Substring(0, path.LastIndexOf(")"));
                return int.Parse(path);
            }
        }

        /// <summary>
        /// Process-wide instance. initializeClass creates it and Singleton reads it, both under a
        /// lock on typeof(VaultManager); selfDestruct clears it.
        /// </summary>
        private static VaultManager singleton;
        /// <summary>
        /// Client application shared by every instance. It is null when the client could not be
        /// created or after selfDestruct, and either case makes MFilesAvailable false.
        /// </summary>
        private static MFilesAPI.MFilesClientApplication mfilesApp;
        /// <summary>
        /// Maps vault name to VaultConnection. It is filled from the client's connections at
        /// startup and extended by checkMFilesVault, and AllVaults lists its keys.
        /// </summary>
        private HashMap mfilesVaultsMap = new HashMap();
        private int parentHWnd;
        /// <summary>
        /// Set from the client at startup, and reset to null when loading the connections fails.
        /// </summary>
        private String mfilesDriveLetter;
        /// <summary>
        /// Holds only the most recently bound vault. A request for a different name replaces it, so
        /// alternating between two vaults rebinds on every switch.
        /// </summary>
        private MVault cachedMVault = null;

        /// <summary>
        /// Stores the window handle that BindToVault later receives, and registers the instance
        /// with the application context.
        /// </summary>
        public VaultManager(int parentHWnd)
        {
            this.parentHWnd = parentHWnd;
            ApplicationContext.Singleton.registerAutoSingleton(this);
        }

        /// <summary>
        /// Returns the names held in mfilesVaultsMap, including vaults added after startup by
        /// checkMFilesVault. The result is empty when M-Files is unavailable.
        /// </summary>
        public virtual Sequence AllVaults
        {
            get
            {
                Array retPaths = new Array();
                if (this.MFilesAvailable)
                {
                    System.Collections.IEnumerator e = this.mfilesVaultsMap.keys();
                    while (e.MoveNext())
                    {
                        retPaths.add(e.Current);
                    }
                }

                return retPaths;
            }
        }
        public virtual int AppHomeWindowHandle => this.parentHWnd;

        public virtual String MFilesDriveLetter => this.mfilesDriveLetter;

        /// <summary>
        /// Needs both the client application and the drive letter. initializeMfilesVaults clears
        /// the drive letter when reading the connections fails.
        /// </summary>
        public virtual bool MFilesAvailable => VaultManager.mfilesApp != null && this.mfilesDriveLetter != null;

        /// <summary>
        /// If initializeClass has not run, the first access creates the instance with window handle
        /// 0. A later initializeClass call then finds the singleton already set, is checked by its
        /// assertion, and otherwise returns without change.
        /// </summary>
        public static VaultManager Singleton
        {
            get
            {
                lock (typeof(VaultManager))
                {
                    if (singleton == null) {
                        initializeClass(0);
                    }
                    ErrorHandling.assert(singleton != null);
                    return singleton;
                }
            }
        }

        /// <summary>
        /// Copies the profile's name, number, description, version comment, standard properties and
        /// custom properties into properties, which must be a PropertyValues object.
        /// </summary>
        public virtual bool copyCommonPropertiesFromProfile(Profile profile, Object properties, String vaultName, String defaultMaterialName = null)
        {
            return copyToMVaultPropertiesObject(profile, properties, vaultName, defaultMaterialName);
        }

        /// <summary>
        /// Copies vault values back into the profile and its nested standard and custom property
        /// profiles.
        /// </summary>
        public virtual bool copyCommonPropertiesToProfile(Object properties, Profile profile, String vaultName)
        {
            return copyFromMVaultPropertiesObject(properties, profile, vaultName);
        }

        /// <summary>
        /// For each definition ID in propList, copies the source value when the destination's
        /// current display text for that ID is empty, or in every case when overwrite is true.
        /// Example: with overwrite false, a destination showing "A-100" for definition 49 keeps it,
        /// while an empty one receives the source value. propList must hold boxed ints, since a
        /// failed cast gives false after earlier entries were already copied.
        /// </summary>
        public virtual bool copySelectedProperties(Object objSrcProperties, Object objDestProperties, ArrayList propList, String vaultName, bool overwrite)
        {
            try
            {
                MFilesAPI.PropertyValues srcProperties = (MFilesAPI.PropertyValues)objSrcProperties;
                MFilesAPI.PropertyValues destProperties = (MFilesAPI.PropertyValues)objDestProperties;
                for (int i = 0; i < propList.Count; i++)
                {
                    int propDef = (int)propList[i];
                    MFilesAPI.PropertyValue sourceProperty = (MFilesAPI.PropertyValue)srcProperties.SearchForProperty(propDef);
                    if (sourceProperty != null)
                    {
                        propDef = sourceProperty.PropertyDef;
                        int cnt = destProperties.Count;
                        String destValue = "";
                        // Scans the whole destination, so when a definition appears more than
                        // once, the last matching display text decides.
                        for (int j = 1; j <= cnt; j++)
                        {
                            MFilesAPI.PropertyValue prop2 = (MFilesAPI.PropertyValue)destProperties[j];
                            int tmpProp = prop2.PropertyDef;
                            if (tmpProp == propDef)
                            {
                                destValue = prop2.TypedValue.DisplayValue;
                            }
                        }
                        // This condition reduces to: overwrite is true, or the destination is
                        // empty.
                        if ((!string.IsNullOrEmpty(destValue) && overwrite) || string.IsNullOrEmpty(destValue))
                        {
                            // The three-argument overload replaces the matching destination value
                            // or appends it, so vaultName plays no part here.
                            setMVaultProperty(destProperties, propDef, sourceProperty);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.Message);
            }
            return false;
        }
        /// <summary>
        /// Forwards to the bound vault's prefilled dialog; returns null when the vault cannot be
        /// resolved or the user cancels.
        /// </summary>
        public virtual Object createNewPropertiesWithInitialValues(int hWnd, Object initialProperties, String vaultName, String title)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.createNewPropertiesObjectWithInitialValues(hWnd, initialProperties, title);
            }
            return null;
        }

        /// <summary>
        /// Returns null when the vault cannot be resolved, and otherwise whatever
        /// createNewPropertiesObjectSilent builds, which is also null on error.
        /// </summary>
        public virtual Object createNewPropertiesSilent(Profile profile, String vaultName, String defaultMaterialName = null)
        {
            Object retVal = null;
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                retVal = vault.createNewPropertiesObjectSilent(profile, vaultName, defaultMaterialName);
            }
            return retVal;
        }

        /// <summary>
        /// Reads property 0 as text without binding a vault. The cast to PropertyValues happens
        /// here, outside any catch, so a wrong type throws to the caller.
        /// </summary>
        public virtual String getNameProperty(Object properties)
        {
            return MVault.extractPropertyValueAsText((MFilesAPI.PropertyValues)properties, 0);
        }

        public virtual String getMaterialProperty(Object properties)
        {
            return MVault.extractPropertyValueAsText((MFilesAPI.PropertyValues)properties, MVault.MF_MATERIAL_DEF_ID);
        }

        public virtual HashMap getPropertyNames(Object properties, String vaultName)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.getPropertyNamesFromProperties(properties);
            }
            return null;
        }

        /// <summary>
        /// Sets property 0 to name as text, but only when that definition exists with the text type
        /// in the named vault.
        /// </summary>
        public virtual bool setNameProperty(Object properties, String name, String vaultName)
        {
            return setMVaultProperty((MFilesAPI.PropertyValues)properties, 0, name, MFilesAPI.MFDataType.MFDatatypeText, vaultName);
        }

        /// <summary>
        /// Makes sure a project object with this name exists, then writes the name into lookup
        /// property 1078 of fileProperties, where setMVaultProperty resolves it to a value list
        /// item ID. Returns fileProperties, changed or not, when the vault resolves, and null
        /// otherwise.
        /// </summary>
        public virtual object setProjectProperty(Object fileProperties, String name, String vaultName)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                if (vault.checkForProjectObjectAndCreateIfNotPresent(name))
                {
                    setMVaultProperty((MFilesAPI.PropertyValues)fileProperties, 1078, name, MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup, vaultName);
                }
                return fileProperties;
            }
            return null;
        }

        /// <summary>
        /// Returns false both when the vault cannot be resolved and when the check-in itself fails.
        /// </summary>
        public virtual bool checkin(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.checkinDocument(filePath);
            }
            return false;
        }

        /// <summary>
        /// Returns true when the document ends up checked out, including when it already was.
        /// </summary>
        public virtual bool checkout(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.checkoutDocument(filePath);
            }
            return false;
        }

        public virtual String createNewDocument(String vaultName, String filename, String extension, Object properties, com.renvonix.utils.Guid guid)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.createNewDocumentObject(filename, extension, properties, guid);
            }
            return null;
        }

        /// <summary>
        /// Takes the vault name from the reference's folder path and searches that vault for the
        /// reference's Guid. Returns null when no vault resolves, and otherwise a list that may be
        /// empty.
        /// </summary>
        public virtual List<String> getConstituentPathFromGuid(RepositoryVersionReference constituentRvr)
        {
            String vaultName = getVaultNameFromReference(constituentRvr);
            if (vaultName != null)
            {
                MVault vault = checkMFilesVault(vaultName);
                if (vault != null)
                {
                    return vault.getConstituentPathFromGuid(constituentRvr.Guid);
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the owner's vault file path from the reference's folder, item name, and the
        /// extension for its item type, then reads its constituents. Item type 0 returns null
        /// before any lookup, and so do errors and unresolved vaults.
        /// </summary>
        public virtual Sequence getMFilesConstituentPaths(RepositoryVersionReference rvr)
        {
            try
            {
                int ownerItemType = rvr.ItemType;
                if (ownerItemType == 0)
                {
                    return null;
                }
                String vaultName = getVaultNameFromReference(rvr);
                if (vaultName != null)
                {
                    ReferenceParser ownerRpr = new ReferenceParser(rvr.ItemReference);
                    String constituentDocExt = RepositoryReference.getFileExtensionFromItemType(ownerItemType);
                    // getMFilesConstituents parses the object ID out of this name, so the item
                    // name has to carry the "(ID n)" tag.
                    String ownerFilePath = ownerRpr.FolderReferenceForDisplay + ownerRpr.ItemName + constituentDocExt;
                    MVault vault = checkMFilesVault(vaultName);
                    if (vault != null)
                    {
                        return vault.getMFilesConstituents(ownerFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.StackTrace);
            }
            return null;
        }

        public virtual Object getDocumentProperties(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.getDocumentPropertiesObject(filePath);
            }
            return null;
        }

        public virtual Object getDocumentPropertiesInEditMode(int hWnd, String filePath, String vaultName)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.getEditedDocumentPropertiesObject(hWnd, filePath);
            }
            return null;
        }

        /// <summary>
        /// Takes the vault name from the second path segment after turning slashes into
        /// backslashes. Example: "M:/Vault1/Parts/Bracket (ID 5).prt" gives the segments "M:" and
        /// "Vault1", so Vault1 is bound and asked for the latest file path of object 5. A path with
        /// fewer than two separators throws, is logged, and gives null.
        /// </summary>
        public virtual String getLatestVersionFilepath(String inputFilepath)
        {
            try
            {
                String filePath = inputFilepath.Replace('/', '\\');
                int sindex = filePath.IndexOf("\\");
                String vaultCandidate = filePath.Substring(sindex + 1);
                sindex = vaultCandidate.IndexOf("\\");
                vaultCandidate = vaultCandidate.Substring(0, sindex);
                if (vaultCandidate != null)
                {
                    MVault vault = checkMFilesVault(vaultCandidate);
                    if (vault != null)
                    {
                        return vault.getLatestDocumentVersionFilepath(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Resolves the owner file path the same way getMFilesConstituentPaths does, asks the vault
        /// for the latest version's path, and builds a RepositoryVersionReference from it using the
        /// original Guid and item type. Returns null for item type 0, an unresolved vault, a
        /// missing path or any error.
        /// </summary>
        public virtual RepositoryReference getLatestReference(RepositoryReference repoRef)
        {
            try
            {
                int ownerItemType = repoRef.ItemType;
                if (ownerItemType == 0)
                {
                    return null;
                }
                String vaultName = getVaultNameFromReference(repoRef);
                if (vaultName != null)
                {
                    ReferenceParser ownerRpr = new ReferenceParser(repoRef.ItemReference);
                    String constituentDocExt = RepositoryReference.getFileExtensionFromItemType(ownerItemType);
                    String ownerFilepath = ownerRpr.FolderReferenceForDisplay + ownerRpr.ItemName + constituentDocExt;
                    MVault vault = checkMFilesVault(vaultName);
                    if (vault != null)
                    {
                        String filePath = vault.getLatestDocumentVersionFilepath(ownerFilepath);
                        if (filePath != null)
                        {
                            // The version number is copied from a RepositoryVersionReference, and
                            // is 1 for a plain reference.
                            int vno = ((repoRef is RepositoryVersionReference) ? ((RepositoryVersionReference)repoRef).VersionNumber : 1);
                            return RepositoryVersionReference.getRvrFromFilePath(filePath, repoRef.Guid, vno, repoRef.ItemType, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Returns false when the vault cannot be resolved, so false does not by itself mean the
        /// file is checked out.
        /// </summary>
        public virtual bool isCheckedIn(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.isFileCheckedIn(filePath);
            }
            return false;
        }

        public virtual bool isCheckedOut(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.isFileCheckedOut(filePath);
            }
            return false;
        }

        public virtual bool isEmptydocument(String vaultName, String filePath)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.isEmptyDoc(filePath);
            }
            return false;
        }

        /// <summary>
        /// Writes constituent object IDs onto the owner document found from the reference. Item
        /// type 0, an unresolved vault or any error gives false.
        /// </summary>
        public virtual bool setConstituentsProperty(RepositoryVersionReference ownerRvr, Sequence constituentPaths)
        {
            try
            {
                int ownerItemType = ownerRvr.ItemType;
                if (ownerItemType == 0)
                {
                    return false;
                }
                String vaultName = getVaultNameFromReference(ownerRvr);
                if (vaultName != null)
                {
                    ReferenceParser ownerRpr = new ReferenceParser(ownerRvr.ItemReference);
                    String constituentDocExt = RepositoryReference.getFileExtensionFromItemType(ownerItemType);
                    String ownerFilepath = ownerRpr.FolderReferenceForDisplay + ownerRpr.ItemName + constituentDocExt;
                    MVault vault = checkMFilesVault(vaultName);
                    if (vault != null)
                    {
                        return vault.setConstituents(ownerFilepath, constituentPaths);
                    }
                }
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.StackTrace);
            }
            return false;
        }

        public virtual object setDocumentProperties(String vaultName, String filePath, Object properties)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                return vault.setDocumentPropertiesObject(filePath, properties);
            }
            return null;
        }

        /// <summary>
        /// Gathers into one set the non-standard, non-predefined property definitions associated
        /// with the classes at table indexes 1, 7 and 2. Classes that are missing, or whose names
        /// lack "Renvonix", add nothing. An unresolved vault gives an empty set.
        /// </summary>
        public virtual HashSet getCustomDesignProperties(String vaultName)
        {
            HashSet myProps = new HashSet();

            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {
                // Part
                Pair vaultIdNamePair = vault.ADToMFDocType(1);
                if (vault.doesDocumentClassExist(vaultIdNamePair))
                {
                    MFilesAPI.AssociatedPropertyDefs associatedPropertyDefs = vault.getAssociatedPropertyDefs((int)vaultIdNamePair.first);
                    for (int i = 1; i <= associatedPropertyDefs.Count; i++)
                    {
                        int propDefId = ((MFilesAPI.AssociatedPropertyDef)associatedPropertyDefs[i]).PropertyDef;
                        // Leaves out definitions that the copy methods already handle as fixed
                        // fields or mapped standard properties.
                        if (!isStandardADProperty(propDefId))
                        {
                            EngineeringProperty prop = vault.MFToADCustomProperty(propDefId, true);
                            if (prop != null)
                            {
                                myProps.add(prop);
                            }
                        }
                    }
                }

                // SM PArt
                vaultIdNamePair = vault.ADToMFDocType(7);
                if (vault.doesDocumentClassExist(vaultIdNamePair))
                {
                    MFilesAPI.AssociatedPropertyDefs associatedPropertyDefs = vault.getAssociatedPropertyDefs((int)vaultIdNamePair.first);
                    for (int i = 1; i <= associatedPropertyDefs.Count; i++)
                    {
                        int propDefId = ((MFilesAPI.AssociatedPropertyDef)associatedPropertyDefs[i]).PropertyDef;
                        if (!isStandardADProperty(propDefId))
                        {
                            EngineeringProperty prop = vault.MFToADCustomProperty(propDefId, true);
                            if (prop != null)
                            {
                                myProps.add(prop);
                            }
                        }
                    }
                }

                // Asm
                vaultIdNamePair = vault.ADToMFDocType(2);
                if (vault.doesDocumentClassExist(vaultIdNamePair))
                {
                    MFilesAPI.AssociatedPropertyDefs associatedPropertyDefs = vault.getAssociatedPropertyDefs((int)vaultIdNamePair.first);
                    for (int i = 1; i <= associatedPropertyDefs.Count; i++)
                    {
                        int propDefId = ((MFilesAPI.AssociatedPropertyDef)associatedPropertyDefs[i]).PropertyDef;
                        if (!isStandardADProperty(propDefId))
                        {
                            EngineeringProperty prop = vault.MFToADCustomProperty(propDefId, true);
                            if (prop != null)
                            {
                                myProps.add(prop);
                            }
                        }
                    }
                }
            }

            return myProps;
        }

        /// <summary>
        /// True for the keys of MFToADPropertyIDMap and for 0, 49, 51 and 52, the four definitions
        /// the copy methods map to name, number, description and Version_Comment.
        /// </summary>
        private bool isStandardADProperty(int propDefId)
        {
            if (MVault.MFToADPropertyIDMap.get(propDefId) != null)
            {
                return true;
            }
            if (propDefId == 0 || propDefId == 49
                || propDefId == 51 || propDefId == 52)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the repository registered for the client's drive letter when it is a file vault
        /// repository. Returns null otherwise, when M-Files is unavailable, or after an error is
        /// logged.
        /// </summary>
        public virtual IRepository getFileVaultRepository(com.renvonix.admin.UserContext userContext)
        {
            IRepository metaVault = null;
            try
            {
                if (this.MFilesAvailable)
                {
                    IRepository myRepo = RepositoryProviderManager.Singleton.getRepository(userContext, RepositoryIdentifier.newFileRepositoryIdentifier(VaultManager.mfilesApp.GetDriveLetter()));
                    if (myRepo is IFileVaultRepository)
                    {
                        metaVault = myRepo;
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.StackTrace);
            }
            return metaVault;
        }

        /// <summary>
        /// Takes the first segment of the parsed folder path. Example: a folder path
        /// "/Vault1/Parts" loses its first character to become "Vault1/Parts", and "Vault1" is
        /// kept; "/Vault1" gives "Vault1". Errors, such as an empty folder path, are logged and
        /// give null.
        /// </summary>
        public virtual String getVaultNameFromReference(RepositoryReference repoRef)
        {
            String vaultName = null;
            try
            {
                ReferenceParser rpr = new ReferenceParser(repoRef.ItemReference);
                String path = rpr.FolderPath;
                path = path.Substring(1);
                int index = path.IndexOf("/");
                if (index != -1)
                {
                    path = path.Substring(0, index);
                }
                vaultName = path;
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.Message);
            }
            return vaultName;
        }

        public virtual bool isFileVault(IRepository repository)
        {
            return repository is IFileVaultRepository;
        }

        /// <summary>
        /// Tries to bind the named vault, so a successful call also replaces cachedMVault with that
        /// vault.
        /// </summary>
        public virtual bool isVaultAvailable(String vaultName)
        {
            try
            {
                if (this.MFilesAvailable)
                {
                    MVault vault = checkMFilesVault(vaultName);
                    if (vault != null)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Reports true, meaning offline, whenever M-Files is unavailable, the vault cannot be
        /// resolved, or an error occurs.
        /// </summary>
        public virtual bool isVaultOffline(String vaultName)
        {
            try
            {
                if (this.MFilesAvailable)
                {
                    MVault vault = checkMFilesVault(vaultName);
                    if (vault != null)
                    {
                        return vault.isOffline();
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.Message);
            }
            return true;
        }

        /// <summary>
        /// Turns each search hit into a file path, dropping hits that have no path or that throw.
        /// Returns null when the vault cannot be resolved.
        /// </summary>
        public virtual Array searchForObjects(String name, String vaultName)
        {
            MVault vault = checkMFilesVault(vaultName);
            if (vault != null)
            {

                MFilesAPI.ObjectVersions myVector = (MFilesAPI.ObjectVersions)vault.searchForObject(name);
                Array results = new Array();
                int size = myVector.Count;
                for (int i = 1; i <= size; i++)
                {
                    try
                    {
                        MFilesAPI.ObjVer objVer = myVector[i].ObjVer;
                        string path = vault.getFilePath(objVer);
                        if (path != null)
                        {
                            results.add(path);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                return results;
            }
            return null;
        }

        /// <summary>
        /// Clears the connection map and the client only when a client exists, but drops the cached
        /// vault and the singleton in every case. The next Singleton access then creates a fresh
        /// instance with window handle 0.
        /// </summary>
        public virtual void selfDestruct()
        {
            if (mfilesApp != null)
            {
                this.mfilesVaultsMap.clear();
                mfilesApp = null;
            }
            this.cachedMVault = null;
            singleton = null;
        }

        /// <summary>
        /// Goes through Singleton rather than this. checkMFilesVault returns null when the vault
        /// cannot be resolved, and the call then throws to the caller.
        /// </summary>
        private int addListItemToVault(int propertyDef, String adValue, String vaultName)
        {
            return Singleton.checkMFilesVault(vaultName).addListItem(propertyDef, adValue);
        }

        /// <summary>
        /// Returns the cached wrapper when its name matches, ignoring case; otherwise looks the
        /// name up in mfilesVaultsMap and binds. A known connection that fails to bind gives null.
        /// An unknown name is fetched from the client, and exceptions on that branch are not caught
        /// here.
        /// </summary>
        private MVault checkMFilesVault(String vaultName)
        {
            if (this.MFilesAvailable)
            {
                if (this.cachedMVault != null && this.cachedMVault.Name.ToUpper().Equals(vaultName.ToUpper()))
                {
                    return this.cachedMVault;
                }

                MFilesAPI.VaultConnection conn = (MFilesAPI.VaultConnection)this.mfilesVaultsMap.get(vaultName);
                if (conn != null)
                {
                    try
                    {
                        // The window handle stored at construction is the parent window for any
                        // interaction the bind needs.
                        MFilesAPI.Vault vault = conn.BindToVault(this.parentHWnd, true, true);
                        if (vault != null)
                        {
                            this.cachedMVault = new MVault(vault, vaultName);
                            return this.cachedMVault;
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    conn = mfilesApp.GetVaultConnection(vaultName);
                    MFilesAPI.Vault vault = conn.BindToVault(this.parentHWnd, true, true);
                    if (vault != null)
                    {
                        // A connection fetched on demand is recorded only after it binds, so a
                        // failed bind leaves the map unchanged.
                        this.mfilesVaultsMap.add(vaultName, conn);
                        this.cachedMVault = new MVault(vault, vaultName);
                        return this.cachedMVault;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks each vault value once. Definitions 0, 49, 51 and 52 go to fixed profile keys;
        /// mapped definitions go to standardDesignProperties; other definitions go to
        /// customItemProperties when a vault is available and the definition is custom. Each nested
        /// profile is written back only when at least one value landed in it. Returns false after
        /// logging on any error.
        /// </summary>
        private bool copyFromMVaultPropertiesObject(Object objProperties, Profile profile, String vaultName)
        {
            try
            {
                MFilesAPI.PropertyValues properties = (MFilesAPI.PropertyValues)objProperties;
                MVault vault = null;
                // Without a vault name, vault stays null and custom properties are skipped.
                if (vaultName != null)
                {
                    vault = Singleton.checkMFilesVault(vaultName);
                }
                bool gotStdProp = false;
                Profile profStdProps = (Profile)profile.getValue("standardDesignProperties");
                if (profStdProps == null)
                {
                    profStdProps = new Profile();
                }
                bool gotCustomProp = false;
                Profile profCustomProps = (Profile)profile.getValue("customItemProperties");
                if (profCustomProps == null)
                {
                    profCustomProps = new Profile();
                }
                // Copies happen as values are enumerated, so on an error the profile keeps the
                // fixed fields already set, while the nested profiles are not stored.
                System.Collections.IEnumerator iter = ((MFilesAPI.PropertyValues)properties).GetEnumerator();
                while (iter.MoveNext())
                {
                    MFilesAPI.PropertyValue property = (MFilesAPI.PropertyValue)iter.Current;
                    String displayValue = property.TypedValue.DisplayValue;
                    int propDef = property.PropertyDef;
                    if (propDef == 0)
                    {
                        if (displayValue != null)
                        {
                            profile.setValue("name", displayValue);
                        }
                    }
                    else if (propDef == 49)
                    {
                        if (displayValue != null)
                        {
                            profile.setValue("number", displayValue);
                        }
                    }
                    else if (propDef == 51)
                    {
                        if (displayValue != null)
                        {
                            profile.setValue("description", displayValue);
                        }
                    }
                    else if (propDef == 52)
                    {
                        if (displayValue != null)
                        {
                            profile.setValue("Version_Comment", displayValue);
                        }
                    }
                    else
                    {
                        // Only values that have display text and an entry in the map reach the
                        // standard profile; unmapped values fall through to the custom branch.
                        Pair mappedPair = (Pair)VaultManager.MVault.MFToADPropertyIDMap.get(propDef);
                        if (mappedPair != null && displayValue != null)
                        {
                            String adPropName = (String)mappedPair.first;
                            MFilesAPI.MFDataType mfValueType = (MFilesAPI.MFDataType)mappedPair.second;
                            // Skip the material when the standard properties already hold a material GUID
                            System.Guid mGuid;
                            bool setMatGUID = (adPropName == "ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6") &&
                                System.Guid.TryParse((String)profStdProps.getValue("ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6"), out mGuid);
                            // A value is copied only when its vault type equals the type recorded
                            // in the map; a value of any other type is ignored.
                            if (setMatGUID == false && property.TypedValue.DataType == mfValueType)
                            {

                                if (mfValueType == MFilesAPI.MFDataType.MFDatatypeDate && displayValue != "")
                                {
                                    // Displayed value will always be "x/x/x" when MF locale matches
                                    // Windows local and more importantly when machineLocale != MF locale
                                    // but the first param of prop is MFDataType value type
                                    long tTicks = DateTime.Parse(property.TypedValue.GetValueAsLocalizedText()).Ticks - 31241376000000000L;
                                    // The stored text is a tick count offset by the same constant
                                    // that setMVaultProperty adds back, so the two constants must
                                    // stay equal for dates to round-trip.
                                    displayValue = Convert.ToString(tTicks);
                                }
                                profStdProps.setValue(adPropName, displayValue);
                                gotStdProp = true;
                            }
                        }
                        else if (vault != null && displayValue != null)
                        {
                            // Passing true excludes predefined definitions, the same filter
                            // getCustomDesignProperties uses.
                            EngineeringProperty tmpProp = vault.MFToADCustomProperty(propDef, true);
                            if (tmpProp != null)
                            {
                                // Data type 2 is the design type that ADToMFDataType maps to
                                // MFDatatypeDate.
                                if (tmpProp.DataType == 2 && displayValue != "")
                                {
                                    // Displayed value will always be "x/x/x" when MF locale matches
                                    // Windows local and more importantly when machineLocale != MF locale
                                    // but the first param of prop is MFDataType value type
                                    long tTicks = DateTime.Parse(property.TypedValue.GetValueAsLocalizedText()).Ticks - 31241376000000000L;
                                    displayValue = Convert.ToString(tTicks);
                                }
                                profCustomProps.setValue(CustomItemProperties.makeProfileKey(tmpProp), displayValue);
                                gotCustomProp = true;
                            }
                        }
                    }
                }
                if (gotStdProp)
                {
                    profile.setValue("standardDesignProperties", profStdProps);
                }
                if (gotCustomProp)
                {
                    profile.setValue("customItemProperties", profCustomProps);
                }

                return true;
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes the profile into properties in this order: fixed fields, then every mapped
        /// standard property, then custom properties of type 32. Empty values are skipped, except
        /// the material, which is set on each pass that reaches it. Returns false after logging on
        /// error, and values set before the error stay in properties.
        /// </summary>
        private bool copyToMVaultPropertiesObject(Profile profile, Object objProperties, String vaultName, String defaultMaterialName = null)
        {
            try
            {
                MFilesAPI.PropertyValues properties = (MFilesAPI.PropertyValues)objProperties;
                String value = (String)profile.getValue("name");
                if (value != null && value.Length > 0)
                {
                    setMVaultProperty((MFilesAPI.PropertyValues)properties, 0, value, MFilesAPI.MFDataType.MFDatatypeText, vaultName);
                }
                value = (String)profile.getValue("number");
                if (value != null && value.Length > 0)
                {
                    setMVaultProperty((MFilesAPI.PropertyValues)properties, 49, value, MFilesAPI.MFDataType.MFDatatypeText, vaultName);
                }
                value = (String)profile.getValue("description");
                if (value != null && value.Length > 0)
                {
                    setMVaultProperty((MFilesAPI.PropertyValues)properties, 51, value, MFilesAPI.MFDataType.MFDatatypeMultiLineText, vaultName);
                }
                value = (String)profile.getValue("Version_Comment");
                if (value != null && value.Length > 0)
                {
                    setMVaultProperty((MFilesAPI.PropertyValues)properties, 52, value, MFilesAPI.MFDataType.MFDatatypeMultiLineText, vaultName);
                }

                // Set Standard Design Properites
                Profile stdProps = (Profile)profile.getValue("standardDesignProperties");
                // The loop runs when standard properties exist or a default material is supplied.
                // The default material is used only when there is no standard property profile at
                // all.
                if (stdProps != null || defaultMaterialName != null)
                {
                    HashMapIterator iter = VaultManager.MVault.MFToADPropertyIDMap.begin();
                    while (!iter.atEnd())
                    {
                        Pair pair = (Pair)iter.nextElement();
                        Pair pair2 = (Pair)(pair.second);

                        String stdDProperty = (String)pair2.first;
                        // With no standard profile, every non-material key gets "" and is skipped
                        // below.
                        if (stdProps != null)
                        {
                            value = (String)stdProps.getValue(stdDProperty);
                        }
                        else if (stdDProperty == "ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6" && defaultMaterialName != null)
                        {
                            value = defaultMaterialName;
                        }
                        else
                        {
                            value = "";
                        }
                        int staidDPropertyMfID = (int)pair.first;
                        MFilesAPI.MFDataType mfValueType = (MFilesAPI.MFDataType)(pair2.second);
                        // Material is special because the view requested is pivoted
                        // Renvonix libraries can be renamed which breaks the previous readings of the property
                        // If the material name is in an unreference value, or cannot be found, set the value to blank
                        // otherwise lookup the material name based on the stored value
                        if (stdDProperty == "ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6")
                        {
                            // Example: a stored material GUID that is found in the workspace
                            // material library is replaced by that entry's name; a plain name
                            // missing from the library is kept; an unknown GUID becomes "", which
                            // setMVaultProperty turns into a null lookup.
                            value = (value != null) && (value.Length > 0) ? getMaterialDisplayValue(profile, value) : "";
                            setMVaultProperty((MFilesAPI.PropertyValues)properties, staidDPropertyMfID, value, mfValueType, vaultName);
                        }
                        else if (value != null && value.Length > 0)
                        {
                            setMVaultProperty((MFilesAPI.PropertyValues)properties, staidDPropertyMfID, value, mfValueType, vaultName);
                        }
                    }
                }

                // Set Custom Design Properites
                Profile customProps = (Profile)profile.getValue("customItemProperties");
                if (customProps != null)
                {
                    Sequence cProps = new CustomItemProperties(customProps, vaultName).getProperties();
                    foreach (EngineeringProperty prop in cProps)
                    {
                        // Not possible to add objects from Rename dialog, also
                        // Restore sets these values - thus when not custom or empty just ignore
                        if (prop.PropertyType == 32)
                        {
                            String cValue = (String)prop.Value;
                            if ((cValue != null) && cValue.Length > 0)
                            {
                                // prop.ID is the definition number text that MFToADCustomProperty
                                // wrote, so it parses back to the vault ID. Other text throws and
                                // ends the copy with false.
                                int pDefID = int.Parse(prop.ID);
                                MFilesAPI.MFDataType pValueType = (MFilesAPI.MFDataType)VaultManager.MVault.ADToMFDataType(prop.DataType);
                                // The existence check is turned off for custom definitions, so the
                                // vault rejects a wrong definition only when the values are saved.
                                setMVaultProperty(properties, pDefID, cValue, pValueType, vaultName, true);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                com.renvonix.utils.ApplicationContext.log(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns the library entry's name when materialGuidOrName is a key of the workspace's
        /// internal material library. Returns the input itself when it is not a GUID, and "" for an
        /// unmatched GUID or any error. Example: "Steel" missing from the library returns "Steel".
        /// </summary>
        public string getMaterialDisplayValue( Profile workspaceProperties, string materialGuidOrName )
        {
            try
            {
                object materialNameObj = workspaceProperties.getValue(IEngineeringWorkspace_Fields.INTERNAL_MATERIAL_LIBRARY_KEY);
                if (materialNameObj != null)
                {
                    object entryObj = ((Profile)materialNameObj).getValue(materialGuidOrName);
                    if (entryObj != null)
                    {
                        RenvonixLibraryItemDefinition entry = new RenvonixLibraryItemDefinition((Profile)entryObj);
                        return entry.Name;
                    }
                }
                if (!(System.Guid.TryParse(materialGuidOrName, out System.Guid guid)))
                {
                    return materialGuidOrName;
                }
            }
            catch (System.Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Like addListItemToVault: an unresolved vault throws, and setMVaultProperty's catch turns
        /// that into false.
        /// </summary>
        private MFilesAPI.ValueListItemSearchResults getValueList(int property, String adValue, String vaultName)
        {
            return Singleton.checkMFilesVault(vaultName).getValueList(property, adValue);
        }

        /// <summary>
        /// Clears the map, then records the drive letter and each connection by name, indexing from
        /// 1. If any call throws, the drive letter is reset so MFilesAvailable reports false, while
        /// connections added before the error stay in the map.
        /// </summary>
        private void initializeMfilesVaults()
        {
            this.mfilesVaultsMap.clear();
            try
            {
                if (VaultManager.mfilesApp != null)
                {
                    this.mfilesDriveLetter = VaultManager.mfilesApp.GetDriveLetter();
                    MFilesAPI.VaultConnections connections = VaultManager.mfilesApp.GetVaultConnections();
                    int conCount = ((MFilesAPI.VaultConnections)connections).Count;
                    for (int i = 1; i <= conCount; i++)
                    {
                        MFilesAPI.VaultConnection conn = ((MFilesAPI.VaultConnections)connections)[i];
                        String vaultName = ((MFilesAPI.VaultConnection)conn).Name;
                        this.mfilesVaultsMap.add(vaultName, conn);
                    }
                }
            }
            catch (Exception e)
            {
                this.mfilesDriveLetter = null;
            }
        }

        /// <summary>
        /// Converts design text into a typed vault value and stores it under propertyDef. Dates are
        /// tick counts shifted by a constant and written as short date text. Lookups are split on
        /// LIST_DELIMITER, and each name is resolved to a value list item ID, adding items that are
        /// missing. Other types take the trimmed text. Returns false when the definition check
        /// fails or anything throws.
        /// </summary>
        private bool setMVaultProperty(MFilesAPI.PropertyValues vaultProperties, int propertyDef, String adValue, MFilesAPI.MFDataType dataType, String vaultName, bool doNotCheckIfDefExists = false)
        {
            try
            {
                MVault vault = Singleton.checkMFilesVault(vaultName);
                // A null vault makes this line throw, and the catch turns that into false.
                if (doNotCheckIfDefExists || vault.doesPropertyDefExist(propertyDef, dataType))
                {
                    MFilesAPI.PropertyValue property = new MFilesAPI.PropertyValue();
                    property.PropertyDef = propertyDef;
                    MFilesAPI.TypedValue typedValue = new MFilesAPI.TypedValue();
                    adValue = adValue.Trim();
                    if (dataType == MFilesAPI.MFDataType.MFDatatypeDate)
                    {
                        // adValue must be an integer tick count; text such as a formatted date
                        // makes Int64.Parse throw, and the method returns false.
                        long t = Int64.Parse(adValue);
                        DateTime tDate = new DateTime(t + 31241376000000000L);
                        // ToShortDateString uses the current culture, so the text handed to
                        // SetValue follows the machine's date format.
                        adValue = tDate.ToShortDateString();
                        typedValue.SetValue(dataType, adValue);
                    }
                    else if ( ( dataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup ) || ( dataType == MFilesAPI.MFDataType.MFDatatypeLookup ) )
                    {
                        property.PropertyDef = propertyDef;
                        // Blank text clears the lookup instead of searching for an empty name.
                        if ( string.IsNullOrWhiteSpace( adValue ) )
                        {
                            typedValue.SetValueToNULL( dataType );
                        }
                        else
                        {
                            MFilesAPI.ValueListItems valueListItems = new MFilesAPI.ValueListItems();
                            // Example: "Steel;Brass" becomes two searches. If no item named
                            // "Brass" exists, ignoring case, addListItem creates it and its new ID
                            // is stored in the second slot.
                            String[] adValues = adValue.Split( LIST_DELIMITER );
                            object [] arrayValues = new object[ adValues.Length ];
                            for ( int i = 0; i < adValues.Length; i++ )
                            {
                                System.Collections.IEnumerator searchResults = ( ( MFilesAPI.ValueListItemSearchResults ) getValueList( propertyDef, adValues[i], vaultName ) ).GetEnumerator();
                                int vID = 0;
                                while ( searchResults != null && searchResults.MoveNext() )
                                {
                                    MFilesAPI.ValueListItem vliObj = ( MFilesAPI.ValueListItem ) searchResults.Current;
                                    // The last item whose name matches, ignoring case, wins; a vID
                                    // of 0 means no item matched.
                                    if ( string.Compare( vliObj.Name, adValues[i], true ) == 0 )
                                    {
                                        vID = vliObj.ID;
                                    }
                                }
                                if ( vID == 0 )
                                {
                                    vID = addListItemToVault( propertyDef, adValues[i], vaultName );
                                }
                                arrayValues[i] = vID;
                            }
                            // The ID array is set the same way for single and multi-select
                            // lookups.
                            typedValue.SetValue(dataType, arrayValues );
                        }
                        
                    }
                    else
                    {
                        typedValue.SetValue(dataType, adValue);
                    }

                    property.TypedValue = typedValue;
                    // The three-argument overload replaces any existing value for this definition,
                    // or appends one.
                    setMVaultProperty(vaultProperties, propertyDef, property);
                    return true;
                }
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// Replaces the first value with the same definition ID in place, which keeps the
        /// collection order, or appends when there is none. Returns false only if the collection
        /// throws.
        /// </summary>
        private bool setMVaultProperty(MFilesAPI.PropertyValues vaultProperties, int propertyDef, MFilesAPI.PropertyValue metaProperty)
        {
            try
            {
                int iCount = vaultProperties.Count;
                for (int i = 1; i <= iCount; i++)
                {
                    MFilesAPI.PropertyValue exProperty = vaultProperties[i];
                    int tPropertyDef = exProperty.PropertyDef;
                    if (tPropertyDef == propertyDef)
                    {
                        MFilesAPI.TypedValue typedValue = exProperty.TypedValue;
                        vaultProperties[i] = metaProperty;
                        return true;
                    }
                }
                vaultProperties.Add(-1, metaProperty);
                return true;
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// Creates the singleton under the class lock, then tries to create the client application.
        /// When that fails, mfilesApp stays null and no connections are loaded, which leaves
        /// MFilesAvailable false. A second call while an instance exists is checked by the
        /// assertion and otherwise returns at once.
        /// </summary>
        public static void initializeClass(int parentHWnd)
        {
            lock (typeof(VaultManager))
            {
                ErrorHandling.assert(singleton == null);
                if (singleton != null)
                {
                    return;
                }
                singleton = new VaultManager(parentHWnd);
                try
                {
                    // Cleared first, so a failed constructor call leaves null rather than an
                    // earlier client.
                    VaultManager.mfilesApp = null;
                    VaultManager.mfilesApp = new MFilesAPI.MFilesClientApplication();
                }
                catch (Exception e)
                {
                }
                // Connections and the drive letter are loaded only once a client exists, which
                // keeps AllVaults empty otherwise.
                if (VaultManager.mfilesApp != null)
                {
                    singleton.initializeMfilesVaults();
                }
            }
        }
    }
}
