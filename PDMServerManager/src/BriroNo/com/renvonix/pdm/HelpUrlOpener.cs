/*
 * Opens help for an optional topic in one of three ways, tried in order. An online help article is
 * opened through the shell when Wininet reports a connection and the server version numbers are
 * available. Otherwise the localized or installed help file from the application context is shown.
 * Otherwise an error message appears.
 */
using BriroNo.com.renvonix.resources;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RenvonixDesignApplicationContext = com.renvonix.utils.ApplicationContext;


namespace BriroNo.com.renvonix.pdm
{
    public class HelpUrlOpener
    {
        private static Form dummyHelpParent;

        [DllImport("Wininet", CharSet = CharSet.Ansi)]
        public static extern bool InternetGetConnectedState(
            int[] lpdwFlags,
            int dwReserved);

        public static void OpenHelpChm(Control parent, String topic)
        {
            string topicAdj = null;
            if (!string.IsNullOrEmpty(topic))
            {
                // Underscores become hyphens for both the web path and the help page name, so
                // "add_user" becomes "add-user".
                topicAdj = topic.Replace('_', '-');
            }

            bool usingWeb = true;
            bool connectionPossible = InternetGetConnectedState(new int[] { 0 }, 0);
            // The server version is only fetched when a connection is reported, so offline calls
            // skip it.
            int[] version = connectionPossible ? ServerUtility.GetServerVersionNumbers() : null;
            if (usingWeb && connectionPossible && (version != null))
            {
                // The help version is one below the first version number: a version of {25, ...}
                // gives "V24".
                string helpVersion = "V" + (version[0] - 1);
                string urlBase = "https://help.pdmvendor.example/articles/#!cad-help-" + helpVersion + "/";
                string urlHelpQualified = (topicAdj == null) ? urlBase : (urlBase + topicAdj);
                Process.Start(new ProcessStartInfo()
                {
                    FileName = urlHelpQualified,
                    UseShellExecute = true
                });
                return; // done!
            }

            string helpFile = null;

            // The localized file wins over the installed one.
            helpFile = RenvonixDesignApplicationContext.LocalizedHelpFile; // may be null!
            if (helpFile == null)
            {
                helpFile = RenvonixDesignApplicationContext.InstalledHelpFile; // may be null!
            }

            if (helpFile != null)
            {
                // The form is created once and kept in the static field, so every later call
                // reuses it.
                if (null == dummyHelpParent)
                {
                    dummyHelpParent = new Form();
                }

                if (topicAdj != null)
                {
                    // With the topic "add-user", this shows the page "HTML/add-user.html".
                    Help.ShowHelp(dummyHelpParent, helpFile, HelpNavigator.Topic, "HTML/" + topicAdj + ".html");
                }
                else
                {
                    Help.ShowHelp(dummyHelpParent, helpFile);
                }
                return;
            }
            MessageBox.Show(Language.RENVONIX_HELP_NOT_AVAILABLE, Language.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
