/*
 * A caller fills in StatusCodes and TrialDaysRemaining, sets State to choose and prepare a panel,
 * runs ShowDialog, and then reads the user's answers from the getters. Each panel is created the
 * first time its state needs it and is then kept. Returning to a state therefore shows the same
 * instance with whatever was typed in it. inputPanel remembers the last key or trial panel, and
 * the key, trial and offline answers come from it even after a later message state has replaced it
 * on screen. The offline certificate is captured only when the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.renvonix.executive.locale;

namespace com.renvonix.executive
{
  /// <summary>
  /// The licence dialog of the start-up flow. Each LicenseStatus is shown on the panel whose
  /// buttons fit it: key entry (LicenseEntryPanel), lease or subscription ended
  /// (LeaseExpiredPanel), trial choices (StartTrialPanel), install limit
  /// (InstallLimitExceededPanel), registration details (RegistrationInfoPanel), or a message
  /// with the buttons the state allows. The panels sit in a Panel of this dialog, so their help
  /// buttons reach showHelp through Parent.Parent. ShowDialog answers the pressed button's
  /// DialogResult (OK, Retry or Abort).
  /// </summary>
  public class StartupFlowDialog : Form
  {
    /// <summary>
    /// States not handled by a case of their own in the State setter fall through to the shared
    /// message panel.
    /// </summary>
    public enum LicenseStatus
    {
      Unlicensed_TrialAvailable,
      Unlicensed_TrialUnavailable,
      Unlicensed_Offline,
      ContinueTrial,
      TrialExpired,
      TrialActivationFailed,
      LeaseExpiredError,
      LicenseSubscriptionExpired,
      LicenseReturnedError,
      IncorrectLicense,
      InstallLimit,
      RegistrationRequired,
      ActivateOfflineLicense,
      ActivationSuccess,
      ActivationFailed,
      ImportCertficateFailed,
      BadLicenseStatus,
      InvalidLibrary,
      LibraryError,
      InvalidPassiveLibrary,
      PassiveLibraryError,
      PassiveLicenseImportError,
      BackDateError,
      BornOnDateFailed,
      PromoCodeInvalidError,
      PromoCodeRetrievalFailure
    }

    private readonly Panel contentPanel = new Panel();
    private LicenseEntryPanel licenseEntryPanel;
    private LeaseExpiredPanel leaseExpiredPanel;
    private StartTrialPanel startTrialPanel;
    private InstallLimitExceededPanel installLimitPanel;
    private RegistrationInfoPanel registrationPanel;
    private StatusMessagePanel messagePanel;

    // The last shown panel that takes a key, trial choice or offline choice.
    private Control inputPanel;
    private LicenseStatus state;
    /// <summary>
    /// Starts empty so statusText can test Length without a null check, and the setter turns null
    /// back into empty.
    /// </summary>
    private int[] statusCodes = new int[0];
    /// <summary>
    /// Read only when State is set to ContinueTrial, so it must be set before State for the days to
    /// reach the title.
    /// </summary>
    private int trialDaysRemaining;
    /// <summary>
    /// Starts empty, so LicenseKey answers "" rather than null while nothing was typed or set.
    /// </summary>
    private string licenseKey = "";
    private string offlineCertificate;

    public StartupFlowDialog()
    {
      Text = ExecutiveStrings.getLocalizedString(ExecutiveStrings.EXECUTIVE_APP_NAME);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = true;
      StartPosition = FormStartPosition.CenterScreen;
      try
      {
        // A failure to load the icon is ignored, so the dialog still opens with the default icon.
        Icon = Executive.getAppIcon();
      }
      catch (Exception)
      {
      }
      contentPanel.Dock = DockStyle.Fill;
      Controls.Add(contentPanel);
    }

    /// <summary>The two status codes (attachment, licence) shown with error states.</summary>
    public int[] StatusCodes
    {
      // Must be set before State, because statusText reads the codes when the state's message is
      // built.
      set { statusCodes = value ?? new int[0]; }
    }

    public int TrialDaysRemaining
    {
      set { trialDaysRemaining = value; }
    }

    /// <summary>Shows the panel for the state; it is displayed by the next ShowDialog.</summary>
    public LicenseStatus State
    {
      set
      {
        state = value;
        // A certificate captured at an earlier offline-activation close does not survive a new
        // state.
        offlineCertificate = null;
        Control panel;
        switch (value)
        {
          case LicenseStatus.Unlicensed_TrialAvailable:
          case LicenseStatus.ContinueTrial:
            if (startTrialPanel == null)
              startTrialPanel = new StartTrialPanel();
            // Both trial states share one panel. Assigning inputPanel here makes the key, trial
            // and offline getters read from this panel.
            panel = inputPanel = startTrialPanel;
            break;
          case LicenseStatus.Unlicensed_TrialUnavailable:
          case LicenseStatus.TrialExpired:
          case LicenseStatus.IncorrectLicense:
          case LicenseStatus.LicenseReturnedError:
            if (licenseEntryPanel == null)
              licenseEntryPanel = new LicenseEntryPanel();
            licenseEntryPanel.Message = statusText(value);
            panel = inputPanel = licenseEntryPanel;
            break;
          case LicenseStatus.LeaseExpiredError:
          case LicenseStatus.LicenseSubscriptionExpired:
            if (leaseExpiredPanel == null)
              leaseExpiredPanel = new LeaseExpiredPanel();
            leaseExpiredPanel.Message = statusText(value);
            panel = inputPanel = leaseExpiredPanel;
            break;
          case LicenseStatus.InstallLimit:
            if (installLimitPanel == null)
              installLimitPanel = new InstallLimitExceededPanel();
            panel = inputPanel = installLimitPanel;
            break;
          case LicenseStatus.RegistrationRequired:
            if (registrationPanel == null)
              registrationPanel = new RegistrationInfoPanel();
            // Registration is not an input panel, so inputPanel keeps pointing at the previous key
            // or trial panel and its answers stay readable.
            panel = registrationPanel;
            break;
          default:
            if (messagePanel == null)
              messagePanel = new StatusMessagePanel();
            // Every other state, including success, offline activation and the errors, uses the
            // shared message panel, which rebuilds its text and buttons for the state.
            messagePanel.show(value, statusText(value));
            panel = messagePanel;
            break;
        }
        // The title becomes the app name, " - " and the localized trial-days text filled with
        // trialDaysRemaining; every other state resets the plain title.
        if (value == LicenseStatus.ContinueTrial)
          Text = ExecutiveStrings.getLocalizedString(ExecutiveStrings.EXECUTIVE_APP_NAME) + " - " +
            LString.getLocalizedString("DLG_LICENSE_STATUS_TRIAL_DAYS", trialDaysRemaining);
        else
          Text = ExecutiveStrings.getLocalizedString(ExecutiveStrings.EXECUTIVE_APP_NAME);
        // The content is swapped only when a different panel is to be shown, so setting a state
        // whose panel is already displayed does not remove and re-add it.
        if (contentPanel.Controls.Count == 0 || contentPanel.Controls[0] != panel)
        {
          contentPanel.Controls.Clear();
          contentPanel.Controls.Add(panel);
        }
        // The dialog's client area takes the panel's own size, e.g. 520 by 300 for the message
        // panel.
        ClientSize = panel.Size;
      }
    }

    /// <summary>The message for a state, with the status codes where the state reports them.</summary>
    private string statusText(LicenseStatus value)
    {
      // The message key is the state name upper-cased after a fixed prefix, e.g. TrialExpired
      // reads DLG_LICENSE_STATUS_TRIALEXPIRED.
      string text = LString.getLocalizedString("DLG_LICENSE_STATUS_" + value.ToString().ToUpperInvariant());
      // Only the eight states listed here get the codes, and only when codes were supplied. For
      // example, codes {3, 7} on LibraryError add a blank line and the DLG_LICENSE_STATUS_CODES
      // text filled with "3, 7".
      if (statusCodes.Length > 0 && (value == LicenseStatus.BadLicenseStatus || value == LicenseStatus.InvalidLibrary ||
          value == LicenseStatus.LibraryError || value == LicenseStatus.InvalidPassiveLibrary ||
          value == LicenseStatus.PassiveLibraryError || value == LicenseStatus.PassiveLicenseImportError ||
          value == LicenseStatus.ActivationFailed || value == LicenseStatus.ImportCertficateFailed))
        text += Environment.NewLine + Environment.NewLine + LString.getLocalizedString("DLG_LICENSE_STATUS_CODES",
          string.Join(", ", Array.ConvertAll(statusCodes, c => c.ToString())));
      return text;
    }

    public string FirstName
    {
      // The registration getters answer null until a RegistrationRequired state has created the
      // panel.
      get { return registrationPanel == null ? null : registrationPanel.FirstName; }
    }

    public string LastName
    {
      get { return registrationPanel == null ? null : registrationPanel.LastName; }
    }

    public string EmailAddress
    {
      get { return registrationPanel == null ? null : registrationPanel.EmailAddress; }
    }

    public string Phone
    {
      get { return registrationPanel == null ? null : registrationPanel.Phone; }
    }

    public string Country
    {
      get { return registrationPanel == null ? null : registrationPanel.Country; }
    }

    /// <summary>
    /// The key typed on the last key panel; a key set here is answered while that panel's box
    /// is empty.
    /// </summary>
    public string LicenseKey
    {
      get
      {
        string typed = null;
        // Reads the box of whichever panel inputPanel names. For example, after IncorrectLicense
        // and then BadLicenseStatus, the key still comes from the licence entry panel.
        if (inputPanel == licenseEntryPanel && licenseEntryPanel != null)
          typed = licenseEntryPanel.LicenseKey;
        else if (inputPanel == leaseExpiredPanel && leaseExpiredPanel != null)
          typed = leaseExpiredPanel.LicenseKey;
        else if (inputPanel == startTrialPanel && startTrialPanel != null)
          typed = startTrialPanel.LicenseKey;
        else if (inputPanel == installLimitPanel && installLimitPanel != null)
          typed = installLimitPanel.LicenseKey;
        // A blank or whitespace box falls back to the key given through the setter, so a key set
        // before ShowDialog is answered when the user typed nothing.
        return string.IsNullOrWhiteSpace(typed) ? licenseKey : typed;
      }
      set { licenseKey = value; }
    }

    public bool IsTrialSelected
    {
      // True only while the trial panel is the remembered input panel, so an earlier trial choice
      // is not reported after a key-entry state took over.
      get { return inputPanel == startTrialPanel && startTrialPanel != null && startTrialPanel.IsStartTrialSelected; }
    }

    public bool IsPromoCodeEntered
    {
      get { return inputPanel == startTrialPanel && startTrialPanel != null && startTrialPanel.IsPromoCodeEntered; }
    }

    public string PromoCode
    {
      // Unlike the trial getters, this reads the trial panel whenever it exists, whichever input
      // panel came last.
      get { return startTrialPanel == null ? null : startTrialPanel.PromoCode; }
    }

    public bool IsOfflineActivation
    {
      get
      {
        // Answers false until some input state has been set.
        if (inputPanel == null)
          return false;
        if (inputPanel == licenseEntryPanel)
          return licenseEntryPanel.IsOfflineActivation;
        if (inputPanel == leaseExpiredPanel)
          return leaseExpiredPanel.IsOfflineActivation;
        if (inputPanel == startTrialPanel)
          return startTrialPanel.IsOfflineActivation;
        // The install-limit panel is the only other value inputPanel can hold.
        return installLimitPanel.IsOfflineActivation;
      }
    }

    /// <summary>The certificate pasted in the offline activation state; null when it was left without OK.</summary>
    public string OfflineCertificate
    {
      get { return offlineCertificate; }
    }

    /// <summary>Whether the shown panel chose to run as a viewer.</summary>
    public bool RunAsViewer
    {
      get
      {
        // Unlike the input getters, this looks at the panel actually on screen, so a viewer choice
        // counts only while the key or lease panel is displayed.
        Control shown = contentPanel.Controls.Count > 0 ? contentPanel.Controls[0] : null;
        if (shown == licenseEntryPanel && licenseEntryPanel != null)
          return licenseEntryPanel.RunAsViewer;
        if (shown == leaseExpiredPanel && leaseExpiredPanel != null)
          return leaseExpiredPanel.RunAsViewer;
        return false;
      }
    }

    /// <summary>Explains the licence choices.</summary>
    public void showHelp()
    {
      // The help opens over this dialog and carries its current title, including any trial-days
      // suffix.
      MessageBox.Show(this, LString.getLocalizedString("DLG_LICENSE_HELP_TEXT"), Text,
        MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      // The message panel exists here, because the offline state always creates it. Cancel in that
      // state answers Abort, so the certificate stays null.
      if (state == LicenseStatus.ActivateOfflineLicense && DialogResult == DialogResult.OK)
        offlineCertificate = messagePanel.Certificate;
      base.OnFormClosed(e);
    }

    /// <summary>
    /// A message with the buttons a state allows: Retry and Exit where the state can be tried
    /// again, OK and Cancel around a certificate box for offline activation, OK after success,
    /// and Exit otherwise.
    /// </summary>
    private class StatusMessagePanel : UserControl
    {
      private readonly Label messageLabel = new Label();
      private readonly TextBox certificateText = new TextBox();
      private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

      /// <summary>
      /// The Fill label is added before the two Bottom-docked controls, and WinForms docks
      /// later-added controls first. The buttons therefore sit at the very bottom, the certificate
      /// box above them, and the label takes the space that is left.
      /// </summary>
      internal StatusMessagePanel()
      {
        Size = new Size(520, 300);
        buttonPanel.FlowDirection = FlowDirection.RightToLeft;
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Height = 48;
        buttonPanel.Padding = new Padding(8);
        certificateText.Multiline = true;
        certificateText.ScrollBars = ScrollBars.Vertical;
        certificateText.Dock = DockStyle.Bottom;
        certificateText.Height = 150;
        messageLabel.Dock = DockStyle.Fill;
        messageLabel.Padding = new Padding(12);
        Controls.Add(messageLabel);
        Controls.Add(certificateText);
        Controls.Add(buttonPanel);
      }

      internal string Certificate
      {
        get { return certificateText.Text; }
      }

      internal void show(LicenseStatus state, string message)
      {
        messageLabel.Text = message;
        // Cleared for every state, so a certificate pasted earlier is not offered again.
        certificateText.Text = "";
        // The box is visible only for offline activation; a hidden docked control takes no space,
        // so in other states the label grows into it.
        certificateText.Visible = state == LicenseStatus.ActivateOfflineLicense;
        buttonPanel.Controls.Clear();
        switch (state)
        {
          case LicenseStatus.ActivateOfflineLicense:
            // Buttons flow right to left, so the first one added sits at the right edge: OK to the
            // right of Cancel, and Retry to the right of Exit.
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_OK, DialogResult.OK);
            // Cancel answers Abort, which OnFormClosed treats as no certificate.
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_CANCEL, DialogResult.Abort);
            break;
          case LicenseStatus.ActivationSuccess:
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_OK, DialogResult.OK);
            break;
          case LicenseStatus.BadLicenseStatus:
          case LicenseStatus.InvalidLibrary:
          case LicenseStatus.LibraryError:
          // These states can be tried again, so the caller gets Retry as an answer besides Abort.
          case LicenseStatus.Unlicensed_Offline:
          case LicenseStatus.PromoCodeInvalidError:
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_RETRY, DialogResult.Retry);
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_EXIT, DialogResult.Abort);
            break;
          default:
            addButton(ExecutiveStrings.EXECUTIVE_BUTTON_TEXT_EXIT, DialogResult.Abort);
            break;
        }
      }

      private void addButton(string textID, DialogResult result)
      {
        Button button = new Button();
        button.Text = ExecutiveStrings.getLocalizedString(textID);
        // A button with a DialogResult closes the modal dialog with that result when clicked, and
        // ShowDialog returns it.
        button.DialogResult = result;
        button.Size = new Size(110, 30);
        buttonPanel.Controls.Add(button);
      }
    }
  }
}
