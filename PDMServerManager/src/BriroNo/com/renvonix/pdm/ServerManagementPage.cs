/*
 * Hosts a window for running a local server service. On load it makes sure the service exists,
 * then starts two timers. One polls the service status every second and refreshes the status icon
 * and the button states. The other reloads the safes manifest every 20 seconds into the list. Each
 * button and menu item carries a Command in its Tag, and a click runs that command only when it is
 * Required and isAvailable. Validation commands write their results back through PortNumberValid
 * and DataFolderValid, and onDataLocationValidated then decides whether to auto-start, exit, reset
 * the manifest or report a port clash.
 */
using BriroNo.com.renvonix.resources;
using BriroNo.icons;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    public class ServerManagementPage : BasePage
    {
        #region Constants

        /// <summary>
        /// Status poll period in milliseconds: 1 * 1000 = 1000 ms. initUI applies it, replacing the
        /// Interval set in the layout.
        /// </summary>
        private const int STATUS_TIMER_INTERVAL = 1 * 1000;
        /// <summary>
        /// Safe list poll period: 10 * 2 * 1000 = 20000 ms, so the manifest is reread every 20
        /// seconds.
        /// </summary>
        private const int SAFE_TIMER_INTERVAL = 10 * 2 * 1000;

        #endregion

        #region Private fields

        /// <summary>
        /// True between the context menu's Opened and Closed events. While it is true,
        /// updateSafeList leaves the list untouched, so the rows are not cleared while the menu is
        /// showing.
        /// </summary>
        private bool contextMenuOpen;
        /// <summary>
        /// Column header texts. Each index also serves as the column key ("0", "1"), which
        /// updateSafeListColumnNames uses to find the column again.
        /// </summary>
        private string[] columns;
        /// <summary>
        /// Written by the data folder validation command through DataFolderValid. Read by
        /// onDataLocationValidated and by updateSafeList, which shows no safes while it is false.
        /// </summary>
        private bool dataFolderValid;
        /// <summary>
        /// Written by the port validation command through PortNumberValid. Read only by
        /// onDataLocationValidated.
        /// </summary>
        private bool portNumberValid;
        /// <summary>
        /// Raised while code, rather than the user, writes to the settings controls: during initUI
        /// and inside the UseSSL, PortNumber and DataPath setters.
        /// </summary>
        private bool insideChange;

        #endregion

        /// <summary>
        /// Owns the two timers and the tooltip, so disposing it in Dispose releases them with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label statusValueLabel;
        private ListView safeListView;
        private Timer statusTimer;
        private PictureBox statusPictureBox;
        private Timer safeMonitoringTimer;
        private MenuStrip menubarStrip;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem scheduleBackupToolStripMenuItem;
        private ToolStripMenuItem changeLanguageToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutProgramToolStripMenuItem;
        private Button restartServerBtn;
        private Button stopServerBtn;
        private Button startServerBtn;
        private Label statusNameLabel;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label dataLocationLabel;
        private TextBox dataLocationTextBox;
        private Button browseDataLocationButton;
        private Label safeLabel;
        private Label portNumberLabel;
        private NumericUpDown portNumberNumericUpDown;
        private FlowLayoutPanel flowLayoutPanel2;
        private CheckBox useHttpsCheckBox;
        private Button createNewSafeButton;
        private ToolStripMenuItem restoreSafeToolStripMenuItem;
        private ToolTip customToolTip;
        private FlowLayoutPanel flowLayoutPanel3;
        private FlowLayoutPanel flowLayoutPanel4;
        private FlowLayoutPanel flowLayoutPanel5;
        /// <summary>
        /// Only builds the controls. Texts, list columns, command wiring and timers are not set up
        /// by this constructor.
        /// </summary>
        public ServerManagementPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first, because initResources and initCustom write to the
        /// controls it creates. The commands, timers and scheduler are wired later, in OnLoad
        /// through initUI.
        /// </summary>
        public ServerManagementPage(PDMServerManagerAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            initResources();
            initCustom();
        }

        /// <summary>
        /// Re-applies all localized texts after a language change. The list columns are renamed by
        /// key, not added again, so the column count stays at two.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
            updateSafeListColumnNames();
        }

        #region Protected and Internal properties

        /// <summary>
        /// Set by the port validation command run from checkValidPortNumber.
        /// </summary>
        protected internal bool PortNumberValid
        {
            get
            {
                return portNumberValid;
            }
            set
            {
                portNumberValid = value;
            }
        }

        /// <summary>
        /// Set by the data folder validation command run from checkValidDataLocation.
        /// </summary>
        protected internal bool DataFolderValid
        {
            get
            {
                return dataFolderValid;
            }
            set
            {
                dataFolderValid = value;
            }
        }

        #endregion

        #region OnEvents

        /// <summary>
        /// Hides the tray icon for a user close, a shutdown, an exit call or Task Manager. Only a
        /// user close also shows the quit message. If the close has not been cancelled, polling and
        /// the scheduler are shut down.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (null != AppContext)
            {
                // Handle close button on form
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    if (null != AppContext)
                        AppContext.trayIcon.Visible = false;

                    MessageBox.Show(Language.QUIT_MSG, Language.APP_TITLE);
                }
                else if (e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.ApplicationExitCall ||
                    e.CloseReason == CloseReason.TaskManagerClosing)
                {
                    if (null != AppContext)
                        AppContext.trayIcon.Visible = false;
                }

                // Both timers stop before the scheduler is stopped and torn down, so no status or
                // manifest poll runs during shutdown.
                if (!e.Cancel)
                {
                    safeMonitoringTimer.Stop();
                    statusTimer.Stop();
                    Scheduler.Singleton.stop(false);
                    Scheduler.Singleton.selfDestruct();
                }
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Startup gate. With no executable path, it shows the not-found message and exits.
        /// Otherwise it runs the check-and-create service command and then looks up the service.
        /// Only if the service is found is the UI initialized; if not, the application exits
        /// without a message.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (null == AppContext)
            {
                return;
            }

            if (!string.IsNullOrEmpty(ServerUtility.PDM_EXECUTABLE_PATH))
            {
                Command checkServiceCmd = CommandFactory.Singleton.newCheckAndCreateServiceCommand(this);
                if (checkServiceCmd.isAvailable())
                {
                    checkServiceCmd.execute();
                }

                // The service is looked up by this fixed name. A null result means it still does
                // not exist after the check-and-create step.
                if (null != ServerUtility.GetPDMService("WelviZa"))
                {
                    initUI();
                    // Runs both poll handlers once immediately, so the status and safe list appear
                    // without waiting 1 s and 20 s for the first ticks.
                    statusTimer_Tick(statusValueLabel, null);
                    safeMonitoringTimer_Tick(safeListView, null);
                    return;
                }

                Application.Exit();
                return;
            }

            MessageBox.Show(ServerUtility.ServerNotFoundString, Language.APP_TITLE);
            Application.Exit();
        }

        /// <summary>
        /// The controls, after all initialization, are sized to fit the specified width. 
        /// So, the OnShown event is the appropriate stage for modifying the column widths.
        /// </summary>
        /// <param name="e">Parameter of OnShown event</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (null == AppContext)
            {
                return;
            }

            // Applies the even column split once the list has its final shown width.
            adjustSafeListViewColumnWidths();
        }

        //  The OnResize event captures instantly changing window size, which is visible.  
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (null == AppContext)
            {
                return;
            }

            adjustSafeListViewColumnWidths();
        }
        #endregion

        /// <summary>
        /// Goes through the DataPath setter, so the write happens with insideChange raised.
        /// </summary>
        protected internal void updateSafeDataLocation(string newDataLocation)
        {
            DataPath = newDataLocation;
        }

        /// <summary>
        /// Reuses the timer handler, so a manual refresh follows the same rules: skipped while the
        /// context menu is open, emptied on a null manifest or an invalid folder.
        /// </summary>
        protected internal void refreshSafeListView()
        {
            safeMonitoringTimer_Tick(safeListView, null);
        }

        /// <summary>
        /// Splits the list width evenly across its columns and takes ScaleX(2) off each. For
        /// example, 658 px with 2 columns gives 329 - ScaleX(2) per column, so the total stays just
        /// under the control width.
        /// </summary>
        private void adjustSafeListViewColumnWidths()
        {
            if (null == safeListView) return;

            var width = safeListView.Width;
            var cols = safeListView.Columns.Count;
            // Avoids dividing by zero when there are no columns, and skips the zero width a
            // control has before layout.
            if (width == 0 || cols == 0) return;
            var widthAvg = Convert.ToInt32(width / cols) - ScaleX(2);

            for (int i = 0; i < cols; i++)
            {
                safeListView.Columns[i].Width = widthAvg;
            }
        }

        /// <summary>
        /// Every text here comes from Language, so calling this again after a culture change
        /// relabels the whole window.
        /// </summary>
        private void initResources()
        {
            Text = Language.APP_TITLE;
            toolsToolStripMenuItem.Text = Language.TOOLS_MENU_TITLE;
            changeLanguageToolStripMenuItem.Text = Language.CMD_CHANGE_LANGUAGE;
            scheduleBackupToolStripMenuItem.Text = Language.SCHEDULE_BACKUPS_MENU_ITEM;
            restoreSafeToolStripMenuItem.Text = Language.CMD_RESTORE_SAFE;
            aboutProgramToolStripMenuItem.Text = Language.ABOUT_MENU_ITEM;
            helpToolStripMenuItem.Text = Language.HELP_MENU_ITEM;

            startServerBtn.Text = Language.CMD_START_SERVER;
            stopServerBtn.Text = Language.CMD_STOP_SERVER;
            restartServerBtn.Text = Language.CMD_RESTART_SERVER;

            dataLocationLabel.Text = Language.DATA_LOCATION_LABEL;
            browseDataLocationButton.Text = Language.BROWSE_BUTTON_TEXT;

            safeLabel.Text = Language.SAFE_LABEL;
            // Only the tooltip of the create-safe button is localized; its face text stays as set
            // in the layout.
            customToolTip.SetToolTip(createNewSafeButton, Language.CMD_CREATE_NEW_SAFE);
        }

        private void initCustom()
        {
            // The path can then change only through the browse command and the DataPath setter,
            // not by typing.
            dataLocationTextBox.ReadOnly = true;
            initSafeListView();
        }

        private void initUseSSLCheckBox()
        {
            bool useSSL = ServerUtility.PDMServerUseSSL;
            // Goes through the UseSSL setter so the checkbox is written with insideChange raised.
            UseSSL = useSSL;
        }

        private void initPortNumericUpDown()
        {
            int value = ServerUtility.PDMServerPortNumber;
            // A negative stored port falls back to 5000. The control's range is 0 to 65535:
            // Maximum is set in the layout and Minimum keeps its default.
            if (value < 0) value = 5000;

            PortNumber = value;
        }

        private void initDataLocationTextBox()
        {
            string value = ServerUtility.PDMServerDataLocation;
            // A null, empty or whitespace stored location is replaced by the default data path.
            if (string.IsNullOrWhiteSpace(value))
            {
                value = ServerUtility.GetDefaultDataPath();
            }

            DataPath = value;
        }

        private void initSafeListView()
        {
            // Adds the two columns keyed "0" and "1". updateSafeList builds every row with exactly
            // two cells to match this count.
            columns = new String[] {
                Language.SAFE_LIST_VIEW_COLUMN_SAFE_NAME,
                Language.SAFE_LIST_VIEW_COLUMN_SAFE_STATE
            };

            for (int i = 0; i < columns.Length; i++)
                safeListView.Columns.Add(i.ToString(), columns[i]);
        }

        private void updateSafeListColumnNames()
        {
            // Relies on initSafeListView having already added columns with keys "0" and "1"; it
            // only replaces their header text.
            columns = new String[] {
                Language.SAFE_LIST_VIEW_COLUMN_SAFE_NAME,
                Language.SAFE_LIST_VIEW_COLUMN_SAFE_STATE
            };

            for (int i = 0; i < columns.Length; i++)
                safeListView.Columns[i.ToString()].Text = columns[i];
        }

        /// <summary>
        /// Order: timers, then field values, then command wiring, then the scheduler. The timers
        /// are Windows Forms timers whose Tick runs on the UI thread, so no tick can fire before
        /// this method returns and the Tags are in place.
        /// </summary>
        private void initUI()
        {
            insideChange = true;
            try
            {
                statusTimer.Interval = STATUS_TIMER_INTERVAL;
                statusTimer.Start();

                safeMonitoringTimer.Interval = SAFE_TIMER_INTERVAL;
                safeMonitoringTimer.Start();

                initDataLocationTextBox();
                initPortNumericUpDown();
                initUseSSLCheckBox();

                setupServerOperationButtons();
                setupSafeOperationMenus();
                setupMenuBarCommands();

                initScheduler();
            }
            finally
            {
                insideChange = false;
            }
        }

        void initScheduler()
        {
            // The scheduler is bound to this page before it starts. OnFormClosing stops it and
            // calls selfDestruct.
            Scheduler.Singleton.initialize(this);
            Scheduler.Singleton.start();
        }

        void setupMenuBarCommands()
        {
            // Stores one Command per menu item in its Tag. updateMenuItems reads those Tags to
            // show or enable each item, and the click handlers read them to run the command.
            Command backupNowCmd = CommandFactory.Singleton.newScheduleBackupCommand(this);
            Command changeLanguageCmd = CommandFactory.Singleton.newChangeLanguageCommand(this);
            Command changeRestoreSafeCmd = CommandFactory.Singleton.newRestoreSafeCommand(this);
            Command helpCmd = CommandFactory.Singleton.newHelpCommand(this);
            Command aboutCmd = CommandFactory.Singleton.newAboutProgramCommand(this);

            scheduleBackupToolStripMenuItem.Tag = backupNowCmd;
            changeLanguageToolStripMenuItem.Tag = changeLanguageCmd;
            restoreSafeToolStripMenuItem.Tag = changeRestoreSafeCmd;
            helpToolStripMenuItem.Tag = helpCmd;
            aboutProgramToolStripMenuItem.Tag = aboutCmd;

            updateMenuBarItems();
        }

        /// <summary>
        /// Recomputes visibility and availability each time the menu bar is activated, so the items
        /// reflect the current server state rather than the state at startup.
        /// </summary>
        private void menubarStrip_MenuActivate(object sender, EventArgs e)
        {
            updateMenuBarItems();
        }

        /// <summary>
        ///  Update the menu, including required and available states
        /// </summary>
        void updateMenuBarItems()
        {
            if (null != menubarStrip)
                updateMenuItems(menubarStrip.Items);
        }

        /// <summary>
        /// Updates and submenus nested inside the specified item container.
        /// </summary>
        /// <param name="menuItems">Menu items</param>
        void updateMenuItems(ToolStripItemCollection menuItems)
        {
            // Walks the menu tree recursively. Only drop-down items are visited. Items without a
            // Command in their Tag, such as the top-level Tools entry, keep their state, but their
            // children are still updated.
            if (null != menuItems)
            {
                foreach (ToolStripItem item in menuItems)
                {
                    var menu = item as ToolStripDropDownItem;
                    if (null != menu)
                    {
                        Command command = item.Tag as Command;
                        if (null != command)
                        {
                            // Required decides whether the item is shown; isAvailable decides
                            // whether it can be clicked.
                            item.Visible = command.Required;
                            item.Enabled = command.isAvailable();
                        }

                        // Check for submenus
                        var subMenuItems = menu.DropDownItems;
                        updateMenuItems(subMenuItems);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches a Command to each button and sets its initial enabled state. After this,
        /// updateServerOperationButtonStatus refreshes the states on every status tick.
        /// </summary>
        void setupServerOperationButtons()
        {
            var startServerCmd = CommandFactory.Singleton.newStartServerCommand(this);
            var stopServerCmd = CommandFactory.Singleton.newStopServerCommand(this);
            var restartServerCmd = CommandFactory.Singleton.newReStartServerCommand(this);
            var changeDataLocationCmd = CommandFactory.Singleton.newChangeDataLocationCommand(this);
            var createNewSafeCmd = CommandFactory.Singleton.newCreateNewSafeCommand(this);

            startServerBtn.Tag = startServerCmd;
            stopServerBtn.Tag = stopServerCmd;
            restartServerBtn.Tag = restartServerCmd;
            browseDataLocationButton.Tag = changeDataLocationCmd;
            createNewSafeButton.Tag = createNewSafeCmd;

            startServerBtn.Enabled = startServerCmd.isAvailable();
            stopServerBtn.Enabled = stopServerCmd.isAvailable();
            restartServerBtn.Enabled = restartServerCmd.isAvailable();
            // The browse button and the path box share the availability of the
            // change-data-location command.
            browseDataLocationButton.Enabled = dataLocationTextBox.Enabled = changeDataLocationCmd.isAvailable();
            createNewSafeButton.Enabled = createNewSafeCmd.isAvailable();
        }

        #region Validation

        /// <summary>
        /// Runs port validation and then folder validation. Each command updates its own flag. With
        /// notify false the flags change silently; with notify true onDataLocationValidated acts on
        /// them.
        /// </summary>
        protected internal void doValidate(bool autoStartServer, bool notify)
        {
            checkValidPortNumber();
            checkValidDataLocation();

            if (notify)
            {
                onDataLocationValidated(autoStartServer);
            }
        }

        /// <summary>
        /// Deletes the service and then checks and creates it again, so the registration picks up
        /// the current settings. Each step runs only when its command is both Required and
        /// available.
        /// </summary>
        protected internal void registerServiceWithLatestParameters()
        {
            Command cmd = CommandFactory.Singleton.newDeleteServiceCommand(this);
            if (cmd.Required && cmd.isAvailable())
            {
                cmd.execute();
            }

            cmd = CommandFactory.Singleton.newCheckAndCreateServiceCommand(this);
            if (cmd.Required && cmd.isAvailable())
            {
                cmd.execute();
            }
        }

        void onDataLocationValidated(bool autoStartServer)
        {
            // The cases are checked in order. Both flags valid: optionally auto-start. Folder
            // invalid: prompt the user. Port invalid: reported only when the folder is valid,
            // because of the else-if chain.
            if (dataFolderValid && portNumberValid)
            {
                if (autoStartServer)
                {
                    // Auto-start happens only if the start button is currently enabled, which
                    // means the start command was available at the last status refresh.
                    if (startServerBtn.Enabled)
                    {
                        executeServerOpertionButtonCommand(startServerBtn);
                    }
                }
            }
            else if (!dataFolderValid)
            {
                // 'dataFolderValid == false' means data folder doesn't exist or access is not permitted.
                if (MessageBox.Show("Either the server data folder is missing or there is a mismatch. You can reconnect after plugging in the old data folder or create a new one." + Environment.NewLine +
                    "Click 'OK' to try again after plugging in the old data folder. The server management console will now exit." + Environment.NewLine +
                    "Click 'Cancel' to initialize a new data folder. Any previous server data will be lost."
                    , Language.APP_TITLE, MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // OK leaves the manifest alone and exits, so the user can reconnect the old
                    // data folder and relaunch.
                    Application.Exit();
                }
                else
                {
                    // Delete manifest file which is malformed.
                    FileInfo fileInfo = new FileInfo(ServerUtility.GetSafeManifestPath());
                    // Cancel removes the manifest file so a new data folder can be set up. A
                    // failed delete is ignored.
                    if (fileInfo.Exists)
                    {
                        try { fileInfo.Delete(); }
                        catch (Exception) { }
                    }
                }
            }
            else if (!portNumberValid)
            {
                // Reached only when the data folder is valid but the port check failed.
                MessageBox.Show("The port number is currently used by some other application. Please change the port number and try again.", Language.APP_TITLE);
            }
        }

        void checkValidPortNumber()
        {
            // The command is executed only when it reports itself available; otherwise
            // PortNumberValid keeps its previous value.
            var portNumberCmd = CommandFactory.Singleton.newValidatePortNumberCommand(this);
            if (portNumberCmd.isAvailable())
            {
                portNumberCmd.execute();
            }
        }

        void checkValidDataLocation()
        {
            // Also called on every safe list refresh, so DataFolderValid is re-evaluated every 20
            // seconds.
            var dataLocationCmd = CommandFactory.Singleton.newValidateDataFolderCommand(this);
            if (dataLocationCmd.isAvailable())
            {
                dataLocationCmd.execute();
            }
        }
        #endregion

        #region ContextMenu for 'safeListView'

        void setupSafeOperationMenus()
        {
            // One context menu for the safe list. Its Tag holds the list, which the Opening
            // handler checks before allowing the menu to open.
            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Tag = safeListView;
            strip.Opening += contextMenuStrip_Opening;
            strip.Opened += contextMenuStrip_Opened;
            strip.Closed += contextMenuStrip_Closed;

            var cmdList = getSafeOperationCommands();
            for (int c = 0; c < cmdList.Count; c++)
            {
                var cmd = cmdList[c];
                var menuText = getCommandMenuText(cmd);
                var menu = new ToolStripMenuItem(menuText);
                menu.Click += toolStripMenuItem_Click;
                menu.Tag = cmd;
                // These are the initial states only; contextMenuStrip_Opened recomputes them each
                // time the menu opens.
                menu.Enabled = cmd.isAvailable();
                menu.Visible = cmd.Required;

                strip.Items.Add(menu);
            }

            safeListView.ContextMenuStrip = strip;
        }

        /// <summary>
        /// Cancels opening when nothing is selected, for example after a right-click on an empty
        /// part of the list.
        /// </summary>
        void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Prevent the operation menu activated when focus is on empty region of list view.
            if (((ContextMenuStrip)sender).Tag is ListView && safeListView.SelectedItems.Count == 0)
            {
                e.Cancel = true;
            }
        }

        private void contextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            contextMenuOpen = false;
        }

        void contextMenuStrip_Opened(object sender, EventArgs e)
        {
            // Set before the loop so that a manifest refresh arriving while the menu is up leaves
            // the rows, and the safe each command points at, in place.
            contextMenuOpen = true;

            ContextMenuStrip strip = sender as ContextMenuStrip;
            if (null != strip)
            {
                var safeItems = strip.Items;
                for (int m = 0; m < safeItems.Count; m++)
                {
                    var item = safeItems[m];
                    var safeCmd = item.Tag as Command;
                    if (null != safeCmd)
                    {
                        var selectedCanBeActivated = true;

                        // If focus is on the safe list,
                        // operation commands which have safeinfo depend on the selected item in the list.
                        if (safeListView.Focused)
                        {
                            // Only SafeCommand instances receive the selected safe. Other commands
                            // just get their state refreshed.
                            var cmd = safeCmd as CommandFactory.SafeCommand;
                            if (null != cmd)
                            {
                                var selectedItems = safeListView.SelectedItems;
                                if (selectedItems.Count > 0)
                                {
                                    // MultiSelect is off in the layout, so this is the single
                                    // selected row. Its Tag is the safe object stored by
                                    // updateSafeList.
                                    var selectedItem = selectedItems[0];
                                    var safeInfo = selectedItem.Tag as PdmSafeInfo;
                                    if (null != safeInfo)
                                    {
                                        cmd.SafeInfo = safeInfo;
                                    }
                                }
                            }
                        }

                        // Availability is checked after SafeInfo is assigned, so it reflects the
                        // safe currently selected.
                        item.Enabled = selectedCanBeActivated && safeCmd.isAvailable();
                        item.Visible = safeCmd.Required;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by every context menu item. It runs the item's Command without checking Required
        /// or isAvailable, because Opened has already set the item's visibility and enabled state
        /// from them.
        /// </summary>
        void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                Command cmd = ((ToolStripMenuItem)sender).Tag as Command;
                if (null != cmd)
                    cmd.execute();
            }
        }
        #endregion

        string getCommandMenuText(Command command)
        {
            return CommandFactory.Singleton.getCommandMenuText(command);
        }

        /// <summary>
        /// Creates new command instances on each call. setupSafeOperationMenus calls it once, so
        /// the instances kept in the menu Tags persist for the window's lifetime.
        /// </summary>
        List<Command> getSafeOperationCommands()
        {
            return new List<Command>()
            {
                CommandFactory.Singleton.newBackupNowCommand(this),
                CommandFactory.Singleton.newDeactivateSafeCommand(this),
                CommandFactory.Singleton.newReactivateSafeCommand(this),
                CommandFactory.Singleton.newDeleteSafeCommand(this),
                CommandFactory.Singleton.newExportMetadataCommand(this)
            };
        }

        #region Timer Tasks

        /// <summary>
        /// The server status must be checked in a timely fashion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            // Any exception is swallowed, so a failed poll leaves the previous label, icon and
            // button states in place until the next tick.
            try
            {
                string serverStatus = ServerUtility.GetPDMServiceStatusAsString("WelviZa");
                statusValueLabel.Text = serverStatus;
                // Disposes the previous bitmap before replacing it, because a new bitmap is
                // created on every tick, once per second.
                if (null != statusPictureBox.Image)
                    statusPictureBox.Image.Dispose();

                Icon icon = getStatusIcon(serverStatus);
                statusPictureBox.Image = icon.ToBitmap();

                updateServerOperationButtonStatus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only a case-insensitive match with the running string gives green; every other status,
        /// including unknown ones, gives red.
        /// </summary>
        Icon getStatusIcon(string serverStatus)
        {
            if (serverStatus.Equals(ServerUtility.ServerRunningString, StringComparison.OrdinalIgnoreCase))
                return Resource.green;
            else
                return Resource.red;
        }

        /// <summary>
        /// The safes in the manifest list could have been changed anytime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void safeMonitoringTimer_Tick(object sender, EventArgs e)
        {
            // A failed manifest read is swallowed and leaves the list as it was.
            try
            {
                PdmServerManifest manifest = ServerUtility.GetSafesManifest();
                updateSafeList(manifest);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the list from scratch. It clears the list first, so a null manifest or an
        /// invalid data folder leaves the list empty.
        /// </summary>
        void updateSafeList(PdmServerManifest manifest)
        {
            if (contextMenuOpen)
            {
                return;
            }
            
            safeListView.Items.Clear();

            if (null == manifest)
            {
                return;
            }

            // Data folder validation should be preceding.
            checkValidDataLocation();
            // The folder check runs on each refresh, and an invalid folder hides all safes even
            // when the manifest loaded.
            if (!dataFolderValid)
                return;

            int colCount = safeListView.Columns.Count;
            foreach (var safe in manifest.Safes)
            {
                var row = new[] { safe.Name, safe.State.ToString() };
                // Each row has two cells, matching the two columns. If the column count were ever
                // different, the first row would fail this check and the list would stay empty.
                if (row.Length != colCount) return;

                var item = new ListViewItem(row);
                // The safe is kept on the row so contextMenuStrip_Opened can hand it to the
                // SafeCommand instances.
                item.Tag = safe;
                safeListView.Items.Add(item);
            }
        }
        #endregion

        #region Commands Execution
        /// <summary>
        /// Executes the command related to this event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void setBackupLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // In the layout this handler is attached to the schedule, help and about items. It
            // runs whichever Command the clicked item holds.
            executeServerOpertionButtonCommand(sender as ToolStripMenuItem);
        }
        
        private void scheduleBackupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            executeServerOpertionButtonCommand(sender as ToolStripMenuItem);
        }

        private void changeLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the change-language command held by the menu item, when it is Required and
            // available.
            executeServerOpertionButtonCommand(sender as ToolStripMenuItem);
        }

        void restoreSafeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the restore-safe command held by the menu item, when it is Required and
            // available.
            executeServerOpertionButtonCommand(sender as ToolStripMenuItem);
        }

        private void startServerBtn_MouseClick(object sender, MouseEventArgs e)
        {
            // The sender is always the button this handler is attached to, so the cast holds.
            var button = (Button)sender;
            executeServerOpertionButtonCommand(button);
        }

        private void stopServerBtn_MouseClick(object sender, MouseEventArgs e)
        {
            var button = (Button)sender;
            executeServerOpertionButtonCommand(button);
        }

        private void restartServerBtn_MouseClick(object sender, MouseEventArgs e)
        {
            var button = (Button)sender;
            executeServerOpertionButtonCommand(button);
        }

        private void browseDataLocationButton_MouseClick(object sender, MouseEventArgs e)
        {
            var button = (Button)sender;
            executeServerOpertionButtonCommand(button);
        }

        private void createNewSafeButton_MouseClick(object sender, MouseEventArgs e)
        {
            var button = (Button)sender;
            executeServerOpertionButtonCommand(button);
        }

        /// <summary>
        /// Disables the button before running its command, which blocks a second click during
        /// execution. The next status tick re-enables it from the command's availability. The cast
        /// expects setupServerOperationButtons to have stored a Command in the Tag.
        /// </summary>
        void executeServerOpertionButtonCommand(Button button)
        {
            button.Enabled = false;

            Command cmd = (Command)button.Tag;
            if (cmd.Required && cmd.isAvailable())
                cmd.execute();
        }

        /// <summary>
        /// Tolerates a missing Tag, and like the button version it runs the command only when it is
        /// Required and available.
        /// </summary>
        void executeServerOpertionButtonCommand(ToolStripMenuItem toolStripMenuItem)
        {
            Command cmd = toolStripMenuItem.Tag as Command;
            if (null != cmd)
            {
                if (cmd.Required && cmd.isAvailable())
                    cmd.execute();
            }
        }

        void updateServerOperationButtonStatus()
        {
            // A button whose Tag holds no Command is disabled rather than left in its previous
            // state.
            Command cmd = startServerBtn.Tag as Command;
            startServerBtn.Enabled = null != cmd ? cmd.isAvailable() : false;

            cmd = stopServerBtn.Tag as Command;
            stopServerBtn.Enabled = null != cmd ? cmd.isAvailable() : false;

            cmd = restartServerBtn.Tag as Command;
            restartServerBtn.Enabled = null != cmd ? cmd.isAvailable() : false;

            cmd = browseDataLocationButton.Tag as Command;
            var enabled = null != cmd ? cmd.isAvailable() : false;
            // The change-data-location command's availability gates every settings control: the
            // SSL checkbox, the port box, the path box and the browse button.
            useHttpsCheckBox.Enabled = portNumberNumericUpDown.Enabled = browseDataLocationButton.Enabled = dataLocationTextBox.Enabled = enabled;

            cmd = createNewSafeButton.Tag as Command;
            createNewSafeButton.Enabled = null != cmd ? cmd.isAvailable() : false;
        }
        #endregion

        #region Server Properties
        /// <summary>
        /// Reads and writes the checkbox directly. The setter raises insideChange for the duration
        /// of the write and clears it even if the write throws.
        /// </summary>
        protected internal bool UseSSL
        {
            get
            {
                return useHttpsCheckBox.Checked;
            }
            set
            {
                insideChange = true;
                try
                {
                    useHttpsCheckBox.Checked = value;
                }
                finally
                {
                    insideChange = false;
                }
            }
        }

        protected internal int PortNumber
        {
            get
            {
                // Whole-number cast from the control's decimal value. The layout leaves decimal
                // places at the default of zero.
                return (int)portNumberNumericUpDown.Value;
            }
            set
            {
                insideChange = true;
                try
                {
                    portNumberNumericUpDown.Value = value;
                }
                finally
                {
                    insideChange = false;
                }
            }
        }

        protected internal string DataPath
        {
            get
            {
                // Returns the read-only path box's text, which the setter fills from settings, the
                // default path or updateSafeDataLocation.
                return dataLocationTextBox.Text;
            }
            set
            {
                insideChange = true;
                try
                {
                    dataLocationTextBox.Text = value;
                }
                finally
                {
                    insideChange = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Disposing the components container releases the timers and the tooltip before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerManagementPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statusValueLabel = new System.Windows.Forms.Label();
            this.statusPictureBox = new System.Windows.Forms.PictureBox();
            this.safeListView = new System.Windows.Forms.ListView();
            this.statusNameLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.restartServerBtn = new System.Windows.Forms.Button();
            this.stopServerBtn = new System.Windows.Forms.Button();
            this.startServerBtn = new System.Windows.Forms.Button();
            this.dataLocationLabel = new System.Windows.Forms.Label();
            this.portNumberLabel = new System.Windows.Forms.Label();
            this.portNumberNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.useHttpsCheckBox = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.safeLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.createNewSafeButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.dataLocationTextBox = new System.Windows.Forms.TextBox();
            this.browseDataLocationButton = new System.Windows.Forms.Button();
            this.statusTimer = new System.Windows.Forms.Timer(this.components);
            this.safeMonitoringTimer = new System.Windows.Forms.Timer(this.components);
            this.menubarStrip = new System.Windows.Forms.MenuStrip();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleBackupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreSafeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portNumberNumericUpDown)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.menubarStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.statusValueLabel, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.statusPictureBox, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.safeListView, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.statusNameLabel, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.dataLocationLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.portNumberLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.portNumberNumericUpDown, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel4, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel5, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(684, 437);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // statusValueLabel
            // 
            this.statusValueLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusValueLabel.Location = new System.Drawing.Point(43, 400);
            this.statusValueLabel.Margin = new System.Windows.Forms.Padding(3);
            this.statusValueLabel.Name = "statusValueLabel";
            this.statusValueLabel.Size = new System.Drawing.Size(247, 23);
            this.statusValueLabel.TabIndex = 0;
            this.statusValueLabel.Text = "Status Value";
            this.statusValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusPictureBox
            // 
            this.statusPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusPictureBox.Location = new System.Drawing.Point(13, 400);
            this.statusPictureBox.Name = "statusPictureBox";
            this.statusPictureBox.Padding = new System.Windows.Forms.Padding(4);
            this.statusPictureBox.Size = new System.Drawing.Size(24, 24);
            this.statusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.statusPictureBox.TabIndex = 2;
            this.statusPictureBox.TabStop = false;
            // 
            // safeListView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.safeListView, 4);
            this.safeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.safeListView.FullRowSelect = true;
            this.safeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.safeListView.HideSelection = false;
            this.safeListView.Location = new System.Drawing.Point(13, 170);
            this.safeListView.MultiSelect = false;
            this.safeListView.Name = "safeListView";
            this.safeListView.Size = new System.Drawing.Size(658, 193);
            this.safeListView.TabIndex = 1;
            this.safeListView.UseCompatibleStateImageBehavior = false;
            this.safeListView.View = System.Windows.Forms.View.Details;
            // 
            // statusNameLabel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.statusNameLabel, 4);
            this.statusNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusNameLabel.Location = new System.Drawing.Point(13, 369);
            this.statusNameLabel.Margin = new System.Windows.Forms.Padding(3);
            this.statusNameLabel.Name = "statusNameLabel";
            this.statusNameLabel.Size = new System.Drawing.Size(658, 25);
            this.statusNameLabel.TabIndex = 5;
            this.statusNameLabel.Text = "Server Status:";
            this.statusNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.restartServerBtn);
            this.flowLayoutPanel1.Controls.Add(this.stopServerBtn);
            this.flowLayoutPanel1.Controls.Add(this.startServerBtn);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(293, 397);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(381, 30);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // startServerBtn
            // 
            this.startServerBtn.Location = new System.Drawing.Point(141, 3);
            this.startServerBtn.Name = "startServerBtn";
            this.startServerBtn.Size = new System.Drawing.Size(75, 23);
            this.startServerBtn.TabIndex = 3;
            this.startServerBtn.Text = "Start";
            this.startServerBtn.UseVisualStyleBackColor = true;
            this.startServerBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.startServerBtn_MouseClick);
            // 
            // restartServerBtn
            // 
            this.restartServerBtn.Location = new System.Drawing.Point(303, 3);
            this.restartServerBtn.Name = "restartServerBtn";
            this.restartServerBtn.Size = new System.Drawing.Size(75, 23);
            this.restartServerBtn.TabIndex = 3;
            this.restartServerBtn.Text = "Restart";
            this.restartServerBtn.UseVisualStyleBackColor = true;
            this.restartServerBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.restartServerBtn_MouseClick);
            // 
            // stopServerBtn
            // 
            this.stopServerBtn.Location = new System.Drawing.Point(222, 3);
            this.stopServerBtn.Name = "stopServerBtn";
            this.stopServerBtn.Size = new System.Drawing.Size(75, 23);
            this.stopServerBtn.TabIndex = 3;
            this.stopServerBtn.Text = "Stop";
            this.stopServerBtn.UseVisualStyleBackColor = true;
            this.stopServerBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.stopServerBtn_MouseClick);
            // 
            // dataLocationLabel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.dataLocationLabel, 4);
            this.dataLocationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLocationLabel.Location = new System.Drawing.Point(13, 67);
            this.dataLocationLabel.Margin = new System.Windows.Forms.Padding(3);
            this.dataLocationLabel.Name = "dataLocationLabel";
            this.dataLocationLabel.Size = new System.Drawing.Size(658, 25);
            this.dataLocationLabel.TabIndex = 7;
            this.dataLocationLabel.Text = "Server Data Location:";
            this.dataLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // portNumberLabel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.portNumberLabel, 4);
            this.portNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.portNumberLabel.Location = new System.Drawing.Point(13, 10);
            this.portNumberLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.portNumberLabel.Name = "portNumberLabel";
            this.portNumberLabel.Size = new System.Drawing.Size(658, 20);
            this.portNumberLabel.TabIndex = 11;
            this.portNumberLabel.Text = "Port:";
            this.portNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // portNumberNumericUpDown
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.portNumberNumericUpDown, 2);
            this.portNumberNumericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.portNumberNumericUpDown.Location = new System.Drawing.Point(13, 36);
            this.portNumberNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumberNumericUpDown.Name = "portNumberNumericUpDown";
            this.portNumberNumericUpDown.Size = new System.Drawing.Size(277, 23);
            this.portNumberNumericUpDown.TabIndex = 13;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel2, 2);
            this.flowLayoutPanel2.Controls.Add(this.useHttpsCheckBox);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(296, 36);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(375, 25);
            this.flowLayoutPanel2.TabIndex = 14;
            // 
            // useHttpsCheckBox
            // 
            this.useHttpsCheckBox.AutoSize = true;
            this.useHttpsCheckBox.Location = new System.Drawing.Point(306, 3);
            this.useHttpsCheckBox.Name = "useHttpsCheckBox";
            this.useHttpsCheckBox.Size = new System.Drawing.Size(66, 19);
            this.useHttpsCheckBox.TabIndex = 0;
            this.useHttpsCheckBox.Text = "Use SSL";
            this.useHttpsCheckBox.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel3, 3);
            this.flowLayoutPanel3.Controls.Add(this.safeLabel);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(13, 134);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(530, 30);
            this.flowLayoutPanel3.TabIndex = 16;
            // 
            // safeLabel
            // 
            this.safeLabel.Location = new System.Drawing.Point(3, 3);
            this.safeLabel.Margin = new System.Windows.Forms.Padding(3);
            this.safeLabel.Name = "safeLabel";
            this.safeLabel.Size = new System.Drawing.Size(527, 25);
            this.safeLabel.TabIndex = 10;
            this.safeLabel.Text = "Available Safes:";
            this.safeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.createNewSafeButton);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(549, 134);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(122, 30);
            this.flowLayoutPanel4.TabIndex = 17;
            // 
            // createNewSafeButton
            // 
            this.createNewSafeButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.createNewSafeButton.Location = new System.Drawing.Point(0, 3);
            this.createNewSafeButton.Name = "createNewSafeButton";
            this.createNewSafeButton.Size = new System.Drawing.Size(119, 25);
            this.createNewSafeButton.TabIndex = 15;
            this.createNewSafeButton.Text = "+ Create Safe";
            this.createNewSafeButton.UseVisualStyleBackColor = true;
            this.createNewSafeButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.createNewSafeButton_MouseClick);
            // 
            // flowLayoutPanel5
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel5, 4);
            this.flowLayoutPanel5.Controls.Add(this.dataLocationTextBox);
            this.flowLayoutPanel5.Controls.Add(this.browseDataLocationButton);
            this.flowLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(13, 98);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(658, 30);
            this.flowLayoutPanel5.TabIndex = 18;
            // 
            // dataLocationTextBox
            // 
            this.dataLocationTextBox.Location = new System.Drawing.Point(3, 3);
            this.dataLocationTextBox.Name = "dataLocationTextBox";
            this.dataLocationTextBox.Size = new System.Drawing.Size(527, 23);
            this.dataLocationTextBox.TabIndex = 8;
            // 
            // browseDataLocationButton
            // 
            this.browseDataLocationButton.Location = new System.Drawing.Point(536, 3);
            this.browseDataLocationButton.Name = "browseDataLocationButton";
            this.browseDataLocationButton.Size = new System.Drawing.Size(99, 23);
            this.browseDataLocationButton.TabIndex = 9;
            this.browseDataLocationButton.Text = "Browse";
            this.browseDataLocationButton.UseVisualStyleBackColor = true;
            this.browseDataLocationButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.browseDataLocationButton_MouseClick);
            // 
            // statusTimer
            // 
            this.statusTimer.Interval = 1000;
            this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
            // 
            // safeMonitoringTimer
            // 
            this.safeMonitoringTimer.Interval = 1000;
            this.safeMonitoringTimer.Tick += new System.EventHandler(this.safeMonitoringTimer_Tick);
            // 
            // menubarStrip
            // 
            this.menubarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsToolStripMenuItem});
            this.menubarStrip.Location = new System.Drawing.Point(0, 0);
            this.menubarStrip.Name = "menubarStrip";
            this.menubarStrip.Size = new System.Drawing.Size(684, 24);
            this.menubarStrip.TabIndex = 1;
            this.menubarStrip.Text = "menuStrip1";
            this.menubarStrip.MenuActivate += new System.EventHandler(this.menubarStrip_MenuActivate);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scheduleBackupToolStripMenuItem,
            this.changeLanguageToolStripMenuItem,
            this.restoreSafeToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.aboutProgramToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // scheduleBackupToolStripMenuItem
            // 
            this.scheduleBackupToolStripMenuItem.Name = "scheduleBackupToolStripMenuItem";
            this.scheduleBackupToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.scheduleBackupToolStripMenuItem.Text = "Schedule Backup ...";
            this.scheduleBackupToolStripMenuItem.Click += new System.EventHandler(this.setBackupLocationToolStripMenuItem_Click);
            // 
            // changeLanguageToolStripMenuItem
            // 
            this.changeLanguageToolStripMenuItem.Name = "changeLanguageToolStripMenuItem";
            this.changeLanguageToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.changeLanguageToolStripMenuItem.Text = "Change Language";
            this.changeLanguageToolStripMenuItem.Click += new System.EventHandler(this.changeLanguageToolStripMenuItem_Click);
            // 
            // restoreSafeToolStripMenuItem
            // 
            this.restoreSafeToolStripMenuItem.Name = "restoreSafeToolStripMenuItem";
            this.restoreSafeToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.restoreSafeToolStripMenuItem.Text = "Restore Safe";
            this.restoreSafeToolStripMenuItem.Click += new System.EventHandler(this.restoreSafeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.setBackupLocationToolStripMenuItem_Click);
            // 
            // aboutProgramToolStripMenuItem
            // 
            this.aboutProgramToolStripMenuItem.Name = "aboutProgramToolStripMenuItem";
            this.aboutProgramToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.aboutProgramToolStripMenuItem.Text = "About ...";
            this.aboutProgramToolStripMenuItem.Click += new System.EventHandler(this.setBackupLocationToolStripMenuItem_Click);
            // 
            // ServerManagementPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(684, 461);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.menubarStrip);
            this.Icon = Resource.renvonix_lg;
            this.MainMenuStrip = this.menubarStrip;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "ServerManagementPage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ServerManagementPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusPictureBox)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.portNumberNumericUpDown)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.menubarStrip.ResumeLayout(false);
            this.menubarStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
