/*
 * Shows a fixed-size About dialog with two labels giving the version and build of the manager and
 * of the server, plus an OK button that closes it. The owner-taking constructor builds the
 * controls, then fills their text from the Language resources and from the version numbers read
 * through ServerUtility. UpdateCurrentUICulture repeats that fill when the UI culture changes. The
 * parameterless constructor only builds the controls, so its labels keep their designer text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BriroNo.com.renvonix.resources;

namespace BriroNo.com.renvonix.pdm
{
  public class AboutProgramPage : BasePage
  {
    #region Members
    private bool bInsidePopulate = false;
    private Label serverManagerVersionLabel;
    private Label serverVersionLabel;
    private Button okBtn;
    private System.ComponentModel.IContainer components = null;
    #endregion

    #region Other Members
    ServerManagementPage owner = null;
    #endregion

    #region Constructor
    public AboutProgramPage()
    {
      InitializeComponent();
      populate();
    }
    #endregion

    #region Overloaded Consttructor
    /// <summary>
    /// The owner's AppContext is read in the base call, so a null owner throws before the body
    /// runs. InitializeComponent must come before initResources, which writes to the controls it
    /// creates.
    /// </summary>
    public AboutProgramPage(ServerManagementPage owner) : base(owner.AppContext)
    {
      this.owner = owner;
      InitializeComponent();
      initResources();
      initUI();
      populate();
    }
    #endregion

    /// <summary>
    /// This function overrides the UpdateCurrentUICulture defined in BasePage 
    /// Here we initialize all the resources localization
    /// </summary>
    public override void UpdateCurrentUICulture()
    {
      initResources();
    }

    #region Private Methods
    private void initUI()
    {
      bInsidePopulate = true;
      bInsidePopulate = false;
    }

    private void initResources()
    {
      //Localization of resources going here
      this.Text = Language.ABOUT_DIALOG_TITLE;

      okBtn.Text = Language.OK_BUTTON_TEXT;

      // Each label's text is reassigned before anything is appended, so repeated calls don't pile
      // up text. A version is appended only when the array has exactly four entries, using the
      // first as the version and the fourth as the build; e.g. {3,0,0,120} appends "V3  [" +
      // PROGRAM_BUILD text + " 120]".
      serverManagerVersionLabel.Text = Language.PDM_SERVER_MANAGER + " " + Language.PROGRAM_VERSION + ": ";
      int[] managerVersion = ServerUtility.GetServerManagerVersionNumbers();
      if (managerVersion != null && managerVersion.Length == 4)
      {
        serverManagerVersionLabel.Text += "V" + managerVersion[0] + "  [" + Language.PROGRAM_BUILD + " " + managerVersion[3] + "]";
      }

      serverVersionLabel.Text = Language.PDM_SERVER + " " + Language.PROGRAM_VERSION + " :";
      int[] serverVersion = ServerUtility.GetServerVersionNumbers();
      if (serverVersion != null && serverVersion.Length == 4)
      {
        serverVersionLabel.Text += "V" + serverVersion[0] + "  [" + Language.PROGRAM_BUILD + " " + serverVersion[3] + "]";
      }
    }    

    private void populate()
    {
      bInsidePopulate = true;
      bInsidePopulate = false;
    }
    #endregion

    #region Event Handlers
    private void okBtn_MouseClick(object sender, MouseEventArgs e)
    {
      this.Close();
    }    
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    ///<summary>
    ///Required method for Designer support - do not modify
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
      this.serverManagerVersionLabel = new System.Windows.Forms.Label();
      this.serverVersionLabel = new System.Windows.Forms.Label();
      this.okBtn = new System.Windows.Forms.Button();

      this.SuspendLayout();
      // 
      // serverManagerVersionLabel
      // 
      this.serverManagerVersionLabel.AutoSize = true;
      this.serverManagerVersionLabel.Location = new System.Drawing.Point(16, 16);
      this.serverManagerVersionLabel.Name = "serverManagerVersionLabel";
      this.serverManagerVersionLabel.Size = new System.Drawing.Size(150, 30);
      this.serverManagerVersionLabel.Text = "PDM Server Manager Version:";
      this.serverManagerVersionLabel.TextAlign = ContentAlignment.MiddleLeft;

      // 
      // locationLabel
      // 
      this.serverVersionLabel.AutoSize = true;
      this.serverVersionLabel.Location = new System.Drawing.Point(16, 50);
      this.serverVersionLabel.Name = "locationLabel";
      this.serverVersionLabel.Size = new System.Drawing.Size(150, 30);
      this.serverVersionLabel.Text = "PDM Server Version:";
      this.serverVersionLabel.TextAlign = ContentAlignment.MiddleLeft;

      // 
      // okBtn
      // 
      this.okBtn.Location = new System.Drawing.Point(216, 85);
      this.okBtn.Name = "okBtn";
      this.okBtn.Size = new System.Drawing.Size(75, 25);
      this.okBtn.TabIndex = 0;
      this.okBtn.Text = "OK";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseClick);

      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(300, 115);
      this.Controls.Add(this.serverManagerVersionLabel);
      this.Controls.Add(this.serverVersionLabel);
      this.Controls.Add(this.okBtn);
      this.Name = "AboutProgramPage";
      this.Text = "About";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
