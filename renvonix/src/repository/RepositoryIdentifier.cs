/*
 * Identifies a repository by guid, name, v3 name and a numeric type. It converts that identity to
 * and from a one-line tag such as <Repository Guid="…" Name="…" V3Name="…" Type="Store"/>.
 * ToString builds the tag, and the string constructor reads it back by plain substring search
 * rather than with an XML parser. toStream and fromStream carry the same tag over a binary stream.
 * Equality and hashing rest on the guid; file-system identifiers also need a matching type and a
 * case-insensitive name match.
 */
using System;
using System.IO;
using com.renvonix.utils;
using System.Text;
using com.renvonix.executive.locale;

/*
In serialized filename:

Hex 0x00 0x10 <Repository Guid="I As Ref"/>

Hex 0x00 0x12 <Repository Guid="I As Object"/>

Hex 3C 52 <Repository Guid="I As Xml"/>

 */

namespace com.renvonix.repository
{
	[Serializable]
    public class RepositoryIdentifier : com.renvonix.xml.IXmlSerializable

    {
        #region Constructors

            /// <summary>
            /// create a new repositoryIdentifier instance based on the guid of the repository (the store),
            /// the name of the repository, and the name it is registered under in renvonix 3.
            /// </summary>
            /// <param name="guid"></param>
            /// <param name="name"></param>
            public RepositoryIdentifier(com.renvonix.utils.Guid guid, String name, String v3Name, int type)
            {
                // The guid, name and v3Name must all be non-null. type is not checked;
                // getTypeStringFromTypeInt later maps any unknown value to Store.
                if (guid == null || name == null || v3Name == null)
                    throw new System.SystemException("RepositoryIdentifier: at least one constructor argument is null");

                this.guid = guid;
                this.name = name;
                this.v3Name = v3Name;
                this.type = type;
            }

            /// <summary>
            /// Defaults the type to store; the two-argument overload below also supplies an empty
            /// v3 name.
            /// </summary>
            public RepositoryIdentifier(com.renvonix.utils.Guid guid, String name, String v3Name): this(guid, name, v3Name, TYPE_REPO_STORE) {}

            public RepositoryIdentifier(com.renvonix.utils.Guid guid, String name): this(guid, name, "", TYPE_REPO_STORE) {}

            /// <summary>
            /// The text must start with PREFIX and end with SUFFIX. Each attribute is then found
            /// with getAttribute, which throws if Guid, Name or V3Name is missing but returns Store
            /// for a missing Type. A null str throws NullReferenceException at the StartsWith call.
            /// </summary>
            public RepositoryIdentifier(String str)
            {
                if (!str.StartsWith(PREFIX) || !str.EndsWith(SUFFIX))
                    throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_REPO_NAME", true);

                guid = new com.renvonix.utils.Guid(getAttribute(str, ATTRIBUTE_GUID));
                name = getAttribute(str, ATTRIBUTE_NAME);
                v3Name = getAttribute(str, ATTRIBUTE_V3_NAME);

                String typeStr = getAttribute(str, ATTRIBUTE_TYPE);
                // Any type text other than File or Pdm, compared ignoring case, becomes
                // TYPE_REPO_STORE.
                type = getTypeIntFromTypeString(typeStr);
            }

            /// <summary>
            /// Leaves guid, name and v3Name null, and since they are readonly nothing can set them
            /// later. GetHashCode and hasGuid dereference guid, so they throw on such an instance.
            /// </summary>
            public RepositoryIdentifier()
            {
                this.guid   = null;
                this.name   = null;
                this.v3Name = null;
                this.type   = TYPE_REPO_STORE;
            }

            public static RepositoryIdentifier fromStream(Stream stream)
            {
                BinaryReader br = null;
                try
                {
                    br = new BinaryReader(stream);

                    // The first two bytes choose the format: they are either the '<' and 'R' bytes
                    // that toStream writes, or a two-byte big-endian length used by the older
                    // form.
                    sbyte c1 = (sbyte)br.ReadByte();
                    sbyte c2 = (sbyte)br.ReadByte();

                    String str = null;

                    //xml version?
                    if (c1 == 60 && c2 == 82)
                    {
                        // toStream wrote the tag minus its first two characters with a
                        // length-prefixed Write(string). ReadString recovers that remainder, and
                        // the two bytes already consumed are put back in front.
                        str = Convert.ToString('<') + Convert.ToString('R') + br.ReadString();
                    }
                    else
                    {
                        //filename is sbyte length of string
                        sbyte[] bytes = new sbyte[((c1 & 0xff) << 8) | (c2 & 0xff)];
                        // The & 0xff masks undo sbyte sign extension. For example, bytes 0x01 0x2C
                        // give (1 << 8) | 44 = 300, and this many UTF-8 bytes are then read and
                        // decoded.
                        SupportClass.ReadInput(br.BaseStream, bytes, 0, bytes.Length);
                        str = System.Text.Encoding.GetEncoding("UTF8").GetString(SupportClass.ToByteArray(bytes));
                    }

                    // Both formats end in the string constructor, so a malformed tag surfaces here
                    // as RepositoryException.
                    return new RepositoryIdentifier(str);
                }
                finally
                {
                    // The reader is passed to FileHelper.closeStream even when reading or parsing
                    // throws.
                    FileHelper.closeStream(br);
                }
            }

        #endregion
        #region Public

        public virtual void onXmlSerializedClassRegistration()
        {
        }

        /// <summary>
        /// Valid means the string constructor succeeds. Any exception, including the
        /// NullReferenceException from a null string, gives false.
        /// </summary>
        public static bool isValidIdentifierString(String identifierString)
        {
            try
            {
                new RepositoryIdentifier(identifierString);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        public static RepositoryIdentifier newFileRepositoryIdentifier(String driveLetter)
        {
            // The drive letter becomes the name. Equals compares file-system names ignoring case,
            // so "c" and "C" with the same guid are equal.
            return new RepositoryIdentifier(RepositoryProviderManager.Singleton.GuidForFileSytem, driveLetter, "", RepositoryIdentifier.TYPE_FILE_SYSTEM);
        }

        //test
        [STAThread]
        public static void Main(String[] args)
        {
            try
            {
                // Builds an identifier, converts it with ToString, parses that back and prints
                // both results. It does this once with an empty v3 name and once with a set one.
                RepositoryIdentifier repID = new RepositoryIdentifier(new com.renvonix.utils.Guid(), "My Repository");


                Console.WriteLine("Test 1: toString before: [" + repID.ToString() + "]");
                repID = new RepositoryIdentifier(repID.ToString());
                Console.WriteLine("Test 1: toString after:  [" + repID.ToString() + "]");


                repID = new RepositoryIdentifier(new com.renvonix.utils.Guid(), "My Repository", "The v3 name");



                Console.WriteLine("Test 2: toString before: [" + repID.ToString() + "]");
                repID = new RepositoryIdentifier(repID.ToString());
                Console.WriteLine("Test 2: toString after:  [" + repID.ToString() + "]");
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public override bool Equals(Object that)
        {
            // A null or non-RepositoryIdentifier argument fails this check and returns false.
            if (!(that is RepositoryIdentifier))
                return false;

            RepositoryIdentifier repo = (RepositoryIdentifier)that;

            //if is a filesystem type, then identify them as the same of the guid and name are the same
            if (this.type == TYPE_FILE_SYSTEM)
            {
                // The receiver's type decides the rule. If the receiver is a store and the other
                // is file-system with the same guid, the result is true; with the roles swapped,
                // it is false.
                return ((repo.type == TYPE_FILE_SYSTEM) && (repo.guid.Equals(this.guid)) && (repo.name.Equals(this.name, StringComparison.OrdinalIgnoreCase)));
            }

            //other wise, just look at the guid
            return repo.guid.Equals(this.guid);
        }

        public virtual bool hasGuid()
        {
            return !guid.NullGuid;
        }

        /// <summary>
        /// Also need to implement this since instances of this class can be used as Hashtable keys.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equals never returns true without equal guids, so hashing the guid alone keeps equal
            // instances in the same hash bucket.
            return guid.GetHashCode();
        }

        public virtual void toStream(Stream stream)
        {
            BinaryWriter bw = null;
            try
            {
                // With UTF8, Write(string) emits a 7-bit-encoded length followed by UTF-8 bytes,
                // which is the layout ReadString expects in fromStream.
                bw = new BinaryWriter(stream, System.Text.Encoding.UTF8);

                //this should be the new format
                bw.Write((byte)'<');
                bw.Write((byte)'R');
                // Substring(2) drops the "<R" already written as two single bytes above.
                bw.Write(ToString().Substring(2));
            }
            finally
            {
                FileHelper.closeStream(bw);
            }
        }

        public override String ToString()
        {
            String typeStr = this.getTypeStringFromTypeInt(this.type);

            // PREFIX ends in a space, so every attribute is preceded by one. getAttribute depends
            // on that, because it searches for the attribute name with a leading space.
            return PREFIX
                        + ATTRIBUTE_GUID + "=\"" + guid + "\" "
                        + ATTRIBUTE_NAME + "=\"" + name + "\" "
                        + ATTRIBUTE_V3_NAME + "=\"" + v3Name + "\" "
                        + ATTRIBUTE_TYPE + "=\"" + typeStr + "\"" + SUFFIX;
        }

        public virtual RepositoryIdentifierXmlWrapper toXmlWrapper()
        {
            return new RepositoryIdentifierXmlWrapper(this);
        }

        #endregion Public
        #region Instance Fields

        //xml serializable fields
        public readonly com.renvonix.utils.Guid guid;
        public readonly String name;        ///person-readable name of repository
        public readonly String v3Name;
        public readonly int type;


        /// <summary>
        /// A name equal to "$$DefaultUser$$" (ignoring case) is shown as the localized
        /// DOM_DEFAULT_USER text; any other name is returned unchanged.
        /// </summary>
        public virtual String LocalizedName
        {
            get
            {
                if (name.ToUpper().Equals("$$DefaultUser$$".ToUpper()))
                    return LString.getLocalizedString("DOM_DEFAULT_USER");
                else
                    return name;
            }
        }

        public const String FILENAME = "Identifier";

        /// <summary>
        /// Numeric codes held in type. ToString writes them as the matching STRING_ constants, and
        /// getTypeIntFromTypeString maps those strings back.
        /// </summary>
        public const int TYPE_REPO_STORE = 0;
        public const int TYPE_FILE_SYSTEM = 1;
        public const int TYPE_REPO_PDM = 2;

        public const String STRING_REPO_STORE = "Store";
        public const String STRING_FILE_SYSTEM = "File";
        public const String STRING_REPO_PDM = "Pdm";



        #endregion
        #region Private


        private const long serialVersionUID = 4L;

        private const String
            PREFIX = "<Repository ",
            SUFFIX = "/>",
            ATTRIBUTE_GUID = "Guid",
            ATTRIBUTE_NAME = "Name",
            ATTRIBUTE_V3_NAME = "V3Name",
            ATTRIBUTE_TYPE = "Type",
            CURRENT_TAG_VERSION = "4.0",
            INVALID_IDENTIFIER_STRING = "Invalid repository identifier string: ";

        /// <summary>
        /// Example: for Name, it searches for ` Name="`, moves past it, and returns the text up to
        /// the next double quote. For Name="X" that is X. A tag with no closing quote makes endIdx
        /// -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        private String getAttribute(String text, String attribute)
        {
            String cmp_str = " " + attribute + "=\"";

            int startIdx = text.IndexOf(cmp_str);
            if (startIdx == -1)
            {
                //special case -- since type field is the newest, it may not exist -- if this is the case then the type is TYPE_REPO_STORE
                if (attribute.ToUpper().Equals(ATTRIBUTE_TYPE.ToUpper()))
                    return STRING_REPO_STORE;

                throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_REPO_NAME", true);
            }

            //skip over stuff -- advance index (startIdx) to point at first chr after the first \"
            startIdx += cmp_str.Length;

            //search for closeing quote finds it at endIdx
            int endIdx = text.IndexOf('\"', startIdx);

            return text.Substring(startIdx, (endIdx) - (startIdx));
        }

        /// <summary>
        /// Matching ignores case; any string other than File or Pdm falls back to the store code.
        /// </summary>
        private int getTypeIntFromTypeString(String typeStr)
        {
            String upper = typeStr.ToUpper();

            int t = RepositoryIdentifier.TYPE_REPO_STORE;

            if(upper.Equals(RepositoryIdentifier.STRING_FILE_SYSTEM.ToUpper()))
            {
                t = RepositoryIdentifier.TYPE_FILE_SYSTEM;
            }
            else if (upper.Equals(RepositoryIdentifier.STRING_REPO_PDM.ToUpper()))
            {
                t = RepositoryIdentifier.TYPE_REPO_PDM;
            }

            return t;
        }

        /// <summary>
        /// Any value other than the file-system and Pdm codes is written as Store.
        /// </summary>
        private String getTypeStringFromTypeInt(int typeInt)
        {
            switch (typeInt)
            {
                case TYPE_FILE_SYSTEM:
                    return RepositoryIdentifier.STRING_FILE_SYSTEM;
                case TYPE_REPO_PDM:
                    return RepositoryIdentifier.STRING_REPO_PDM;

                default:
                case TYPE_REPO_STORE:
                    return RepositoryIdentifier.STRING_REPO_STORE;
            }
        }

        /// <summary>
        /// Prints the class name and hash, then guid, name and type, each indented three more
        /// spaces than the prefix; v3Name is not printed.
        /// </summary>
        public virtual void debugDump(String prefix)
        {
            if (prefix == null)
                prefix = "";

            System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));

            prefix += "   ";

            System.Console.WriteLine("" + prefix + "guid = " + guid);
            System.Console.WriteLine("" + prefix + "name = " + name);
            System.Console.WriteLine("" + prefix + "type = " + type);
        }

        #endregion
    }
}
