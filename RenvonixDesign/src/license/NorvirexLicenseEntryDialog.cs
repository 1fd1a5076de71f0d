/*
 * Shows a licensing window with two modes on one form: a main mode offering Buy, Enter License
 * Key, Close and Activate Trial, and an entry mode with a key text box, Back, Finish and a sign-in
 * link. IsEnteringLicense switches between them by toggling visibility, and of each pair of
 * buttons that share a screen position exactly one is visible at a time. The dialog closes with OK
 * after a typed or trial key is stored through LicenseAgent, with Cancel from Close, or with
 * Ignore from the link, so the caller reads DialogResult to tell these apart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.renvonix.executive.locale;
using System.Diagnostics;


namespace com.renvonix.executive.license
{
    public class NorvirexLicenseEntryDialog : Form
    {
        /// <summary>
        /// Opened by the Buy button through Process.Start, which hands the address to the system's
        /// default handler.
        /// </summary>
        internal const String PURCHASE_NORVIREX_URL = "http://store.example/products/design/index.aspx";

        private IContainer components;

        private Label enterLicenseLabel;
        private TextBox licenseKeyEdit;
        private Button oKButton;
        private Button exitButton;
        private LinkLabel clickLinkLabel;
        private Button evaluationButton;
        private Button purchaseButton;
        private PictureBox titlePictureBox;
        private Button backButton;
        private Button enterKeyButton;
        private Label expiredTrialLabel;

        /// <summary>
        /// Field initializers run before the constructor body, so this is read once before any
        /// control exists and is not refreshed while the dialog is open.
        /// </summary>
        bool isTrialAvailable = com.renvonix.executive.license.LicenseAgent.IsTrialAvailable;
        bool isEnteringLicense = false;

        /// <summary>
        /// InitializeComponent must run first because InitializeCustom sets text on controls that
        /// only exist after it.
        /// </summary>
        public NorvirexLicenseEntryDialog()
        {
            InitializeComponent();
            InitializeCustom();
        }

        /// <summary>
        /// Returns the typed text only when LicenseKey.fromKeyString accepts it; any exception or
        /// null result from parsing yields null, so empty or malformed input reads as null.
        /// </summary>
        public string LicenseKeyString
        {
            get
            {
                LicenseKey licenseKey = null;
                try {licenseKey = LicenseKey.fromKeyString(licenseKeyEdit.Text);} catch (Exception) {}
                return (licenseKey == null) ? null : licenseKeyEdit.Text;
            }
        }

        /// <summary>
        /// Components are released only when disposing is true, that is, on an explicit Dispose
        /// rather than from finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual bool IsEnteringLicense
        {
            get
            {
                return isEnteringLicense;
            }
            set
            {
                isEnteringLicense = value;
                purchaseButton.Visible = !isEnteringLicense;
                enterKeyButton.Visible = !isEnteringLicense;
                exitButton.Visible = !isEnteringLicense;
                evaluationButton.Visible = !isEnteringLicense;

                // The expired-trial label covers the area where the key box appears in entry mode,
                // so it is shown only in main mode and only when no trial is available.
                expiredTrialLabel.Visible = (!isEnteringLicense) && (!isTrialAvailable);
                
                backButton.Visible = isEnteringLicense;
                clickLinkLabel.Visible = isEnteringLicense;
                oKButton.Visible = isEnteringLicense;
                enterLicenseLabel.Visible = isEnteringLicense;
                licenseKeyEdit.Visible = isEnteringLicense;
            }
        }

        /// <summary>
        /// Replaces the designer's default texts with localized strings and applies the localized
        /// icon and banner image.
        /// </summary>
        private void InitializeCustom()
        {
            Icon = LImage.getLocalizedIcon("RENVONIX_ICON_SMALL");                                     // $NON-NLS-1$
            Text = ExecutiveStrings.getLocalizedString("EXECUTIVE_APP_NAME");                       // $NON-NLS-1$

            enterLicenseLabel.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_ENTER_LICENSE_LABEL");   // $NON-NLS-1$
            oKButton.Text = ExecutiveStrings.getLocalizedString("RENVONIX_FINISH");                                    // $NON-NLS-1$
            exitButton.Text = ExecutiveStrings.getLocalizedString("DLG_StandardDialog_1445");                       // $NON-NLS-1$
            clickLinkLabel.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_USE_RENVONIX");               // $NON-NLS-1$
            evaluationButton.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_BEGIN_TRIAL");            // $NON-NLS-1$
            purchaseButton.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_BUY");                      // $NON-NLS-1$
            backButton.Text = ExecutiveStrings.getLocalizedString("RENVONIX__BACK");                                  // $NON-NLS-1$
            enterKeyButton.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_ENTER_LICENSE_BUTTON");     // $NON-NLS-1$
            expiredTrialLabel.Text = ExecutiveStrings.getLocalizedString("DLG_REGISTRATION_EXPIRED_TRIAL");         // $NON-NLS-1$

            titlePictureBox.Image = LImage.getLocalizedImage("RENVONIX_BACKGROUND");                       // $NON-NLS-1$

            // The designer leaves the trial button disabled, so it becomes usable only here and
            // only when a trial is available; the label rule matches the IsEnteringLicense setter
            // for main mode.
            evaluationButton.Enabled = isTrialAvailable;
            expiredTrialLabel.Visible = !isTrialAvailable;
        }

        /// <summary>
        /// Only a successful store closes the dialog with OK. A false result or an exception shows
        /// a message and leaves the dialog open so the user can correct the key.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (LicenseAgent.storeLicenseKey(licenseKeyEdit.Text))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show("Error saving license");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving license: " + ex.Message);
            }
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void evaluationButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Follows the same pattern as Finish but stores a fixed key string, and on failure
                // it reports the whole exception text rather than only its message.
                if (LicenseAgent.storeLicenseKey("<TRIAL_LICENSE_KEY>"))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show("Error activating evaluation");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error activating evaluation: " + ex.ToString());
            }
        }

        private void purchaseButton_Click(object sender, EventArgs e)
        {
            Process.Start(PURCHASE_NORVIREX_URL);
        }

        private void clickLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Ignore tells the caller that the user chose the link instead of entering a key or
            // starting a trial.
            DialogResult = DialogResult.Ignore;
            Close();
        }

        private void enterKeyButton_Click(object sender, EventArgs e)
        {
            IsEnteringLicense = true;
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            IsEnteringLicense = false;
        }

        private void licenseKeyEdit_TextChanged(object sender, EventArgs e)
        {
            // Revalidates on every edit, so Finish stays disabled, as the designer left it, until
            // the text parses.
            oKButton.Enabled = LicenseKeyString != null;
        }

        /// <summary>
        /// Builds the controls in main mode, with the entry controls hidden. BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout bracket the setup so that layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.enterLicenseLabel = new Label();
            this.licenseKeyEdit = new TextBox();
            this.oKButton = new Button();
            this.exitButton = new Button();
            this.clickLinkLabel = new LinkLabel();
            this.evaluationButton = new Button();
            this.purchaseButton = new Button();
            this.titlePictureBox = new PictureBox();
            this.backButton = new Button();
            this.enterKeyButton = new Button();
            this.expiredTrialLabel = new Label();
            ((ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // enterLicenseLabel
            // 
            this.enterLicenseLabel.AutoSize = true;
            this.enterLicenseLabel.Location = new Point(9, 179);
            this.enterLicenseLabel.Name = "enterLicenseLabel";
            this.enterLicenseLabel.Size = new Size(189, 13);
            this.enterLicenseLabel.TabIndex = 0;
            this.enterLicenseLabel.Text = "Enter your Norvirex Design license code:";
            this.enterLicenseLabel.Visible = false;
            // 
            // licenseKeyEdit
            // 
            this.licenseKeyEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.licenseKeyEdit.Font = new Font("Courier New", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.licenseKeyEdit.Location = new Point(12, 195);
            this.licenseKeyEdit.Name = "licenseKeyEdit";
            this.licenseKeyEdit.Size = new Size(410, 24);
            this.licenseKeyEdit.TabIndex = 1;
            this.licenseKeyEdit.Visible = false;
            this.licenseKeyEdit.TextChanged += new EventHandler(this.licenseKeyEdit_TextChanged);
            // 
            // oKButton
            // 
            this.oKButton.Enabled = false;
            this.oKButton.Location = new Point(298, 283);
            this.oKButton.Name = "oKButton";
            this.oKButton.Size = new Size(128, 34);
            this.oKButton.TabIndex = 2;
            this.oKButton.Text = "Finish";
            this.oKButton.UseVisualStyleBackColor = true;
            this.oKButton.Visible = false;
            this.oKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.exitButton.Location = new Point(298, 283);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(128, 34);
            this.exitButton.TabIndex = 3;
            this.exitButton.Text = "Close";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // clickLinkLabel
            // 
            this.clickLinkLabel.AutoSize = true;
            this.clickLinkLabel.Location = new Point(9, 234);
            this.clickLinkLabel.Name = "clickLinkLabel";
            this.clickLinkLabel.Size = new Size(235, 13);
            this.clickLinkLabel.TabIndex = 5;
            this.clickLinkLabel.TabStop = true;
            this.clickLinkLabel.Text = "Use my Renvonix.com login to license Norvirex Design";
            this.clickLinkLabel.Visible = false;
            this.clickLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.clickLinkLabel_LinkClicked);
            // 
            // evaluationButton
            // 
            this.evaluationButton.Enabled = false;
            this.evaluationButton.Location = new Point(141, 213);
            this.evaluationButton.Name = "evaluationButton";
            this.evaluationButton.Size = new Size(157, 34);
            this.evaluationButton.TabIndex = 7;
            this.evaluationButton.Text = "Activate Trial";
            this.evaluationButton.UseVisualStyleBackColor = true;
            this.evaluationButton.Click += new EventHandler(this.evaluationButton_Click);
            // 
            // purchaseButton
            // 
            this.purchaseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.purchaseButton.Location = new Point(12, 283);
            this.purchaseButton.Name = "purchaseButton";
            this.purchaseButton.Size = new Size(128, 34);
            this.purchaseButton.TabIndex = 8;
            this.purchaseButton.Text = "Buy";
            this.purchaseButton.UseVisualStyleBackColor = true;
            this.purchaseButton.Click += new EventHandler(this.purchaseButton_Click);
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Dock = DockStyle.Top;
            this.titlePictureBox.Location = new Point(0, 0);
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.Size = new Size(438, 153);
            this.titlePictureBox.TabIndex = 9;
            this.titlePictureBox.TabStop = false;
            // 
            // backButton
            // 
            this.backButton.Location = new Point(12, 283);
            this.backButton.Name = "backButton";
            this.backButton.Size = new Size(128, 34);
            this.backButton.TabIndex = 10;
            this.backButton.Text = "<< Back";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Visible = false;
            this.backButton.Click += new EventHandler(this.backButton_Click);
            // 
            // enterKeyButton
            // 
            this.enterKeyButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.enterKeyButton.Location = new Point(155, 283);
            this.enterKeyButton.Name = "enterKeyButton";
            this.enterKeyButton.Size = new Size(128, 34);
            this.enterKeyButton.TabIndex = 11;
            this.enterKeyButton.Text = "Enter License Key";
            this.enterKeyButton.UseVisualStyleBackColor = true;
            this.enterKeyButton.Click += new EventHandler(this.enterKeyButton_Click);
            // 
            // expiredTrialLabel
            // 
            this.expiredTrialLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.expiredTrialLabel.Location = new Point(12, 156);
            this.expiredTrialLabel.Name = "expiredTrialLabel";
            this.expiredTrialLabel.Size = new Size(414, 54);
            this.expiredTrialLabel.TabIndex = 12;
            this.expiredTrialLabel.Text = "Your Trial has expired. Please enter a license key.";
            this.expiredTrialLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.expiredTrialLabel.Visible = false;
            // 
            // NorvirexLicenseEntryDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(438, 329);
            this.Controls.Add(this.expiredTrialLabel);
            this.Controls.Add(this.enterKeyButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.purchaseButton);
            this.Controls.Add(this.evaluationButton);
            this.Controls.Add(this.clickLinkLabel);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.oKButton);
            this.Controls.Add(this.licenseKeyEdit);
            this.Controls.Add(this.enterLicenseLabel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "NorvirexLicenseEntryDialog";
            this.Text = "Norvirex Design";
            ((ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
