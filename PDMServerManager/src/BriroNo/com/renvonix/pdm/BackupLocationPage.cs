/*
 * Shows the stored backup folder in a text box and lets the user type a folder or pick one with a
 * folder browser. On OK the folder is checked, created if needed and saved before the dialog
 * closes. The stored value is the absolute form of the accepted path. A refused path keeps the
 * dialog open and leaves the previous setting untouched. The texts come from the Language
 * resources and are applied again when the application's culture changes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BriroNo.com.renvonix.resources;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Dialog that sets the folder backups are written to; OK stores the full path in the
    /// manager's settings (creating the folder when it is missing).
    /// </summary>
    public class BackupLocationPage : BasePage
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button cancelButton;
        private Button okButton;
        private Label backupLocationLabel;
        private TextBox backupLocationTextBox;
        private Button browseButton;

        /// <summary>
        /// The box starts with the stored location, so OK without edits stores it again and creates
        /// the folder if it has gone missing.
        /// </summary>
        public BackupLocationPage(ServerManagementPage owner) : base(owner.AppContext)
        {
            InitializeComponent();
            initResources();
            backupLocationTextBox.Text = ServerUtility.BackupLocation;
        }

        /// <summary>
        /// Called on a culture change, so an open dialog switches its texts without being reopened.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        private void initResources()
        {
            this.Text = Language.BACKUP_LOCATION_PAGE_TITLE;
            this.backupLocationLabel.Text = Language.BACKUP_LOCATION_PAGE_LABEL_TEXT;
            this.browseButton.Text = Language.BROWSE_BUTTON_TEXT;
            this.okButton.Text = Language.OK_BUTTON_TEXT;
            this.cancelButton.Text = Language.CANCEL_BUTTON_TEXT;
        }

        /// <summary>
        /// Stores the location; an empty or unusable path is refused with a message and the
        /// stored location is left as it was.
        /// </summary>
        internal bool persistBackupLocation()
        {
            string target = backupLocationTextBox.Text;
            if (string.IsNullOrWhiteSpace(target))
            {
                MessageBox.Show(Language.BACKUP_LOCATION_PAGE_VALID_LOCATION, Language.BACKUP_LOCATION_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                // The DirectoryInfo constructor throws on a malformed path, and Create throws when
                // the folder cannot be made. Both land in the catch below, which keeps the dialog
                // open.
                DirectoryInfo location = new DirectoryInfo(target);
                if (!location.Exists)
                    location.Create();
                // FullName makes a relative entry absolute against the current directory, e.g.
                // "Backups" becomes "<current directory>\Backups". The stored value then does not
                // depend on the current directory when a backup runs.
                ServerUtility.BackupLocation = location.FullName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Language.BACKUP_LOCATION_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A refused path leaves the dialog open so the entry can be corrected.
            if (persistBackupLocation())
            {
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fBrowser = new FolderBrowserDialog();
            fBrowser.Description = Language.BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION;
            fBrowser.ShowNewFolderButton = true;
            try
            {
                // An empty or malformed box makes this constructor throw, and the catch starts the
                // browser in Common Documents instead. A well-formed but missing folder leaves the
                // browser at its default start.
                DirectoryInfo currentPathInfo = new DirectoryInfo(this.backupLocationTextBox.Text);
                if (currentPathInfo.Exists)
                {
                    fBrowser.SelectedPath = currentPathInfo.FullName;
                }
            }
            catch (Exception)
            {
                fBrowser.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            }
            // Cancelling the browser leaves the typed text unchanged.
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

        /// <summary>
        /// Row 0 holds the label, row 1 the box and the Browse button, row 2 stretches and row 3
        /// holds the buttons. The button flow runs right to left, so Cancel, added first, sits at
        /// the right edge with OK to its left.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.backupLocationLabel = new System.Windows.Forms.Label();
            this.backupLocationTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.backupLocationLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.backupLocationTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.browseButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 131);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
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
            this.backupLocationLabel.Name = "backupLocationLabel";
            this.backupLocationLabel.TabIndex = 3;
            this.backupLocationLabel.Text = "Backup Location:";
            this.backupLocationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backupLocationTextBox
            // 
            this.backupLocationTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupLocationTextBox.Name = "backupLocationTextBox";
            this.backupLocationTextBox.TabIndex = 0;
            // 
            // browseButton
            // 
            this.browseButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(110, 24);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // BackupLocationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(384, 131);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(400, 170);
            this.Name = "BackupLocationPage";
            this.Text = "BackupLocationPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
