/*
 * Builds the language list once when the dialog opens and preselects the stored language, or else
 * the running UI language. On OK it saves the chosen three-letter code and asks the application
 * context to refresh the pages. Cancel closes without touching the setting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BriroNo.com.renvonix.resources;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Dialog that picks the manager's language among those it has texts for (English and each
    /// culture with a satellite resource folder beside the program). OK stores the three-letter
    /// ISO name in the settings and tells every open page to update its texts.
    /// </summary>
    public class ChangeLanguagePage : BasePage
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button cancelButton;
        private Button okButton;
        private Label languageLabel;
        private ComboBox languageCombo;

        public ChangeLanguagePage(ServerManagementPage owner) : base(owner.AppContext)
        {
            InitializeComponent();
            initResources();
            populateLanguages();
        }

        /// <summary>
        /// Refreshes only this dialog's own texts; the list entries keep the native names they were
        /// built with.
        /// </summary>
        public override void UpdateCurrentUICulture()
        {
            initResources();
        }

        private void initResources()
        {
            this.Text = Language.CHANGE_LANGUAGE_PAGE_TITLE;
            this.languageLabel.Text = Language.CHANGE_LANGUAGE_PAGE_LABEL;
            this.okButton.Text = Language.OK_BUTTON_TEXT;
            this.cancelButton.Text = Language.CANCEL_BUTTON_TEXT;
        }

        private void populateLanguages()
        {
            // English heads the list whatever satellite folders exist.
            List<CultureInfo> cultures = new List<CultureInfo>() { CultureInfo.GetCultureInfo("en") };
            string programFolder = Path.GetDirectoryName(typeof(ChangeLanguagePage).Assembly.Location);
            string satelliteName = typeof(ChangeLanguagePage).Assembly.GetName().Name + ".resources.dll";
            // A subfolder counts as a language only if it holds the satellite assembly named after
            // this program, "<assembly name>.resources.dll".
            foreach (string folder in Directory.GetDirectories(programFolder))
            {
                if (!File.Exists(Path.Combine(folder, satelliteName)))
                    continue;
                try
                {
                    // A folder whose name is not a culture name throws here, and the empty catch
                    // skips it.
                    CultureInfo culture = CultureInfo.GetCultureInfo(Path.GetFileName(folder));
                    // Cultures that share a three-letter name become one entry. For example,
                    // folders "de" and "de-AT" both give "deu", and only the one met first is
                    // listed.
                    if (!cultures.Any(x => x.ThreeLetterISOLanguageName == culture.ThreeLetterISOLanguageName))
                        cultures.Add(culture);
                }
                catch (CultureNotFoundException) { }
            }

            string current = ServerUtility.AppLanguage;
            // With no stored setting, the running UI culture's language is preselected, e.g. "fra"
            // for fr-FR.
            if (string.IsNullOrEmpty(current))
                current = CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;
            languageCombo.Items.Clear();
            foreach (CultureInfo culture in cultures)
            {
                int index = languageCombo.Items.Add(new ServerUtility.ComboboxItem(culture.NativeName, culture.ThreeLetterISOLanguageName));
                if (culture.ThreeLetterISOLanguageName == current)
                    languageCombo.SelectedIndex = index;
            }
            // When the current language has no entry, for instance "fra" with no French folder,
            // the first entry, English, is selected.
            if (languageCombo.SelectedIndex < 0)
                languageCombo.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Value holds the three-letter ISO name set in populateLanguages, so the setting
            // stores codes such as "eng", not display names.
            ServerUtility.ComboboxItem item = languageCombo.SelectedItem as ServerUtility.ComboboxItem;
            if (item != null)
            {
                ServerUtility.AppLanguage = (string)item.Value;
                // every registered page takes the texts of the new language
                if (AppContext != null)
                    AppContext.setCurrentCulture();
            }
            // The dialog closes even when no item is selected, and the setting then stays as it
            // was.
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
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
        /// Rows hold the label, the combo, a stretch row and the buttons, with Cancel at the right
        /// edge and OK to its left. The drop-down list style allows only listed languages to be
        /// chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageCombo = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.languageLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.languageCombo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(304, 131);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.TabIndex = 1;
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
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.TabIndex = 2;
            this.languageLabel.Text = "Language:";
            this.languageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // languageCombo
            // 
            this.languageCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.languageCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageCombo.Name = "languageCombo";
            this.languageCombo.TabIndex = 0;
            // 
            // ChangeLanguagePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(304, 131);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(320, 170);
            this.Name = "ChangeLanguagePage";
            this.Text = "ChangeLanguagePage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
