using com.renvonix.admin;
using com.renvonix.utils;
using System;
using System.Collections.Generic;
using com.objectspace.jgl;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.repository
{
    /// <summary>
    /// RepositoryVersionReference
    /// 
    /// A reference to a Repository version. This a platform independent and identifies
    /// not only items within the Repository but can also reference the location of the repository
    /// itself.
    /// </summary>
    [Serializable]
    public class RepositoryVersionReference : RepositoryReference
    {
        /// <summary>
        /// Separates the base archivable string from the trailing version number. fromString splits
        /// on the last occurrence, so the base part may itself contain this character.
        /// </summary>
        private static System.String DELIMINATOR = "|";

        private const long serialVersionUID = -8206268327938052459L;
        private readonly int versionNumber;
        // This is only used in the case of a restore
        private RepositoryVersionReference originalReference;


        /// <summary>
        /// New RepositoryVersionReference
        /// </summary>
        /// <param name="identifier">
        ///         identifier of where this item resides </param>
        /// <param name="itemReference">
        ///         a platform independent reference to itemParts (where relative means
        ///         relative to root item) </param>
        /// <param name="itemGuid">
        ///         the Guid for this item </param>
        public RepositoryVersionReference(RepositoryIdentifier identifier, System.String relativeItemReference, Guid itemGuid, int versionNumber)
            : base(identifier, relativeItemReference, itemGuid)
        {
            this.versionNumber = versionNumber;
        }


        /// <summary>
        /// New RepositoryVersionReference. The identifier will be found using the itemReference </summary>
        /// <param name="itemReference">
        ///         a platform independent reference to itemParts (where relative means
        ///         relative to root item) </param>
        /// <param name="itemGuid">
        ///         the Guid for this item </param>
        public RepositoryVersionReference(System.String itemReference, Guid itemGuid, int versionNumber)
            : base(itemReference, itemGuid)
        {
            this.versionNumber = versionNumber;
        }


        /// <summary>
        /// Passes Int32.MinValue as the access mask, since no mask is supplied through this
        /// constructor.
        /// </summary>
        public RepositoryVersionReference(System.String itemReference, Guid itemGuid, int versionNumber, int itemType)
            : base(itemReference, itemGuid, -2147483648L, itemType)
        {
            this.versionNumber = versionNumber;
        }


        /// <summary>
        /// New RepositoryVersionReference. Defaults path relative to parent. </summary>
        /// <param name="repoReference"> </param>
        /// <param name="versionNumber">
        /// @since v4.0R5 </param>
        public RepositoryVersionReference(RepositoryReference repoReference, int versionNumber)
            : this(repoReference.ItemReference, repoReference.Guid, versionNumber, repoReference.ItemType)
        {
        }


        /// <summary>
        /// New RepositoryVersionReference </summary>
        /// <param name="repoReference"> </param>
        /// <param name="pathRelativeToParent">
        /// @since v4.0R5 </param>
        public RepositoryVersionReference(RepositoryReference repoReference, System.String pathRelativeToParent, int versionNumber)
            : this(repoReference, versionNumber)
        {
            setFolderPathRelativeToParent(pathRelativeToParent);
        }	// RepositoryVersionReference


        /// <summary>
        /// Create a new RepositoryVersionReference. Defaults path relative to parent. </summary>
        /// <param name="accessMask"> </param>
        public RepositoryVersionReference(RepositoryReference repoReference, int versionNumber, long accessMask)
            : this(repoReference.ItemReference, repoReference.Guid, versionNumber, repoReference.ItemType)
        {
            AccessMask = accessMask;
        }	// RepositoryVersionReference


        /// <summary>
        /// toDisplayString
        /// <p>
        /// A name suitable for display in the GUI </summary>
        /// <returns> return a string suitable for display </returns>
        public virtual string Name
        {
            get
            {
                return toDisplayStringEx();
            }
        }


        /// <summary>
        /// getRepositoryItemReference
        /// 
        /// Answers the RepositoryReference object.
        /// </summary>
        /// <returns> returns the repository reference </returns>
        public virtual RepositoryReference RepositoryItemReference
        {
            get
            {
                return new RepositoryReference(ItemReference, Guid, AccessMask, ItemType);
            }
        }


        /// <summary>
        /// getVersionNumber
        /// 
        /// </summary>
        /// <returns> returns the version number </returns>
        public virtual int VersionNumber
        {
            get
            {
                return versionNumber;
            }
        }


        /// <summary>
        /// A version number of -1 marks a temporary reference. Equals then compares item reference
        /// and Guid instead of version and repository identifier.
        /// </summary>
        public override bool TemporaryReference
        {
            get
            {
                return versionNumber == -1;
            }
        }


        public virtual RepositoryVersionReference OriginalReference
        {
            set
            {
                originalReference = value;
            }
            get
            {
                return originalReference;
            }
        }


        // Originally added for the version links based on file system paths.
        // Since the current user may have a different network name for a UNC path
        // the item reference needs to be updated when knownReferences are
        // obtained.
        //
        public virtual void UpdateFileRepository()
        {

            // Only file references that are not temporary are rewritten. Any failure while
            // re-parsing is swallowed and leaves ItemReference as it was.
            if (FileReference)
            {
                if (!TemporaryReference)
                {
                    try
                    {
                        ReferenceParser parser = new ReferenceParser(ToString());
                        System.String path = parser.ReferenceForDisplay;
                        System.String fileProvider = null;

                        // For a UNC path such as "\\server\share/dir/item", the provider is
                        // everything before the first '/' with its backslashes turned to slashes,
                        // and the rest becomes the path.
                        if (path.StartsWith("\\\\"))
                        {
                            int index = path.IndexOf('/');
                            fileProvider = path.Substring(0, (index) - (0));
                            fileProvider = fileProvider.Replace('\\', '/');
                            path = path.Substring(index);
                        }
                        else
                        {
                            // For a drive path such as "C:/dir/item", the provider is "C" and the
                            // path is "/dir/item".
                            fileProvider = path.Substring(0, (path.IndexOf(":")) - (0));
                            path = path.Substring(path.IndexOf(":") + 1);
                        }

                        RepositoryIdentifier fileRepositoryId = RepositoryIdentifier.newFileRepositoryIdentifier(fileProvider);
                        System.String newRepoRefString = fileRepositoryId.ToString() + ":" + path;
                        ItemReference = newRepoRefString;
                        RepositoryIdentifier repid = this.RepositoryIdentifier;
                    }
                    catch (System.Exception e2)
                    {
                    }
                }
            }
        }	// updateFileRepository


        private RepositoryVersionReference(System.String str, int versionNumber)
            : base(str)
        {

            this.versionNumber = versionNumber;
        }


        /// <summary>
        /// Create a RepositoryVersionReference from a String </summary>
        /// <param name="str">
        ///         string conatining the RepositoryVersionReference </param>
        /// <returns> new RepositoryVersionReference </returns>
        public static RepositoryVersionReference fromString(System.String str)
        {
            try
            {
                // find where repositoryversion number starts
                int index = str.LastIndexOf(DELIMINATOR);

                int argVersionNumber = System.Int32.Parse(str.Substring(index + 1));

                return new RepositoryVersionReference(str.Substring(0, (index) - (0)), argVersionNumber);
            }
            catch (System.SystemException xcp)
            {
                System.Console.WriteLine("RuntimeException when trying to create RepositoryVersionReference from: " + str);
                // Rethrowing with "throw xcp" resets the stack trace to this method.
                throw xcp;
            }
        }


        /// <summary>
        /// getLatestRvr
        /// </summary>
        /// <param name="rvr"> the preexisting referency </param>
        /// <param name="userContext"> the user context </param>
        /// <returns> the RepositoryVersionReference </returns>
        public static RepositoryVersionReference getLatestRvr(RepositoryVersionReference rvr, UserContext userContext)
        {
            RepositoryVersionReference currentItemVRR = rvr;

            try
            {
                RepositoryReference repoReference = rvr.RepositoryItemReference;
                RepositoryIdentifier repoId = repoReference.RepositoryIdentifier;

                // Asks the owning repository for the current reference. If the lookup throws or
                // returns null, the caller's own reference is returned unchanged.
                currentItemVRR = RepositoryProviderManager.Singleton.getRepository(userContext, repoId).getCurrentRepositoryReference(userContext, repoReference);

                if (currentItemVRR != null)
                {
                    return currentItemVRR;
                }
            }
            catch (System.Exception re)
            {
            }
            return rvr;
        }


        /// <summary>
        /// getRvrFromFilePath
        /// </summary>
        /// <param name="filePath"> </param>
        /// <returns> RepositoryVersionReferences from the specified filepath reference </returns>
        public static RepositoryVersionReference getRvrFromFilePath(System.String filePath, Guid inputGuid, int versionNumber, int inputType, bool checkForExtensionInFilePath = true)
        {
            if (filePath.StartsWith("\\\\"))
            {
                // Network paths can not have single slashes.
                filePath = filePath.Replace('\\', '/');
                // The search starts at index 2 to skip the leading "//" and find the slash that
                // ends the server name. For "//srv/share/a.prt" the provider is "//srv" and the
                // path part is "/share/a.prt".
                int fileProviderIndex = filePath.IndexOf("/", 2);
                System.String fileProvider = filePath.Substring(0, fileProviderIndex);
                System.String filePathPartOnly = filePath.Substring(fileProviderIndex);

                if (checkForExtensionInFilePath)
                {
                    // Drops everything after the last '.' in the path part, so "/share/a.prt"
                    // becomes "/share/a". A dot inside a folder name with none in the file name
                    // would also cut there.
                    int extensionIndex = filePathPartOnly.LastIndexOf(".");
                    if (extensionIndex != -1)
                    {
                        filePathPartOnly = filePathPartOnly.Substring(0, (extensionIndex) - (0));
                    }
                }
                RepositoryVersionReference returnRef = newFileReference(fileProvider, filePathPartOnly, null, inputGuid, versionNumber);
                returnRef.ItemType = inputType;
                return returnRef;
            }
            else
            {
                // change back slashes to forward slashes
                filePath = filePath.Replace('\\', '/');
                // The text before the first ':' becomes the file provider, for example "C" from
                // "C:/dir/a.prt".
                int repoProviderIndex = filePath.IndexOf(":");
                System.String fileProvider = filePath.Substring(0, (repoProviderIndex) - (0));
                System.String filePathPartOnly = filePath.Substring(repoProviderIndex + 1);

                if (checkForExtensionInFilePath)
                {
                    int extensionIndex = filePathPartOnly.LastIndexOf(".");
                    if (extensionIndex != -1)
                    {
                        filePathPartOnly = filePathPartOnly.Substring(0, (extensionIndex) - (0));
                    }
                }
                RepositoryVersionReference returnRef = newFileReference(fileProvider, filePathPartOnly, null, inputGuid, versionNumber);
                returnRef.ItemType = inputType;
                return returnRef;
            }
        }


        /// <summary>
        /// newFileReference creates a new RepositoryVersionReference based upon the
        /// inputs. </summary>
        /// <param name="driveLetter"> <i>typically</i> the drive letter of
        /// the repository itself. </param>
        /// <param name="filePath"> the path to the actual file. </param>
        /// <param name="pathRelativeToParent"> a path built from the
        /// folders that pass from the root item to this one. </param>
        /// <param name="itemGuid"> The Guid of the item or null if one
        /// is to be generated. </param>
        /// <param name="version"> the version of the object. </param>
        public static RepositoryVersionReference newFileReference(System.String driveLetter, System.String filePath, System.String pathRelativeToParent, Guid itemGuid, int version)
        {
            try
            {
                // A null Guid is replaced with a freshly generated one, so every file reference
                // carries a Guid.
                if (itemGuid == null)
                {
                    itemGuid = Guid.NewGuid();
                } // if
                RepositoryVersionReference returnRef = new RepositoryVersionReference(RepositoryIdentifier.newFileRepositoryIdentifier(driveLetter), filePath, itemGuid, version);
                if (pathRelativeToParent != null)
                {
                    returnRef.setFolderPathRelativeToParent(pathRelativeToParent);
                }
                return returnRef;
            }
            catch (System.SystemException xcp)
            {
                System.Console.WriteLine("RuntimeException when trying to create RepositoryVersionReference from: " + driveLetter + filePath);

                throw xcp;
            }	// try - catch
        }	// newFileReference


        public override bool Equals(System.Object that)
        {
            return Equals(that, true);
        }


        public virtual bool Equals(System.Object that, bool checkForRepositoryIdentifier)
        {
            if (!(that is RepositoryVersionReference))
            {
                return false;
            }
            RepositoryVersionReference thatRef = (RepositoryVersionReference)that;
            // When either side is temporary, equality ignores version numbers and repository
            // identifiers. Only ItemReference and Guid must match.
            if (TemporaryReference || thatRef.TemporaryReference)
            {
                return thatRef.ItemReference.Equals(ItemReference) && thatRef.Guid.Equals(Guid);
            }
            bool repositoryIdentifierResult = true;
            try
            {
                if (checkForRepositoryIdentifier)
                {
                    repositoryIdentifierResult = thatRef.RepositoryIdentifier.Equals(this.RepositoryIdentifier);
                }
            }
            catch (RepositoryException xcp)
            {
                System.Console.WriteLine("Exception in RepositoryVersionReference.equals () - " + xcp.Message);
            }	// try - catch
            return (repositoryIdentifierResult && thatRef.versionNumber == versionNumber && thatRef.Guid.Equals(Guid));
        }	// equals


        public virtual bool isSameItem(System.Object that)
        {
            bool same = Equals(that);
            if (same)
            {
                // File and PDM references need the same ItemReference as well as equality, because
                // two paths can share a Guid and version.
                if (FileReference || PdmReference)
                {
                    return ItemReference.Equals(((RepositoryVersionReference)that).ItemReference);
                }
            }
            return same;
        }	// sameItem


        public virtual bool isEquivalentRepoIdentifiers(System.Object that)
        {
            if (!(that is RepositoryVersionReference))
            {
                return false;
            }
            RepositoryVersionReference thatRef = (RepositoryVersionReference)that;
            bool repositoryIdentifierResult = true;
            try
            {
                repositoryIdentifierResult = thatRef.RepositoryIdentifier.Equals(this.RepositoryIdentifier);
            }
            catch (RepositoryException xcp)
            {
            }	// try - catch
            // Uses the non-short-circuit '&'. Version numbers are ignored here, and an identifier
            // lookup that throws counts as a match.
            return (thatRef.Guid.Equals(Guid) & repositoryIdentifierResult);
        }	// equals


        public virtual bool isEquivalentFileVersionNumberAndGuidWithDifferentPath(RepositoryVersionReference that)
        {
            return isEquivalentFileVersionNumberAndGuid(that) && !isEquivalentFileVersion(that);
        }


        /// <summary>
        /// isEquivalentFileVersion checks the full file path and the version
        /// number </summary>
        /// <param name="that"> </param>
        /// <returns>
        /// @since v4.0R5 </returns>
        public virtual bool isEquivalentFileVersion(RepositoryVersionReference that)
        {
            // Both sides must be file references, or both must not be. Only then are display
            // strings, versions and Guids compared.
            if (this.FileReference && that.FileReference || (!this.FileReference && !that.FileReference))
            {
                System.String thisString = this.toDisplayString();
                System.String thatString = that.toDisplayString();
                return (thisString.Equals(thatString) && that.versionNumber == this.versionNumber && that.Guid.Equals(this.Guid));
            }
            return false;
        }


        public virtual bool isEquivalentFileVersionNumberAndGuid(RepositoryVersionReference that)
        {
            return ((this.FileReference && that.FileReference || (!this.FileReference && !that.FileReference)) && (that.versionNumber == this.versionNumber && that.Guid.Equals(this.Guid)));
        }


        /// <summary>
        /// Returns a hashcode for one or more <code>Object</code>s. Two
        /// Objects that are considered equal (using the <code>equals</code>
        /// method), will return the same hashCode.
        /// <p>
        /// Overrides <code>hashCode</code> in class <code>Object</code> </summary>
        /// <returns> a hashcode for this <code>Object</code>. </returns>
        public override int GetHashCode()
        {
            // Uses only the Guid, since every pair that Equals accepts, temporary or not, shares it.
            return Guid.GetHashCode();
        }


        public virtual bool IsRestoreItem()
        {
            return originalReference != null;
        }


        /// <summary>
        /// toArchivableString </summary>
        /// <returns> returns a repositoryVersionReference as an archivable string </returns>
        public override System.String toArchivableString()
        {
            // The version number is appended after the last delimiter, which is the form
            // fromString reads back.
            return base.toArchivableString() + DELIMINATOR + versionNumber.ToString();
        }


        /// <summary>
        /// Prints debugging information. </summary>
        /// <param name="prefix">
        ///         The string to print before each item. Usually blank or some number
        ///         of spaces to indent. </param>
        public override void debugDump(System.String prefix)
        {
            if (prefix == null)
            {
                prefix = "";
            }
            base.debugDump(prefix);
            prefix = prefix + "   ";
            System.Console.WriteLine(prefix + "versionNumber = " + versionNumber.ToString());
        }	// debugDump


        public void debugDumpRow(System.String prefix)
        {
            if (prefix == null)
            {
                prefix = "";
            }
            var strList = debugRowHeader(prefix);
            foreach (var str in strList)
            {
                System.Console.WriteLine(str);
            }

            System.Console.WriteLine(debugRow(prefix));
        }


        public static List<System.String> debugRowHeader(System.String prefix)
        {
            var results = RepositoryReference.debugRowHeader(prefix);
            return new List<System.String> { results[0] + " version", results[1] + " -------"};
        }


        /// <summary>
        /// debugRow </summary>
        /// <param name="prefix">
        ///         @since vExecR2 </param>
        public override System.String debugRow(System.String prefix)
        {
            // Pads the version to three characters so that the rows line up under debugRowHeader.
            return base.debugRow(prefix) + "   V:" + versionNumber.ToString().PadRight(3);
        }
    }
}
