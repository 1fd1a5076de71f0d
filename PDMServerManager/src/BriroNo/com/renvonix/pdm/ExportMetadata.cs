using BriroNo.com.renvonix.resources;
using Microsoft.Data.Sqlite;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Class responsible for exporting PDM metadata.
    /// </summary>
    public class ExportMetadata : BasePage
    {
        private ServerManagementPage owner;
        private string lastSavedExportMetadataLocation;
        private string tempDBLocation;
        private string safeInfoGuid;
        private SqliteConnection conn;

        ///<summary>
        /// Default Constructor. 
        /// Do not use this.
        ///</summary>
        public ExportMetadata()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Non default constructor, user interface the ui export metadata. This page allows the user to select a path, the path can have a file name including the file extension ".AD_PDM_METADATA".
        /// When OK button is presed a file with the name specified in the path textbox is created on the specified path, if not file name is specified the file exports with the following default name: "PDMName_metadata_export_VXX.AD_PDM_METADATA"
        /// </summary>
        /// <param name="owner">The Serve Management Page instance.</param>
        public ExportMetadata(ServerManagementPage owner,string safeInfoGuid) :
            base(owner.AppContext)
        {
            this.owner = owner;
            // GetTempPath ends with a directory separator, so plain string concatenation with the
            // folder name gives a valid path.
            this.tempDBLocation = Path.GetTempPath();
            this.safeInfoGuid = safeInfoGuid;
            InitializeComponent();
            initResources();
            initUI();
        }

        /// <summary>
        /// Updates the culture of this view with the current user setting.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        /// <summary>
        /// Init the resources of the UI
        /// </summary>
        private void initResources()
        {
            this.Text = Language.EXPORT_METADATA_PAGE_TITLE;
            this.browseBtn.Text = Language.BROWSE_BUTTON_TEXT;
        }

        /// <summary>
        /// Init components of UI
        /// </summary>
        private void initUI()
        {
            // The box is read-only to the user; the path can only be changed through the browse
            // dialog.
            this.locationTextBox.Enabled = false;
            lastSavedExportMetadataLocation = ServerUtility.ExportMetadataLocation;
            if (!string.IsNullOrWhiteSpace(lastSavedExportMetadataLocation))
            {
                this.locationTextBox.Text = lastSavedExportMetadataLocation;
            }
        }

        /// <summary>
        /// Event handler for Click event associated to the browse button. 
        /// This opens a dialog for navigating the local file system and select a file location
        /// </summary>
        /// <param name="sender">The InitialConfigPage component associated to the click event.</param>
        ///  <param name="e">Contextual information for the event.</param>
        private void browseBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "Renvonix Design PDM Metadata File|*.AD_PDM_METADATA";
            fileDialog.DefaultExt = ".AD_PDM_METADATA";
            fileDialog.CheckFileExists = false;
            fileDialog.CheckPathExists = false;

            string location = this.locationTextBox.Text;
            string commonDocs = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            try
            {
                // An empty or malformed location throws and the dialog falls back to the common
                // documents folder.
                FileInfo fileInfo = new FileInfo(location);
                commonDocs = fileInfo.Directory.FullName;
            }
            catch (Exception)
            {

            }

            fileDialog.InitialDirectory = commonDocs;
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                this.locationTextBox.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// Event handler for Click event associated to the OK Level button. 
        /// This method prepares and export the metadata.
        /// </summary>
        /// <param name="sender">The Install page component associated to the click event.</param>
        /// <param name="eventArgs">Contextual information for the event.</param>
        private void OkBtn_Click(object sender, EventArgs eventArgs)
        {
            string userInputFilePath = this.locationTextBox.Text;
            FileInfo metadataFileInfo = null;

            try
            {
                string errorMsg = string.Empty;
                this.validateFilePathAndName(userInputFilePath, out errorMsg);

                if (!string.IsNullOrEmpty(errorMsg))
                {
                    MessageBox.Show(errorMsg, Language.EXPORT_METADATA_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The extension is matched case-sensitively and anywhere in the path; everything
                // after its first occurrence is dropped, so "a.AD_PDM_METADATA.bak" becomes
                // "a.AD_PDM_METADATA".
                int extensionPosition = userInputFilePath.IndexOf(".AD_PDM_METADATA");
                if (extensionPosition > -1)
                {
                    string customName = userInputFilePath.Substring(0, extensionPosition);
                    string customFilename = new FileInfo(customName).Name;
                    // A path that is only the extension, like "C:\x\.AD_PDM_METADATA", has an
                    // empty name and is rejected.
                    if (string.IsNullOrWhiteSpace(customFilename))
                    {
                        throw new Exception();
                    }
                    userInputFilePath = customName + ".AD_PDM_METADATA";
                }
                else if (string.IsNullOrWhiteSpace(Path.GetExtension(userInputFilePath)))
                {
                    userInputFilePath += ".AD_PDM_METADATA";
                }

                // Relative paths are rejected so the file never lands in the process working
                // directory.
                if (!Path.IsPathRooted(userInputFilePath))
                {
                    throw new Exception();
                }

                metadataFileInfo = new FileInfo(userInputFilePath);

                if (!metadataFileInfo.Directory.Exists)
                {
                    metadataFileInfo.Directory.Create();
                }
            }
            catch (Exception)
            {
                // Every failure while building the path, including a directory that cannot be
                // created, shows the same location message.
                MessageBox.Show(Language.BACKUP_LOCATION_PAGE_VALID_LOCATION, Language.EXPORT_METADATA_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (metadataFileInfo.Exists)
            {
                if (MessageBox.Show(Language.EXPORTMETADATA_FILE_ALREADY_EXISTS_REPLACE_MSG, Language.EXPORT_METADATA_PAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

            }
            this.exportMetadata(metadataFileInfo);
        }

        private void validateFilePathAndName(string userInputFilePath, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (string.IsNullOrWhiteSpace(userInputFilePath))
            {
                errorMsg = Language.BACKUP_LOCATION_PAGE_VALID_LOCATION;
            }

            string fileName = Path.GetFileName(userInputFilePath);
            char[] invalidFilenameChars = Path.GetInvalidFileNameChars();

            // This check overrides the empty-path message above, since an empty path also has an
            // empty file name.
            if (string.IsNullOrWhiteSpace(fileName) || invalidFilenameChars.Any(fileName.Contains))
            {
                errorMsg = Language.EXPORTMETADATA_INVALID_FILENAME;
            }
        }

        private void exportMetadata(FileInfo exportFileInfo)
        {
            try
            {
                // The location is remembered before the export runs, so it is kept even when the
                // export later fails.
                ServerUtility.ExportMetadataLocation = exportFileInfo.FullName;
                this.makeDatabaseCopy();
                this.createNewDatabase();
                this.dumpMetadata();
                // The export is built in the temp folder and only copied over the target at the
                // end, so a failed build never leaves a partial file at the chosen path; the copy
                // overwrites because the user already agreed to replace.
                File.Copy(Path.Combine(this.tempDBLocation + "ZensaNorSQLTemp", "ZensaNorDBTemp.db"), exportFileInfo.FullName, true);
                System.Windows.Forms.MessageBox.Show(Language.EXPORTMETADATA_FILE_EXPORTED + " \n \nPath: " + exportFileInfo.FullName, Language.EXPORT_METADATA_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, Language.EXPORT_METADATA_PAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block always removes the temp folder and closes the window, whether
                // the export succeeded or an error was shown.
                this.purgeTempFolder();
                this.Close();
            }
        }

        /// <summary>
        /// Event handler for Click event associated to the CANCEL BTN button. 
        /// This method cleans the temporary folder used to create the database copy and the new database where the metadata will be exported.
        /// End by closing this view
        /// </summary>
        /// <param name="sender">The Install page component associated to the click event.</param>
        /// <param name="eventArgs">Contextual information for the event.</param>
        private void CancelBtn_Click(object sender, EventArgs eventArgs)
        {
            this.purgeTempFolder();
            this.Close();
        }

        /// <summary>
        /// Method responsible for creating a copy of the PDM database and saving it in a temporal folder.
        /// </summary>
        public void makeDatabaseCopy()
        {
            /// Retreive database path
            string safeDBPath = Path.Combine(ServerUtility.GetSafeDirectory(this.safeInfoGuid).FullName, "DB");

            /// Check if Directory Exists
            if (Directory.Exists(safeDBPath))
            {
                ///Create Copy if Doesn't Exists
                string dbName = "ZensaNorDB.db";
                string tempPath = this.tempDBLocation + "ZensaNorSQLTemp";
                string dbTempFilePath = Path.Combine(tempPath, dbName);

                /// If the temporal directory does not exit create it, to hold the backup
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // The live database is copied first so the export reads from a snapshot instead of
                // the vault file in use.
                File.Copy(Path.Combine(safeDBPath, "ZensaNorDB.db"), dbTempFilePath, true);
            }
            else
            {
                // When the vault DB folder is missing no copy is made; the attach later opens a
                // nonexistent file and the dump inserts nothing.
                Console.WriteLine(Language.EXPORTMETADATA_INVALID_SAFE_CONTENT_PATH);
            }
        }

        /// <summary>
        /// Method responsible for creating a new database and save it in a temporal folder. 
        /// 
        /// If the database exits deletes all files inside the temporary folder except the copy of the PDM database.
        /// If the database does not exist, then the database is created
        /// </summary>
        private void createNewDatabase()
        {
            try
            {
                string dirName = "ZensaNorSQLTemp";
                string directory = this.tempDBLocation + dirName;
                string connectionString = "Data Source=" + Path.Combine(directory, "ZensaNorDBTemp.db");
                bool dataBaseExists = false;

                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                if (directoryInfo.Exists)
                {
                    string[] files = Directory.GetFiles(directory);

                    foreach (string file in files)
                    {
                        FileInfo fileInfo = new FileInfo(file);

                        string fileName = fileInfo.Name;

                        // Everything except the copied source database is removed, so a leftover
                        // export file from an earlier run is never reused.
                        if (fileName.ToLower() != "ZensaNorDB.db".ToLower())
                        {
                            File.Delete(file);
                        }
                    }
                }
                else
                {
                    ///If directory doesn't exist, create it;
                    Directory.CreateDirectory(directory);
                }

                SqliteConnectionStringBuilder dataSource = new SqliteConnectionStringBuilder(connectionString);

                if (File.Exists(dataSource.DataSource))
                {
                    dataBaseExists = true;
                }

                if (!dataBaseExists)
                {
                    FileInfo fileInfo = new FileInfo(dataSource.DataSource);

                    Directory.CreateDirectory(fileInfo.DirectoryName);

                    using (this.conn = new SqliteConnection(dataSource.ConnectionString))
                    {
                        this.conn.Open();

                        FileInfo sqlFileInfo = new FileInfo(Path.Combine(ServerUtility.PDM_EXECUTABLE_PATH, "Database", "ZensaNor.sql"));
                        // When the script file is absent the database is created with no tables,
                        // and the later inserts fail inside their transaction.
                        if (sqlFileInfo.Exists)
                        {
                            this.runScript(this.conn, File.ReadAllText(sqlFileInfo.FullName));
                        }

                        this.conn.Close();
                    }

                    // Without clearing the pool the pooled connection keeps the new file open,
                    // which blocks the later copy and purge.
                    SqliteConnection.ClearPool(this.conn);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Method responsable for running a sql script over a sqlite database source.
        /// </summary>
        /// <param name="connection">A valid sqlite database connection.</param>
        /// <param name="sqlScript">A script file conatining valid sql script commands, delimited by ";".</param>
        private void runScript(SqliteConnection connection, string sqlScript)
        {
            // Splitting on every semicolon assumes the script has none inside string literals or
            // triggers; empty pieces are skipped.
            string[] commands = sqlScript.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string command in commands)
            {
                if (!string.IsNullOrWhiteSpace(command))
                {
                    using (var cmd = new SqliteCommand(command, connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Method responsble for dumping the metadata from the original PDM database to the new empty database.
        /// </summary>
        private void dumpMetadata()
        {
            string dirName = "ZensaNorSQLTemp";
            string directory = Path.GetTempPath() + dirName;
            string connectionString = "Data Source=" + Path.Combine(directory, "ZensaNorDBTemp.db");
            // The same temp path and file name as in createNewDatabase must be used here,
            // otherwise the inserts target a different, empty file.
            using (var connection = this.conn = new SqliteConnection(connectionString))
            {
                this.conn.Open();
                // All inserts run in one transaction; any failure rolls back every table, leaving
                // the new database empty rather than partly filled.
                using (SqliteTransaction transaction = this.conn.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    try
                    {
                        using (SqliteCommand cmd = conn.CreateCommand())
                        {
                            cmd.Transaction = transaction;

                            ///Attach the copy of the PDM database...
                            string dbFilePath = Path.Combine(directory, "ZensaNorDB.db");

                            ///Dump records
                            cmd.CommandText = "attach database @dbFilePath as ZensaNorDBSource";
                            cmd.Parameters.AddWithValue("@dbFilePath", dbFilePath);
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();

                            // Tables are filled in this order, parents before children, so rows
                            // that reference other tables find their targets already present when
                            // constraints are checked.
                            cmd.CommandText = "INSERT INTO ItemCategory SELECT * FROM ZensaNorDBSource.ItemCategory;";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO ItemDefinition SELECT * FROM ZensaNorDBSource.ItemDefinition";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO PropertyValueType SELECT * FROM ZensaNorDBSource.PropertyValueType";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO MtdProperty SELECT * FROM ZensaNorDBSource.MtdProperty";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO MtdTemplate SELECT * FROM ZensaNorDBSource.MtdTemplate";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO MtdLevel SELECT * FROM ZensaNorDBSource.MtdLevel";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO MtdLevelProperty SELECT * FROM ZensaNorDBSource.MtdLevelProperty";
                            cmd.ExecuteNonQuery();

                            // Only the items with ItemId up to 19 or directly under ParentItemId 5
                            // are copied; the comparisons use string literals and rely on SQLite
                            // type affinity of the column.
                            cmd.CommandText = @"INSERT INTO Item SELECT * FROM ZensaNorDBSource.Item 
                                                                                    WHERE ZensaNorDBSource.Item.ItemId IN (
                                                                                                                        SELECT ZensaNorDBSource.Item.ItemId FROM ZensaNorDBSource.Item 
                                                                                                                        WHERE ZensaNorDBSource.Item.ParentItemId = '5' 
                                                                                                                        OR ZensaNorDBSource.Item.ItemId <= '19')";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "INSERT INTO ItemDefPropertyDef SELECT * FROM ZensaNorDBSource.ItemDefPropertyDef";
                            cmd.ExecuteNonQuery();


                            // Property values are copied for exactly the same set of items as the
                            // Item insert above, so every exported value has its item.
                            cmd.CommandText = @"INSERT INTO ItemPropertyValue SELECT * FROM ZensaNorDBSource.ItemPropertyValue 
                                                                    WHERE ZensaNorDBSource.ItemPropertyValue.ItemId in 
                                                                    (
                                                                        SELECT ZensaNorDBSource.Item.ItemId FROM  ZensaNorDBSource.Item
                                                                        JOIN ZensaNorDBSource.ItemPropertyValue 
                                                                        ON ZensaNorDBSource.Item.ItemId = ZensaNorDBSource.ItemPropertyValue.ItemId
                                                                        WHERE ZensaNorDBSource.Item.ParentItemId = '5' OR ZensaNorDBSource.Item.ItemId <= '19'
                                                                    )";
                            cmd.ExecuteNonQuery();

                            ///Retreive Version...
                            cmd.CommandText = "PRAGMA ZensaNorDBSource.user_version";
                            long? userVersion = cmd.ExecuteScalar() as long?;
                            if (userVersion != null)
                            {
                                ///Assert version is the same as Renvonix
                                cmd.CommandText = "PRAGMA user_version = " + userVersion;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // The rollback empties the new database and the error is passed on, so
                        // exportMetadata reports it and copies nothing.
                        transaction.Rollback();
                        this.conn.Close();
                        SqliteConnection.ClearPool(this.conn);
                        throw;
                    }

                    this.conn.Close();
                    // Clearing the pool releases the file handle so the database file can be
                    // copied and the temp folder deleted afterwards.
                    SqliteConnection.ClearPool(this.conn);
                }
            }
        }

        /// <summary>
        /// This Method cleans all in the temporary folder
        /// </summary>
        public void purgeTempFolder()
        {

            DirectoryInfo temporalDBDirInfo = new DirectoryInfo(Path.Combine(this.tempDBLocation + "ZensaNorSQLTemp"));
            if (temporalDBDirInfo.Exists)
            {
                temporalDBDirInfo.Delete(true);
            }
        		
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.locationTextBox = new System.Windows.Forms.TextBox();
            this.browseBtn = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.locationTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.browseBtn, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 4);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(484, 261);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Export Location:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // locationTextBox
            // 
            this.locationTextBox.Dock = DockStyle.Fill;
            this.locationTextBox.Location = new System.Drawing.Point(3, 33);
            this.locationTextBox.Name = "locationTextBox";
            this.locationTextBox.Size = new System.Drawing.Size(478, 23);
            this.locationTextBox.TabIndex = 1;
            // 
            // browseBtn
            // 
            this.browseBtn.Location = new System.Drawing.Point(3, 63);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(75, 23);
            this.browseBtn.TabIndex = 2;
            this.browseBtn.Text = "Browse";
            this.browseBtn.UseVisualStyleBackColor = true;
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.CancelBtn);
            this.flowLayoutPanel1.Controls.Add(this.OkBtn);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 228);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(478, 30);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(400, 3);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 3;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(319, 3);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 4;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ExportMetadata
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "ExportMetadata";
            this.Text = "ExportMetadata";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox locationTextBox;
        private System.Windows.Forms.Button browseBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button OkBtn;
    }
}
