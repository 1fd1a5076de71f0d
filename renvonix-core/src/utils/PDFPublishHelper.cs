/*
 * Turns a PrintDocument into a PDF file through one of two PDF printer drivers, picks and
 * remembers which PDF printer to use, and opens finished PDFs. Printers are found by querying WMI
 * Win32_Printer and keeping those whose name or driver name contains "PDF". The chosen name is
 * cached in a user Profile under a PrinterInfo sub-profile and picked again when it no longer
 * resolves. Publishing either drives a COM automation object (PDFCreatorPublish) or pre-seeds a
 * driver's registry options (PDFillPublish), then prints and polls for the output file, whose
 * existence is the only success signal. Static flags refuse a second publish of the same kind
 * while one runs, and a shared timeout bounds each wait.
 */
namespace com.renvonix.utils
{
    using com.renvonix.utils.windows;
    using com.objectspace.collections;
    using com.objectspace.jgl;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.IO;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public class PDFPublishHelper
    {
        /// <summary>
        /// HKCU subkey (relative to Registry.CurrentUser) that SetPDFillRegistryValues and
        /// ResetPDFillRegistryValues read and write.
        /// </summary>
        private const string PDFILL_REGISTRY_KEY = @"Software\PlotSoft\Writer\OutputOption\";
        /// <summary>
        /// Set for the duration of PDFCreatorPublish and cleared in its finally block, so a call
        /// made while one is running returns false at once instead of starting another COM session.
        /// </summary>
        private static bool pdfCreatorPrintInProgress = false;
        /// <summary>
        /// Same guard for PDFillPublish, independent of the other flag, so one publish of each kind
        /// can overlap.
        /// </summary>
        private static bool pdfillPrintInProgress = false;
        /// <summary>
        /// Upper bound in seconds for how long the publish methods wait for output, counted from
        /// the start of each publish, not from the end of printing.
        /// </summary>
        private static int timeout = 150;
        /// <summary>
        /// Key inside the PrinterInfo sub-profile under which the selected PDF printer's WMI Name
        /// is stored.
        /// </summary>
        public static string PDF_WRITER_FRIENDLY_NAME = "Printer_Driver_Name";
        /// <summary>
        /// Key in the user Profile under which the sub-profile holding the printer settings lives.
        /// </summary>
        public static string PDF_WRITER_INFO_KEY = "PrinterInfo";
        public static string PDF_WRITER_DRIVER_NAME_DEFAULT = "PDFill Writer";
        /// <summary>
        /// Key in the PrinterInfo sub-profile for the publish option; setDefaultPDFPublishOptions
        /// seeds it with DEFAULT_IN_PDF_PUBLISH_OPTION only when absent.
        /// </summary>
        public static string PDF_PUBLISH_OPTION = "PDFPublishOption";
        public static bool DEFAULT_IN_PDF_PUBLISH_OPTION = false;

        public PDFPublishHelper()
        {
        }

        /// <summary>
        /// Resolves a viewer executable from HKLM. The full product's InstallPath key is checked
        /// first, and the reader's key only when that one is absent. Null means neither key exists,
        /// which OpenPDFFile takes as the cue to use the shell file association.
        /// </summary>
        public static string AcrobatApplicationPath
        {
            get
            {
                RegistryKey rk = null;
                string strAcrobatPath = null;
                string strAcrobatReaderPath = null;
                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Adobe Acrobat\7.0\InstallPath");
                if (rk != null)
                {
                    // GetValue(null) reads the key's unnamed default value, which holds the
                    // install folder; the executable name is appended after a backslash.
                    strAcrobatPath = rk.GetValue(null)?.ToString();
                    return strAcrobatPath + @"\Acrobat.exe";
                }
                else
                {
                    rk = null;
                    rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\7.0\InstallPath");
                    if (rk != null)
                    {
                        strAcrobatReaderPath = rk.GetValue(null)?.ToString();
                        return strAcrobatReaderPath + @"\AcroRd32.exe";
                    }
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Returns the raw ShellExecute result. By the Win32 convention, values above 32 mean
        /// success and 32 or less are error codes, so callers can test the result the same way the
        /// fallback check below does.
        /// </summary>
        public static int OpenPDFFile(string pdfFilePath)
        {
            int val;
            string strAcrobatPath = AcrobatApplicationPath;
            int intHandle = 33;

            if (strAcrobatPath == null)
            {
                // No viewer was found, so the file itself is opened and the shell picks the
                // program registered for its extension.
                val = (int)Shell32.ShellExecute(IntPtr.Zero, "open", pdfFilePath, null, null, ShowWindowCommands.ShowMaximized);
                intHandle = val;
            }
            else
            {
                // The viewer is launched with the PDF path as its command-line parameter.
                val = (int)Shell32.ShellExecute(IntPtr.Zero, "open", strAcrobatPath, pdfFilePath, null, ShowWindowCommands.ShowMaximized);
                intHandle = val;
                // A result of 32 or less means the viewer launch failed, so it falls back to
                // opening the file through its association. For example, an install path pointing
                // at a removed folder returns an error code and ends up here.
                if (intHandle <= 32)
                {
                    val = (int)Shell32.ShellExecute(IntPtr.Zero, "open", pdfFilePath, null, null, ShowWindowCommands.ShowMaximized);
                    intHandle = val;
                }
            }
            return intHandle;
        }

        /// <summary>
        /// Points the driver's per-user autosave settings at pdfFilePath so printing saves there
        /// without prompting, and returns the previous values for ResetPDFCreatorRegistryValues to
        /// restore. Any exception inside is logged and reported through exceptionDuringRegEdit, and
        /// the dictionary then holds only the backups taken before it.
        /// </summary>
        public static Dictionary<string, string> SetPDFCreatorRegistryValues(string pdfFilePath, out bool exceptionDuringRegEdit)
        {
            Dictionary<string, string> oldValues = new Dictionary<string, string>();
            exceptionDuringRegEdit = false;

            try
            {
                // The key is opened writable. If it does not exist, OpenSubKey returns null and
                // the first GetValue throws, which lands in the catch with the flag set.
                RegistryKey pdfCreatorConfigKey = Registry.CurrentUser.OpenSubKey(@"Software\PDFCreator\Program\", true);
                string folderPath, fileName, extension;
                // For "C:\out\report.pdf" this yields folder "C:\out" and name "report"; the
                // extension is not written anywhere here.
                ParseFilePath(pdfFilePath, out folderPath, out fileName, out extension);

                //Backup the existing values
                oldValues.Add("AutosaveDirectory", pdfCreatorConfigKey.GetValue("AutosaveDirectory") as string ?? @"<MyFiles>");
                // Each backup falls back to a fixed value when the name is missing or is not a
                // string ("as string" yields null for DWORD values), so the restore writes a
                // string for each of the fourteen names.
                oldValues.Add("AutosaveStartStandardProgram", pdfCreatorConfigKey.GetValue("AutosaveStartStandardProgram") as string ?? @"0");
                oldValues.Add("AutosaveFilename", pdfCreatorConfigKey.GetValue("AutosaveFilename") as string ?? @"<DateTime>");
                oldValues.Add("LastSaveDirectory", pdfCreatorConfigKey.GetValue("LastSaveDirectory") as string ?? @"<MyFiles>");
                oldValues.Add("OptionsDesign", pdfCreatorConfigKey.GetValue("OptionsDesign") as string ?? @"0");
                oldValues.Add("OptionsEnabled", pdfCreatorConfigKey.GetValue("OptionsEnabled") as string ?? @"1");
                oldValues.Add("OptionsVisible", pdfCreatorConfigKey.GetValue("OptionsVisible") as string ?? @"1");
                oldValues.Add("RunProgramAfterSaving", pdfCreatorConfigKey.GetValue("RunProgramAfterSaving") as string ?? @"0");
                oldValues.Add("SaveFilename", pdfCreatorConfigKey.GetValue("SaveFilename") as string ?? @"<Title>");
                oldValues.Add("ShowAnimation", pdfCreatorConfigKey.GetValue("ShowAnimation") as string ?? @"1");
                oldValues.Add("UseAutosave", pdfCreatorConfigKey.GetValue("UseAutosave") as string ?? @"0");
                oldValues.Add("UseAutosaveDirectory", pdfCreatorConfigKey.GetValue("UseAutosaveDirectory") as string ?? @"1");
                oldValues.Add("NoConfirmMessageSwitchingDefaultprinter", pdfCreatorConfigKey.GetValue("NoConfirmMessageSwitchingDefaultprinter") as string ?? @"0");
                oldValues.Add("NoPSCheck", pdfCreatorConfigKey.GetValue("NoPSCheck") as string ?? @"0");

                //Set new Values
                pdfCreatorConfigKey.SetValue("AutosaveDirectory", folderPath);
                pdfCreatorConfigKey.SetValue("AutosaveStartStandardProgram", "0");
                pdfCreatorConfigKey.SetValue("AutosaveFilename", fileName);
                pdfCreatorConfigKey.SetValue("LastSaveDirectory", folderPath);
                pdfCreatorConfigKey.SetValue("OptionsDesign", "0");
                // Disabling and hiding the options window while turning autosave on, aimed at the
                // parsed folder and name, is what lets a print job finish without any dialog.
                pdfCreatorConfigKey.SetValue("OptionsEnabled", "0");
                pdfCreatorConfigKey.SetValue("OptionsVisible", "0");
                pdfCreatorConfigKey.SetValue("RunProgramAfterSaving", "0");
                pdfCreatorConfigKey.SetValue("SaveFilename", fileName);
                pdfCreatorConfigKey.SetValue("ShowAnimation", "0");
                pdfCreatorConfigKey.SetValue("UseAutosave", "1");
                pdfCreatorConfigKey.SetValue("UseAutosaveDirectory", "1");
                pdfCreatorConfigKey.SetValue("NoConfirmMessageSwitchingDefaultprinter", "1");
                pdfCreatorConfigKey.SetValue("NoPSCheck", "1");
                // Close releases the key; it is reached only when every write succeeded.
                pdfCreatorConfigKey.Close();
            }
            catch (System.Exception e)
            {
                ApplicationContext.log(e.ToString());
                exceptionDuringRegEdit = true;
            }
            return oldValues;
        }

        /// <summary>
        /// Writes each saved name/value pair from SetPDFCreatorRegistryValues back as strings. A
        /// null or empty dictionary does nothing. A failure part way leaves the earlier names
        /// restored and is only logged.
        /// </summary>
        public static void ResetPDFCreatorRegistryValues(Dictionary<string, string> oldRegValues)
        {
            try
            {
                if (oldRegValues != null && oldRegValues.Count > 0)
                {
                    RegistryKey pdfCreatorConfigKey = Registry.CurrentUser.OpenSubKey(@"Software\PDFCreator\Program\", true);
                    foreach (KeyValuePair<string, string> kvPair in oldRegValues)
                    {
                        pdfCreatorConfigKey.SetValue(kvPair.Key, kvPair.Value);
                    }
                    pdfCreatorConfigKey.Close();
                }
            }
            catch (System.Exception e)
            {
                ApplicationContext.log(e.ToString());
            }
        }

        /// <summary>
        /// Seeds the PDF writer's per-user output options so the next print goes to pdfFilePath
        /// with no save dialog. Nothing is backed up; ResetPDFillRegistryValues later writes fixed
        /// values rather than the previous ones.
        /// </summary>
        public static void SetPDFillRegistryValues(string pdfFilePath, out bool exceptionDuringRegEdit)
        {
            exceptionDuringRegEdit = false;

            try
            {
                // A missing key makes OpenSubKey return null, so the first SetValue throws; that
                // is logged and reported through the out flag.
                RegistryKey pdfillConfigKey = Registry.CurrentUser.OpenSubKey(PDFILL_REGISTRY_KEY, true);
                string folderPath, fileName, extension;
                ParseFilePath(pdfFilePath, out folderPath, out fileName, out extension);

                // The integer arguments are stored as DWORD values, unlike the string values
                // written by SetPDFCreatorRegistryValues.
                pdfillConfigKey.SetValue("LASTPDFORIMAGE", 0);
                pdfillConfigKey.SetValue("USE_DEFAULT_FOLDER", 1);
                // The folder gets a trailing backslash and the name is rebuilt with its extension:
                // "C:\out\report.pdf" becomes "C:\out\" and "report.pdf".
                pdfillConfigKey.SetValue("DEFAULT_FOLDER_PATH", folderPath + @"\");
                pdfillConfigKey.SetValue("USE_DEFAULT_FILENAME", 1);
                pdfillConfigKey.SetValue("DEFAULT_FILENAME", fileName + "." + extension);
                pdfillConfigKey.SetValue("HIDE_DIALOG", 1);
                pdfillConfigKey.SetValue("VIEW_FILE", 0);
                pdfillConfigKey.SetValue("USE_PRINT_JOBNAME", 0);
                pdfillConfigKey.Close();
            }
            catch (System.Exception e)
            {
                ApplicationContext.log(e.ToString());
                exceptionDuringRegEdit = true;
            }
        }

        /// <summary>
        /// Turns the default-folder, default-filename and hidden-dialog options back off and blanks
        /// the path and name. LASTPDFORIMAGE, VIEW_FILE and USE_PRINT_JOBNAME keep whatever
        /// SetPDFillRegistryValues wrote.
        /// </summary>
        public static void ResetPDFillRegistryValues()
        {
            try
            {
                RegistryKey pdfillConfigKey = Registry.CurrentUser.OpenSubKey(PDFILL_REGISTRY_KEY, true);
                pdfillConfigKey.SetValue("USE_DEFAULT_FOLDER", 0);
                pdfillConfigKey.SetValue("DEFAULT_FOLDER_PATH", "");
                pdfillConfigKey.SetValue("USE_DEFAULT_FILENAME", 0);
                pdfillConfigKey.SetValue("DEFAULT_FILENAME", "");
                pdfillConfigKey.SetValue("HIDE_DIALOG", 0);
                pdfillConfigKey.Close();
            }
            catch (System.Exception e)
            {
                ApplicationContext.log(e.ToString());
            }
        }

        /// <summary>
        /// Splits at the last backslash, then at the last dot of the remainder:
        /// "C:\out\report.v2.pdf" gives folder "C:\out", name "report.v2" and extension "pdf". With
        /// no backslash all three stay null. With a backslash but no dot in the last segment, only
        /// folderPath is set.
        /// </summary>
        public static void ParseFilePath(string completePath, out string folderPath, out string fileName, out string extension)
        {
            folderPath = null;
            fileName = null;
            extension = null;

            if (completePath != null && completePath.Length > 0)
            {
                int pos = -1;
                pos = completePath.LastIndexOf("\\");
                if (pos != -1 && pos < completePath.Length)
                {
                    folderPath = completePath.Substring(0, pos);
                    string tempName = null;
                    // The length argument takes everything after the separator. For "C:\out\" it
                    // is zero, giving the empty tempName that the next check rejects, so name and
                    // extension stay null.
                    tempName = completePath.Substring(pos + 1, (completePath.Length - (pos + 1)));
                    if (tempName != null && tempName.Length > 0)
                    {
                        int extPos = -1;
                        extPos = tempName.LastIndexOf(".");
                        if (extPos != -1 && extPos < tempName.Length)
                        {
                            fileName = tempName.Substring(0, extPos);
                            extension = tempName.Substring((extPos + 1), (tempName.Length - (extPos + 1)));
                        }
                    }
                }
            }
        }

        //-------------------------Start Printer Util -----------------

        //Get the Favourite PDF Writer
        private static string autoPickPinter()
        {
            // Returns the first PDF printer in WMI enumeration order, or an empty string when none
            // is found.
            Sequence pdfPW = getPDFWritersFriendlyNames();
            if (pdfPW != null && pdfPW.size() > 0)
                return (String)pdfPW.at(0);
            else
                return "";
        }

        /// <summary>
        /// Returns the stored PrinterInfo sub-profile, or a new empty one that is not yet attached
        /// to userProfile; callers must setValue it back for their changes to be kept.
        /// </summary>
        private static Profile getPrinterInfoKey(Profile userProfile)
        {
            Profile printerInfoProfile = null;
            if (userProfile.getValue(PDF_WRITER_INFO_KEY) == null)
            {
                printerInfoProfile = new Profile();
            }
            else
            {
                printerInfoProfile = (Profile)userProfile.getValue(PDF_WRITER_INFO_KEY);
            }
            return printerInfoProfile;
        }

        /// <summary>
        /// Returns the stored PDF printer name if it still resolves through WMI; otherwise it
        /// auto-picks the first PDF printer and stores that. The sub-profile is written back into
        /// userProfile only when a new pick is made. With no PDF printers installed, the stored
        /// name becomes "", which is checked again on the next call.
        /// </summary>
        public static String initPDFWriterInUserProfile(Profile userProfile)
        {
            String pdfWriter = "";
            Profile printerInfoProfile = getPrinterInfoKey(userProfile);
            object oldPDFWriter = printerInfoProfile.getValue(PDF_WRITER_FRIENDLY_NAME);
            // The null test short-circuits. A call therefore costs one WMI query when nothing is
            // stored or the stored name resolves, and two when a stored name no longer resolves
            // and a new pick follows.
            if (oldPDFWriter == null || (!isSelectedPDFWriterAvailable(printerInfoProfile)))
            {
                pdfWriter = autoPickPinter();
                printerInfoProfile.setValue(PDF_WRITER_FRIENDLY_NAME, pdfWriter);
                userProfile.setValue(PDF_WRITER_INFO_KEY, printerInfoProfile);
            }
            else
            {
                pdfWriter = (string)oldPDFWriter;
            }
            return pdfWriter;
        }

        /// <summary>
        /// Seeds the publish option only when it is absent, so a value already present in the
        /// sub-profile is left untouched.
        /// </summary>
        public static void setDefaultPDFPublishOptions(Profile userProfile)
        {
            Profile printerInfoProfile = getPrinterInfoKey(userProfile);
            if (printerInfoProfile.getValue(PDF_PUBLISH_OPTION) == null)
            {
                printerInfoProfile.setValue(PDF_PUBLISH_OPTION, DEFAULT_IN_PDF_PUBLISH_OPTION);
                userProfile.setValue(PDF_WRITER_INFO_KEY, printerInfoProfile);
            }
        }

        /// <summary>
        /// True only when a name is stored and getPDFWriterDriverName finds a printer whose name or
        /// driver name equals it exactly.
        /// </summary>
        private static Boolean isSelectedPDFWriterAvailable(Profile printerInfoProfile)
        {
            Boolean available = false;
            if (printerInfoProfile.getValue(PDF_WRITER_FRIENDLY_NAME) != null && getPDFWriterDriverName((String)printerInfoProfile.getValue(PDF_WRITER_FRIENDLY_NAME)) != null)
                available = true;
            return available;
        }

        /// <summary>
        /// Runs initPDFWriterInUserProfile first, so it may update the profile, then maps the
        /// chosen name to its driver name; returns null when no printer matches.
        /// </summary>
        public static string getSelectedPDFWriterDriverName(Profile profile)
        {
            return getPDFWriterDriverName(PDFPublishHelper.initPDFWriterInUserProfile(profile));
        }

        public static String getSelectedPDFWriterFriendlyName(Profile profile)
        {
            // Same selection and the same possible profile update as
            // getSelectedPDFWriterDriverName, returning the friendly name itself.
            return PDFPublishHelper.initPDFWriterInUserProfile(profile);
        }

        /// <summary>
        /// Lists the Name of each WMI Win32_Printer whose name or driver name contains "PDF" in any
        /// letter case, since both are upper-cased before the test. The result is never null. On an
        /// exception, the names added so far are returned and the printer collection is logged for
        /// diagnosis.
        /// </summary>
        public static Sequence getPDFWritersFriendlyNames()
        {
            Sequence pdfPrinters = new com.objectspace.jgl.Array();
            ManagementObjectCollection prns = null;
            try
            {
                ManagementScope sc = new ManagementScope(ManagementPath.DefaultPath);
                sc.Connect();
                SelectQuery q = new SelectQuery();
                q.QueryString = "Select * from win32_Printer";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(sc, q);
                prns = searcher.Get();
                foreach (ManagementObject mo in prns)
                {
                    if (mo != null)
                    {
                        object printerName = mo.GetPropertyValue("Name");
                        object driverName = mo.GetPropertyValue("DriverName");
                        // A printer whose Name or DriverName is null makes ToString throw, which
                        // ends the scan in the catch below.
                        if (printerName.ToString().ToUpper().Contains("PDF") || driverName.ToString().ToUpper().Contains("PDF"))
                        {
                            pdfPrinters.add((Object)printerName.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.log("--------------- START logging exception in getPDFWritersFriendlyNames ----------------");
                ApplicationContext.log("Exception is: " + ex.Message);
                // The diagnostic pass has its own empty catch so a second failure while
                // enumerating cannot escape the method.
                if (prns != null)
                {
                    try
                    {
                        ApplicationContext.log("ManagementObjectCollection count - " + prns.Count);
                        foreach (ManagementObject mo in prns)
                        {
                            if (mo != null)
                            {
                                if (mo["Name"] != null)
                                    ApplicationContext.log("Printer name - " + mo["Name"]);
                                else
                                    ApplicationContext.log("Printer name was Null");
                                if (mo["DriverName"] != null)
                                    ApplicationContext.log("Driver name - " + mo["DriverName"]);
                                else
                                    ApplicationContext.log("Driver name was Null");
                            }
                        }
                    }
                    catch { }
                }
                else
                    ApplicationContext.log("ManagementObjectCollection was Null");
                ApplicationContext.log("--------------- END logging exception in getPDFWritersFriendlyNames ----------------");
            }
            return pdfPrinters;
        }

        /// <summary>
        /// Maps a printer name or driver name to its driver name by exact, case-sensitive
        /// comparison against each WMI printer and returns the first match. For example, a printer
        /// named "Office PDF" with driver "X Driver" maps from either string to "X Driver". Null
        /// means no match or a failure, which is logged as in getPDFWritersFriendlyNames.
        /// </summary>
        public static string getPDFWriterDriverName(string pdfWriter)
        {
            ManagementObjectCollection prns = null;
            try
            {
                ManagementScope sc = new ManagementScope(ManagementPath.DefaultPath);
                sc.Connect();
                SelectQuery q = new SelectQuery();
                q.QueryString = "Select * from win32_Printer";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(sc, q);
                prns = searcher.Get();
                foreach (ManagementObject mo in prns)
                {
                    if (mo != null)
                    {
                        object printerName = mo.GetPropertyValue("Name");
                        object driverName = mo.GetPropertyValue("DriverName");
                        if (printerName.ToString().Equals(pdfWriter) || driverName.ToString().Equals(pdfWriter))
                        {
                            // Returning inside the foreach stops the enumeration at the first
                            // match.
                            return driverName.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.log("--------------- START logging exception in getPDFWriterDriverName ----------------");
                ApplicationContext.log("Exception is: " + ex.Message);
                if (prns != null)
                {
                    try
                    {
                        ApplicationContext.log("ManagementObjectCollection count - " + prns.Count);
                        foreach (ManagementObject mo in prns)
                        {
                            if (mo != null)
                            {
                                if (mo["Name"] != null)
                                    ApplicationContext.log("Printer name - " + mo["Name"]);
                                else
                                    ApplicationContext.log("Printer name was Null");
                                if (mo["DriverName"] != null)
                                    ApplicationContext.log("Driver name - " + mo["DriverName"]);
                                else
                                    ApplicationContext.log("Driver name was Null");
                            }
                        }
                    }
                    catch { }
                }
                else
                    ApplicationContext.log("ManagementObjectCollection was Null");
                ApplicationContext.log("--------------- END logging exception in getPDFWriterDriverName ----------------");
            }
            return null;
        }

        //-------------------------End Printer Util -----------------

        //PDFCreator wrapper
        public static Boolean PDFCreatorPublish(String filePath, PrintDocument pd)
        {
            // Drives the COM automation object to print pd into filePath, and returns true only if
            // that file exists at the end. Any exception, including an unregistered ProgID, yields
            // false. A call made while another is active returns false immediately because of the
            // static flag.
            if (pdfCreatorPrintInProgress)
            {
                ApplicationContext.debug("PDFCreator print already in progress.");
                return false;
            }

            // Saved so the finally block can restore it after the wait cursor.
            Cursor originalCursor = Cursor.Current;
            dynamic factory = null;
            try
            {
                pdfCreatorPrintInProgress = true;
                ApplicationContext.debug("Initializing PDFCreator for publish...");
                DateTime startTime = DateTime.Now;
                Cursor.Current = Cursors.WaitCursor;
                string folderPath, fileName, extension;
                ParseFilePath(filePath, out folderPath, out fileName, out extension);

                // StandardPrintController prints without the status dialog that PrintDocument
                // shows by default.
                pd.PrintController = new StandardPrintController();
                // Passing true makes GetTypeFromProgID throw when the ProgID is not registered,
                // which the catch turns into a false result.
                factory = Activator.CreateInstance(Type.GetTypeFromProgID("PDFCreator.clsPDFCreator", true));
                // Any instance that is already running is closed first, so cStart begins a fresh
                // session.
                TryClosePDFCreator(factory);

                // Start PDFCreator
                string pdfCreatorStartParams = "/NoProcessingAtStartup";
                // When cStart returns false, printing is skipped and the method goes straight to
                // the final file check.
                if (factory.cStart(pdfCreatorStartParams, false))
                {
                    // Since PDFCreator can print more than one page (settings can be changed)
                    // all print jobs must be removed to be able to detect the end of the current print job.
                    factory.cClearCache();

                    // Set PDFCreator options
                    factory.cOption["UseAutosave"] = 1;
                    // Options are set on the running instance through its cOption indexer rather
                    // than in the registry; the output goes to folderPath under fileName.
                    factory.cOption["UseAutosaveDirectory"] = 1;
                    factory.cOption["AutosaveDirectory"] = folderPath;
                    factory.cOption["AutosaveFilename"] = fileName;
                    factory.cOption["AutosaveStartStandardProgram"] = 0;
                    factory.cOption["RunProgramAfterSaving"] = 0;
                    factory.cOption["ShowAnimation"] = 0;
                    factory.cOption["NoConfirmMessageSwitchingDefaultprinter"] = 1;
                    factory.cOption["NoPSCheck"] = 1;
                    factory.cOption["DisableUpdateCheck"] = 1;

                    ApplicationContext.debug("PDFCreator options set, beginning print... " + (DateTime.Now - startTime).ToString());
                    // Removing an older file first is what lets the file's existence signal this
                    // job's output in the loops below.
                    if (System.IO.File.Exists(filePath))
                        System.IO.File.Delete(filePath);
                    // Print hands the job to the printing system; the loops below wait for the
                    // driver to produce the file.
                    pd.Print();

                    if (System.IO.File.Exists(filePath))
                    {
                        ApplicationContext.debug("PDFCreator output file existed way before expected! What the heck!!");
                    }
                    // First wait polls every 10 ms until the driver reports a queued job, the file
                    // appears, or the timeout passes.
                    while (factory.cCountOfPrintjobs == 0 && (DateTime.Now - startTime).TotalSeconds < timeout && !System.IO.File.Exists(filePath))
                        System.Threading.Thread.Sleep(10);

                    // Set to false after the job has appeared and before waiting for the queue to
                    // drain.
                    factory.cPrinterStop = false;

                    // Both loops measure from startTime, so the 150-second timeout covers setup,
                    // queueing and conversion together: if setup took 20 s, at most 130 s remain
                    // for the job.
                    ApplicationContext.debug("Waiting for print to complete... " + (DateTime.Now - startTime).ToString());
                    // Wait for the print job have been finished (checks every 100 ms if there are print jobs left).
                    while (factory.cCountOfPrintjobs != 0 && (DateTime.Now - startTime).TotalSeconds < timeout && !System.IO.File.Exists(filePath))
                        System.Threading.Thread.Sleep(100);

                    ApplicationContext.debug("PDFCreator print complete, time elapsed: " + (DateTime.Now - startTime).ToString());
                }
                else
                {
                    ApplicationContext.debug("PDFCreator failed to start.");
                }
                // This return is reached from both branches, and the finally block runs before the
                // caller receives the value.
                return System.IO.File.Exists(filePath);
            }
            catch (System.Exception ex)
            {
                ApplicationContext.log("Exception occurred in PDFCreator Publish: " + ex.ToString());
            }
            finally
            {
                // The instance is closed on every exit path (success, failure or exception), and
                // then the flag is cleared so later publishes can run.
                TryClosePDFCreator(factory);
                factory = null;
                pdfCreatorPrintInProgress = false;
                Cursor.Current = originalCursor;
            }
            return false;
        }

        //PDFill wrapper
        public static Boolean PDFillPublish(String filePath, PrintDocument pd)
        {
            // Prepares the PDF writer's registry options, prints pd, and returns true only if
            // filePath exists afterwards. pd's own printer settings decide which printer receives
            // the job; this method only prepares the options and waits.
            if (pdfillPrintInProgress)
            {
                ApplicationContext.debug("PDFill print already in progress.");
                return false;
            }

            Cursor originalCursor = Cursor.Current;
            try
            {
                pdfillPrintInProgress = true;
                DateTime startTime = DateTime.Now;
                Cursor.Current = Cursors.WaitCursor;

                pd.PrintController = new StandardPrintController();

                bool exceptionDuringRegEdit = false;
                // The out flag is not checked, so printing goes ahead either way and success still
                // depends only on the file appearing.
                SetPDFillRegistryValues(filePath, out exceptionDuringRegEdit);

                ApplicationContext.debug("PDFill options set, beginning print... " + (DateTime.Now - startTime).ToString());
                //print to PDF file
                if (System.IO.File.Exists(filePath))
                    System.IO.File.Delete(filePath);
                pd.Print();

                //see output file and return
                if (System.IO.File.Exists(filePath))
                {
                    ApplicationContext.debug("PDFill output file existed way before expected! What the heck!!");
                }

                ApplicationContext.debug("Waiting for print to complete... " + (DateTime.Now - startTime).ToString());
                // There is no job count to watch on this path, so only the file's appearance or
                // the timeout ends the wait, polled every 100 ms. If no file arrives, the call
                // blocks for the full 150 seconds.
                while ((DateTime.Now - startTime).TotalSeconds < timeout && !System.IO.File.Exists(filePath))
                    System.Threading.Thread.Sleep(100);
                ApplicationContext.debug("PDFill print complete, time elapsed: " + (DateTime.Now - startTime).ToString());
                return System.IO.File.Exists(filePath);
            }
            catch (System.Exception ex)
            {
                ApplicationContext.log("Exception occurred in PDFill Publish: " + ex.ToString());
            }
            finally
            {
                // The registry options set above are left in place; restoring them is the separate
                // ResetPDFillRegistryValues call.
                pdfillPrintInProgress = false;
                Cursor.Current = originalCursor;
            }
            return false;
        }

        /// <summary>
        /// Asks a running instance to close and waits up to 15 seconds for cProgramIsRunning to
        /// turn false. A null or already stopped instance is a no-op, and exceptions are only
        /// logged at debug level.
        /// </summary>
        static private void TryClosePDFCreator(dynamic PDFCreator)
        {
            if (PDFCreator != null)
            {
                try
                {
                    if (!PDFCreator.cProgramIsRunning) return;
                    ApplicationContext.debug("PDFCreator Closing...");
                    DateTime startTime = DateTime.Now;
                    PDFCreator.cClose();
                    while (PDFCreator.cProgramIsRunning && (DateTime.Now - startTime).TotalSeconds < 15)
                    {
                        // DoEvents keeps the calling thread's window messages processed between
                        // the 100 ms sleeps of the wait.
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    ApplicationContext.debug("PDFCreator closed, time elapsed: " + (DateTime.Now - startTime).ToString());
                }
                catch (Exception e)
                {
                    ApplicationContext.debug("Exception closing PDFCreator: " + e.ToString());
                }
            }
        }

    }
}
