using System;
using ZensaNor;

namespace WelviZa.Database
{
    /// <summary>
    /// Describes this server to client tools: identity, host, version limits, and the safes it
    /// serves.
    /// </summary>
    public class PdmServerManifest
    {
        //The GUID for this toolset. Toolset GUIDs should be the SAME for every installation.
        public string Guid { get; set; }

        //The Hostname or IP WebDAV is served on.
        public string Host { get; set; }

        //Flags the manifest installation as Active or Inactive.
        public bool Active { get; set; }
        //Contains a set of keys defining a section or safe the toolset may connect to.
        public PdmSafeInfo[] Safes { get; set; }

        //The version number of the server.
        public string ServerVersion { get; set; }
        //The lowest version of the client software.
        public string LeastClientVersion { get; set; }

        //Checks the manifest of a PDM server to see if at least one safe is active on it.
        public bool hasActiveSafes()
        {
            // A manifest with no safe list is treated as having no active safes, not as an error.
            if (Safes == null)
                return false;
            foreach (PdmSafeInfo safe in Safes)
            {
                // Any single active safe is enough. A null entry in Safes would throw here.
                if (safe.State == SafeState.Active)
                    return true;
            }
            return false;
        }
    }

    //Stores values for a Toolset Safe listing.
    public class PdmSafeInfo
    {
        //Name of the Renvonix PDM Section. Determines the name of the section in Toolset Clients.
        public string Name { get; set; }
        //Internal GUID of the Renvonix Safe as seen in RenvonixDAV database.
        public string Guid { get; set; }

        //State of the safe.
        public SafeState State { get; set; }
    }
}
