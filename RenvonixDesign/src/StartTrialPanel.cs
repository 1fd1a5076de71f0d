/*
 * Lets the user choose one of three ways to start: start a trial, enter a partner code, or enter a
 * license key. Each radio handler enables only the text box that belongs to its choice and clears
 * the others. checkNextEnabled() then decides whether Next can be clicked. The host reads the
 * choice and the trimmed entries through the public properties. The Next and Exit buttons carry OK
 * and Abort dialog results. The help button hands off to a StartupFlowDialog found two parents up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.renvonix.executive.locale;
using System.Drawing;

namespace com.renvonix.executive
{
	/// <summary>
	/// Summary description for StartTrialPanel.
	/// </summary>
	public class StartTrialPanel : UserControl
	{
		/// <summary>
		/// Desktop DPI divided by 96 gives the scale factor. At 144 DPI this is 1.5, and at 96 DPI
		/// it is 1.0.
		/// </summary>
		public static readonly double LOGICAL_SIZE_X = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96d;
		public static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(IntPtr.Zero).DpiY / 96d;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton startTrialRadio;
		private System.Windows.Forms.RadioButton enterLicenseRadio;
		private System.Windows.Forms.TextBox licenseEntryText;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.CheckBox offlineCheckBox;
		private System.Windows.Forms.TextBox txtPartnerCode;
		private System.Windows.Forms.RadioButton enterPartnerRadio;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Button helpButton;

		public StartTrialPanel()
		{
			InitializeComponent();
			InitializeResources();
		}

		public bool IsStartTrialSelected
		{
			get { return startTrialRadio.Checked; }
		}

		public bool IsPromoCodeEntered
		{
			get { return enterPartnerRadio.Checked;  }
		}
		
		public string LicenseKey
		{
			// Trims only spaces and tabs from both ends.
			get { return licenseEntryText.Text.Trim(' ', '\t'); }
		}

		public string PromoCode
		{
			get { return txtPartnerCode.Text.Trim(' ', '\t'); }
		}

		internal Button ExitButton
		{
			get { return exitButton; }
		}

		internal Button NextButton
		{
			get { return nextButton; }
		}

		internal bool IsOfflineActivation
        {
			get { return offlineCheckBox.Checked; }
        }

		
		// Since the user can make LicenseKey entirely whitespace
		// (which trims to empty), we can only check if the NextButton should be enabled
		// by checking the radio buttons and then checking whether
		// LicenseKey is empty.
		private void checkNextEnabled()
		{
			// Next is always enabled for a trial. For the other two choices it needs the matching
			// box to hold a non-whitespace character, so an entry of only blanks keeps Next
			// disabled.
			nextButton.Enabled = startTrialRadio.Checked || (enterLicenseRadio.Checked && !string.IsNullOrWhiteSpace(licenseEntryText.Text)) || (enterPartnerRadio.Checked && !string.IsNullOrWhiteSpace(txtPartnerCode.Text));
		}

		private void licenseEntryText_TextChanged(object sender, EventArgs e)
		{
			checkNextEnabled();
		}

		private void partnerCode_TextChanged(object sender, EventArgs e)
		{
			checkNextEnabled();
		}

		private void startTrialRadio_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires on both the button being cleared and the one being checked.
			// This guard makes only the newly checked option change the other controls.
			// checkNextEnabled runs in both cases.
			if (startTrialRadio.Checked)
			{
				licenseEntryText.Clear();
				txtPartnerCode.Clear();
				licenseEntryText.Enabled = false;
				txtPartnerCode.Enabled = false;
				offlineCheckBox.Enabled = true;
			}
			checkNextEnabled();
		}
		
		private void enterLicenseRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (enterLicenseRadio.Checked)
			{
				licenseEntryText.Enabled = true;
				licenseEntryText.Focus();
				txtPartnerCode.Clear();
				txtPartnerCode.Enabled = false;
				offlineCheckBox.Enabled = true;
			}
			checkNextEnabled();
		}

		private void enterPartnerRadio_CheckedChanged(object sender, EventArgs e)
		{
			if (enterPartnerRadio.Checked)
			{
				txtPartnerCode.Enabled = true;
				txtPartnerCode.Focus();
				licenseEntryText.Clear();
				licenseEntryText.Enabled = false;
				// The partner-code path clears and disables offline activation, so
				// IsOfflineActivation reads false while this option is selected.
				offlineCheckBox.Checked = false;
				offlineCheckBox.Enabled = false;
			}
			checkNextEnabled();
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			object PanelParent = this.Parent;
			// Does something only when this panel sits in a Panel whose own parent is a
			// StartupFlowDialog. In any other parent chain the click does nothing.
			if ( PanelParent is Panel)
			{
				object DialogParent = ( (Panel) PanelParent).Parent;
				if ( DialogParent is StartupFlowDialog)
				{
					( (StartupFlowDialog)DialogParent).showHelp();
				}
			}
		}

		/// <summary>
		/// Runs after InitializeComponent because it needs the controls that method creates. It
		/// replaces the designer's fixed captions with localized strings.
		/// </summary>
		private void InitializeResources()
		{
			startTrialRadio.Text = LString.getLocalizedString( "DLG_START_TRIAL_LABEL" );
			enterPartnerRadio.Text = LString.getLocalizedString( "DLG_ENTER_PARTNER_CODE_LABEL" );
			enterLicenseRadio.Text = LString.getLocalizedString( "DLG_ENTER_LICENSE_LABEL" );
			nextButton.Text = LString.getLocalizedString( "DLG_ERRORINFO_013" );
			exitButton.Text = LString.getLocalizedString( "RENVONIX_EXIT" );
			offlineCheckBox.Text = LString.getLocalizedString( "DLG_LICENSE_CHECKBOX_OFFLINE_ACTIVATION");

			//
			// Help button
			//
			ImageList imageList1 = null;
			// The scaled size is passed with the list of candidate icon sizes. At 1.5 scale,
			// ScaleX(100) gives 150.
			int size = ScaleX(100);
			List<int> iconSizes = new List<int> { 16, 24, 32, 48 };

			imageList1 = LImageList.getScaledLocalizedImageList("HELP_ICONS", iconSizes, size);

			helpButton.ImageList = imageList1;
			// The icon to show is chosen by a localized integer index into the scaled list.
			helpButton.ImageIndex = LInteger.getLocalizedInteger("HELP_BUTTON_ICON");
		}

		private int ScaleX(int value)
		{
			// Rounds to the nearest pixel. At a factor of 1.25, 100 becomes 125.
			return (int)Math.Round((LOGICAL_SIZE_X * value));
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.startTrialRadio = new System.Windows.Forms.RadioButton();
			this.enterPartnerRadio = new System.Windows.Forms.RadioButton();
			this.enterLicenseRadio = new System.Windows.Forms.RadioButton();
			this.licenseEntryText = new System.Windows.Forms.TextBox();
			this.nextButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.offlineCheckBox = new System.Windows.Forms.CheckBox();
			this.txtPartnerCode = new System.Windows.Forms.TextBox();
			this.helpButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// startTrialRadio
			// 
			this.startTrialRadio.AutoSize = true;
			this.startTrialRadio.Checked = true;
			this.startTrialRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.startTrialRadio.Font = new System.Drawing.Font("Arial", 12F);
			this.startTrialRadio.Location = new System.Drawing.Point(0, 0);
			this.startTrialRadio.Margin = new System.Windows.Forms.Padding(4);
			this.startTrialRadio.Name = "startTrialRadio";
			this.startTrialRadio.Size = new System.Drawing.Size(100, 22);
			this.startTrialRadio.TabIndex = 0;
			this.startTrialRadio.TabStop = true;
			this.startTrialRadio.Text = "Start a trial";
			this.startTrialRadio.UseVisualStyleBackColor = true;
			this.startTrialRadio.CheckedChanged += new System.EventHandler(this.startTrialRadio_CheckedChanged);
			// 
			// enterPartnerRadio
			// 
			this.enterPartnerRadio.AutoSize = true;
			this.enterPartnerRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.enterPartnerRadio.Font = new System.Drawing.Font("Arial", 12F);
			this.enterPartnerRadio.Location = new System.Drawing.Point(0, 51);
			this.enterPartnerRadio.Margin = new System.Windows.Forms.Padding(4);
			this.enterPartnerRadio.Name = "enterPartnerRadio";
			this.enterPartnerRadio.Size = new System.Drawing.Size(167, 22);
			this.enterPartnerRadio.TabIndex = 1;
			this.enterPartnerRadio.TabStop = true;
			this.enterPartnerRadio.Text = "Enter a partner code";
			this.enterPartnerRadio.UseVisualStyleBackColor = true;
			this.enterPartnerRadio.CheckedChanged += new System.EventHandler(this.enterPartnerRadio_CheckedChanged);
			// 
			// txtPartnerCode
			// 
			this.txtPartnerCode.Enabled = false;
			this.txtPartnerCode.Font = new System.Drawing.Font("Courier New", 14F);
			this.txtPartnerCode.Location = new System.Drawing.Point(25, 81);
			this.txtPartnerCode.Margin = new System.Windows.Forms.Padding(4);
			this.txtPartnerCode.Name = "txtPartnerCode";
			this.txtPartnerCode.Size = new System.Drawing.Size(399, 29);
			this.txtPartnerCode.TabIndex = 1;
			this.txtPartnerCode.TextChanged += new System.EventHandler(this.partnerCode_TextChanged);
			// 
			// enterLicenseRadio
			// 
			this.enterLicenseRadio.AutoSize = true;
			this.enterLicenseRadio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.enterLicenseRadio.Font = new System.Drawing.Font("Arial", 12F);
			this.enterLicenseRadio.Location = new System.Drawing.Point(0, 136);
			this.enterLicenseRadio.Margin = new System.Windows.Forms.Padding(4);
			this.enterLicenseRadio.Name = "enterLicenseRadio";
			this.enterLicenseRadio.Size = new System.Drawing.Size(156, 22);
			this.enterLicenseRadio.TabIndex = 2;
			this.enterLicenseRadio.TabStop = true;
			this.enterLicenseRadio.Text = "Enter a license key";
			this.enterLicenseRadio.UseVisualStyleBackColor = true;
			this.enterLicenseRadio.CheckedChanged += new System.EventHandler(this.enterLicenseRadio_CheckedChanged);
			// 
			// licenseEntryText
			// 
			this.licenseEntryText.Enabled = false;
			this.licenseEntryText.Font = new System.Drawing.Font("Courier New", 14.25F);
			this.licenseEntryText.Location = new System.Drawing.Point(25, 166);
			this.licenseEntryText.Margin = new System.Windows.Forms.Padding(4);
			this.licenseEntryText.Name = "licenseEntryText";
			this.licenseEntryText.Size = new System.Drawing.Size(399, 29);
			this.licenseEntryText.TabIndex = 2;
			this.licenseEntryText.TextChanged += new System.EventHandler(this.licenseEntryText_TextChanged);
			// 
			// exitButton
			// 
			this.exitButton.BackColor = System.Drawing.SystemColors.Control;
			this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.exitButton.Font = new System.Drawing.Font("Arial", 12F);
			this.exitButton.Location = new System.Drawing.Point(195, 412);
			this.exitButton.Margin = new System.Windows.Forms.Padding(4);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(124, 42);
			this.exitButton.TabIndex = 4;
			this.exitButton.Text = "Exit";
			this.exitButton.UseVisualStyleBackColor = false;
			// 
			// nextButton
			// 
			this.nextButton.BackColor = System.Drawing.SystemColors.Control;
			this.nextButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.nextButton.Font = new System.Drawing.Font("Arial", 12F);
			this.nextButton.Location = new System.Drawing.Point(335, 412);
			this.nextButton.Margin = new System.Windows.Forms.Padding(4);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(124, 42);
			this.nextButton.TabIndex = 3;
			this.nextButton.Text = "Next";
			this.nextButton.UseVisualStyleBackColor = false;
			// 
			// helpButton
			// 
			this.helpButton.BackColor = System.Drawing.SystemColors.Control;
			this.helpButton.Font = new System.Drawing.Font("Arial", 12F);
			this.helpButton.Location = new System.Drawing.Point(475, 412);
			this.helpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(42, 42);
			this.helpButton.TabIndex = 7;
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// offlineCheckBox
			// 
			this.offlineCheckBox.AutoSize = true;
			this.offlineCheckBox.Font = new System.Drawing.Font("Arial", 12F);
			this.offlineCheckBox.Location = new System.Drawing.Point(0, 227);
			this.offlineCheckBox.Name = "offlineCheckBox";
			this.offlineCheckBox.Size = new System.Drawing.Size(142, 22);
			this.offlineCheckBox.TabIndex = 8;
			this.offlineCheckBox.Text = "Offline Activation";
			this.offlineCheckBox.UseVisualStyleBackColor = true;
			// 
			// StartTrialPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.offlineCheckBox);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.txtPartnerCode);
			this.Controls.Add(this.licenseEntryText);
			this.Controls.Add(this.enterLicenseRadio);
			this.Controls.Add(this.enterPartnerRadio);
			this.Controls.Add(this.startTrialRadio);
			this.Controls.Add(this.helpButton);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "StartTrialPanel";
			this.Size = new System.Drawing.Size(533, 467);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
	}
}
