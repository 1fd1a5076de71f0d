/*
 * Runs a Windows Forms dialog that takes a new safe name and, optionally, a metadata file to
 * import, checks both, and asks the server to create the safe. Ticking the checkbox enables the
 * file path box and Browse, and Browse fills that path from a file dialog. OK trims and validates
 * the name and checks that the file exists. It then copies the file to a GUID-named temp file and
 * posts the name in the query string with a JSON body of the import flag and temp path. Afterwards
 * it deletes the temp copy and maps the response status to a message. After a successful create it
 * closes and asks the owner page to refresh its safe list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using System.Xml;
using BriroNo.com.renvonix.resources;

namespace BriroNo.com.renvonix.pdm
{
    public class CreateSafePage : BasePage
    {
        /// <summary>
        /// Only the owner-taking constructor sets this; the success path of okBtn_MouseClick calls
        /// refreshSafeListView on it, so it is null after the parameterless constructor.
        /// </summary>
        private ServerManagementPage owner;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label safeNameLabel;
        private TextBox safeNameTextBox;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button cancelBtn;
        private Button okBtn;
        private CheckBox importMetadataCheckbox;
        private TextBox metadataFileTextBox;
        private Button browseButton;

        public CreateSafePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// initResources must run after InitializeComponent because it writes text onto controls
        /// that InitializeComponent creates.
        /// </summary>
        public CreateSafePage(ServerManagementPage owner) : base(owner.AppContext)
        {
            this.owner = owner;
            InitializeComponent();
            initResources();

        }

        /// <summary>
        /// Only the title, name label and OK/Cancel texts are localized; the checkbox and Browse
        /// keep their designer text.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        private void initResources()
        {
            this.Text = Language.CREATE_NEW_SAFE_PAGE_TITLE;

            safeNameLabel.Text = Language.CREATE_NEW_SAFE_LABEL;
            okBtn.Text = Language.OK_BUTTON_TEXT;
            cancelBtn.Text = Language.CANCEL_BUTTON_TEXT;
        }

        /// <summary>
        /// The designer starts the path box and Browse disabled, matching the unchecked default, so
        /// this handler keeps the three controls in step.
        /// </summary>
        private void importMetadataCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            bool enabled = importMetadataCheckbox.Checked;
            metadataFileTextBox.Enabled = enabled;
            browseButton.Enabled = enabled;

            // - clear any existing settings if don't want to import metadata
            if (!enabled)
            {
                metadataFileTextBox.Text = string.Empty;
            }
        }

        private void cancelBtn_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // Common Documents is the fallback start folder; any exception from parsing
            // ServerUtility.ExportMetadataLocation is swallowed so the fallback stays.
            string initialDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

            // - try to parse path from where exported metadata was saved for initial dir path
            try
            {
                FileInfo exportedMetaDataFile = new FileInfo(ServerUtility.ExportMetadataLocation);
                if(exportedMetaDataFile.Directory.Exists)
                {
                    initialDirPath = exportedMetaDataFile.Directory.FullName;
                }
            }
            catch(Exception)
            {
            }

            OpenFileDialog metadataFileDialog = new OpenFileDialog();
            metadataFileDialog.Title = Language.CREATE_NEW_SAFE_PAGE_LOCATION_DESCRIPTION;
            metadataFileDialog.DefaultExt = ".AD_PDM_METADATA";
            metadataFileDialog.Filter = "Renvonix Design PDM Metadata File|*.AD_PDM_METADATA";
            metadataFileDialog.InitialDirectory = initialDirPath;

            // - move paused focus away from the directory tree interface and to the right button
            SendKeys.Send("{TAB}{TAB}{RIGHT}");
            // The path box changes only when the dialog returns OK; cancelling keeps any earlier
            // path.
            if (metadataFileDialog.ShowDialog() == DialogResult.OK)
            {
                metadataFileTextBox.Text = metadataFileDialog.FileName;
            }
        }

        /// <summary>
        /// The trimmed name is used both for validation and in the request URL, so leading or
        /// trailing spaces never reach the server.
        /// </summary>
        private async void okBtn_MouseClick(object sender, MouseEventArgs e)
        {
            string newSafeName = safeNameTextBox.Text;
            newSafeName = newSafeName.Trim();

            if (!validateNewSafeName(newSafeName))
            {
                return;
            }

            bool shouldImportMetadata = importMetadataCheckbox.Checked;
            string metadataFilePath = metadataFileTextBox.Text;
            if (!validateMetadataFile(shouldImportMetadata, metadataFilePath))
            {
                return;
            }

            // - we want to copy the selected metadata file to the temp directory,
            // - this way the server can move it to the appropriate directory and name,
            // - rather than trying to deal whatever name the user selected.
            string tempMetadataFilePath = string.Empty;
            FileInfo tempMetadataFileInfo = null;
            if (shouldImportMetadata)
            {
                try
                {
                    FileInfo desiredMetadataFileInfo = new FileInfo(metadataFilePath);
                    // GetTempPath ends with a directory separator, so plain concatenation gives
                    // the temp folder plus "<guid>.AD_PDM_METADATA", and the new GUID keeps each
                    // copy's name distinct.
                    tempMetadataFilePath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".AD_PDM_METADATA";
                    tempMetadataFileInfo = new FileInfo(tempMetadataFilePath);

                    File.Copy(desiredMetadataFileInfo.FullName, tempMetadataFileInfo.FullName, true);
                }
                catch (Exception)
                {
                    MessageBox.Show(Language.CREATE_NEW_SAFE_TEMP_METADATA_FILE_FAILED, Language.CREATE_NEW_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            HttpClient client = ServerUtility.HttpClient;
            string host = ServerUtility.GetServerHost();

            // With an empty host the whole request block is skipped, no message is shown and the
            // dialog stays open.
            if (!String.IsNullOrEmpty(host))
            {
                string createSafeUrl = host + "CreateNewSafe?safeName=" + newSafeName;

                // - setup the server with which app to run (keep it simple by just passing the path to the selecting metadata file)
                var content = new StringContent(JsonSerializer.Serialize(
                    new KeyValuePair<bool, string>(shouldImportMetadata, tempMetadataFilePath)), Encoding.UTF8, "application/json");

                bool safeCreated = false;
                // Starting at OK means a thrown PostAsync leaves safeCreated false with status OK,
                // which falls through to the generic failure branch.
                System.Net.HttpStatusCode exitStatus = System.Net.HttpStatusCode.OK;
                try
                {
                    HttpResponseMessage response = await client.PostAsync(createSafeUrl, content);
                    exitStatus = response.StatusCode;
                    safeCreated = response.IsSuccessStatusCode;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The temp copy is deleted as soon as the request finishes or fails, so the
                    // server has to take the file during the call itself.
                    if(tempMetadataFileInfo != null && tempMetadataFileInfo.Exists)
                    {
                        tempMetadataFileInfo.Delete();
                    }
                }
                if (safeCreated)
                {
                    // 201 Created is still a success here but shows the warning that the safe was
                    // made while the import failed; every other 2xx code shows the plain success
                    // message.
                    if(exitStatus == System.Net.HttpStatusCode.Created)
                    {
                        MessageBox.Show(Language.CREATE_NEW_SAFE_SUCCESS_IMPORT_METADATA_FAILED, Language.CREATE_NEW_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(Language.CREATE_NEW_SAFE_SUCCESS_MSG, Language.CREATE_NEW_SAFE_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    this.Close();
                    this.owner.refreshSafeListView();
                }
                else if(exitStatus == System.Net.HttpStatusCode.Conflict )
                {
                    MessageBox.Show(Language.CREATE_NEW_SAFE_DUPLICATE_NAME_MSG, Language.ERROR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(Language.CREATE_NEW_SAFE_FAILURE_MSG, Language.ERROR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Returns true without checking anything when not importing. A path that parses but names
        /// no existing file returns false without a message; only an exception from FileInfo shows
        /// the warning.
        /// </summary>
        private bool validateMetadataFile(bool importMetadata, string metadataFilePath)
        {
            if(!importMetadata)
            {
                return true;
            }
            try
            {
                FileInfo metadataFileInfo = new FileInfo(metadataFilePath);
                return metadataFileInfo.Exists;
            }
            catch(Exception)
            {
                System.Windows.Forms.MessageBox.Show(Language.CREATE_NEW_SAFE_INVALID_METADATA_FILE, Language.CREATE_NEW_SAFE_PAGE_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Rejects blank names, then requires that the name with every plain space removed is a
        /// valid XML name. Last, it rejects a leading or trailing dot. For example "My Safe"
        /// becomes "MySafe" and passes, "1Safe" fails because an XML name cannot start with a
        /// digit, "a/b" fails on the slash, and "Safe." passes the XML check but is caught by the
        /// dot rule.
        /// </summary>
        private bool validateNewSafeName(string newSafeName)
        {
            bool valid = true;
            // - we can't allow empty or whitespace
            if (string.IsNullOrWhiteSpace(newSafeName))
            {
                valid = false;
            }

            // - test for valid XML name.  XML name validates against non-xml characters necessary for system usage (such as the system's path separator)
            if (valid)
            {
                const string invalidSpaceString = " ";
                // Only U+0020 is exempted, so a tab or other whitespace inside the name still
                // fails VerifyName.
                string[] exceptions = { invalidSpaceString };

                string tempSafeName = newSafeName.Clone() as string;
                for (int excepIndex = 0; excepIndex < exceptions.Length; excepIndex++)
                {
                    tempSafeName = removeExceptionCharacters(tempSafeName, exceptions[excepIndex]);
                }

                try
                {
                    XmlConvert.VerifyName(tempSafeName);
                }
                catch (XmlException)
                {
                    valid = false;
                }
            }

            // - can't start or end with a '.'
            if (valid)
            {
                if (newSafeName.StartsWith(".") || newSafeName.EndsWith("."))
                {
                    valid = false;
                }
            }

            if (!valid)
            {
                System.Windows.Forms.MessageBox.Show(Language.CREATE_NEW_SAFE_NAME_INVALID_MSG,Language.CREATE_NEW_SAFE_PAGE_TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return valid;
        }

        /// <summary>
        /// Replace removes every occurrence, not just the first.
        /// </summary>
        private string removeExceptionCharacters(string name, string charString)
        {
            return name.Replace(charString, string.Empty);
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
        /// Six rows: four fixed 30px rows, a filler row taking the rest and a 36px button row.
        /// Cancel is added first to the right-to-left flow panel, so it sits rightmost with OK to
        /// its left.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.safeNameLabel = new Label();
            this.safeNameTextBox = new TextBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.cancelBtn = new Button();
            this.okBtn = new Button();
            this.importMetadataCheckbox = new CheckBox();
            this.metadataFileTextBox = new TextBox();
            this.browseButton = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.safeNameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.safeNameTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.importMetadataCheckbox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.metadataFileTextBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.browseButton, 1, 3);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new Size(484, 261);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // safeNameLabel
            // 
            this.safeNameLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.safeNameLabel, 2);
            this.safeNameLabel.Dock = DockStyle.Fill;
            this.safeNameLabel.Location = new Point(3, 0);
            this.safeNameLabel.Name = "safeNameLabel";
            this.safeNameLabel.Size = new Size(478, 30);
            this.safeNameLabel.TabIndex = 0;
            this.safeNameLabel.Text = "New Safe Name:";
            this.safeNameLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // safeNameTextBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.safeNameTextBox, 2);
            this.safeNameTextBox.Dock = DockStyle.Fill;
            this.safeNameTextBox.Location = new Point(3, 33);
            this.safeNameTextBox.Name = "safeNameTextBox";
            this.safeNameTextBox.Size = new Size(478, 23);
            this.safeNameTextBox.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Controls.Add(this.cancelBtn);
            this.flowLayoutPanel1.Controls.Add(this.okBtn);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(3, 228);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(478, 30);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new Point(400, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(75, 23);
            this.cancelBtn.TabIndex = 0;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.MouseClick += new MouseEventHandler(this.cancelBtn_MouseClick);
            // 
            // okBtn
            // 
            this.okBtn.Location = new Point(319, 3);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new Size(75, 23);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.MouseClick += new MouseEventHandler(this.okBtn_MouseClick);
            // 
            // importMetadataCheckbox
            // 
            this.importMetadataCheckbox.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.importMetadataCheckbox, 2);
            this.importMetadataCheckbox.Dock = DockStyle.Fill;
            this.importMetadataCheckbox.Location = new Point(3, 63);
            this.importMetadataCheckbox.Name = "importMetadataCheckbox";
            this.importMetadataCheckbox.Size = new Size(478, 24);
            this.importMetadataCheckbox.TabIndex = 3;
            this.importMetadataCheckbox.Text = "Import Existing Metadata";
            this.importMetadataCheckbox.UseVisualStyleBackColor = true;
            this.importMetadataCheckbox.CheckedChanged += new EventHandler(this.importMetadataCheckbox_CheckedChanged);
            // 
            // metadataFileTextBox
            // 
            this.metadataFileTextBox.Dock = DockStyle.Fill;
            this.metadataFileTextBox.Enabled = false;
            this.metadataFileTextBox.Location = new Point(3, 93);
            this.metadataFileTextBox.Name = "metadataFileTextBox";
            this.metadataFileTextBox.Size = new Size(357, 23);
            this.metadataFileTextBox.TabIndex = 4;
            // 
            // browseButton
            // 
            this.browseButton.Dock = DockStyle.Fill;
            this.browseButton.Enabled = false;
            this.browseButton.Location = new Point(366, 93);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(115, 24);
            this.browseButton.TabIndex = 5;
            this.browseButton.Text = "Browse";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // CreateSafePage
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(484, 261);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new Size(500, 300);
            this.Name = "CreateSafePage";
            this.Text = "CreateSafePage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
