/*
 * Lets the user type a license key and then go Next, exit, ask for help or choose viewer mode.
 * Three check methods tie control state to whether the text box holds non-whitespace text. Typed
 * text enables Next and the offline checkbox and disables the viewer button; clearing the text
 * reverses this. Each time the panel becomes visible, the text and checkbox are reset. The host
 * reads LicenseKey, IsOfflineActivation and RunAsViewer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.renvonix.executive.license;
using com.renvonix.executive.locale;

namespace com.renvonix.executive
{
  public class LicenseEntryPanel : UserControl
  {
    /// <summary>
    /// Horizontal DPI divided by 96, read once per class load; at 96 DPI this is 1.0.
    /// </summary>
    public static readonly double LOGICAL_SIZE_X = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96.0;
    public static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(IntPtr.Zero).DpiY / 96.0;

    private System.ComponentModel.IContainer components = null;
    private Label messageLabel;
    private Label enterLicenseLabel;
    private TextBox enterLicenseText;
    private Button nextButton;
    private CheckBox offlineCheckBox;
    private Button viewerButton;
    private Button exitButton;
    private Button helpButton;

    /// <summary>
    /// Written only by viewerButton_Click and read through RunAsViewer.
    /// </summary>
    bool viewerMode;

    public LicenseEntryPanel()
    {
      InitializeComponent();
      InitializeResources();
      // Sets the first state to match the empty text box: Next is disabled and the viewer button
      // is enabled.
      checkNextEnabled();
      checkViewerButtontEnabled();
    }

    /// <summary>
    /// Returns the raw text as typed, so it may have surrounding spaces.
    /// </summary>
    public string LicenseKey
    {
      get { return enterLicenseText.Text; }
    }

    public string Message 
    {
      get { return messageLabel.Text; }
      set { messageLabel.Text = value; }
    }

    internal bool IsOfflineActivation 
    {
      get { return offlineCheckBox.Checked; }
    }

    internal bool RunAsViewer 
    {
      get { return viewerMode; }
    }

    private void checkNextEnabled()
    {
      // Text made only of spaces counts as empty, so "   " keeps Next disabled.
      bool isStringEntered = !string.IsNullOrWhiteSpace(enterLicenseText.Text);
      this.nextButton.Enabled = isStringEntered;
    }

    private void checkViewerButtontEnabled()
    {
      bool isStringEntered = !string.IsNullOrWhiteSpace(enterLicenseText.Text);
      // The viewer button is the inverse of Next: it is usable only while no key has been typed.
      this.viewerButton.Enabled = !isStringEntered;
    }

    private void checkOfflineActivationEnabled() 
    {
      bool isStringEntered = !string.IsNullOrWhiteSpace(enterLicenseText.Text);
      // The offline option is usable only once a key has been typed.
      this.offlineCheckBox.Enabled = isStringEntered;
    }

    /// <summary>
    /// Runs on every edit, so all three rules follow the text as it changes.
    /// </summary>
    private void licenseEntryText_TextChanged(object sender, EventArgs e)
    {
      checkNextEnabled();
      checkOfflineActivationEnabled();
      checkViewerButtontEnabled();
    }

    /// <summary>
    /// Help opens only when this panel is hosted in a Panel inside a StartupFlowDialog; otherwise
    /// the click is ignored.
    /// </summary>
    private void helpButton_Click(object sender, EventArgs e)
    {
      object controlParent = this.Parent;
      if (controlParent is Panel)
      {
        object panelParent = ((Panel)controlParent).Parent;
        if (panelParent is StartupFlowDialog)
        {
          ((StartupFlowDialog)panelParent).showHelp();
        }
      }
    }

    void InitializeResources()
    {
      this.messageLabel.Text = "";
      this.enterLicenseLabel.Text = LString.getLocalizedString("DLG_ENTER_LICENSE_LABEL");
      this.nextButton.Text = LString.getLocalizedString("DLG_ERRORINFO_013");
      this.exitButton.Text = LString.getLocalizedString("RENVONIX_EXIT");
      this.offlineCheckBox.Text = LString.getLocalizedString("DLG_LICENSE_CHECKBOX_OFFLINE_ACTIVATION");
      this.viewerButton.Text = LString.getLocalizedString("DLG_LICENSE_VIEWER");
      ToolTip viewerToolTip = new ToolTip();
      viewerToolTip.SetToolTip(this.viewerButton, LString.getLocalizedString("DLG_LICENSE_VIEWER_TOOLTIP"));

      ImageList helpIconImageList = null;
      // The DPI scale as a percent, for example 125 at 120 DPI, passed so the help icons are
      // scaled to match.
      int scalePercent = ScaleX(100);
      List<int> elementSizes = new List<int> { 16, 24, 32, 48 };
      helpIconImageList = LImageList.getScaledLocalizedImageList("HELP_ICONS", elementSizes, scalePercent);
      this.helpButton.ImageList = helpIconImageList;
      this.helpButton.ImageIndex = LInteger.getLocalizedInteger("HELP_BUTTON_ICON");
    }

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

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if ((this.Visible == true) && (this.Disposing == false))
      {
        // If the box held text, clearing it raises TextChanged, which disables Next and the
        // offline checkbox and re-enables the viewer button.
        enterLicenseText.Text = null;
        offlineCheckBox.Checked = false;
      }
    }

    /// <summary>
    /// The viewer button returns DialogResult.Abort just like Exit, so this flag records whether
    /// LicenseAgent.runAsViewer returned true.
    /// </summary>
    private void viewerButton_Click(object sender, EventArgs e)
    {
      if (LicenseAgent.runAsViewer()) {
        viewerMode = true;
      } else {
        viewerMode = false;
      }
    }

    int ScaleX(int value)
    {
      // Rounds to the nearest pixel; at 144 DPI, ScaleX(100) = 1.5 * 100 = 150.
      return (int)Math.Round(LOGICAL_SIZE_X * value);
    }

    /// <summary>
    /// Pixel layout at 96 DPI, rescaled through AutoScaleMode.Font. The viewer button keeps a
    /// minimum size of 124x42.
    /// </summary>
    private void InitializeComponent()
    {
      this.messageLabel = new Label();
      this.enterLicenseLabel = new Label();
      this.enterLicenseText = new TextBox();
      this.nextButton = new Button();
      this.exitButton = new Button();
      this.offlineCheckBox = new CheckBox();
      this.viewerButton = new Button();
      this.helpButton = new Button();
      this.SuspendLayout();
      // 
      // messageLabel
      // 
      this.messageLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.messageLabel.Location = new Point(0, 0);
      this.messageLabel.Margin = new Padding(4, 0, 4, 0);
      this.messageLabel.Name = "messageLabel";
      this.messageLabel.Size = new Size(480, 242);
      this.messageLabel.TabIndex = 0;
      this.messageLabel.Text = "Enter a license key to continue...";
      // 
      // enterLicenseLabel
      // 
      this.enterLicenseLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.enterLicenseLabel.Location = new Point(0, 242);
      this.enterLicenseLabel.Margin = new Padding(4, 0, 4, 0);
      this.enterLicenseLabel.Name = "enterLicenseLabel";
      this.enterLicenseLabel.Size = new Size(480, 28);
      this.enterLicenseLabel.TabIndex = 0;
      this.enterLicenseLabel.Text = "License key";
      // 
      // enterLicenseText
      // 
      this.enterLicenseText.Font = new Font("Courier New", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.enterLicenseText.Location = new Point(4, 274);
      this.enterLicenseText.Margin = new Padding(4);
      this.enterLicenseText.Name = "enterLicenseText";
      this.enterLicenseText.Size = new Size(464, 34);
      this.enterLicenseText.TabIndex = 1;
      this.enterLicenseText.TextChanged += new EventHandler(this.licenseEntryText_TextChanged);
      // 
      // viewerButton
      // 
      this.viewerButton.BackColor = SystemColors.Control;
      this.viewerButton.DialogResult = DialogResult.Abort;
      this.viewerButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.viewerButton.Location = new Point(4, 412);
      this.viewerButton.Name = "viewerButton";
      this.viewerButton.Margin = new Padding(4);
      this.viewerButton.TabIndex = 10;
      this.viewerButton.Text = "Viewer";
      this.viewerButton.MinimumSize = new Size(124, 42);
      this.viewerButton.Size = new Size(175, 42);
      this.viewerButton.AutoEllipsis = false;
      this.viewerButton.UseVisualStyleBackColor = false;
      this.viewerButton.Click += new EventHandler(this.viewerButton_Click);
      // 
      // exitButton
      // 
      this.exitButton.BackColor = SystemColors.Control;
      this.exitButton.DialogResult = DialogResult.Abort;
      this.exitButton.FlatStyle = FlatStyle.Popup;
      this.exitButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.exitButton.Location = new Point(195, 412);
      this.exitButton.Margin = new Padding(4);
      this.exitButton.Name = "exitButton";
      this.exitButton.Size = new Size(124, 42);
      this.exitButton.TabIndex = 3;
      this.exitButton.Text = "Exit";
      this.exitButton.UseVisualStyleBackColor = false;
      // 
      // nextButton
      // 
      this.nextButton.BackColor = SystemColors.Control;
      this.nextButton.DialogResult = DialogResult.OK;
      this.nextButton.FlatStyle = FlatStyle.Popup;
      this.nextButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.nextButton.Location = new Point(335, 412);
      this.nextButton.Margin = new Padding(4);
      this.nextButton.Name = "nextButton";
      this.nextButton.Size = new Size(124, 42);
      this.nextButton.TabIndex = 2;
      this.nextButton.Text = "Next";
      this.nextButton.UseVisualStyleBackColor = false;
      // 
      // helpButton
      // 
      this.helpButton.BackColor = SystemColors.Control;
      this.helpButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.helpButton.Location = new Point(475, 412);
      this.helpButton.Margin = new Padding(4, 4, 4, 4);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new Size(42, 42);
      this.helpButton.TabIndex = 7;
      this.helpButton.UseVisualStyleBackColor = false;
      this.helpButton.Click += new EventHandler(this.helpButton_Click);
      // 
      // offlineCheckBox
      // 
      this.offlineCheckBox.AutoSize = true;
      this.offlineCheckBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.offlineCheckBox.Location = new Point(4, 324);
      this.offlineCheckBox.Name = "offlineCheckBox";
      this.offlineCheckBox.Size = new Size(178, 27);
      this.offlineCheckBox.TabIndex = 8;
      this.offlineCheckBox.Text = "Offline Activation";
      this.offlineCheckBox.UseVisualStyleBackColor = true;
      // 
      // LicenseEntryPanel
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.White;
      this.Controls.Add(this.viewerButton);
      this.Controls.Add(this.offlineCheckBox);
      this.Controls.Add(this.exitButton);
      this.Controls.Add(this.nextButton);
      this.Controls.Add(this.enterLicenseText);
      this.Controls.Add(this.enterLicenseLabel);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.helpButton);
      this.Margin = new Padding(4);
      this.Name = "LicenseEntryPanel";
      this.Size = new Size(533, 467);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
