using System;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Starts the tray application: the context owns the tray icon and the server management page
    /// is its main form.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PDMServerManagerAppContext appContext = new PDMServerManagerAppContext();
            appContext.MainForm = new ServerManagementPage(appContext);
            Application.Run(appContext);
        }
    }
}
