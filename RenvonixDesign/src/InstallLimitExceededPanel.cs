/*
 * Asks for a license key when the install limit is reached, and exposes the key, the offline flag
 * and the Next and Exit buttons to the hosting dialog. The Release button is shown only when
 * LicenseAgent reports a saved key. While it is visible, text entry, the offline checkbox and Next
 * are disabled. The check methods recompute these states from the button's visibility and the
 * entered text. They are re-run after each text change, after a successful release, and each time
 * the panel becomes visible, which also clears the text.
 */
using com.renvonix.executive.license;

namespace com.renvonix.executive
{
    using System;
    using System.Windows.Forms;
    using com.renvonix.executive.locale;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Management;

    public partial class InstallLimitExceededPanel : UserControl
    {
        #region logical coordinate setup

        /// <summary>
        /// Screen DPI divided by 96 gives the scale factor, computed once when the type loads; for
        /// example, 144 DPI gives 1.5.
        /// </summary>
        public static readonly double LOGICAL_SIZE_X = (double)Graphics.FromHwnd(IntPtr.Zero).DpiX / 96;
        public static readonly double LOGICAL_SIZE_Y = (double)Graphics.FromHwnd(IntPtr.Zero).DpiY / 96;

        #endregion


        public InstallLimitExceededPanel()
        {
            InitializeComponent();
            InitializeResources();
            // Runs after the controls exist; the text is empty, so Next starts disabled.
            checkNextEnabled();
        }


        public string LicenseKey { get { return enterLicenseText.Text; } }
        public string Message { get { return messageLabel.Text; } set { messageLabel.Text = value; } }
        internal Button ExitButton { get { return exitButton; } }

        internal Button NextButton { get { return nextButton; } }

        internal bool IsOfflineActivation { get { return offlineCheckBox.Checked; } }

        private void checkLicenseTextEnabled()
        {
            enterLicenseText.Enabled = !releaseButton.Visible;
        }

        private void checkOfflineActivationEnabled()
        {
            offlineCheckBox.Enabled = !releaseButton.Visible && !String.IsNullOrWhiteSpace(enterLicenseText.Text);
        }

        private void checkOfflineActivationChecked()
        {
            // Unchecks the box whenever it would be disabled, so it is never left checked while
            // unusable.
            if (String.IsNullOrWhiteSpace(enterLicenseText.Text) || releaseButton.Visible) 
            {
                offlineCheckBox.Checked = false;
            }
        }

        private void checkNextEnabled()
        {
            nextButton.Enabled = !releaseButton.Visible && !String.IsNullOrWhiteSpace(enterLicenseText.Text);
        }

        private void licenseEntryText_TextChanged(object sender, EventArgs e)
        {
            checkNextEnabled();
            checkOfflineActivationEnabled();
            checkOfflineActivationChecked();
        }

        private void releaseButton_Click(object sender, EventArgs e)
        {
            int outputSubCode = 0;
            int rc = LicenseAgent.ReleaseLicense(out outputSubCode);
            // Either code being negative counts as failure; for example, rc 0 with subcode -2
            // shows an error that includes "0, -2".
            if (0 > rc || 0 > outputSubCode)
            {
                string errorNumbers = rc.ToString() + ", " + outputSubCode.ToString();
                MessageBox.Show(LString.getLocalizedString("DLG_RELEASE_LICENSE_ERROR_CAPTION") + Environment.NewLine + Environment.NewLine + LString.getLocalizedString("DLG_RELEASE_LICENSE_ERROR_CODE", errorNumbers), LString.getLocalizedString("DLG_RELEASE_LICENSE_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                MessageBox.Show(LString.getLocalizedString("DLG_RELEASE_LICENSE_SUCCEEDED"));
                // Hiding the button unlocks entry, and the checks below all re-read its
                // visibility.
                releaseButton.Visible = false;
                checkLicenseTextEnabled();
                checkOfflineActivationEnabled();
                checkOfflineActivationChecked();
                checkNextEnabled();
            }

        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            object parentObject = this.Parent;
            // Help is forwarded only when the panel sits inside a Panel whose parent is a
            // StartupFlowDialog; otherwise the click does nothing.
            if (parentObject is Panel)
            {
                object panelParentObject = ((Panel)parentObject).Parent;
                if (panelParentObject is StartupFlowDialog)
                {
                    ((StartupFlowDialog)panelParentObject).showHelp();
                }
            }
        }


        private void InitializeResources()
        {
            messageLabel.Text = LString.getLocalizedString("DLG_LICENSE_GRANT_LIMIT_MESSAGE");
            enterLicenseLabel.Text = LString.getLocalizedString("DLG_ENTER_LICENSE_LABEL");
            nextButton.Text = LString.getLocalizedString("DLG_ERRORINFO_013");
            exitButton.Text = LString.getLocalizedString("RENVONIX_EXIT");
            releaseButton.Text = LString.getLocalizedString("DLG_RELEASE_RELEASE_BUTTON");
            offlineCheckBox.Text = LString.getLocalizedString("DLG_LICENSE_CHECKBOX_OFFLINE_ACTIVATION");

            ImageList imgList = null;
            // At 1.5 scale this gives 150, the target size passed with the candidate icon sizes 16
            // to 48.
            int macDestSize = ScaleX(100);
            List<int> hpiSizes = new List<int> { 16, 24, 32, 48};
            imgList = LImageList.getScaledLocalizedImageList("HELP_ICONS", hpiSizes, macDestSize);
            helpButton.ImageList = imgList;
            helpButton.ImageIndex = LInteger.getLocalizedInteger("HELP_BUTTON_ICON");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private int ScaleX(int value)
        {
            // Rounded to the nearest integer; for example, 1.25 × 100 gives 125.
            return (int)Math.Round(LOGICAL_SIZE_X * value);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Skipped during disposal so teardown does not query LicenseAgent or reset controls.
            if (this.Visible && !this.Disposing)
            {
                releaseButton.Visible = LicenseAgent.HasSavedKey;
                // Clearing the text raises TextChanged, which re-runs three of the checks; the
                // explicit calls also update whether the text box is enabled.
                enterLicenseText.Text = null;
                checkLicenseTextEnabled();
                checkOfflineActivationEnabled();
                checkOfflineActivationChecked();
                checkNextEnabled();
            }
        }
    }
}
