/*
 * Dialog that lets the user pick a backup folder, then runs one immediate backup of the given
 * PdmSafeInfo, shows its progress and closes itself when the backup task ends. The OK handler
 * checks the path, saves its absolute form to ServerUtility.BackupLocation and awaits a
 * BackupHelper. This page is passed to that helper, which can report through UpdateProgress and
 * hand over its ZipFileHelper through the initBackupIdentifier callback. That stored helper is the
 * only state Cancel looks at: while a zip is running Cancel asks it to stop, and otherwise Cancel
 * closes the form at once.
 */
using BriroNo.icons;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

using BriroNo.com.renvonix.pdm;
using Resource = BriroNo.icons.Resource;
using ResourceLanguage = BriroNo.com.renvonix.resources.Language;

namespace BriroNo.com.renvonix.pdm
{
    public class BackupNowPage : BasePage, IProgressIndicator, IPDMServerBackup
    {
        private PdmSafeInfo safeInfo = null;
        /// <summary>
        /// Assigned only when BackupHelper invokes initBackupIdentifier; while it is null or not in
        /// progress, Cancel simply closes the dialog.
        /// </summary>
        private ZipFileHelper zipFileHelper = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label backupLocationLabel;
        private System.Windows.Forms.TextBox backupLocationTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.ProgressBar backupProgressBar;

        public BackupNowPage()
        {
            InitializeComponent();
        }

        public BackupNowPage(ServerManagementPage owner, PdmSafeInfo safeInfo)
            : base(owner.AppContext)
        {
            this.safeInfo = safeInfo;

            // Controls must exist before initResources and populateUI write to them, so this call
            // comes first; the base constructor has already registered the page for culture
            // updates.
            InitializeComponent();

            initResources();
            populateUI();
        }

        public void UpdateProgress(int percentage)
        {
            // The bar is disposed once the form closes, so a late report is dropped instead of
            // touching a disposed control; a value outside the bar's default 0 to 100 range makes
            // ProgressBar throw ArgumentOutOfRangeException.
            if (null != backupProgressBar && !backupProgressBar.IsDisposed)
            {
                backupProgressBar.Value = percentage;
            }
        }

        public PdmSafeInfo SafeInfo
        {
            get
            {
                return this.safeInfo;
            }
        }

        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        private void populateUI()
        {
            populateBackupLocation();
        }

        private void populateBackupLocation()
        {
            string backupLocation = this.backupLocationTextBox.Text;
            // Only an empty box is filled, so text the user typed is kept; right after
            // construction the box is empty and receives the stored location.
            if ((null == backupLocation) || backupLocation.Length == 0)
            {
                backupLocation = ServerUtility.BackupLocation;
                this.backupLocationTextBox.Text = backupLocation;
            }
        }

        private void initResources()
        {
            this.Text = ResourceLanguage.CMD_BACKUP_NOW;
            this.backupLocationLabel.Text = ResourceLanguage.BACKUP_LOCATION_PAGE_LABEL_TEXT;
            this.okButton.Text = ResourceLanguage.OK_BUTTON_TEXT;
            this.cancelButton.Text = ResourceLanguage.CANCEL_BUTTON_TEXT;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // While a zip is running, Cancel only requests cancellation; the form then closes
            // through the finally block in backupNow once the backup task ends.
            if (null != zipFileHelper && zipFileHelper.ProcessInProgress)
            {
                zipFileHelper.CancelZipOperation();
            }
            else
            {
                this.Close();
            }
        }

        private async void okButton_Click(object sender, EventArgs e)
        {
            if (!validateBackupLocation())
            {
                return;
            }

            // Disabled before the await so a second click cannot start a parallel backup; it is
            // not re-enabled because the form closes afterwards.
            this.okButton.Enabled = false;

            string backupLocation = backupLocationTextBox.Text;

            // construct full path to avoid problems with partially specified paths
            ServerUtility.BackupLocation = new DirectoryInfo(backupLocation).FullName;

            // The stored setting holds the absolute path, while the helper receives the text
            // exactly as typed.
            await backupNow(backupLocation);
        }

        private async Task backupNow(string backupLocation)
        {
            try
            {
                BackupHelper backupHelper = new BackupHelper(safeInfo, backupLocation, this, true, initBackupIdentifier);
                await backupHelper.backup();
            }
            finally
            {
                // Runs whether the backup completes, is cancelled or throws, so the dialog closes
                // after the task ends; an exception still propagates into the async void click
                // handler.
                this.Close();
            }


        }


        private void initBackupIdentifier(ZipFileHelper zipFileHelper)
        {
            this.zipFileHelper = zipFileHelper;
        }

        private bool validateBackupLocation()
        {
            bool bValid = true;
            try
            {
                string backupLocation = backupLocationTextBox.Text;
                // Whitespace-only text is rejected; beyond that only the DirectoryInfo
                // constructor's own checks apply, so a folder that does not exist yet passes.
                if (string.IsNullOrWhiteSpace(backupLocation))
                {
                    bValid = false;
                }
                DirectoryInfo selectedPathInfo = new DirectoryInfo(backupLocation);
            }
            catch (Exception ex)
            {
                bValid = false;
            }

            if (!bValid)
            {
                MessageBox.Show("Invalid backup location.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return bValid;
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fBrowser = new FolderBrowserDialog();
            fBrowser.Description = ResourceLanguage.BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION;
            fBrowser.ShowNewFolderButton = true;
            string currentSetPath = this.backupLocationTextBox.Text;
            try
            {
                DirectoryInfo currentPathInfo = new DirectoryInfo(currentSetPath);
                // Preselects the current folder only if it exists; a missing folder leaves the
                // dialog's default selection.
                if (currentPathInfo.Exists)
                {
                    fBrowser.SelectedPath = currentPathInfo.FullName;
                }
            }
            catch (Exception ex)
            {
                // Reached only when the text cannot form a DirectoryInfo; the dialog then starts
                // in the shared Documents folder.
                string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                fBrowser.SelectedPath = defaultPath;
            }

            // Keystrokes are queued before the modal ShowDialog call, so they are processed by
            // whichever window has focus once the dialog appears.
            SendKeys.Send("{TAB}{TAB}{RIGHT}");
            if (DialogResult.OK == fBrowser.ShowDialog())
            {
                this.backupLocationTextBox.Text = fBrowser.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.backupLocationLabel = new System.Windows.Forms.Label();
            this.backupLocationTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.backupProgressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.backupLocationLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.backupLocationTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.browseButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.backupProgressBar, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 211);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 178);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(378, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(300, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(219, 3);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // backupLocationLabel
            // 
            this.backupLocationLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.backupLocationLabel, 2);
            this.backupLocationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupLocationLabel.Location = new System.Drawing.Point(3, 0);
            this.backupLocationLabel.Name = "backupLocationLabel";
            this.backupLocationLabel.Size = new System.Drawing.Size(378, 30);
            this.backupLocationLabel.TabIndex = 1;
            this.backupLocationLabel.Text = "Backup Location:";
            this.backupLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backupLocationTextBox
            // 
            this.backupLocationTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupLocationTextBox.Location = new System.Drawing.Point(3, 33);
            this.backupLocationTextBox.Name = "backupLocationTextBox";
            this.backupLocationTextBox.Size = new System.Drawing.Size(262, 23);
            this.backupLocationTextBox.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.browseButton.Location = new System.Drawing.Point(271, 33);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(110, 24);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // backupProgressBar
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.backupProgressBar, 2);
            this.backupProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupProgressBar.Location = new System.Drawing.Point(3, 148);
            this.backupProgressBar.Name = "backupProgressBar";
            this.backupProgressBar.Size = new System.Drawing.Size(378, 24);
            this.backupProgressBar.TabIndex = 2;
            // 
            // BackupNowPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(384, 211);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "BackupNowPage";
            this.Text = "BackupNowPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
