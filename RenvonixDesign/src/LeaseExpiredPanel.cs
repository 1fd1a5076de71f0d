/*
 * Shows a license panel with a message and a key the user cannot edit, offering exit, help, viewer
 * mode and offline activation. The offline checkbox decides whether Next or Retry fills the shared
 * bottom-right slot. Each time the panel becomes visible the checkbox is cleared, so Retry shows.
 * The host sets Message and LicenseKey and reads IsOfflineActivation and RunAsViewer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.renvonix.executive.license;
using com.renvonix.executive.locale;

namespace com.renvonix.executive
{
  public class LeaseExpiredPanel : UserControl
  {
    /// <summary>
    /// The screen's horizontal DPI divided by 96, read once when the class loads; at 144 DPI this
    /// is 1.5.
    /// </summary>
    public static readonly double LOGICAL_SIZE_X = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96.0;
    public static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(IntPtr.Zero).DpiY / 96.0;

    private System.ComponentModel.IContainer components = null;
    private Label messageLabel;
    private Label enterLicenseLabel;
    private TextBox enterLicenseText;
    private Button nextButton;
    private CheckBox offlineCheckBox;
    private Button exitButton;
    private Button retryButton;
    private Button viewerButton;
    private Button helpButton;

    bool viewerMode;

    public LeaseExpiredPanel()
    {
      InitializeComponent();
      InitializeResources();
    }

    /// <summary>
    /// The text box is created disabled, so this setter is the only way a key reaches it.
    /// </summary>
    public string LicenseKey
    {
      get { return enterLicenseText.Text; }
      set { enterLicenseText.Text = value; }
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

    /// <summary>
    /// Next and Retry share one location and one tab index, so exactly one of them is shown: Next
    /// when offline activation is ticked, Retry otherwise.
    /// </summary>
    private void checkNextRetryButtons()
    {
      if (offlineCheckBox.Checked == true)
      {
        nextButton.Show();
        retryButton.Hide();
      }
      else
      {
        nextButton.Hide();
        retryButton.Show();
      }
    }

    private void offlineCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      checkNextRetryButtons();
    }

    /// <summary>
    /// Help opens only when this panel sits in a Panel whose parent is a StartupFlowDialog; in any
    /// other host the click does nothing.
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
      this.enterLicenseLabel.Text = LString.getLocalizedString("DLG_LICENSE_STATUS_KEY_LABEL");
      this.nextButton.Text = LString.getLocalizedString("DLG_ERRORINFO_013");
      this.exitButton.Text = LString.getLocalizedString("RENVONIX_EXIT");
      this.retryButton.Text = LString.getLocalizedString("EXECUTIVE_BUTTON_TEXT_RETRY");
      this.offlineCheckBox.Text = LString.getLocalizedString("DLG_LICENSE_CHECKBOX_OFFLINE_ACTIVATION");
      this.viewerButton.Text = LString.getLocalizedString("DLG_LICENSE_VIEWER");
      ToolTip viewerToolTip = new ToolTip();
      viewerToolTip.SetToolTip(this.viewerButton, LString.getLocalizedString("DLG_LICENSE_VIEWER_TOOLTIP"));

      ImageList helpIconImageList = null;
      // The DPI scale as a percent, for example 150 at 144 DPI, so the help icons match the
      // screen.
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
        // The explicit call below is needed: when Checked is already false, CheckedChanged does
        // not fire and the buttons would not be refreshed.
        offlineCheckBox.Checked = false;
        checkNextRetryButtons();
      }
    }

    /// <summary>
    /// This button shares DialogResult.Abort with Exit, so RunAsViewer is what records whether
    /// LicenseAgent.runAsViewer returned true.
    /// </summary>
    private void viewerButton_Click(object sender, EventArgs e)
    {
      if (LicenseAgent.runAsViewer())
      {
        viewerMode = true;
      } else {
        viewerMode = false;
      }
    }

    int ScaleX(int value)
    {
      // Rounds to the nearest pixel; at 120 DPI, ScaleX(100) = 1.25 * 100 = 125.
      return (int)Math.Round(LOGICAL_SIZE_X * value);
    }

    /// <summary>
    /// Positions are pixels at 96 DPI, and AutoScaleMode.Font rescales them from the 8x16 base.
    /// </summary>
    private void InitializeComponent()
    {
      this.messageLabel = new Label();
      this.enterLicenseLabel = new Label();
      this.enterLicenseText = new TextBox();
      this.nextButton = new Button();
      this.exitButton = new Button();
      this.retryButton = new Button();
      this.viewerButton = new Button();
      this.offlineCheckBox = new CheckBox();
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
      this.messageLabel.Text = "Message text here...";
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
      this.enterLicenseText.Enabled = false;
      this.enterLicenseText.Font = new Font("Courier New", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.enterLicenseText.Location = new Point(4, 274);
      this.enterLicenseText.Margin = new Padding(4);
      this.enterLicenseText.Name = "enterLicenseText";
      this.enterLicenseText.Size = new Size(464, 34);
      this.enterLicenseText.TabIndex = 1;
      // 
      // viewerButton
      // 
      this.viewerButton.BackColor = SystemColors.Control;
      this.viewerButton.DialogResult = DialogResult.Abort;
      this.viewerButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.viewerButton.Location = new Point(4, 412);
      this.viewerButton.Name = "viewerButton";
      this.viewerButton.Size = new Size(240, 42);
      this.viewerButton.Margin = new Padding(4);
      this.viewerButton.TabIndex = 10;
      this.viewerButton.Text = "Viewer";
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
      // retryButton
      // 
      this.retryButton.BackColor = SystemColors.Control;
      this.retryButton.DialogResult = DialogResult.Retry;
      this.retryButton.FlatStyle = FlatStyle.Popup;
      this.retryButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.retryButton.Location = new Point(335, 412);
      this.retryButton.Margin = new Padding(4);
      this.retryButton.Name = "retryButton";
      this.retryButton.Size = new Size(124, 42);
      this.retryButton.TabIndex = 2;
      this.retryButton.Text = "Retry";
      this.retryButton.UseVisualStyleBackColor = false;
      // 
      // helpButton
      // 
      this.helpButton.BackColor = SystemColors.Control;
      this.helpButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.helpButton.Location = new Point(475, 412);
      this.helpButton.Margin = new Padding(6, 6, 6, 6);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new Size(42, 42);
      this.helpButton.TabIndex = 9;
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
      this.offlineCheckBox.CheckedChanged += new EventHandler(this.offlineCheckBox_CheckedChanged);
      // 
      // LeaseExpiredPanel
      // 
      this.AutoScaleDimensions = new SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.White;
      this.Controls.Add(this.offlineCheckBox);
      this.Controls.Add(this.exitButton);
      this.Controls.Add(this.nextButton);
      this.Controls.Add(this.retryButton);
      this.Controls.Add(this.viewerButton);
      this.Controls.Add(this.enterLicenseText);
      this.Controls.Add(this.enterLicenseLabel);
      this.Controls.Add(this.messageLabel);
      this.Controls.Add(this.helpButton);
      this.Margin = new Padding(4);
      this.Name = "LeaseExpiredPanel";
      this.Size = new Size(533, 467);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
