/*
 * Exposes license state to the rest of the program through static members. Most calls pass
 * straight through to the LicenseDll singleton, while the parsed license key is read once and kept
 * until clearCachedLicense resets it. Beside that, the class keeps per-user files in the
 * application's folder under local application data: a promo code, a license key text and a
 * registration XML file. saveRegistrationInfo creates that XML with contact details,
 * stampRegistrationInfo adds or refreshes machine details gathered by the private helpers, and
 * unstampRegistrationInfo removes those same elements again. Many members catch failures and
 * return null, empty text, false or a fallback value instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Xml;

namespace com.renvonix.executive.license
{
    /// <summary>
    /// Checks the license through the license library
    /// and caches the license key read from it.
    /// </summary>
    public sealed partial class LicenseAgent
    {
        /// <summary>
        /// Filled lazily by the LicenseKey getter, and only when the library read succeeds, so a
        /// failed read is retried on the next access; clearCachedLicense sets it back to null to
        /// force a fresh read.
        /// </summary>
        private static LicenseKey cachedLicense = null;
        /// <summary>
        /// Written only through the KeyShutdownTime setter.
        /// </summary>
        private static DateTime? shutdownTime = null;

        public const string LICENSE_ID_VALUE = "LicenseID";

        public static int LicensedLanguageID
        {
            get
            {
                LicenseKey theLicense = LicenseAgent.LicenseKey;
                if (theLicense != null)
                {
                    // Keeps only the AppData bits covered by the mask constant, then shifts them
                    // right by 13 places to form the returned number. A missing key also yields 0,
                    // so callers cannot tell "no license" from a key whose field is zero.
                    return (int)((theLicense.AppData & 516096L) >> 13);
                }
                else
                {
                    return 0;
                }
            }
        }

        public static DateTime? KeyShutdownTime
        {
            set { LicenseAgent.shutdownTime = value; }
        }

        /// <summary>
        /// A key counts as registered only when it exists and its LicenseID is non-zero; null or a
        /// zero ID both give false.
        /// </summary>
        public static bool isKeyRegistered(LicenseKey licenseKey)
        {
            if (licenseKey != null)
            {
                return (licenseKey.LicenseID == 0) ? false : true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// True if this license is trial, and the time is not yet expired.
        /// </summary>
        public static bool IsTrialAvailable
        {
            get
            {
                // Read from the library on every access, not from the cached key, so it reflects
                // the current trial state.
                return LicenseDll.Singleton.callMxendbqsT();
            }
        }

        /// <summary>
        /// Run the license utility.
        /// </summary>
        public static void RunLicenseUtility()
        {
            LicenseDll.Singleton.callCpaecdbhf();
        }

        /// <summary>
        /// get licensekey data structure read from the license file.
        /// </summary>
        public static LicenseKey LicenseKey
        {
            get
            {
                try
                {
                    // The library is queried only while nothing is cached; once a key is stored,
                    // later reads return it without calling the library again.
                    if (LicenseAgent.cachedLicense == null)
                    {
                        LICENSE_KEY theKey = new LICENSE_KEY();

                        // The library fills theKey in place and returns whether the read worked;
                        // on false the cache stays null and this access returns null.
                        if (LicenseDll.Singleton.callMgudavddpqz(theKey))
                        {
                            LicenseAgent.cachedLicense = new LicenseKey(theKey, null);
                        }
                    }

                    return LicenseAgent.cachedLicense;
                }
                catch (Exception ex)
                {
                    // Any exception from the library or from building the LicenseKey is written to
                    // the console and turned into a null result.
                    System.Console.WriteLine(ex.ToString());
                }

                return null;
            }            
        }

        /// <summary>
        /// Clear the cached license key.
        /// </summary>
        public static void clearCachedLicense()
        {
            LicenseAgent.cachedLicense = null;
        }

         /// <summary>
        /// Check the license
        /// </summary>
        /// <param name="forceTrial">if not 0, then use a Trial License even if there is a Production License</param>
        /// <param name="licStatus">License status code</param>
        /// <returns>0 on success, non-zero on error</returns>
        public static int CheckLicense(int forceTrial, out int licStatus)
        {
            // Returns the library's result code unchanged, and licStatus carries the library's own
            // status value back to the caller.
            return LicenseDll.Singleton.callNdiadefnzo(forceTrial, out licStatus);
        }

        /// <summary>
        /// Maintenance date for the current license
        /// </summary>
        public static DateTime MaintenanceDate
        {
            get
            {
                int y = -1, m = -1, d = -1;
                
                try
                {
                    // The library returns year, month and day separately; new DateTime throws
                    // ArgumentOutOfRangeException when they do not form a valid date, for example
                    // a month of 0 or 13.
                    LicenseDll.Singleton.callKnapnefncxvbyt(out y, out m, out d);

                    return new DateTime(y, m, d);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                     // The user sees the raw values the library produced, and a fixed fallback
                     // date is returned so callers always get a usable DateTime.
                     MessageBox.Show("Invalid Maintenance Date: " + y.ToString() + ", " + m.ToString() + ", " + d.ToString());

                    return new DateTime(2000, 1, 1);
                }
            }
        }

        /// <summary>
        /// Computer ID string
        /// </summary>
        public static string ComputerId
        {
            get
            {
                string cid = string.Empty;

                try
                {
                    // Falls back to an empty string if the library call throws, so callers must
                    // treat empty as "no computer ID available".
                    cid = LicenseDll.Singleton.callZxurdopi();
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.ToString());
                }

                return cid;
            }
        }

        /// <summary>
        /// if TrialLicense, how many days remaining
        /// </summary>
        public static int TrialDaysRemaining
        {
            get
            {
                // Starts at -1 so that value is returned if the library leaves the out value
                // unchanged.
                int days = -1;
                
                LicenseDll.Singleton.callNzdDEavAqdf(out days);
                
                return days;
            }
        }

        public static bool RuntimeLicenseCheck()
        {
            return LicenseDll.Singleton.callJhwqicpmzg();
        }

        /// <summary>
        /// Construct an offline license request
        /// </summary>
        /// <param name="action">type of license request to construct</param>
        /// <param name="request">license request string</param>
        /// <param name="licStatus">license request status code</param>
        /// <returns>0 on success, non-zero on error</returns>
        public static int getOfflineRequest(int action, ref string request, out int licStatus)
        {

            // The request string is passed by reference, so the library writes the constructed
            // request back into the caller's variable.
            return LicenseDll.Singleton.callToeckdprclp(action, ref request, out licStatus);
        }

        /// <summary>
        /// Get NA License Protection Error Code
        /// </summary>
        /// <param name="statusCode">license status code (negative integer)</param>
        /// <param name="errDesc">license status code description (string)</param>
        /// <returns>0 on success, non-zero on error</returns>
        public static int getNalpErrorDesc(int statusCode, ref string errDesc)
        {

            // errDesc is passed by reference and receives the library's description for the given
            // status code.
            return LicenseDll.Singleton.callNalpGetErrorDesc(statusCode, ref errDesc);
        }

        /// <summary>
        /// Import an offline license certificate
        /// </summary>
        /// <param name="certificate">license certificate</param>
        /// <param name="licStatus">license status code</param>
        /// <returns>0 on success, non-zero on error</returns>
        public static int importOfflineCertificate(string certificate, out int licStatus)
        {

            return LicenseDll.Singleton.callKfkpedfyboef(certificate, out licStatus);
        }

        public static string readPromoCode()
        {
            // The same path is built in removePromoCode and storePromoCode, so all three read or
            // write the same file.
            string promoFile = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\promocode";
            string promocode = null;
            try
            {
                if (File.Exists(promoFile))
                {
                    // The text is returned exactly as stored, including any trailing newline or
                    // spaces.
                    promocode = File.ReadAllText(promoFile);
                }
            }
            catch (Exception ex)
            {
                // A read failure gives null, the same result as a missing file.
                return null;
            }

            return promocode;
        }

        public static bool isPromoCodePresent()
        {
            // Whitespace-only content counts as no promo code, because IsNullOrWhiteSpace treats
            // null, empty and blank text alike.
            return !string.IsNullOrWhiteSpace(readPromoCode());
        }

        public static bool removePromoCode()
        {
            string promoFile = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\promocode";

            try
            {
                // Returns true only when a file existed and was deleted; a missing file or a
                // failed delete both give false.
                if (File.Exists(promoFile))
                {
                    File.Delete(promoFile);
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            return false;
        }

        public static bool storePromoCode(string text)
        {
            string promoFile = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\promocode";

            try
            {
                // Overwrites any existing promo file; any exception, such as a missing folder or
                // denied access, gives false.
                File.WriteAllText(promoFile, text);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        public static bool storeLicenseKey(string text)
        {
            string licFile = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\license.key";
            
            try
            {
                // Writes the text as given, replacing any earlier license.key content; failure
                // gives false.
                File.WriteAllText(licFile, text);
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }
        
        public static bool saveRegistrationInfo(string firstName, string lastName, string emailAddress, string phone, string country)
        {
            try
            {
                // All five fields are required; if any is null, empty or only whitespace, nothing
                // is written and false is returned without a message.
                if (string.IsNullOrWhiteSpace(firstName) ||
                    string.IsNullOrWhiteSpace(lastName) ||
                    string.IsNullOrWhiteSpace(emailAddress) ||
                    string.IsNullOrWhiteSpace(phone) ||
                    string.IsNullOrWhiteSpace(country))
                {
                    return false;
                }
                else
                {
                    // Each save builds a new document, so an existing RegFile.xml is fully
                    // replaced, including any elements stampRegistrationInfo added earlier.
                    XmlDocument doc = new XmlDocument();
                    XmlElement root = doc.CreateElement("clientinfo");
                    doc.AppendChild(root);

                    XmlElement e = doc.CreateElement("firstname");
                    e.InnerText = firstName;
                    root.AppendChild(e);

                    e = doc.CreateElement("lastname");
                    e.InnerText = lastName;
                    root.AppendChild(e);

                    e = doc.CreateElement("country");
                    e.InnerText = country;
                    root.AppendChild(e);

                    e = doc.CreateElement("email");
                    e.InnerText = emailAddress;
                    root.AppendChild(e);

                    e = doc.CreateElement("telephone");
                    e.InnerText = phone;
                    root.AppendChild(e);

                    // The same path is used by stampRegistrationInfo and unstampRegistrationInfo,
                    // which both need this file to exist before they do anything.
                    string regFileLoc = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\RegFile.xml";


                    doc.Save(regFileLoc);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Unlike the stamp and unstamp methods, failures here are shown to the user before
                // returning false.
                MessageBox.Show("Error saving registration info: " + ex.Message);
            }

            return false;
        }

        public static bool stampRegistrationInfo()
        {
            bool registered = false;
            try
            {
                string regFileLoc = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\RegFile.xml";

                // Without an existing RegFile.xml, no file is written and the method returns
                // false.
                if (File.Exists(regFileLoc))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(regFileLoc);

                    XmlElement root = doc.DocumentElement;

                    XmlElement e;
                    // Each element is looked up first and created only if absent, so repeated
                    // stamping updates values in place and never adds duplicates.
                    e = root.SelectSingleNode("timestamp") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("timestamp");
                        root.AppendChild(e);
                    }
                    // Formatting with a fixed en-US culture keeps the timestamp text the same
                    // whatever regional settings the user has.
                    CultureInfo enUS = new CultureInfo("en-US");
                    e.InnerText = DateTime.Now.ToString(enUS);

                    e = root.SelectSingleNode("computername") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("computername");
                        root.AppendChild(e);
                    }
                    string name = Environment.MachineName;
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        name = "Unknown";
                    }
                    e.InnerText = name;

                    e = root.SelectSingleNode("osname") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("osname");
                        root.AppendChild(e);
                    }
                    string osName = GetOsName(Environment.OSVersion);
                    if (string.IsNullOrWhiteSpace(osName))
                    {
                        osName = "Unknown";
                    }
                    e.InnerText = osName;

                    // The partner code is written only when a non-blank promo code exists; if the
                    // promo file is later removed, a partnercode written earlier stays until
                    // unstamped.
                    string promoCode = readPromoCode();
                    if (!string.IsNullOrWhiteSpace(promoCode))
                    {
                        e = root.SelectSingleNode("partnercode") as XmlElement;
                        if (e == null)
                        {
                            e = root.OwnerDocument.CreateElement("partnercode");
                            root.AppendChild(e);
                        }
                        e.InnerText = promoCode;
                    }

                    // Trial days are recorded only for trial keys; this reads the cached license
                    // key, which may trigger a library read if nothing is cached yet.
                    if (LicenseKey != null && LicenseKey.IsTrialKey)
                    {
                        int daysLeft = TrialDaysRemaining;

                        e = root.SelectSingleNode("trialdaysremaining") as XmlElement;
                        if (e == null)
                        {
                            e = root.OwnerDocument.CreateElement("trialdaysremaining");
                            root.AppendChild(e);
                        }
                        e.InnerText = daysLeft.ToString();
                    }

                    e = root.SelectSingleNode("installedversion") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("installedversion");
                        root.AppendChild(e);
                    }
                    string version = Executive.getProductVersion();
                    if (string.IsNullOrWhiteSpace(version))
                    {
                        version = "Unknown";
                    }
                    e.InnerText = version;

                    e = root.SelectSingleNode("cpu") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("cpu");
                        root.AppendChild(e);
                    }
                    e.InnerText = GetCPUName();

                    e = root.SelectSingleNode("ram") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("ram");
                        root.AppendChild(e);
                    }
                    e.InnerText = GetInstalledRAM();

                    e = root.SelectSingleNode("screenresolution") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("screenresolution");
                        root.AppendChild(e);
                    }
                    // GetGraphicsInfo has no catch of its own, so a WMI failure there lands in the
                    // catch below and the method returns false.
                    e.InnerText = GetMonitorResInfo();

                    e = root.SelectSingleNode("graphicscard") as XmlElement;
                    if (e == null)
                    {
                        e = root.OwnerDocument.CreateElement("graphicscard");
                        root.AppendChild(e);
                    }
                    e.InnerText = GetGraphicsInfo();

                    // The document is saved only after every element is set, so an exception
                    // anywhere above leaves the file on disk as it was.
                    doc.Save(regFileLoc);

                    registered = true;

                }
            }
            catch (Exception ex)
            {

            }

            return registered;
        }

        /// <summary>
        /// Removes exactly the ten elements stampRegistrationInfo can add, leaving the five contact
        /// elements from saveRegistrationInfo in place.
        /// </summary>
        public static bool unstampRegistrationInfo()
        {
            bool unregistered = false;
            try
            {
                string regFileLoc = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Renvonix Design\\RegFile.xml";

                if (File.Exists(regFileLoc))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(regFileLoc);

                    XmlElement root = doc.DocumentElement;

                    XmlElement e;
                    e = root.SelectSingleNode("timestamp") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("computername") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("osname") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("partnercode") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("trialdaysremaining") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("installedversion") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("cpu") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }
                    
                    e = root.SelectSingleNode("ram") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("screenresolution") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    e = root.SelectSingleNode("graphicscard") as XmlElement;
                    if (e != null)
                    {
                        root.RemoveChild(e);
                    }

                    // Saved even when none of the elements were present, so the result is true
                    // whenever the file existed and could be loaded and saved.
                    doc.Save(regFileLoc);

                    unregistered = true;

                }
            }
            catch (Exception ex)
            {

            }

            return unregistered;
        }
        
        /// <summary>
        /// Release the license
        /// </summary>
        /// <param name="licStatus">license status code</param>
        /// <returns>0 on success, non-zero on error</returns>
        public static int ReleaseLicense(out int licStatus)
        {                                  
            return LicenseDll.Singleton.callKbpxcnkfcvg(out licStatus);
        }

        /// <summary>
        /// gets the string version of the license key
        /// </summary>
        public static string LicenseKeyString
        {
            get
            {
                try
                {
                    // Any exception from the library is logged and turned into an empty string,
                    // which HasSavedKey then reads as "no saved key".
                    return LicenseDll.Singleton.callIgvuvkpi();
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.ToString());
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Passes the installed version to the license library
        /// </summary>
        /// <param name="version"></param>
        public static void setInstalledVersion(string version)
        {
            LicenseDll.Singleton.callPfhdklfsdakl(version);
        }

        /// <summary>
        /// True if a license key string is saved
        /// </summary>
        public static bool HasSavedKey
        {
            get
            {
               // Calls the library each time through LicenseKeyString rather than using the cached
               // key, so a library failure also reports false here.
               return !string.IsNullOrWhiteSpace(LicenseAgent.LicenseKeyString);
            }
        }

        public static bool registrationInfoExists()
        {
            bool bExists = false;

            try
            {
                bExists = LicenseDll.Singleton.callZfhfroewjsr();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                // A failure is logged and treated as "no registration info".
                return false;
            }

            return bExists;
        }

        public static bool runAsViewer()
        {
            return LicenseDll.Singleton.callEoegaloergt();
        }

        public static bool isAtomPackageInstalled()
        {
            bool atomPresent = false;

            // A missing "pe" value yields null and so false; the method returns true only when the
            // value exists and unboxes to an int.
            if ((int?)Executive.Singleton.InstalledVersionKey.GetValue("pe") != null)
            {
                atomPresent = true;
            }

            return atomPresent;
        }

        /// <summary>
        /// Reset the license state
        /// </summary>
        public static void resetLicense()
        {
            LicenseDll.Singleton.callUhvhvFdfkh();
        }

        private static string GetOsName( OperatingSystem osVersion )
        {
            // Builds "major.minor" text to match against the known pairs; for example version 6.1
            // becomes "6.1" and maps to "Windows 7".
            string osName = osVersion.Version.Major.ToString() + "." + osVersion.Version.Minor.ToString();
            switch ( osName )
            {
                case "10.0":                   
                    // Both Windows 10 and 11 report 10.0, so the build number separates them:
                    // build 19045 gives "Windows 10", while build 22631 gives "Windows 11".
                    if (osVersion.Version.Build < 22000)
                    {
                        return "Windows 10";
                    }
                    else
                    {
                        return "Windows 11";
                    }
                case "6.3":
                    return "Windows 8.1";
                case "6.2":
                    return "Windows 8";
                case "6.1":
                    return "Windows 7";
                case "6.0":
                    return "Windows Vista";
                case "5.2":
                    return "Windows XP 64-Bit";
                case "5.1":
                    return "XP";
                case "5.0":
                    return "Windows 2000";
                default:
                    // Any unlisted version falls through as the bare "major.minor" text, for
                    // example "6.4".
                    return osName;
            }
        }

        private static string GetCPUName()
        {
            string cpuName = "Unknown";

            try
            {
                ManagementObjectSearcher mosProcessorInfo = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");

                // Each processor overwrites the previous name, so with several processors the last
                // one returned by WMI is reported; with none, "Unknown" stays.
                foreach (ManagementObject moProcessorInfo in mosProcessorInfo.Get())
                {
                    cpuName = moProcessorInfo["Name"].ToString();
                }
            }
            catch (Exception ex)
            {
            }

            return cpuName;
        }

        private static string GetInstalledRAM()
        {
            string ramText = "Unknown";

            try
            {
                ManagementObjectSearcher win32Query = new ManagementObjectSearcher("SELECT TotalVisibleMemorySize FROM Win32_OperatingSystem");
                foreach (ManagementObject win32Query_Obj in win32Query.Get())
                {
                    // TotalVisibleMemorySize is in kilobytes, so dividing by 1024*1024 gives
                    // gigabytes. For example 16,651,332 KB / 1,048,576 ≈ 15.88, which rounds to 16
                    // and gives "16 GB". Math.Round rounds exact halves to the even neighbour.
                    ramText = Math.Round((Convert.ToDouble(win32Query_Obj["TotalVisibleMemorySize"]) / (1024 * 1024))).ToString() + " GB";
                }
            }
            catch (Exception ex)
            {
            }

            return ramText;
        }

        private static string GetMonitorResInfo()
        {
            string monitors = "";

            foreach (Screen s in Screen.AllScreens)
            {
                // A separator is added before every screen except the first, so two screens of
                // 1920x1080 and 2560x1440 give "1920x1080 , 2560x1440".
                if (!string.IsNullOrWhiteSpace(monitors))
                {
                    monitors += " , ";
                }

                string w = s.Bounds.Width.ToString();
                string h = s.Bounds.Height.ToString();

                monitors += w + "x" + h;
            }

            // If no screens are reported, the loop leaves the text empty, and "Unknown" is
            // returned instead.
            if (string.IsNullOrWhiteSpace(monitors))
            {
                monitors = "Unknown";
            }

            return monitors;
        }

        private static string GetGraphicsInfo()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DisplayConfiguration");

            string name = string.Empty;
            foreach (ManagementObject mo in searcher.Get())
            {
                // Only the Description property is kept; with several display configurations, the
                // last description found wins.
                foreach (PropertyData p in mo.Properties)
                {
                    if (p.Name == "Description")
                    {
                        name = p.Value.ToString();
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                name = "Unknown";
            }

            return name;
        }
    }
}
