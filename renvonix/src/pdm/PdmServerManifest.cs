using System;
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Stucture to hold the server manifest.
    /// </summary>
    public class PdmServerManifest
    {
        /// <summary>
        /// Host name.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Checks if the server is active.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// List of safes in server.
        /// </summary>
        public PdmSafeInfo[] Safes { get; set; }

        /// <summary>
        /// Available server version.
        /// </summary>
        public string ServerVersion { get; set; }

        /// <summary>
        /// Least client version supported by server.
        /// </summary>
        public string LeastClientVersion { get; set; }

        /// <summary>
        /// Checks if the given safe is available in server.
        /// </summary>
        /// <param name="safeGuid"></param>
        /// <returns></returns>
        public bool IsSafePresent(string safeGuid)
        {
            // Safes must be set before calling. An empty array gives false.
            foreach (PdmSafeInfo safeinfo in Safes)
            {
                // The Guid match is ordinal and case-sensitive, and each safe's Guid must be
                // non-null. A safe counts only when its State equals 0.
                if (safeinfo.Guid.Equals(safeGuid) && safeinfo.State == 0) //safe is present and not deleted
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Stores safe details.
    /// </summary>
    public class PdmSafeInfo
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public SafeState State { get; set; }
    }
}
