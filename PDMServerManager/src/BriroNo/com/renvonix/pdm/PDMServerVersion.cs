/*
 * Parses a comma-separated version string of four integers into major, minor, schema and build
 * numbers, and compares two versions field by field. The constructor throws a SystemException when
 * the string is null or empty, when a part is not an integer, or when there are not exactly four
 * parts.
 */
using System;

namespace BriroNo.com.renvonix.pdm
{
    public class PDMServerVersion
    {
        public int MajorVersion { get; set; } = -1;
        public int MinorVersion { get; set; } = -1;
        public int SchemaVersion { get; set; } = -1;
        public int BuildNumber { get; set; } = -1;

        private string versionNumber;

        // Constructor that takes a string as an argument
        public PDMServerVersion(string versionNumber)
        {
            this.versionNumber = versionNumber;
            parseVersionNumber();
        }

        // compare "this" and target cutoff version and return true if "this" is last saved by cutoff version or earlier.
        public virtual bool isYoungerThanOrEqualTo(PDMServerVersion target)
        {
            // Fields are compared from most to least significant, so equal versions return true;
            // for example, 190,2,68,2151 against 190,2,68,2200 ties on the first three fields and
            // returns true because 2151 <= 2200.
            if (MajorVersion < target.MajorVersion)
            {
                return true;
            }
            if (MajorVersion > target.MajorVersion)
            {
                return false;
            }
            if (MinorVersion < target.MinorVersion)
            {
                return true;
            }
            if (MinorVersion > target.MinorVersion)
            {
                return false;
            }
            if (SchemaVersion < target.SchemaVersion)
            {
                return true;
            }
            if (SchemaVersion > target.SchemaVersion)
            {
                return false;
            }

            return BuildNumber <= target.BuildNumber;
        }

        private void parseVersionNumber()
        {
            if (String.IsNullOrEmpty(versionNumber))
            {
                throw new System.SystemException("PDMServerVersion.parseVersionNumber: invalid version number (" + versionNumber + ")");
            }
            int[] version = new int[4];
            bool OK = true;
            int index = 0;
            // Only commas separate parts, so a dotted string such as 19.2.0.8115 becomes one part
            // that fails to parse.
            foreach (string item in versionNumber.Split(','))
            {
                try
                {
                    // A fifth part makes this store throw, and that exception is caught like a
                    // parse failure, setting OK to false.
                    version[index++] = Int32.Parse(item);
                }
                catch (Exception)
                {
                    OK = false;
                }
            }
            // Both checks are needed: a string with three valid parts leaves OK true but index at
            // 3.
            if (!OK || index != 4)
            {
                throw new System.SystemException("PDMServerVersion.parseVersionNumber: invalid version number (" + versionNumber + ")");
            }

            MajorVersion = version[0];
            MinorVersion = version[1];
            SchemaVersion = version[2];
            BuildNumber = version[3];
        }
    }

}
