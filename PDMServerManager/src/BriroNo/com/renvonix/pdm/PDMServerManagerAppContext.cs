/*
 * Runs the server manager as a system tray application: the constructor applies the configured UI
 * culture, then builds a tray icon whose menu can show or hide the main form or quit. A right
 * click relabels the menu items in the current culture and enables each according to whether the
 * main form is visible. setCurrentCulture looks up the configured three-letter language, makes it
 * the default UI culture and asks each registered localizable that is not disposed to refresh
 * itself. addLocalizable and removeLocalizable maintain that registration list.
 */
using BriroNo.com.renvonix.resources;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    public class PDMServerManagerAppContext : ApplicationContext
    {
        internal NotifyIcon trayIcon;

        /// <summary>
        /// Objects told to refresh when the culture changes; addLocalizable keeps out duplicates
        /// and Dispose empties the list.
        /// </summary>
        internal List<ICultureUpdate> localizables;

        public PDMServerManagerAppContext()
        {
            // The list must exist before setCurrentCulture runs, because that method iterates it;
            // here it is still empty, so only the default UI culture is set.
            localizables = new List<ICultureUpdate>();
            this.setCurrentCulture();

            // Initialize Tray Icon
            trayIcon = new NotifyIcon()
            {
                Icon = BriroNo.icons.Resource.renvonix_lg,
                ContextMenuStrip = new ContextMenuStrip(),
                Visible = true,
                Text = Language.APP_TITLE
            };

            // The order of these three items fixes indexes 0, 1 and 2, which
            // refreshTrayIconCommands relabels by position.
            trayIcon.ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem(Language.SHOW_CONSOLE, null, show),
                new ToolStripMenuItem(Language.HIDE_CONSOLE, null, hide),
                new ToolStripMenuItem(Language.QUIT, null, quit),
            });

            trayIcon.MouseDoubleClick += new MouseEventHandler(trayIcon_MouseDoubleClick);
            trayIcon.MouseClick += new MouseEventHandler(TrayIcon_MouseClick);
        }
        private void TrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks refresh the items, so their labels and enabled states are current
            // when the context menu opens.
            if (e.Button == MouseButtons.Right)
            {
                refreshTrayIconCommands();
            }
        }

        private void refreshTrayIconCommands()
        {
            ToolStripItemCollection menuItems = trayIcon.ContextMenuStrip.Items;
            menuItems[0].Text = Language.SHOW_CONSOLE;
            menuItems[1].Text = Language.HIDE_CONSOLE;
            menuItems[2].Text = Language.QUIT;
            // Relabeling must come before this loop, since checkEnabled compares each item's text
            // with the current culture's strings; for example, while the main form is hidden, Show
            // is enabled and Hide is disabled.
            foreach (ToolStripItem item in menuItems)
            {
                item.Enabled = checkEnabled(item.Text);
            }
        }

        /// <summary>
        /// Menu items are matched by their displayed text. The items are relabeled in the current
        /// culture before each refresh, so they still match after a culture change.
        /// </summary>
        private bool checkEnabled(string toolStripItemText)
        {
            if (Language.SHOW_CONSOLE.Equals(toolStripItemText))
            {
                return !MainForm.Visible;
            }
            else if (Language.HIDE_CONSOLE.Equals(toolStripItemText))
            {
                return MainForm.Visible;
            }
            else if (Language.QUIT.Equals(toolStripItemText))
            {
                return true;
            }
            // An item whose text matches none of the three strings is disabled.
            return false;
        }

        void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MainForm.Show();
            MainForm.WindowState = FormWindowState.Normal;
        }

        protected override void OnMainFormClosed(object sender, System.EventArgs e)
        {
            // When the main window closes, make sure that the tray icon goes away too.
            base.OnMainFormClosed(sender, e);
            trayIcon.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The icon is hidden before its reference is dropped, so it does not stay in the
                // notification area.
                trayIcon.Visible = false;
                trayIcon = null;
                localizables.Clear();
            }

            base.Dispose(disposing);
        }

        void show(object sender, System.EventArgs e)
        {
            MainForm.Show();
            MainForm.WindowState = FormWindowState.Normal;
        }

        void hide(object sender, System.EventArgs e)
        {
            MainForm.Hide();
            // The icon stays visible so the console can be reopened from the tray after the window
            // is hidden.
            trayIcon.Visible = true;
        }

        void quit(object sender, System.EventArgs e)
        {
            // The message box blocks until it is dismissed, so the icon is hidden and the
            // application exits only afterwards.
            MessageBox.Show(Language.QUIT_MSG, Language.APP_TITLE);
            trayIcon.Visible = false;
            Application.Exit();
        }

        internal void setCurrentCulture()
        {
            try
            {
                string threeLetterISOLanguageName = ServerUtility.AppLanguage;
                var cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
                // The first culture whose three-letter ISO name matches is chosen; if none
                // matches, the UI culture and all localizables are left unchanged.
                var userCulture = cultures.Where(x => x.ThreeLetterISOLanguageName.Equals(threeLetterISOLanguageName)).FirstOrDefault();

                if (userCulture != null)
                {
                    System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = userCulture;
                    foreach (ICultureUpdate localizable in localizables)
                    {
                        // Disposed localizables are skipped but stay registered until
                        // removeLocalizable is called.
                        if (!localizable.IsPageDisposed)
                        {
                            localizable.UpdateCurrentUICulture();
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure, including one thrown by a localizable's update, is only written to
                // the console, and localizables after the failing one are not updated.
                System.Console.WriteLine("Exception while setting current culture. Exception: " + e.Message);
            }
        }

        internal void addLocalizable(ICultureUpdate localizable)
        {
            if (!localizables.Contains(localizable))
            {
                localizables.Add(localizable);
            }
        }

        internal void removeLocalizable(ICultureUpdate localizable)
        {
            localizables.Remove(localizable);
        }
    }
}
