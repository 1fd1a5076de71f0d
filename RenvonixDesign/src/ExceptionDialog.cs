/*
 * Shows a modal error dialog for an exception and builds a plain-text problem report that can be
 * mailed through Simple MAPI. showException opens the dialog. The constructor stores its inputs
 * and calls initForm to size and place the controls for the current screen DPI. Unless the
 * exception is an IUserException, it then fills the trace box and assembles emailMessage from
 * machine facts, caller context and the stack trace. The Details button switches the client height
 * between partialHeight and fullHeight, which initForm computes. sendEmail sends a report text
 * through a native helper in 64-bit processes and through MAPI logon and MAPISendMail in 32-bit
 * ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace com.renvonix.executive
{
public class ExceptionDialog : System.Windows.Forms.Form
{
    // For sizing calculations, refer to:
    //   http://windows.microsoft.com/en-US/windows/Design-Center:User-Interface-%28UI%29-Guidelines-for-High-Resolution-Displays#1TC=windows-8

    static private readonly double DEFAULT_DPI = 96.0; // 96-DPI is the reference of scale 100% in Windows OS settings
	
	/// <summary>
	/// Graphics.FromHwnd(IntPtr.Zero) measures the screen, so the factor is screen DPI over 96,
	/// e.g. 120 DPI gives 1.25. Static initializers run in textual order, so DEFAULT_DPI must stay
	/// above these lines and CLIENT_WIDTH below them.
	/// </summary>
	static private readonly double LOGICAL_SIZE_X = System.Drawing.Graphics.FromHwnd(IntPtr.Zero).DpiX / DEFAULT_DPI;
	static private readonly double LOGICAL_SIZE_Y = System.Drawing.Graphics.FromHwnd(IntPtr.Zero).DpiY / DEFAULT_DPI;
	
	/// <summary>
	/// Returns the pixel value of the reference Logical Size X-value.
	/// </summary>
	/// <param name="value">The value, which has to be transformed</param>
	/// <returns>the corresponding (scaled) actual pixel value of the display resolution</returns>
	private static int ScaleX(int value)
	{
		// Rounds to the nearest pixel, e.g. at a factor of 1.5, ScaleX(580) is 870 and ScaleX(10)
		// is 15.
		return (int)Math.Round(LOGICAL_SIZE_X * value);
	}
	
	/// <summary>
	/// Returns the pixel value of the reference Logical Size Y-value.
	/// </summary>
	/// <param name="value">The value, which has to be transformed</param>
	/// <returns>the corresponding (scaled) actual pixel value of the display resolution</returns>
	private static int ScaleY(int value)
	{
		// Uses the vertical factor, which can differ from the horizontal one on displays with
		// non-square DPI.
		return (int)Math.Round(LOGICAL_SIZE_Y * value);
	}
	
	/// <summary>
	/// The Logical Size X- (=width) of this Form.
	/// </summary>

    static readonly int CLIENT_WIDTH = ScaleX(580);

    /// <summary>
    /// Subject lines for the report mail.
    /// </summary>
    private const string EMAIL_SUBJECT_EXECUTIVE = "Renvonix Design Problem Report (Executive)";
    private const string EMAIL_SUBJECT_APP = "Renvonix Design Problem Report";
    /// <summary>
    /// Recipient display name and address; sendEmail prefixes the address it is given with "SMTP:"
    /// when it builds the recipient.
    /// </summary>
    private const string EMAIL_TO = "Support";
    private const string EMAIL_ADDRESS = "support@vendor.example";

    /// <summary>
    /// Win32 version query; the caller must set dwOSVersionInfoSize to the marshalled size of
    /// OSVERSIONINFOEX before calling.
    /// </summary>
    [DllImport("KERNEL32", EntryPoint="GetVersionEx", CharSet=CharSet.Auto)] public static extern bool GetVersionEx([In, Out] OSVERSIONINFOEX lpVersionInformation);
    [DllImport("user32.dll", EntryPoint="LoadIcon", CharSet = CharSet.Auto)] public static extern System.IntPtr LoadIcon(System.IntPtr hInstance, int lpIconName);

    #region Mapi definitions

    /// <summary>
    /// Recipient classes for MapiRecipDesc.ulRecipClass; sendEmail uses MAPI_TO.
    /// </summary>
    const uint MAPI_ORIG = 0;
    const uint MAPI_TO = 1;
    const uint MAPI_CC = 2;
    const uint MAPI_BCC = 3;

    /// <summary>
    /// Simple MAPI return codes. Alias pairs share a value, so only one name of each pair can be a
    /// case label in getMapiErrorText.
    /// </summary>
    const uint SUCCESS_SUCCESS = 0;
    const uint MAPI_USER_ABORT = 1;
    const uint MAPI_E_USER_ABORT = MAPI_USER_ABORT;
    const uint MAPI_E_FAILURE = 2;
    const uint MAPI_E_LOGON_FAILURE = 3;
    const uint MAPI_E_LOGIN_FAILURE = MAPI_E_LOGON_FAILURE;
    const uint MAPI_E_DISK_FULL = 4;
    const uint MAPI_E_INSUFFICIENT_MEMORY = 5;
    const uint MAPI_E_ACCESS_DENIED = 6;
    const uint MAPI_E_TOO_MANY_SESSIONS = 8;
    const uint MAPI_E_TOO_MANY_FILES = 9;
    const uint MAPI_E_TOO_MANY_RECIPIENTS = 10;
    const uint MAPI_E_ATTACHMENT_NOT_FOUND = 11;
    const uint MAPI_E_ATTACHMENT_OPEN_FAILURE = 12;
    const uint MAPI_E_ATTACHMENT_WRITE_FAILURE = 13;
    const uint MAPI_E_UNKNOWN_RECIPIENT = 14;
    const uint MAPI_E_BAD_RECIPTYPE = 15;
    const uint MAPI_E_NO_MESSAGES = 16;
    const uint MAPI_E_INVALID_MESSAGE = 17;
    const uint MAPI_E_TEXT_TOO_LARGE = 18;
    const uint MAPI_E_INVALID_SESSION = 19;
    const uint MAPI_E_TYPE_NOT_SUPPORTED = 20;
    const uint MAPI_E_AMBIGUOUS_RECIPIENT = 21;
    const uint MAPI_E_AMBIG_RECIP = MAPI_E_AMBIGUOUS_RECIPIENT;
    const uint MAPI_E_MESSAGE_IN_USE = 22;
    const uint MAPI_E_NETWORK_FAILURE = 23;
    const uint MAPI_E_INVALID_EDITFIELDS = 24;
    const uint MAPI_E_INVALID_RECIPS = 25;
    const uint MAPI_E_NOT_SUPPORTED = 26;

    /// <summary>
    /// Flag bits for the MAPI calls. Equal values such as MAPI_LOGON_UI and MAPI_LOGOFF_SHARED
    /// belong to different functions and must not be mixed.
    /// </summary>
    public const uint MAPI_LOGOFF_SHARED = 0x00000001;
    public const uint MAPI_LOGON_UI = 0x00000001;
    public const uint MAPI_LOGOFF_UI = 0x00000002;
    public const uint MAPI_NEW_SESSION = 0x00000002;
    public const uint MAPI_ALLOW_OTHERS = 0x00000008;
    public const uint MAPI_DIALOG = 0x00000008;
    public const uint MAPI_EXPLICIT_PROFILE = 0x00000010;
    public const uint MAPI_EXTENDED = 0x00000020;
    public const uint MAPI_UNREAD_ONLY = 0x00000020;
    public const uint MAPI_ENVELOPE_ONLY = 0x00000040;
    public const uint MAPI_USE_DEFAULT = 0x00000040;
    public const uint MAPI_PEEK = 0x00000080;
    public const uint MAPI_GUARANTEE_FIFO = 0x00000100;
    public const uint MAPI_BODY_AS_FILE = 0x00000200;
    public const uint MAPI_AB_NOMODIFY = 0x00000400;
    public const uint MAPI_SUPPRESS_ATTACH = 0x00000800;
    public const uint MAPI_FORCE_DOWNLOAD = 0x00001000;
    public const uint MAPI_SERVICE_UI_ALWAYS = 0x00002000;
    public const uint MAPI_LONG_MSGID = 0x00004000;  //Win32 only
    public const uint MAPI_PASSWORD_UI = 0x00020000;
    public const uint MAPI_TIMEOUT_SHORT = 0x00100000;


    /// <summary>
    /// Simple MAPI entry points. The uint-returning ones give one of the codes above, which
    /// getMapiErrorText turns into user text.
    /// </summary>
    [DllImport("mapi32.dll", CharSet = CharSet.Auto)]
    static extern int MAPIFreeBuffer(int buffer);

    [DllImport("MAPI32.DLL")]
    public static extern uint MAPILogon(IntPtr ulUIParam, string lpszProfileName, string lpszPassword, uint flFlags, uint ulReserved, ref IntPtr lplhSession);

    [DllImport ("MAPI32.DLL")]
    static extern uint MAPILogoff(IntPtr lhSession, IntPtr ulUIParam, uint flFlags, uint ulReserved);

    [DllImport("mapi32.dll", CharSet = CharSet.Auto)]
    static extern int MAPIResolveName(int session, int uiParam, string name, int flags,
        int reserved, int[] pMapiRecipient);

    [DllImport("mapi32.dll", CharSet = CharSet.Auto)]
    static extern int MAPISendDocuments(int uiParam, string delimiter, string fullPaths, string fileNames, int reserved);

    [DllImport("MAPI32.DLL")]
    public static extern uint MAPISendMail(IntPtr lhSession, IntPtr ulUIParam, MapiMessage lpMessage, uint flFlags, uint ulReserved);

    /// <summary>
    /// MAPI structures
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    class MapiFileDesc
    {
        /// <summary>
        /// Sequential layout makes the field order the native layout, so fields must not be
        /// reordered or removed.
        /// </summary>
        public int ulReserved;
        public int flFlags;
        public int nPosition;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszPathName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszFileName;
        public int lpFileType;
    }
    [StructLayout(LayoutKind.Sequential)]
    public class MapiRecipDesc
    {
        /// <summary>
        /// Strings are marshalled as ANSI pointers; ulRecipClass holds one of the MAPI_ORIG to
        /// MAPI_BCC values.
        /// </summary>
        public uint ulReserved;
        public uint ulRecipClass;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszName;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszAddress;
        public uint ulEIDSize;
        public IntPtr lpEntryID;
    }
    [StructLayout(LayoutKind.Sequential)]
    public class MapiMessage
    {
        /// <summary>
        /// Passed by reference as a class, so MAPISendMail receives a pointer to this marshalled
        /// layout.
        /// </summary>
        public uint ulReserved;

        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszSubject;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszNoteText;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszMessageType;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszDateReceived;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpszConversationID;

        public uint flFlags;

        public IntPtr lpOriginator;
        public int nRecipCount;
        /// <summary>
        /// Points at unmanaged memory holding nRecipCount recipient records; sendEmail fills it
        /// with one record.
        /// </summary>
        public IntPtr lpRecips;
        public int nFileCount;
        public uint lpFiles;
    }

    /// <summary>
    /// Native helper that takes the report as ANSI text and returns a code that sendEmail maps with
    /// the MAPI error texts.
    /// </summary>
    [DllImport("RenvonixUtils.dll", CharSet = CharSet.Ansi)]
    public static extern uint ReportProblem([MarshalAs(UnmanagedType.LPStr)] string message);

    #endregion

    /// <summary>
    /// exception supplies the message shown in the label and, for non-user exceptions, the trace.
    /// </summary>
    private readonly Exception exception;
    private readonly bool fromExecutive;
    private readonly bool isFatal;
    /// <summary>
    /// Never null after construction; a null argument becomes an empty array.
    /// </summary>
    private readonly string[][] contextPairs;
    /// <summary>
    /// Built only when the exception is not an IUserException; otherwise it stays null.
    /// </summary>
    private string emailMessage;

    private Label descriptionLabel = new Label();
    private Button okButton = new Button();
    private Button detailsButton = new Button();
    private GroupBox separator = new GroupBox();
    private TextBox traceEdit = new TextBox();
    private PictureBox picture = new PictureBox();

    /// <summary>
    /// Client heights with and without the trace section, both set by initForm.
    /// </summary>
    private int fullHeight;
    private int partialHeight;
    /// <summary>
    /// Starts false, so the dialog opens collapsed.
    /// </summary>
    private bool details;
    private string detailsText;
    private string noDetailsText;

    static public void showException(Exception exception, bool fromExecutive, bool isFatal, string[][] contextPairs)
    {
        // Drops the splash page's topmost flag so it cannot cover the modal dialog.
        if (ImageSplashPage.SplashEnabled)
            ImageSplashPage.Singleton.TopMost = false;
        // ShowDialog blocks the caller until the user closes the dialog with OK or the close box.
        new ExceptionDialog(exception, fromExecutive, isFatal, contextPairs).ShowDialog();
    }

    private ExceptionDialog(Exception exception, bool fromExecutive, bool isFatal, string[][] pairs)
    {
        this.exception = exception;
        this.fromExecutive = fromExecutive;
        this.isFatal = isFatal;
        string[][] empty = new string[0][];
        // Replacing null with an empty array lets the loops below run zero times instead of
        // throwing.
        contextPairs = (pairs == null) ? empty : pairs;
        // initForm reads this.exception, so the field must be set before this call.
        initForm();
        // User-facing exceptions show only the message: the detail controls are hidden and no
        // trace or report text is built.
        if (exception is IUserException)
        {
            detailsButton.Visible = false;
            traceEdit.Visible = false;
            separator.Visible = false;
            return;
        }

        StringWriter writer = new StringWriter();
        // The trace text is written whole, then split into lines so the TextBox and the report get
        // the same line list.
        SupportClass.WriteStackTrace(exception, writer);

        StringReader lineReader = new StringReader(writer.ToString());
        System.Collections.Generic.List<string> sb = new System.Collections.Generic.List<string>();
        
        for (string line = lineReader.ReadLine(); line != null; line = lineReader.ReadLine()) 
            sb.Add(line);
        writer.Close();

        traceEdit.Lines = sb.ToArray();

        // generate email text
        string[][] contextData = new string[6 + contextPairs.Length][];
        // The array size 6 + n covers 4 fixed entries, n context pairs and 2 exception entries.
        // Each pair must have at least two elements, or indexing throws IndexOutOfRangeException.
        int k = 0;
        contextData[k++] = new string[] { "Hostname", System.Windows.Forms.SystemInformation.ComputerName };
        // "r" gives the RFC 1123 pattern, e.g. "Mon, 02 Jan 2006 15:04:05 GMT".
        contextData[k++] = new string[] { "Date", DateTime.Now.ToString("r") };
        contextData[k++] = new string[] { "Operating System", OSVersionText };
        // IntPtr.Size is 8 only in a 64-bit process.
        contextData[k++] = new string[] { "Process Bitness", IntPtr.Size == 8 ? "64-bit" : "32-bit" };
        for (int i = 0; i < contextPairs.Length; i++) contextData[k++] = new string[] { contextPairs[i][0], contextPairs[i][1] };
        contextData[k++] = new string[] { "Exception Class", exception.GetType().FullName };
        contextData[k++] = new string[] { "Reason", exception.Message };

        // The longest key sets the value column. A null key would throw here.
        int maxKeyWidth = 0;
        for (int i = 0; i < contextData.Length; i++)
            maxKeyWidth = Math.Max(maxKeyWidth, contextData[i][0].Length);

        StringBuilder msgBuilder = new StringBuilder();
        msgBuilder.Append("----- Renvonix Design Problem Report -----\n\n");
        for (int i = 0; i < contextData.Length; i++)
        {
            StringBuilder lineBuilder = new StringBuilder();
            lineBuilder.Append(contextData[i][0]);
            lineBuilder.Append(':');
            // Pads each key so values line up, e.g. with maxKeyWidth 16, "Date:" gets 12 spaces
            // plus one, so its value starts at column 18, like the value after "Operating
            // System:".
            for (int j = contextData[i][0].Length; j < maxKeyWidth; j++)
                lineBuilder.Append(' ');
            lineBuilder.Append(' ');
            lineBuilder.Append(contextData[i][1]);
            lineBuilder.Append('\n');
            msgBuilder.Append(lineBuilder);
        }
        // Lines end in '\n' only, so the report carries no carriage returns.
        msgBuilder.Append("Stack trace follows:\n\n");
        for (int i = 0; i < sb.Count; i++)
        {
            msgBuilder.Append(sb[i]);
            msgBuilder.Append('\n');
        }
        emailMessage = msgBuilder.ToString();
    }

    /// <summary>
    /// Maps a MAPI or ReportProblem return code to English text; any unlisted value gives the
    /// generic message.
    /// </summary>
    private string getMapiErrorText(uint errorCode)
    {
        switch (errorCode)
        {
            case SUCCESS_SUCCESS: return "No error.";
            case MAPI_USER_ABORT: return "Operation canceled.";
            case MAPI_E_FAILURE: return "An unknown MAPI error occured.";
            case MAPI_E_LOGON_FAILURE: return "Logon failure.";
            case MAPI_E_DISK_FULL: return "The disk is full.";
            case MAPI_E_INSUFFICIENT_MEMORY: return "Out of memory.";
            case MAPI_E_ACCESS_DENIED: return "Access is denied.";
            case MAPI_E_TOO_MANY_SESSIONS: return "Too many open email sessions exist.";
            case MAPI_E_TOO_MANY_FILES: return "The message has too many attachments for the email software.";
            case MAPI_E_TOO_MANY_RECIPIENTS: return "The message has too many recipients for the email software.";
            case MAPI_E_ATTACHMENT_NOT_FOUND: return "An attachment could not be found.";
            case MAPI_E_ATTACHMENT_OPEN_FAILURE: return "An attachment could not be opened.";
            case MAPI_E_ATTACHMENT_WRITE_FAILURE: return "An attachment could not be written to disk.";
            case MAPI_E_UNKNOWN_RECIPIENT: return "The recipient could not be resolved to any address. The recipient might not exist or might be unknown.";
            case MAPI_E_BAD_RECIPTYPE: return "Invalid recipient type.";
            case MAPI_E_NO_MESSAGES: return "No messages found.";
            case MAPI_E_INVALID_MESSAGE: return "Invalid message.";
            case MAPI_E_TEXT_TOO_LARGE: return "The message is too large for the email software.";
            case MAPI_E_INVALID_SESSION: return "The MAPI session is invalid.";
            case MAPI_E_TYPE_NOT_SUPPORTED: return "Type not supported.";
            case MAPI_E_AMBIGUOUS_RECIPIENT: return "The recipient could not be resolved to a unique address.";
            case MAPI_E_MESSAGE_IN_USE: return "Message in use.";
            case MAPI_E_NETWORK_FAILURE: return "A network failure occured.";
            case MAPI_E_INVALID_EDITFIELDS: return "Invalid edit fields.";
            case MAPI_E_INVALID_RECIPS: return "A recipient could not be mapped to a valid address.";
            case MAPI_E_NOT_SUPPORTED: return "The operation was either not allowed or not supported by the underlying messaging system.";
            default: return "An unknown error occured.";
        }
    }

    private string OSVersionText
    {
        // Reports the runtime's view of the OS version string.
        get { return System.Environment.OSVersion.VersionString; }
    }

    # region Dialog construction

    private void initForm()
    {
        // InitializeComponent creates fresh control instances, so every setting below must come
        // after it and applies to those instances.
        InitializeComponent();
        // At 96 DPI, textOffset is 10 + 48 + 10 = 68 and columnWidth is 580 - 78 = 502.
        int iconEdge = ScaleX(10);
        int iconSize = ScaleX(48);
        int textOffset = iconEdge + iconSize + iconEdge;
        int traceEditHeight = ScaleY(120);
        int columnWidth = CLIENT_WIDTH - (textOffset + iconEdge);
        int separatorOffs = this.FontHeight;
        int sectionEdge = ScaleY(20);


        // Minimum button size, in unscaled pixels.
        Point buttonSize = new Point(72, 24);

        Graphics graphics = this.CreateGraphics();
        // The label text is a localized heading, a blank line, then the exception message.
        string displayMessage = ExecutiveStrings.getLocalizedString("EXECUTIVE_EXCEPTION") + "\n\n" + exception.Message;
        string okButtonText = ExecutiveStrings.getLocalizedString("EXECUTIVE_BUTTON_TEXT_OK");
        detailsText = ExecutiveStrings.getLocalizedString("EXECUTIVE_DETAILS");
        noDetailsText = ExecutiveStrings.getLocalizedString("EXECUTIVE_NO_DETAILS");

        // Measures with wrapping at columnWidth, so the label height grows with long messages.
        SizeF descriptionSize = graphics.MeasureString(displayMessage, Font, columnWidth, System.Drawing.StringFormat.GenericDefault);
        Point descriptionDims = new Point((int)descriptionSize.Width, (int)descriptionSize.Height);

        SizeF detailsSize = graphics.MeasureString(detailsText, Font);
        Point detailsDims = new Point((int)detailsSize.Width, (int)detailsSize.Height);
        SizeF noDetailsSize = graphics.MeasureString(noDetailsText, Font);
        Point noDetailsDims = new Point((int)noDetailsSize.Width, (int)noDetailsSize.Height);
        // Sized for the wider of the two captions, so toggling the text never needs a resize.
        // Width is text plus 2 * sectionEdge (40 at 96 DPI); height is twice the font height.
        Point detailsButtonSize = new Point(Math.Max(detailsDims.X, noDetailsDims.X) + 2 * sectionEdge, 2 * separatorOffs);
        // Takes the minimum of 72 by 24 where the measured size is smaller.
        detailsButtonSize = new Point(Math.Max(detailsButtonSize.X, buttonSize.X), Math.Max(detailsButtonSize.Y, buttonSize.Y));

        SizeF okSize = graphics.MeasureString(okButtonText, Font);
        Point okDims = new Point((int)okSize.Width, (int)okSize.Height);
        Point okButtonSize = new Point(okDims.X + 2 * sectionEdge, 2 * separatorOffs);
        // The OK button takes the details button's height so both sit level on one row.
        okButtonSize = new Point(Math.Max(okButtonSize.X, buttonSize.X), detailsButtonSize.Y);

        // The label's Location is still the default here, so its Y is 0. At 96 DPI with a 60-pixel
        // description, OK's top is 0 + 60 + 24 + 10 = 94.
        Point okLocation = new Point((CLIENT_WIDTH - okButtonSize.X) / 2, descriptionLabel.Location.Y + descriptionDims.Y + buttonSize.Y + iconEdge);
        // Right-aligns the details button with an iconEdge margin, on OK's row.
        Point detailsLocation = new Point(CLIENT_WIDTH - (iconEdge + detailsButtonSize.X), okLocation.Y);

        // Continuing the example with a 26-pixel button height, partialHeight is 94 + 26 + 10 =
        // 130.
        partialHeight = okLocation.Y + okButtonSize.Y + iconEdge;


        Point separatorLocation = new Point(iconEdge, partialHeight);
        Point separatorSize = new Point(CLIENT_WIDTH - 2 * iconEdge, 5);
        // Continuing the example, the separator sits at 130, the trace box at 130 + 5 + 10 = 145,
        // and fullHeight is 145 + 120 + 10 = 275.
        Point traceEditLocation = new Point(iconEdge, separatorLocation.Y + separatorSize.Y + iconEdge);
        Point traceEditSize = new Point(CLIENT_WIDTH - 2 * iconEdge, traceEditHeight);
        fullHeight = traceEditLocation.Y + traceEditSize.Y + iconEdge;

        // Opening at partialHeight leaves the separator and trace box below the visible client
        // area until Details expands it.
        ClientSize = new Size(CLIENT_WIDTH, partialHeight);
        picture.Location = new Point(iconEdge, iconEdge);
        picture.Size = new Size(iconSize, iconSize);
        picture.TabStop = false;

        picture.Image = System.Drawing.SystemIcons.Error.ToBitmap();

        descriptionLabel.Location = new Point(textOffset, iconEdge);
        descriptionLabel.Size = new Size(descriptionDims);
        descriptionLabel.TabStop = false;
        descriptionLabel.Text = displayMessage;

        okButton.Location = okLocation;
        okButton.Size = new Size(okButtonSize);
        okButton.TabIndex = 2;
        okButton.Text = okButtonText;
        // Setting DialogResult makes this button close the modal dialog.
        okButton.DialogResult = System.Windows.Forms.DialogResult.OK;

        detailsButton.Location = detailsLocation;
        detailsButton.Size = new Size(detailsButtonSize);
        detailsButton.TabIndex = 3;
        detailsButton.Text = ExecutiveStrings.getLocalizedString("EXECUTIVE_DETAILS");
        // Clicking the details button toggles between the collapsed and expanded heights.
        detailsButton.Click += new EventHandler(onDetailsClick);
        
        separator.Location = separatorLocation;
        separator.Size = new Size(separatorSize);
        separator.TabStop = false;

        traceEdit.Location = traceEditLocation;
        traceEdit.Size = new Size(traceEditSize);
        traceEdit.TabIndex = 4;
        traceEdit.Multiline = true;
        traceEdit.ReadOnly = true;
        traceEdit.ScrollBars = ScrollBars.Vertical;
        
        // Controls hidden in the IUserException case are still added; Visible false keeps them
        // from showing.
        Controls.AddRange(new Control[] { picture, descriptionLabel, detailsButton, okButton, separator, traceEdit });
    }

    /// <summary>
    /// Flips the expanded state, resizes the client area, and sets the caption to the opposite
    /// action.
    /// </summary>
    private void onDetailsClick(object source, EventArgs e)
    {
        details = !details;
        ClientSize = new Size(CLIENT_WIDTH, details ? fullHeight : partialHeight);
        detailsButton.Text = details ? noDetailsText : detailsText;
    }

    #endregion

/// <summary>
/// Sets fixed-dialog form options and DPI autoscaling against a 96-DPI base, and recreates the
/// child controls. SuspendLayout and ResumeLayout bracket the changes so layout runs once at the
/// end.
/// </summary>
private void InitializeComponent()
{
    SuspendLayout();
    AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    MaximizeBox = false;
    MinimizeBox = false;
    StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    descriptionLabel = new Label();
    okButton = new Button();
    detailsButton = new Button();
    separator = new GroupBox();
    traceEdit = new TextBox();
    picture = new PictureBox();
    ResumeLayout(false);
}

/// <summary>
/// Managed copy of the Win32 extended version record for GetVersionEx. Its field order and the
/// 128-character service pack buffer set the marshalled layout, and the constants are the
/// documented values for its platform, suite and product fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
public class OSVERSIONINFOEX
{
    public int dwOSVersionInfoSize;
    public int dwMajorVersion;
    public int dwMinorVersion;
    public int dwBuildNumber;
    public int dwPlatformId;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]public string szCSDVersion;
    public short wServicePackMajor;
    public short wServicePackMinor;
    public short wSuiteMask;
    public sbyte wProductType;
    public sbyte wReserved;
    public const int VER_PLATFORM_WIN32s = 0;
    public const int VER_PLATFORM_WIN32_WINDOWS = 1;
    public const int VER_PLATFORM_WIN32_NT = 2;
    public const int VER_PLATFORM_WIN32_CE = 3;
    public const int VER_SUITE_SMALLBUSINESS = 1;
    public const int VER_SUITE_ENTERPRISE = 2;
    public const int VER_SUITE_BACKOFFICE = 4;
    public const int VER_SUITE_COMMUNICATIONS = 8;
    public const int VER_SUITE_TERMINAL = 16;
    public const int VER_SUITE_SMALLBUSINESS_RESTRICTED = 32;
    public const int VER_SUITE_EMBEDDEDNT = 64;
    public const int VER_SUITE_DATACENTER = 128;
    public const int VER_SUITE_SINGLEUSERTS = 256;
    public const int VER_SUITE_PERSONAL = 512;
    public const int VER_SUITE_SERVERAPPLIANCE = 1024;
    public const int VER_MINOR_WIN_95 = 0;
    public const int VER_MINOR_WIN_98 = 10;
    public const int VER_MINOR_WIN_ME = 90;
    public const int VER_MINOR_WIN_NT_3_51 = 51;
    public const int VER_MINOR_WIN_NT_4_0 = 0;
    public const int VER_MINOR_WIN_2000 = 0;
    public const int VER_MINOR_WIN_XP = 1;
    public const int VER_MINOR_WIN_DOTNET_SERVER = 1;
    public const int VER_NT_WORKSTATION = 1;
    public const int VER_NT_DOMAIN_CONTROLLER = 2;
    public const int VER_NT_SERVER = 3;
}
/// <summary>
/// Any failure, from a nonzero code or a thrown exception, ends in a warning box instead of
/// propagating, so callers never see an error.
/// </summary>
private void sendEmail(String toName, String toAddress, String subject, String messageText)
{
    IntPtr lpMapiRecipDesc = IntPtr.Zero; 
    IntPtr lpMapiMessageDesc = IntPtr.Zero;
    IntPtr session = IntPtr.Zero;

    try
    {
        // A 64-bit process hands the text to ReportProblem and skips MAPI logon.
        if (IntPtr.Size == 8)
        {
            uint ret = ReportProblem(messageText);
            if (ret != SUCCESS_SUCCESS)
                throw new Exception(getMapiErrorText(ret));
        }

        else
        {
            // log on
            IntPtr pSession = IntPtr.Zero;
            // First tries a silent logon with flags 0; only if that fails does it retry with
            // MAPI_LOGON_UI, so the user can choose a profile.
            if (MAPILogon(IntPtr.Zero, null, null, 0, 0, ref pSession) != SUCCESS_SUCCESS)
            {
                uint ret = MAPILogon(IntPtr.Zero, null, null, MAPI_LOGON_UI, 0, ref pSession);
                if (ret != SUCCESS_SUCCESS)
                    throw new Exception(getMapiErrorText(ret));
            }
            // Stored only after a successful logon, so finally logs off only a real session.
            session = pSession;

            // create addressee desc
            MapiRecipDesc recipDesc = new MapiRecipDesc();
            recipDesc.ulReserved = 0;
            recipDesc.ulRecipClass = MAPI_TO;
            recipDesc.lpszName = toName;
            // The "SMTP:" prefix gives MAPI the address type, so it does not need to resolve a
            // bare address.
            recipDesc.lpszAddress = "SMTP:" + toAddress;
            recipDesc.ulEIDSize = 0;
            recipDesc.lpEntryID = IntPtr.Zero;
            // The recipient record is copied into unmanaged memory because MapiMessage refers to
            // it through an IntPtr.
            lpMapiRecipDesc = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiRecipDesc)));
            Marshal.StructureToPtr(recipDesc, lpMapiRecipDesc, false);

            // create message desc
            MapiMessage message = new MapiMessage();
            message.ulReserved = 0;
            message.lpszSubject = subject;
            message.lpszNoteText = messageText;
            message.lpszMessageType = null;
            message.lpszDateReceived = "";
            message.lpszConversationID = null;
            message.flFlags = 0;
            message.lpOriginator = IntPtr.Zero;
            // One recipient, no attachments and no originator; the empty DateReceived string is
            // marshalled as an ANSI pointer.
            message.nRecipCount = 1;
            message.lpRecips = lpMapiRecipDesc;
            message.nFileCount = 0;
            message.lpFiles = 0;

            // send
            uint ret2 = MAPISendMail(session, IntPtr.Zero, message, 0, 0);
            if (ret2 != SUCCESS_SUCCESS)
                throw new Exception(getMapiErrorText(ret2));
        }
    }
    catch (Exception)
    {
        MessageBox.Show(
            ExecutiveStrings.getLocalizedString("EXECUTIVE_EMAIL_FAILED_CONTACT"),
            ExecutiveStrings.getLocalizedString("EXECUTIVE_EMAIL_FAILED"),
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
    finally
    {
        // Logs off only when a session was obtained. FreeHGlobal does nothing for IntPtr.Zero, so
        // both frees are harmless when nothing was allocated.
        if (session != IntPtr.Zero) MAPILogoff(session, IntPtr.Zero, 0, 0);
        Marshal.FreeHGlobal(lpMapiRecipDesc);
        Marshal.FreeHGlobal(lpMapiMessageDesc);
    }
}

}
}
