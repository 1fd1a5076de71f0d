namespace BriroNo.com.renvonix.pdm
{
    /**
     * This is the Renvonix Design Server Manager's mapping for the manifest.json file found on the Server.
     * 
     * The Server's manifest.json file is used to locate running Servers by their Guid.
     * 
     * {
          "guid": "{ff710eaf-4c9f-41d2-9cef-dfb0eb2f79c6}",
          "host": "HOSTNAME\\SQLEXPRESS",
          "active": true,
          "safes": [
            {
              "name": "my-safe-1",
              "guid": "{fc5f968f-f6a0-2934-af01-9f017ad2d491}",
              "state": 0
            },
            {
              "name": "my-safe-2",
              "guid": "{54f21ff3-36a4-ce5e-3d0f-ddd509e1fca9}",
              "state": 2
            }
          ],
          "server-version": "190,2,68,2151",
          "least-client": "19.2.0.8115"
        }
    */
    public class PdmServerManifest
    {
        // The Server's primary key (encoded as hex string and surrounded by {})
        public string Guid { get; set; }

        // the {Host Name}\{Database Instance Name} as found in the PDM Install "server.properties" file.
        public string Host { get; set; }

        // true if the Server is running.
        public bool Active { get; set; }
        /// <summary>
        /// If the JSON has no "safes" entry, this stays null and hasActiveSafes throws.
        /// </summary>
        public PdmSafeInfo[] Safes { get; set; }
        /// <summary>
        /// Uses comma separators, e.g. "190,2,68,2151", which is the format PDMServerVersion
        /// parses.
        /// </summary>
        public string ServerVersion { get; set; }
        /// <summary>
        /// Uses dot separators, e.g. "19.2.0.8115", so it cannot be passed to PDMServerVersion.
        /// </summary>
        public string LeastClientVersion { get; set; }

        /// <summary>
        /// True if at least one safe is Active. An empty array gives false.
        /// </summary>
        public bool hasActiveSafes()
        {
            foreach (PdmSafeInfo safe in Safes)
            {
                if (safe.State == SafeState.Active)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /**
     * Each PdmSafeInfo is represents a single Safe residing under a Server.
     * 
     * "safes": [
     *    {
     *      "name": "my-safe-1",
     *      "guid": "{fc5f968f-f6a0-2934-af01-9f017ad2d491}",
     *      "state": 0
     *    },
     *    {
     *      "name": "my-safe-2",
     *      "guid": "{54f21ff3-36a4-ce5e-3d0f-ddd509e1fca9}",
     *      "state": 2
     *    }
     *  ],
     */

    public class PdmSafeInfo
    {
        // Name of the Safe
        public string Name { get; set; }

        // Unique Id of the Safe (encoded as hex string and surrounded by {})
        public string Guid { get; set; }

        // State of the Safe.
        public SafeState State { get; set; }
    }

    /**
     * Structure for backup.manifest.json file found in Safe ".backup" directory.
     * 
     * {
          "safe": {
            "name": "my-safe-1",
            "guid": "{fc5f968f-f6a0-2934-af01-9f017ad2d491}",
            "state": "active"
          },
          "server-version": "190,2,68,2151"
        }
        
     */
    public class BackupManifest
    {
        /// <summary>
        /// The backup manifest sample writes state as the string "active", while the server
        /// manifest uses numbers, so the SafeState JSON converter must accept this form.
        /// </summary>
        public PdmSafeInfo Safe { get; set; }

        /// <summary>
        /// Uses the same comma-separated format as the server manifest, e.g. "190,2,68,2151".
        /// </summary>
        public string ServerVersion { get; set; }
    }
}
