/*
 * Reads three interop switches from the InterOp subkey under the application's current-user
 * registry key. Each public static field is computed once, when the class initializes, so a
 * registry edit made later is seen only by a new process.
 */
using Microsoft.Win32;
using System;

namespace com.renvonix.utils {
    public class InterOpHelper {
        private const string REG_YES = "Yes";
        private const string REG_NO = "No";
        private const string INTEROP_REG_KEY = "InterOp";
        private const string INTEROP_SUBKEY_IMPORT = "Use Legacy STEP Importer";
        private const string INTEROP_SUBKEY_EXPORT = "Use Legacy STEP Exporter";
        private const string INTEROP_SUBKEY_DEBUG_IMPORT_EXPORT = "Debug Import Export";

        public static readonly bool USE_LEGACY_STP_IMPORT = UseLegacySTPImport;
        public static readonly bool USE_LEGACY_STP_EXPORT = UseLegacySTPExport;
        public static readonly bool DEBUG_IMPORT_EXPORT = DebugImportExport;

        /// <summary>
        /// Returns true only when the import value reads "Yes" in any letter case. A missing key or
        /// value gives false, and so does any exception, which is logged first.
        /// </summary>
        private static Boolean UseLegacySTPImport {
            get {
                try {
                    RegistryKey interopKey = ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(true).OpenSubKey(INTEROP_REG_KEY, true);
                    if (interopKey == null) {
                        return false;
                    }
                    if (REG_YES.ToUpper().Equals(interopKey.GetValue(INTEROP_SUBKEY_IMPORT, REG_NO).ToString().ToUpper())) {
                        return true;
                    }
                } catch (Exception e) {
                    ApplicationContext.logException(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Defaults the other way: returns true unless the export value reads "No" in any letter
        /// case, so a missing key or value, or a logged exception, gives true.
        /// </summary>
        private static Boolean UseLegacySTPExport {
            get {
                try {
                    RegistryKey interopKey = ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(true).OpenSubKey(INTEROP_REG_KEY, true);
                    if (interopKey == null) {
                        return true;
                    }
                    if (REG_NO.ToUpper().Equals(interopKey.GetValue(INTEROP_SUBKEY_EXPORT, REG_YES).ToString().ToUpper())) {
                        return false;
                    }
                } catch (Exception e) {
                    ApplicationContext.logException(e);
                }
                return true;
            }
        }

        /// <summary>
        /// Follows the same rule as the legacy import switch, applied to the debug value.
        /// </summary>
        private static Boolean DebugImportExport {
            get {
                try {
                    RegistryKey interopKey = ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(true).OpenSubKey(INTEROP_REG_KEY, true);
                    if (interopKey == null) {
                        return false;
                    }
                    if (REG_YES.ToUpper().Equals(interopKey.GetValue(INTEROP_SUBKEY_DEBUG_IMPORT_EXPORT, REG_NO).ToString().ToUpper())) {
                        return true;
                    }
                } catch (Exception e) {
                    ApplicationContext.logException(e);
                }
                return false;
            }
        }
    }
}
