using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;

// Encapsualte the registry searching algorithm in a class for easy portability
// to other Syrevex apps for finding Design or Control

namespace com.renvonix.utils
{
    /// <summary>
    /// Lists installed versions of an app from HKLM\SOFTWARE\&lt;company&gt;\&lt;app&gt;, one
    /// subkey per version.
    /// </summary>
    public class SyrevexAppFinder
    {
        /// <summary>
        /// Try and find the path for <param name="AppName"/> based on where it is registered
        /// in the registry under the <param name="CompanyName"/> key
        /// </summary>
        /// <param name="CompanyName">Name of company the App was registered under</param>
        /// <param name="AppName">Name of the intended App to retrieve</param>
        /// <param name="Matches">A possible list of versions of the App available</param>
        /// <returns></returns>
        public bool TryFind(string CompanyName, string AppName, out SyrevexAppInfo[] Matches)
        {
            // get a reference to the local machine registry key
            RegistryKey regRoot = Registry.LocalMachine;

            // establish our path to the company key containing the apps
            string key = "SOFTWARE\\" + CompanyName + "\\" + AppName;

            // open the primary/root company key
            RegistryKey rk = regRoot.OpenSubKey(key);

            // get the list of possible apps matches
            return TryFindSyrevexAppInfo(regRoot, rk, AppName, out Matches);
        }

        /// <summary>
        /// Try and find the path for an App by enumerating through the subkeys of the primary company key
        /// in the registry to find out what is installed
        /// </summary>
        /// <param name="BaseKey">base registry key</param>
        /// <param name="SubKey">sub key</param>
        /// <param name="AppName">name of the App</param>
        /// <param name="Matches">List of available Apps</param>
        /// <returns>True if successfull, false otherwise</returns>
        private bool TryFindSyrevexAppInfo(RegistryKey BaseKey, RegistryKey SubKey, 
            string AppName, out SyrevexAppInfo[] Matches)
        {
            // Matches stays null when the key is missing or has no version subkeys, and the method
            // then returns false.
            Matches = null;

            List<SyrevexAppInfo> syrevexAppInfo = new List<SyrevexAppInfo>();
            if (SubKey != null)
            {
                // enumerate all subkeys (version numbers of the apps)
                string[] subKeyNames = SubKey.GetSubKeyNames();
                foreach (string key in subKeyNames)
                {
                    // skip subkeys whose name is not a version number
                    Version version;
                    if (!Version.TryParse(key, out version))
                        continue;
                    // OpenSubKey needs a path relative to the base key, so the base key's name
                    // prefix, e.g. "HKEY_LOCAL_MACHINE\", is removed from the full name.
                    string newBaseKey = SubKey.Name.Replace(BaseKey.Name + "\\", string.Empty);
                    newBaseKey = newBaseKey + "\\" + key;

                    // open the subkey within the company key
                    RegistryKey rkAligner = BaseKey.OpenSubKey(newBaseKey);

                    // create our local structure for this app and add it to our list
                    SyrevexAppInfo syrevexAppInfoItem = new SyrevexAppInfo()
                    {
                        Name = AppName,
                        Version = version,
                        Path = (string)rkAligner.GetValue("Path")
                    };
                    syrevexAppInfo.Add(syrevexAppInfoItem);
                }
            }
            
            // populate our optional return value if we have something in the list (user should
            // pick one of the possible matches)
            if (syrevexAppInfo.Count > 0)
            {
                Matches = syrevexAppInfo.ToArray();
                return true;
            }

            return false;
        }
    }

    public class SyrevexAppInfo
    {
        public string Name { get; set; }
        public Version Version { get; set; }
        public string Path { get; set; }
    }
}
