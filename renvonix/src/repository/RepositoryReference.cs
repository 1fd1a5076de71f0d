/*
 * Models the address of a repository item: a reference string of the form identifier, colon,
 * relative path, plus an optional guid, an item type code, an access mask and an optional folder
 * path relative to a parent. The repository identifier is parsed lazily from that string and
 * cached until the string is replaced; when parsing fails, a colon-prefixed older name is migrated
 * through a resolver. Static helpers map between type codes, file extensions, profile values and
 * display text, and build references from Windows paths. toArchivableString and the single-string
 * constructor form a round trip, and the relative-path methods compute "../" paths against a
 * parent's folder and resolve them again later.
 */
using System;
using Guid = com.renvonix.utils.Guid;
using ApplicationContext = com.renvonix.utils.ApplicationContext;
using Profile = com.renvonix.utils.Profile;
using ComponentNames = com.renvonix.admin.ComponentNames;
using System.IO;

namespace com.renvonix.repository
{
	[Serializable]
	public class RepositoryReference
	{
		/// <summary>
		/// Stricter than Equals: through isSameItem it needs guid, reference string and item type
		/// all equal, so two references with null guids never match.
		/// </summary>
		public sealed class ComparatorPredicate : com.objectspace.jgl.BinaryPredicate
		{
			public bool execute(object first, object second)
			{
				RepositoryReference ref1 = (RepositoryReference)first;
				RepositoryReference ref2 = (RepositoryReference)second;
				return ref1.isSameItem(ref2);
			}
		}

		/// <summary>
		/// The implementation is fetched from ApplicationContext as an instance property keyed by
		/// this interface's full type name.
		/// </summary>
		public interface IV3RepositoryNameResolver
		{
			RepositoryIdentifier getRepositoryIdentifierForV3Name(string repositoryName);
		}

		public virtual System.String FilepathFromFileReference
		{
			get
			{
				System.String path = null;
				// Throws unless the reference resolves to a file-system repository and carries a
				// known item type.
				if (!FileReference)
				{
					throw new RepositoryException("Reference is not a file", false);
				}
				
				int type = ItemType;
				if (type == 0)
				{
					throw new RepositoryException("Item type not available", false);
				}
				System.String extension = getFileExtensionFromItemType(type);
                ReferenceParser parser = new ReferenceParser(ItemReference);
				// The path is the parser's display folder, then the item name, then the extension
				// for the type; for example folder "C:/dir/", name "x" and TYPE_PART give
				// "C:/dir/x.AD_PRT".
				path = parser.FolderReferenceForDisplay + parser.ItemName + extension;
				return path;
			}
			
		}
		public virtual Guid Guid
		{
			get
			{
				return guid;
			}
			
		}
		public virtual System.String ItemReference
		{
			get
			{
				return itemReference;
			}
			
			set
			{
				// Clearing the cached identifier forces the next RepositoryIdentifier read to
				// parse the new string.
				itemReference = value;
				identifier = null;
			}
			
		}
		public virtual RepositoryIdentifier RepositoryIdentifier
		{
			get
			{
				// TemporaryReference is always false in this class, so this throw happens only in
				// an override that returns true.
				if (TemporaryReference)
				{
					throw new RepositoryException("ERR_REPO_REPO_NOT_FOUND", "Temporary Reference");
				}
				if (identifier == null)
				{
					ReferenceParser parser = null;
					try
					{
						parser = new ReferenceParser(itemReference);
						identifier = parser.RepositoryIdentifier;
						// A successful parse also replaces itemReference with the parser's form,
						// so reading the identifier can change what ToString returns.
						itemReference = parser.Reference;
					}
					catch (RepositoryException ex)
					{
						// try migrating a V3 reference
						int p = itemReference.IndexOf(":");
						// With no colon there is nothing to migrate and the parse exception is
						// rethrown.
						if (p == - 1)
							throw ex;
						System.String v3Name = itemReference.Substring(0, (p) - (0));
						System.String relReference = itemReference.Substring(p + 1);
						// For "Old:/a/b" the name "Old" is looked up and the string becomes the
						// resolved identifier's text, a colon, then "/a/b".
						IV3RepositoryNameResolver resolver = (IV3RepositoryNameResolver) ApplicationContext.Singleton.getInstanceProperty(typeof(IV3RepositoryNameResolver).FullName);
						identifier = resolver.getRepositoryIdentifierForV3Name(v3Name);
                        string oldv3ref = itemReference;
                        itemReference = identifier.ToString() + ":" + relReference;
						// reconstruct itemReference
                        ApplicationContext.debug("RepositoryReference.getRepositoryIdentifier: upgraded reference from " + oldv3ref + " to " + itemReference);
					}
				}
				return identifier;
			}
			
		}
		public virtual System.String ItemName
		{
			get
			{
				System.String itemName = null;
				try
				{
					// If parsing fails, the whole reference string is returned as the name.
					itemName = new ReferenceParser(itemReference).ItemName;
				}
				catch (System.Exception ex)
				{
					itemName = itemReference;
				}
				return itemName;
			}
			
		}
		public virtual int ItemType
		{
			get
			{
				return this.itemType;
			}
			
			set
			{
				this.itemType = value;
			}
			
		}
		public virtual System.String RelativeItemReference
		{
			get
			{
				// Text after the first colon; with no colon IndexOf gives -1, so the whole string
				// is returned.
				int colon = itemReference.IndexOf(":");
				return itemReference.Substring(colon + 1);
			}
			
		}

		public virtual bool FileReference
		{
			get
			{
				// Any exception while resolving the identifier reads as false, as does a null
				// reference string.
				if (this.itemReference != null)
				{
					if (TemporaryReference)
					{
						return false;
					}
					try
					{
						return this.RepositoryIdentifier.type == RepositoryIdentifier.TYPE_FILE_SYSTEM;
					}
					catch (System.Exception ex)
					{
					}
				}
				return false;
			}
			
		}
		public virtual bool PdmReference
		{
			get
			{
				if (this.itemReference != null)
				{
					if (TemporaryReference)
					{
						return false;
					}
					try
					{
						return this.RepositoryIdentifier.type == RepositoryIdentifier.TYPE_REPO_PDM;
					}
					catch (System.Exception ex)
					{
					}
				}
				return false;
			}
			
		}
		public virtual bool TemporaryReference
		{
			get
			{
				return false;
			}
			
		}
		/// <summary>
		/// Tested by checkAccess; constructors other than the four-argument one set it to the same
		/// default value.
		/// </summary>
		protected internal virtual long AccessMask
		{
			get
			{
				return accessMask;
			}
			
			set
			{
				accessMask = value;
			}
			
		}
		public const int TYPE_NOT_AVAILABLE = 0;
		public const int TYPE_PART = 1;
		public const int TYPE_ASSEMBLY = 2;
		public const int TYPE_DRAWING = 3;
		public const int TYPE_SYMBOL = 4;
		public const int TYPE_EXTERNAL = 5;
		public const int TYPE_BOM = 6;
		public const int TYPE_SHEET_METAL = 7;
		public const int TYPE_CATALOG_FEATURE = 8;
		public const int TYPE_SHEET_METAL_CATALOG_FEATURE = 9;		
		public const int TYPE_SINGLE_FILE_CONTAINER = 10;		
		public const int TYPE_GLOBAL_PARAMETER = 11; 		

		/// <summary>
		/// "|" separates reference from guid, "||" precedes the item type and "|||" precedes the
		/// relative folder path.
		/// </summary>
		private static System.String DELIMINATOR = "|";
		private static System.String DELIMINATOR_ITEMTYPE = DELIMINATOR + DELIMINATOR;
		private static System.String DELIMINATOR_RELPATH = DELIMINATOR_ITEMTYPE + DELIMINATOR;
		/// <summary>
		/// Older separator between reference and guid, searched from the end of the string only
		/// when "|" is absent.
		/// </summary>
		private static System.String OLD_DELIMINATOR = "!";
		
		private const long serialVersionUID = 6761406258235152747L;

		private readonly Guid guid;
		private System.String itemReference;
		private int itemType;
		private long accessMask;
		private RepositoryIdentifier identifier;
		/// <summary>
		/// A folder path that may begin with "../" segments, relative to a parent's folder; it is
		/// kept in the archivable string.
		/// </summary>
		private System.String folderPathRelativeToParent;

		/// <summary>
		/// Strips both paths up to their first "/", removes the shared leading folders from the
		/// constituent path, and adds one "../" for each parent folder left after the first
		/// mismatch. For example "/a/b/" and "/a/c/" become "a/b/" and "a/c/"; "a/" matches and
		/// leaves "c/"; "b/" does not, so the constituent becomes "../c/" and the parent becomes
		/// "". Exceptions are swallowed and leave the arguments in whatever state they reached.
		/// </summary>
		public static void  constructRelativePath(ref System.String parentFolderPath, ref System.String constFolderPath)
		{
			try
			{
				parentFolderPath = parentFolderPath.Length > 1?parentFolderPath.Substring(parentFolderPath.IndexOf(("/")) + 1):"";
				constFolderPath = constFolderPath.Length > 1?constFolderPath.Substring(constFolderPath.IndexOf(("/")) + 1):"";
				
				bool parentFromRoot = true;
				
				// The loop stops early if the parent part has no "/" left, for example "b" without
				// a trailing slash; the parent then stays non-empty, which the caller treats as
				// failure.
				while (parentFolderPath.Length > 0)
				{
					
					int nextPos = parentFolderPath.IndexOf("/");
					if (nextPos == - 1)
					{
						break;
					}
					System.String subOne = parentFolderPath.Substring(0, (nextPos + 1) - (0));
					parentFolderPath = parentFolderPath.Length > nextPos + 1?parentFolderPath.Substring(nextPos + 1):"";
					
					if (parentFromRoot)
					{
						if (constFolderPath.IndexOf(subOne) == 0)
						{
							// This cuts nextPos + 1 characters because subOne, which has that
							// length, was just found at index 0.
							constFolderPath = constFolderPath.Length > nextPos + 1?constFolderPath.Substring(nextPos + 1):"";
						}
						else
						{
							parentFromRoot = false;
						}
					}
					if (!parentFromRoot)
					{
						constFolderPath = "../" + constFolderPath;
					}
				}
			}
			catch (System.Exception ex)
			{
			}
		}		
		/// <summary> Constructor.  This may only be referenced from within this package or by
		/// sub-classes.  Instead RepositoryReferences are obtained from the IRepository
		/// interface.</summary>
		/// <param name="identifier">non-null
		/// </param>
		/// <param name="guid">non-null
		/// 
		/// </param>
		public RepositoryReference(RepositoryIdentifier identifier, System.String relativeItemReference, Guid itemGuid)
		{
			// The guid may be null here, as createReferenceFromFilePath passes; the item type
			// starts as TYPE_NOT_AVAILABLE.
			itemReference = identifier.ToString() + ":" + relativeItemReference;
			guid = itemGuid;
			accessMask = -2147483648L;
			itemType = TYPE_NOT_AVAILABLE;
		}
		
		public RepositoryReference(System.String itemReference, Guid guid, long accessMask, int itemType)
		{
			this.itemReference = ComponentNames.checkForV2RepositoryReferenceConvention(itemReference);
			this.guid = guid;
			this.accessMask = accessMask;
			this.itemType = itemType;
		}
		
		/// <summary>
		/// Parses the output of toArchivableString. The longest delimiter is searched first because
		/// "|||" contains "||" and "|". For example "R:/f/x|G||1|||../c/" gives the relative path
		/// "../c/", then type 1, then the reference "R:/f/x" and guid "G". A string with no "|" and
		/// no "!" fails in Substring.
		/// </summary>
		public RepositoryReference(System.String str)
		{
			int relpathNdx = str.IndexOf(DELIMINATOR_RELPATH);
			if (relpathNdx != - 1)
			{
				folderPathRelativeToParent = str.Substring(relpathNdx + DELIMINATOR_RELPATH.Length);
				str = str.Substring(0, (relpathNdx) - (0));
			}
			int itemtypeNdx = str.IndexOf(DELIMINATOR_ITEMTYPE);
			if (itemtypeNdx == - 1)
			{
				itemType = TYPE_NOT_AVAILABLE;
			}
			else
			{
				itemType = System.Int32.Parse(str.Substring(itemtypeNdx + DELIMINATOR_ITEMTYPE.Length));
				str = str.Substring(0, (itemtypeNdx) - (0));
			}
			
			int deliminatorNdx = str.IndexOf(DELIMINATOR);
			
			if (deliminatorNdx == - 1)
			{
				deliminatorNdx = str.LastIndexOf(OLD_DELIMINATOR);
			}
			
			itemReference = ComponentNames.checkForV2RepositoryReferenceConvention(str.Substring(0, (deliminatorNdx) - (0)));
            guid = new Guid(str.Substring(deliminatorNdx + 1));
			
			accessMask = -2147483648L;
		}
		
		/// <summary> Constructor.  */</summary>
		public RepositoryReference(System.String itemReference, Guid guid):this(itemReference, guid, -2147483648L, TYPE_NOT_AVAILABLE)
		{
		}
		
		/// <summary> Constructor.  Used for temporary references where guid is unknown and a new identifier must be created.</summary>
		public RepositoryReference(System.String folderReference, System.String itemName, int itemType)
		{
			accessMask = -2147483648L;
			
			ReferenceParser parser = new ReferenceParser(folderReference);
			parser.ItemName = itemName;
			itemReference = parser.ItemReference;
			this.itemType = itemType;
			// With a null guid, Equals falls back to comparing the reference string and type, and
			// isSameItem returns false.
			guid = null;
		}

		/// <summary> Determines the item type based on the profile returned from the access control server.</summary>
		public static int determineItemType(Profile profile)
		{
			// A missing value gives TYPE_NOT_AVAILABLE, as does any object type not listed below.
			int? objectType = (int?) profile.getValue("secureObjectType");
			if (objectType != null)
			{
				
				if (objectType == 4)
				{
					return RepositoryReference.TYPE_DRAWING;
				}
				else if (objectType == 8)
				{
					return RepositoryReference.TYPE_SYMBOL;
				}
				else if (objectType == 32)
				{
					return RepositoryReference.TYPE_EXTERNAL;
				}
				else if (objectType == 64)
				{
					return RepositoryReference.TYPE_BOM;
				}
				else if (objectType == 128)
				{
					return RepositoryReference.TYPE_GLOBAL_PARAMETER;
				}
				else if (objectType == 2)
				{
					// Object type 2 is refined by subType; a missing or unlisted subtype gives
					// TYPE_PART.
					int? desSubtype = (int?) profile.getValue("subType");
					if (desSubtype == 2)
						return RepositoryReference.TYPE_ASSEMBLY;
					if (desSubtype == 4)
						return RepositoryReference.TYPE_SHEET_METAL;
					if (desSubtype == 8)
						return RepositoryReference.TYPE_CATALOG_FEATURE;
					if (desSubtype == 16)
						return RepositoryReference.TYPE_SHEET_METAL_CATALOG_FEATURE;
					return RepositoryReference.TYPE_PART;
				}
			}
			return RepositoryReference.TYPE_NOT_AVAILABLE;
		}

		public static System.String getStringRepofItemType(int type)
		{
			switch (type)
			{
				// TYPE_SINGLE_FILE_CONTAINER has no case and, like any unlisted value, gets the
				// unknown-type text.
				case TYPE_NOT_AVAILABLE : 
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_TYPE_NOT_AVAILABLE");

                case TYPE_PART:
                    return com.renvonix.executive.locale.LString.getLocalizedString("DOM_PART");

                case TYPE_ASSEMBLY:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_ASSEMBLY");

                case TYPE_SHEET_METAL:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_SHEET_METAL");
					
				case TYPE_DRAWING:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_DRAWING");

                case TYPE_SYMBOL:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_SYMBOL");

                case TYPE_EXTERNAL:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_EXTERNAL_ITEM");
					
				case TYPE_BOM : 
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_BILL_OF_MATERIALS");

				case TYPE_CATALOG_FEATURE : 
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_CATALOG_FEATURE");

				case TYPE_SHEET_METAL_CATALOG_FEATURE :
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_SHEET_METAL_CATALOG");

				case TYPE_GLOBAL_PARAMETER:
					return com.renvonix.executive.locale.LString.getLocalizedString("DOM_GLOBAL_PARAMETERS");

				default : 
					break;
				
			}
			return com.renvonix.executive.locale.LString.getLocalizedString("DOM_UNKNOWN_TYPE");
		}

		public static int getRenvonixFileTypeFromExtension(System.String extension)
		{
			if (extension == null)
			{
				return TYPE_NOT_AVAILABLE;
			}
			// The comparison is case-insensitive and needs the leading dot; " .ad_prt " gives
			// TYPE_PART, while "AD_PRT" without the dot gives TYPE_NOT_AVAILABLE.
			extension = extension.Trim();
			if (extension.ToUpper().Equals(".AD_ASM".ToUpper()))
			{
				return TYPE_ASSEMBLY;
			}
			else if (extension.ToUpper().Equals(".AD_PRT".ToUpper()))
			{
				return TYPE_PART;
			}
			else if (extension.ToUpper().Equals(".AD_SMP".ToUpper()))
			{
				return TYPE_SHEET_METAL;
			}
			else if (extension.ToUpper().Equals(".AD_DRW".ToUpper()))
			{
				return TYPE_DRAWING;
			}
			else if (extension.ToUpper().Equals(".AD_BOM".ToUpper()))
			{
				return TYPE_BOM;
			}
			else if (extension.ToUpper().Equals(".AD_SYM".ToUpper()))
			{
				return TYPE_SYMBOL;
			}
			else if (extension.ToUpper().Equals(".AD_PCF".ToUpper()))
			{
				return TYPE_CATALOG_FEATURE;
			}
			else if (extension.ToUpper().Equals(".AD_SCF".ToUpper()))
			{
				return TYPE_SHEET_METAL_CATALOG_FEATURE;
			}
			else if (extension.ToUpper().Equals(".AD_GLP".ToUpper()))
			{
				return TYPE_GLOBAL_PARAMETER;
			}
			return TYPE_NOT_AVAILABLE;
		}

		/// <summary>
		/// Inverse of getRenvonixFileTypeFromExtension; TYPE_NOT_AVAILABLE throws, while
		/// TYPE_EXTERNAL, TYPE_SINGLE_FILE_CONTAINER and unknown codes return null.
		/// </summary>
		public static System.String getFileExtensionFromItemType(int itemType)
		{
			System.String extension = null;
			if (itemType == TYPE_NOT_AVAILABLE)
			{
				throw new RepositoryException("ERR_REPO_INVALID_SECURE_OBJECT_TYPE", "type: " + System.Convert.ToString(itemType));
			}
			else if (itemType == TYPE_ASSEMBLY)
			{
				extension = ".AD_ASM";
			}
			else if (itemType == TYPE_PART)
			{
				extension = ".AD_PRT";
			}
			else if (itemType == TYPE_SHEET_METAL)
			{
				extension = ".AD_SMP";
			}
			else if (itemType == TYPE_DRAWING)
			{
				extension = ".AD_DRW";
			}
			else if (itemType == TYPE_BOM)
			{
				extension = ".AD_BOM";
			}
			else if (itemType == TYPE_SYMBOL)
			{
				extension = ".AD_SYM";
			}
			else if (itemType == TYPE_CATALOG_FEATURE)
			{
				extension = ".AD_PCF";
			}
			else if (itemType == TYPE_SHEET_METAL_CATALOG_FEATURE)
			{
				extension = ".AD_SCF";
			}
			else if (itemType == TYPE_GLOBAL_PARAMETER)
			{
				extension = ".AD_GLP";
			}
			return extension;
		}

        public static RepositoryReference createReferenceFromFilePath(string inputPath)
        {
            // first find the top level location name
            int index = -1;
            string location = null;
            RepositoryIdentifier identifier = null;
            if (inputPath.StartsWith("\\\\"))
            {
                // the path is a UNC path
                index = inputPath.IndexOf("\\", 2);
                if (index == -1)
                    return null;
                string locationName = inputPath.Substring(0, index).Replace('\\', '/');
                location = inputPath.Substring(inputPath.IndexOf("\\", 2));
                // convert to forward slashes
                location = location.Replace('\\', '/');
                identifier = com.renvonix.repository.RepositoryIdentifier.newFileRepositoryIdentifier(locationName);
            }
            else
            {
                // the path is local windows path.
                index = inputPath.IndexOf(":");
                if (index == -1)
                    return null;
                System.String locationName = inputPath.Substring(0, (index) - (0));
                location = inputPath.Substring(inputPath.IndexOf(":") + 1);
                // convert to forward slashes
                location = location.Replace('\\', '/');
                // what is the identifier?
                identifier = com.renvonix.repository.RepositoryIdentifier.newFileRepositoryIdentifier(locationName);
            }

            if (index == -1)
            {
                // no top level name, not valid
                return null;
            }

            RepositoryReference newRef = null;
            bool hasRenvonixExtension = false;
            // determine whether the path is just a directory or includes an item name
            int itemTypeOrOtherPattern = inputPath.LastIndexOf(".");
            // if there are one or more periods in the passed in string, and the string following the last
            //  startsWith one of the renvonix file extensions, then assume that the position of the last 
            //  period is the item name extension.
            if (itemTypeOrOtherPattern != -1 && getRenvonixFileTypeFromExtension(inputPath.Substring(itemTypeOrOtherPattern)) != TYPE_NOT_AVAILABLE)
            {
                hasRenvonixExtension = true;
                if (Directory.Exists(inputPath))
                {
                    // if a path exists on the Windows volume,  then assume that the input path is 
                    //  a directory.
                    hasRenvonixExtension = false;
                }
            }
            try
            {
                if (Directory.Exists(inputPath) || !hasRenvonixExtension)
                {
                    // no item type reference to be had from the input string
                    if (!location.EndsWith("/"))
                    {
                        // request is for the contents of the directory, not of the directory itself
                        location = location + "/";
                    }
                }
                else
                {
                    // item type is attached to the location string, so separate it out.
                    System.String ext = (location.LastIndexOf(".") != -1) ? location.Substring(location.LastIndexOf(".")) : null;
                    // "/dir/x.AD_PRT" becomes "/dir/x"; the type is not stored in the reference,
                    // so callers derive it from the extension themselves.
                    location = location.Substring(0, (location.IndexOf(ext)) - (0));
                }

                // Exceptions here are logged and null is returned.
                newRef = new RepositoryReference(identifier, location, null);
            }
            catch (System.Exception e)
            {
                ApplicationContext.logException(e);
            }
            return newRef;
        }

        public virtual bool canHaveConstituents()
		{
			// An unknown type answers true after writing a console message; otherwise only
			// assembly, part, sheet metal, drawing and BOM can have constituents.
			if (itemType == TYPE_NOT_AVAILABLE)
			{
				System.Console.WriteLine("canHaveConstituents itemType was NOT AVAILABLE");
				return true;
			}
			
			return (itemType == TYPE_ASSEMBLY || itemType == TYPE_PART || itemType == TYPE_SHEET_METAL || itemType == TYPE_DRAWING || itemType == TYPE_BOM);
		}
		
		public virtual bool checkAccess(int desiredAccess)
		{
			// desiredAccess is widened to long before the AND, so a negative int keeps its upper
			// bits set.
			return (desiredAccess & accessMask) != 0;
		}
		/// <summary> Returns the folder path for this reference preceeded by a prefix of "../".
		/// Example:    returns "myDirectory/subDirectory" for item reference "Repon0:/myDirectory/subDirectory"  </summary>
		/// <param name="parentFolderPath">The folder path of the reference of the parent.
		/// </param>
		/// <returns> the folder path as described above. 
		/// </returns>
		public virtual System.String constructFolderPathFromRelativePath(RepositoryReference parentReference)
		{
			try
			{
				System.String cfolderPath = getFolderPathRelativeToParent();
				if (cfolderPath == null)
				{
					return null;
				}
				// Each leading "../" moves the parent folder up one level. For example "../c/"
				// against "/a/b/" drops "../", cuts the parent at the "/" before "b" to give
				// "/a/", and returns "/a/c/". Running out of parent folders returns null.
				System.String parentFolderPath = new ReferenceParser(parentReference.ItemReference).FolderPath;
				
				bool startWithRoot = true;
				
				while (startWithRoot)
				{
					int Position = cfolderPath.IndexOf("../");
					if (Position == 0)
					{
						cfolderPath = cfolderPath.Length > 3?cfolderPath.Substring(3):"";
						Position = parentFolderPath.LastIndexOf("/");
						if (Position > 0)
						{
							int nextPos = parentFolderPath.LastIndexOf("/", Position - 1);
							if (nextPos != - 1)
							{
								parentFolderPath = parentFolderPath.Substring(0, (nextPos + 1) - (0));
							}
							else
							{
								return null;
							}
						}
						else
						{
							return null;
						}
					}
					else
					{
						startWithRoot = false;
					}
				}
				
				return parentFolderPath + cfolderPath;
			}
			catch (System.Exception ex)
			{
			}
			return null;
		}
		
		
		/// <summary>
		/// Two non-null guids decide equality alone. Otherwise the reference string and the item
		/// type must both match. No field takes part in every comparison, so GetHashCode is the
		/// same for all references.
		/// </summary>
		public  override bool Equals(System.Object that)
		{
			if (!(that is RepositoryReference))
			{
				return false;
			}
			RepositoryReference temp = (RepositoryReference) that;
			
			if (temp.guid != null && guid != null)
			{
				return ((object)temp.guid).Equals(guid);
			}
			if (!temp.itemReference.Equals(itemReference))
			{
				return false;
			}
			return temp.itemType == itemType;
		}
		
		public virtual System.String getFolderPathRelativeToParent()
		{
			return folderPathRelativeToParent;
		}
		
		/// <summary>
		/// A constant value keeps equal objects on equal hash codes under Equals, where either the
		/// guid or the reference string and type decide equality.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}
		
		/// <summary> Renames this item with the specified name.  Does not save to the repository.</summary>
		public virtual void  rename(System.String newName)
		{
			ReferenceParser parser = new ReferenceParser(itemReference);
			parser.ItemName = newName;
			// Only the reference string changes; guid, type and any cached identifier stay as they
			// were.
			itemReference = parser.ItemReference;
		}
		
		public virtual void  setFolderPathRelativeToParent(System.String folderPathRelativeToParent)
		{
			this.folderPathRelativeToParent = folderPathRelativeToParent;
		}
		/// <summary> Returns the folder path for this reference based on the VirtualFileSystem convention of "../".
		/// The returned value is not the absolute path but the folder path relative to the parentReference </summary>
		/// <param name="parentReference">The reference of the parent.
		/// </param>
		/// <returns> true if successfully computed relative path. False, if not able to. 
		/// </returns>
		public virtual bool setFolderPathRelativeToParent(RepositoryReference parentReference)
		{
			try
			{
				// References in repositories with different identifier names never get a relative
				// path.
				if (!parentReference.RepositoryIdentifier.name.Equals(this.RepositoryIdentifier.name))
				{
					return false;
				}
				
				ReferenceParser parentTokenizer = new ReferenceParser(parentReference.ItemReference);
				ReferenceParser constituentTokenizer = new ReferenceParser(ItemReference);
				
				System.String parentFolderPath = parentTokenizer.FolderPath;
				System.String constFolderPath = constituentTokenizer.FolderPath;
				
				constructRelativePath(ref parentFolderPath, ref constFolderPath);
				
				// Success needs the whole parent path consumed, which needs it to end in "/"; the
				// result is then stored for toArchivableString and later resolution by
				// constructFolderPathFromRelativePath.
				if (parentFolderPath.Length == 0)
				{
					setFolderPathRelativeToParent(constFolderPath);
					return true;
				}
			}
			catch (System.Exception ex)
			{
			}
			return false;
		}
		
		/// <summary> Returns a serialization of itemReference, guid, itemType and folderPathRelativePath.
		/// </summary>
		public virtual System.String toArchivableString()
		{
			// The output has the form reference|guid||type, with |||relativePath added when
			// present; the guid must be non-null for ToString to succeed here.
			System.String temp = itemReference + DELIMINATOR + ((object) guid).ToString() + DELIMINATOR_ITEMTYPE + itemType;
			if (folderPathRelativeToParent != null)
			{
				temp = temp + DELIMINATOR_RELPATH + folderPathRelativeToParent;
			}
			return temp + "";
		}
		
		/// <summary> Constructs a string appropriate to displaying to the user.  Generally this
		/// is a full file system path to the item or the file system path concatenated
		/// with the item name or in the case of pdm the full file system path to the
		/// pdm vault and then the folder within the vault followed by the item name.
		/// </summary>
		public virtual System.String toDisplayString()
		{
			try
			{
                // PDM references are rendered by PDMHelper, others by the parser; any failure
                // falls back to the raw reference string.
                if (this.RepositoryIdentifier.type == RepositoryIdentifier.TYPE_REPO_PDM)
                {
                    return com.renvonix.pdm.PDMHelper.GetDisplayLocationFromReference(this);
                }
                else
                {
                    return new ReferenceParser(itemReference).ReferenceForDisplay;
                }
            }
			catch (System.Exception ex)
			{
				return ToString();
			}
		}

		/// <summary> Similar to toDisplayString, except that for pdm references, it returns the old
		/// V2 style reference form the workstation.  Used by the file open dialog.
		/// </summary>
		public virtual System.String toDisplayStringEx()
		{
			try
			{
				return new ReferenceParser(itemReference).ReferenceForDisplay;
			}
			catch (System.Exception ex)
			{
				return ToString();
			}
		}
		
		/// <summary> Constructs a short string appropriate to displaying to the user.  Just the item name.
		/// </summary>
		public virtual System.String toShortDisplayString()
		{
			try
			{
				return new ReferenceParser(itemReference).ItemName;
			}
			catch (System.Exception ex)
			{
				return ToString();
			}
		}
		
		/// <summary> Returns the itemReference</summary>
		/// <returns> String.</returns>
		public override System.String ToString()
		{
			return itemReference;
		}
		
		public virtual void  debugDump(System.String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";

			System.Console.Write(prefix + "itemReference = ");
			if (itemReference != null)
			{
				int colon = itemReference.IndexOf(":");
				if (colon >= 0 && colon < itemReference.Length)
				{
					System.String identifierText = itemReference.Substring(0, (colon) - (0));
					// Splits the identifier text before "Name" so each part prints on its own
					// line, then prints the rest of the reference from the colon onward.
					int nameIndex = identifierText.IndexOf("Name");
					if (nameIndex >= 0)
					{
						System.String namePart = identifierText.Substring(nameIndex);
						identifierText = identifierText.Substring(0, (nameIndex) - (0));
						System.Console.WriteLine(identifierText);
						System.Console.WriteLine(prefix + "                " + namePart);
					}
					else
					{
						System.Console.WriteLine(identifierText);
					}
					System.String remainder = itemReference.Substring(colon);
					System.Console.WriteLine(prefix + "                " + remainder);
				}
				else
				{
					System.Console.WriteLine(itemReference);
				}
			}
			else
			{
				System.Console.WriteLine("null");
			}
			
			System.Console.WriteLine(prefix + "itemType      = " + itemType);
			System.Console.WriteLine(prefix + "folderPathRelativeToParent = " + folderPathRelativeToParent);
			if (guid != null)
			{
				System.Console.WriteLine(prefix + "guid         = " + ((object) guid)?.ToString());
			}
			else
			{
				System.Console.WriteLine(prefix + "guid         = null ");
			}
			if (identifier != null)
			{
				System.Console.WriteLine(prefix + "identifier ... ");
				identifier.debugDump(prefix + "   ");
			}
			else
			{
				System.Console.WriteLine(prefix + "identifier    = null ");
			}
		}
		
		public static System.Collections.Generic.List<System.String> debugRowHeader(System.String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			System.Collections.Generic.List<System.String> headers = new System.Collections.Generic.List<System.String>();
			System.String header = prefix + "                               Location                                      Item Type              GUID                      ";
			headers.Add(header);
			System.String underline = prefix + " ---------------------------------------------------------------------- ----------------- ------------------------------------";
			headers.Add(underline);
			return headers;
		}
		
		public virtual System.String debugRow(System.String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			System.String row = "";	
			row += prefix;
			if (itemReference != null)
			{
				int colon = itemReference.IndexOf(":");
				if (colon >= 0 && colon < itemReference.Length)
				{
					System.String remainder = itemReference.Substring(colon);
					System.String name = "";
					if (identifier != null)
					{
						name = identifier.name;
					}
					System.String location = name + remainder;
                    // Locations up to 70 characters are right-aligned in a 70-wide column and
                    // those over 80 keep their last 70. Lengths from 71 to 80 pass through whole
                    // and widen the row. The name appears only if the identifier has already been
                    // cached.
                    row = row + " " + (location.Length > 80 ? location.Substring(location.Length - 70) : location.PadLeft(70));
				}
				else
				{
                    row += "                                                                      ";
                }
			}
			else
			{
                row += "                                                                      ";
            }
			System.String itemTypeText = ItemTypeToString(itemType);
			// The type column is fixed at 17 characters, cut or padded on the right.
			itemTypeText = (itemTypeText.Length > 17)?itemTypeText.Substring(0, 17):itemTypeText.PadRight(17);
			row = row + " " + itemTypeText;
			if (guid != null)
			{
				row = row + " " + ((object) guid).ToString().PadLeft(36);
			}
			else
			{
				row = row + "                                 null";
			}
			return row;
		}

		public static System.String ItemTypeToString(int target)
		{
			switch (target)
			{
				case TYPE_PART : 
					return "Part";

				case TYPE_ASSEMBLY : 
					return "Assembly";

				case TYPE_SHEET_METAL : 
					return "Sheet Metal";

				case TYPE_DRAWING : 
					return "Drawing";

				case TYPE_BOM : 
					return "BOM";

				case TYPE_CATALOG_FEATURE : 
					return "Catalog Feature";

				case TYPE_SHEET_METAL_CATALOG_FEATURE : 
					return "Sheet Metal Catalog Feature";

				case TYPE_SYMBOL : 
					return "Symbol";

				case TYPE_GLOBAL_PARAMETER : 
					return "Global Parameters";

				case TYPE_EXTERNAL : 
					return "External";

				default : 
					break;
				
			}
			return "Unknown";
		}
		
		private bool isSameItem(System.Object that)
		{
			if (!(that is RepositoryReference))
			{
				return false;
			}
			RepositoryReference temp = (RepositoryReference) that;
			try
			{
				// A null guid throws inside the try, so the result is false.
				return ((object) guid).Equals(temp.Guid) && itemReference.Equals(temp.ItemReference) && itemType == temp.ItemType;
			}
			catch (System.Exception ex) {}
			return false;
		}
	} // RepositoryReference
} // com.renvonix.repository
