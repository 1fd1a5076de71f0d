using System;
using System.Globalization;
using System.Resources;
using System.Diagnostics;
using Microsoft.Win32;

namespace com.renvonix.executive
{
    /// <summary>
    /// Instances of this class can open a URL in the user's favorite browser.
    /// </summary>
    public sealed class UrlOpener
    {
        /// <summary>
        /// Uses Microsoft's ShellExecuteEx function to open the URL
        /// in the user's configured browser. (IE or whatever).
        /// </summary>
        /// <param name="url">The url to browse to.</param>
        public static void open(string url)
        {
            // A null, empty or whitespace-only URL is ignored and no process is started.
            if (null != url && url.Trim().Length > 0)
            {
                ProcessStartInfo si = new ProcessStartInfo();
                si.FileName = url;
                // Must be true so that the shell opens the URL with its registered handler rather
                // than treating it as an executable path.
                si.UseShellExecute = true;
                Process.Start(si);
            }
        }

        /// <summary>
        /// Returns the browser executable named by the .html file association, or null. Arguments
        /// that come before a quoted "%1" are appended to parameterOut[0], so the array must have
        /// at least one element.
        /// </summary>
        private static string locateBrowserFile(string[] parameterOut)
        {
            /* extracted from the registry:
             * 	[HKEY_CLASSES_ROOT\.html] 
             *		@="htmlfile"
             * [HKEY_CLASSES_ROOT\htmlfile\shell\open\command]
             * @="\"C:\\Program Files\\Internet Explorer\\IEXPLORE.EXE\" -nohome"
             */
            string extension = ".html";
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension, false);
            if (null != key)
            {
                // The default value names the handler class, such as "htmlfile".
                object ext = key.GetValue(null); // null to get the default value
                if (null != ext)
                {
                    key.Close();
                    string subKey = (string)ext;
                    subKey += @"\shell\open\command";
                    key = Registry.ClassesRoot.OpenSubKey(subKey, false);
                    if (null != key)
                    {
                        object value = key.GetValue(null);
                        if (value is string && null != value)
                        {
                            key.Close();
                            // don't want Unicode for now
                            string cmd = (string)value;
                            // The command is lowercased, so the returned path and any parameters
                            // are lowercase.
                            cmd = cmd.ToLower(CultureInfo.InvariantCulture);
                            int pos = cmd.IndexOf(".exe");
                            // Example from the registry value above: name is the quoted path up to
                            // "iexplore.exe", and the result drops the leading quote. The
                            // parameters are the closing quote plus " -nohome". With no "%1"
                            // present, parameterOut stays unchanged.
                            if (pos != -1 && ((cmd.IndexOf(".exe") + 4) <= cmd.Length))
                            {
                                string name = cmd.Substring(0, pos + 4);
                                // may be enclosed in quotes
                                bool hasQuotes = name.StartsWith("\"");
                                // Only the leading quote is removed. The closing quote stays at
                                // the start of parameters.
                                string result = name.Substring(hasQuotes ? 1 : 0,
                                    name.Length - (hasQuotes ? 1 : 0));
                                string parameters = cmd.Substring(name.Length);
                                if (parameters.Length > 0)
                                {
                                    // Example: the parameters `" -nohome "%1"` give a location of
                                    // 10, and " -nohome " (with its spaces) is appended.
                                    int location = parameters.IndexOf("\"%1\"");
                                    if (-1 != location)
                                    {
                                        hasQuotes = parameters.StartsWith("\"");
                                        parameterOut[0] += parameters.Substring(hasQuotes ? 1 : 0,
                                            location - (hasQuotes ? 1 : 0));
                                    }
                                }
                                return result;
                            }
                        }
                        key.Close();
                    }
                }
            }
            // Reached when a key or value is missing, the command is not a string, or it contains
            // no ".exe".
            return null;
        }
    }
}
