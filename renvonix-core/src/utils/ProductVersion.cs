using System;
using System.Text;

namespace com.renvonix.utils
{
    /// <summary>
    /// This class contains the version of the current software package incorrectly called ProductVersion and in fact
    /// used by many different parts of the software package.
    /// 
    /// More detailed information on this version, such as major, minor, build number, etc, is all available through this
    /// interface.
    /// </summary>
    public class ProductVersion
    {
        public const string PREFIX = "PRODUCTVERSION ";

        // Identify the strings that make up the version number elements
        private const int MAJOR_ELEMENT = 0;
        private const int MINOR_ELEMENT = 1;
        private const int SCHEMA_ELEMENT = 2;
        private const int BUILD_ELEMENT = 3;

        // The list of numeric elements from the version number
        private readonly int[] versionElements;

        // The name of the application and version number, ie "Renvonix Design V28"
        private string versionName;

        // The short version number designating the version, ie V11, V18
        private readonly string shortVersionNumber = "V28";

        // A short moniker to indicate a service pack ie, "EDGE"
        private readonly string servicePackName = "";

        // The product version string
        private readonly string version = "PRODUCTVERSION 28,0,0,28089";

        
        /// <summary>
        /// Creates the product version from the built-in version string.
        /// </summary>
        public ProductVersion()
        {
            versionName = "Renvonix Design " + shortVersionNumber;
            versionElements = parseVersionNumber(VersionQuad);
        }
        
        /// <summary>
        /// Sets the current version number for the software package.
        /// </summary>
        public ProductVersion(string version)
        {
            this.versionName = "Renvonix Design " + shortVersionNumber;
            this.version = version;
            
            // The prefix is checked after the field is assigned, so a bad string throws before any
            // elements are parsed.
            if (!version.StartsWith(PREFIX))
            {
                throw new System.SystemException("ProductVersion.ProductVersion: invalid product version string (" + version + ")");
            }

            versionElements = parseVersionNumber(VersionQuad);
        }

        /// <summary>
        /// Returns the V Number only.  Ignores the service-pack version
        /// </summary>
        virtual public string DisplayVersion
        {
            get
            {
                return shortVersionNumber;
            }
        }

        // Returns a copy of the numeric version elements
        virtual public int[] FullVersion
        {
            get
            {
                // A clone is returned so callers cannot change this object's parsed elements.
                return (int[])this.versionElements.Clone();
            }
        }

        /// <summary>
        /// Returns the shortVersionNumber, ie "V13" or "V18".  If the HideVersion value is set in
        /// the special registry key HKEY_CURRENT_USER/Software\Renvonix, Inc.\Renvonix Design\Internal, the product
        /// version is stripped of the version number designation though the version information is intact in the   
        /// Product Version String.
        /// </summary>
        virtual public string ShortVersionNumber
        {
#pragma warning disable CA1416
            get
            {
                // The key is opened read-only and the lookup runs on every access, so a registry
                // change takes effect without restarting.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Renvonix, Inc.\\Renvonix Design\\Internal", false);

                if (key != null)
                {
                    object value = key.GetValue("HideVersion");
                    // Only the exact string "y" hides the version; other values or types leave it
                    // shown.
                    if (value is string && (string)value == "y")
                    {
                        return "";
                    }
                }
                return shortVersionNumber;
            }
#pragma warning restore CA1416
        }

        // Returns the name of the service pack, otherwise returns an empty string
        virtual public string ServicePackName
        {
            get
            {
                return servicePackName;
            }
        }

        // Returns the full version string ie, 28.0.0.28089
        virtual public string FullVersionString
        {
            get
            {
                StringBuilder str = new StringBuilder();
                // Joins the elements with dots; e.g. {28, 0, 0, 28089} gives "28.0.0.28089".
                for (int i = 0; i < versionElements.Length; ++i)
                {
                    if (i != 0)
                    {
                        str.Append('.');
                    }
                    str.Append(versionElements[i]);
                }
                return str.ToString();
            }
        }

        /// <summary> Returns the name of the product, ie "Renvonix Design V28"
        /// </summary>
        virtual public string ProductVersionName
        {
            get
            {
                return versionName;
            }
        }

        /// <summary>
        /// Returns the internal version number, ie "26,0,2,8609"
        /// </summary>
        virtual public string VersionQuad
        {
            get
            {
                // Takes everything after the first space; e.g. "PRODUCTVERSION 28,0,0,28089" gives
                // "28,0,0,28089".
                return version.Substring(version.IndexOf(" ") + 1);
            }
        }

        /// <summary>
        /// Returns the major version number, ie 25, 26, etc
        /// </summary>
        virtual public int MajorVersion
        {
            get
            {
                return versionElements[MAJOR_ELEMENT];
            }
        }

        /// <summary>
        /// Returns the current minor revision number, ie 0, 1, 2, etc
        /// </summary>
        virtual public int MinorVersion
        {
            get
            {
                return versionElements[MINOR_ELEMENT];
            }
        }

        /// <summary>
        /// Returns the schema version number, the third element of the version number
        /// </summary>
        virtual public int SchemaVersion
        {
            get
            {
                return versionElements[SCHEMA_ELEMENT];
            }
        }

        /// <summary>
        /// Returns the current build number, the fourth element of the version number
        /// </summary>
        virtual public int BuildNumber
        {
            get
            {
                return versionElements[BUILD_ELEMENT];
            }
        }

        /// <summary>
        /// Splits the version number into its respective components, as integer values.
        /// </summary>
        public static int[] parseVersionNumber(string versionNumber)
        {
            // Exactly four comma-separated integers are required; e.g. "28,0,0,28089" gives {28,
            // 0, 0, 28089}.
            int[] elements = { 0, 0, 0, 0 };

            bool hadError = false;
            int i = 0;

            string[] strings = versionNumber.Split(new Char[] { ',' });
            foreach (string s in strings)
            {
                try
                {
                    // A fifth element overflows the array; the catch records that as an error, and
                    // i still ends past 4, so the input is rejected.
                    elements[i++] = int.Parse(s);
                }
                catch (Exception)
                {
                    hadError = true;
                }
            }

            // Fewer than four parts, or any non-integer part, is rejected here; an empty string
            // splits into one part that fails to parse.
            if (hadError || i != 4)
            {
                throw new System.SystemException("ProductVersion.parseVersionNumber: invalid version number (" + versionNumber + ")");
            }

            return elements;
        }

        /// <summary>Checks to see if the version of an object is newer than the current product version
        /// </summary>
        public static bool checkForBackwards(ProductVersion version, ProductVersion currentVersion)
        {
            // Is major version greater?
            if (version.MajorVersion > currentVersion.MajorVersion) return true;

            // If equal, is minor greater?
            if (version.MajorVersion == currentVersion.MajorVersion)
            {
                // If still equal, compare schema
                if (version.MinorVersion > currentVersion.MinorVersion) return true;
                // Returns true only when the other version is strictly newer; equal versions
                // return false.
                if (version.MinorVersion == currentVersion.MinorVersion)
                {
                    // See if objects are of a newer schema
                    int schema = version.SchemaVersion / 100;
                    int currentSchema = currentVersion.SchemaVersion / 100;
                    if (schema > currentSchema) return true;

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the internal version-control string, ie "PRODUCTVERSION 28,0,0,28089"
        /// </summary>
        virtual public string getProductVersion()
        {
            return version;
        }

        /// <summary>
        /// Determines if this version is older than the target version.
        /// </summary>
        public virtual bool isYoungerThan(ProductVersion target)
        {
            // A full lexicographic compare over major, minor, schema and build; equal versions
            // return false.
            if (MajorVersion < target.MajorVersion)
            {
                return true;
            }
            else if (MajorVersion > target.MajorVersion)
            {
                return false;
            }

            //      At this point we know that the major numbers are the same
            if (MinorVersion < target.MinorVersion)
            {
                return true;
            }
            else if (MinorVersion > target.MinorVersion)
            {
                return false;
            }

            //      At this point we know that the minor revision numbers are the same
            if (SchemaVersion < target.SchemaVersion)
            {
                return true;
            }
            else if (SchemaVersion > target.SchemaVersion)
            {
                return false;
            }

            //      At this point we know that the schema version is the same
            return (BuildNumber < target.BuildNumber);
        }

        /// <summary>
        /// Nicely formats the object for display, typically for debugging purposes.
        /// </summary>
        public override String ToString()
        {
            // Starts with base.ToString(), which yields the type name, followed by the four parsed
            // elements on separate lines.
            return new StringBuilder().Append(base.ToString()).
             Append("\n  Major  : ").Append(MajorVersion).
             Append("\n  Minor  : ").Append(MinorVersion).
             Append("\n  Schema : ").Append(SchemaVersion).
             Append("\n  Build  : ").Append(BuildNumber).
             Append("\n").ToString();
        }
    }
}
