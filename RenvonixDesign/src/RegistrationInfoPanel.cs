/*
 * Implements a registration form as a WinForms user control with fields for first name, last name,
 * email, phone and country, plus Next, Exit and Help buttons. The constructor builds the controls
 * first and then fills in localized captions, the country list and a DPI-scaled help icon. Every
 * text box edit and every country change calls checkNextEnabled, so Next is enabled only while all
 * fields are filled and the chosen country is neither the prompt entry nor one of the names the
 * check excludes. The hosting code reads the entered values through the read-only properties, with
 * Country turning the localized combo text back into an English name through countryMap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.renvonix.executive.locale;

namespace com.renvonix.executive
{
  /// <summary>
  /// Hosted inside a Panel whose parent is expected to be a StartupFlowDialog; the Help button
  /// reaches that dialog by walking up two parent levels.
  /// </summary>
  public class RegistrationInfoPanel : UserControl
  {
    /// <summary>
    /// Horizontal scale factor of the desktop DPI against the 96 DPI baseline, read once when the
    /// type is first used; for example 144 DPI gives 1.5 and 96 DPI gives 1.0.
    /// </summary>
    public static readonly double LOGICAL_SIZE_X = Graphics.FromHwnd(IntPtr.Zero).DpiX / 96;
    /// <summary>
    /// Vertical counterpart of LOGICAL_SIZE_X, worked out the same way from DpiY.
    /// </summary>
    public static readonly double LOGICAL_SIZE_Y = Graphics.FromHwnd(IntPtr.Zero).DpiY / 96;

    /// <summary>
    /// Disposed in Dispose only when it is non-null.
    /// </summary>
    private IContainer components;
    private Label headingLabel;
    private TextBox firstNameText;
    private TextBox lastNameText;
    private TextBox emailText;
    private TextBox phoneText;
    private ComboBox countryCombo;
    private Label firstNameLabel;
    private Label lastNameLabel;
    private Label emailLabel;
    private Label phoneLabel;
    private Label countryLabel;
    private Button nextButton;
    private Button exitButton;
    private Button helpButton;

    /// <summary>
    /// Maps each localized country label shown in the combo to the English name returned by
    /// Country. The keys are both the combo items and the lookup keys. If two localization lookups
    /// return the same string, the collection initializer throws ArgumentException while the panel
    /// is being constructed. The prompt entry must stay first, because InitializeResources adds the
    /// keys in enumeration order and then selects index 0.
    /// </summary>
    private Dictionary<string, string> countryMap = new Dictionary<string, string>
      {
        {
          LString.getLocalizedString("DLG_REGISTRATION_INFO_COUNTRY_SELECT"),
          "Please select a country..."
        },
        {
          LString.getLocalizedString("COUNTRY_UNITED_STATES"),
          "United States"
        },
        {
          LString.getLocalizedString("COUNTRY_AFGHANISTAN"),
          "Afghanistan"
        },
        {
          LString.getLocalizedString("COUNTRY_ALBANIA"),
          "Albania"
        },
        {
          LString.getLocalizedString("COUNTRY_ALGERIA"),
          "Algeria"
        },
        {
          LString.getLocalizedString("COUNTRY_ANDORRA"),
          "Andorra"
        },
        {
          LString.getLocalizedString("COUNTRY_ANGOLA"),
          "Angola"
        },
        {
          LString.getLocalizedString("COUNTRY_ANTIGUA_BARBUDA"),
          "Antigua and Barbuda"
        },
        {
          LString.getLocalizedString("COUNTRY_ARGENTINA"),
          "Argentina"
        },
        {
          LString.getLocalizedString("COUNTRY_ARMENIA"),
          "Armenia"
        },
        {
          LString.getLocalizedString("COUNTRY_ARUBA"),
          "Aruba"
        },
        {
          LString.getLocalizedString("COUNTRY_AUSTRALIA"),
          "Australia"
        },
        {
          LString.getLocalizedString("COUNTRY_AUSTRIA"),
          "Austria"
        },
        {
          LString.getLocalizedString("COUNTRY_AZERBAIJAN"),
          "Azerbaijan"
        },
        {
          LString.getLocalizedString("COUNTRY_BAHAMAS"),
          "Bahamas, The"
        },
        {
          LString.getLocalizedString("COUNTRY_BAHRAIN"),
          "Bahrain"
        },
        {
          LString.getLocalizedString("COUNTRY_BANGLADESH"),
          "Bangladesh"
        },
        {
          LString.getLocalizedString("COUNTRY_BARBADOS"),
          "Barbados"
        },
        {
          LString.getLocalizedString("COUNTRY_BELARUS"),
          "Belarus"
        },
        {
          LString.getLocalizedString("COUNTRY_BELGIUM"),
          "Belgium"
        },
        {
          LString.getLocalizedString("COUNTRY_BELIZE"),
          "Belize"
        },
        {
          LString.getLocalizedString("COUNTRY_BENIN"),
          "Benin"
        },
        {
          LString.getLocalizedString("COUNTRY_BHUTAN"),
          "Bhutan"
        },
        {
          LString.getLocalizedString("COUNTRY_BOLIVIA"),
          "Bolivia"
        },
        {
          LString.getLocalizedString("COUNTRY_BOSNIA_HERZ"),
          "Bosnia and Herzegovina"
        },
        {
          LString.getLocalizedString("COUNTRY_BOTSWANA"),
          "Botswana"
        },
        {
          LString.getLocalizedString("COUNTRY_BRAZIL"),
          "Brazil"
        },
        {
          LString.getLocalizedString("COUNTRY_BRUNEI"),
          "Brunei"
        },
        {
          LString.getLocalizedString("COUNTRY_BULGARIA"),
          "Bulgaria"
        },
        {
          LString.getLocalizedString("COUNTRY_BURKINA"),
          "Burkina Faso"
        },
        {
          LString.getLocalizedString("COUNTRY_BURMA"),
          "Burma"
        },
        {
          LString.getLocalizedString("COUNTRY_BURUNDI"),
          "Burundi"
        },
        {
          LString.getLocalizedString("COUNTRY_CAMBODIA"),
          "Cambodia"
        },
        {
          LString.getLocalizedString("COUNTRY_CAMEROON"),
          "Cameroon"
        },
        {
          LString.getLocalizedString("COUNTRY_CANADA"),
          "Canada"
        },
        {
          LString.getLocalizedString("COUNTRY_CABO"),
          "Cabo Verde"
        },
        {
          LString.getLocalizedString("COUNTRY_CAR"),
          "Central African Republic"
        },
        {
          LString.getLocalizedString("COUNTRY_CHAD"),
          "Chad"
        },
        {
          LString.getLocalizedString("COUNTRY_CHILE"),
          "Chile"
        },
        {
          LString.getLocalizedString("COUNTRY_CHINA"),
          "China"
        },
        {
          LString.getLocalizedString("COUNTRY_COLOMBIA"),
          "Colombia"
        },
        {
          LString.getLocalizedString("COUNTRY_COMOROS"),
          "Comoros"
        },
        {
          LString.getLocalizedString("COUNTRY_DCONGO"),
          "Congo, Democratic Republic of the"
        },
        {
          LString.getLocalizedString("COUNTRY_CONGO"),
          "Congo, Republic of the"
        },
        {
          LString.getLocalizedString("COUNTRY_COSTA_RICA"),
          "Costa Rica"
        },
        {
          LString.getLocalizedString("COUNTRY_COTE_DIVOIRE"),
          "Cote d'Ivoire"
        },
        {
          LString.getLocalizedString("COUNTRY_CROATIA"),
          "Croatia"
        },
        {
          LString.getLocalizedString("COUNTRY_CUBA"),
          "Cuba"
        },
        {
          LString.getLocalizedString("COUNTRY_CURACAO"),
          "Curacao"
        },
        {
          LString.getLocalizedString("COUNTRY_CYPRUS"),
          "Cyprus"
        },
        {
          LString.getLocalizedString("COUNTRY_CZECHIA"),
          "Czechia"
        },
        {
          LString.getLocalizedString("COUNTRY_DENMARK"),
          "Denmark"
        },
        {
          LString.getLocalizedString("COUNTRY_DJIBOUTI"),
          "Djibouti"
        },
        {
          LString.getLocalizedString("COUNTRY_DOMINICA"),
          "Dominica"
        },
        {
          LString.getLocalizedString("COUNTRY_DOMINICAN_REP"),
          "Dominican Republic"
        },
        {
          LString.getLocalizedString("COUNTRY_EAST_TIMOR"),
          "East Timor"
        },
        {
          LString.getLocalizedString("COUNTRY_ECUADOR"),
          "Ecuador"
        },
        {
          LString.getLocalizedString("COUNTRY_EGYPT"),
          "Egypt"
        },
        {
          LString.getLocalizedString("COUNTRY_EL_SALVADOR"),
          "El Salvador"
        },
        {
          LString.getLocalizedString("COUNTRY_EQUITORIAL_GUINEA"),
          "Equatorial Guinea"
        },
        {
          LString.getLocalizedString("COUNTRY_ERITREA"),
          "Eritrea"
        },
        {
          LString.getLocalizedString("COUNTRY_ESTONIA"),
          "Estonia"
        },
        {
          LString.getLocalizedString("COUNTRY_ETHIOPIA"),
          "Ethiopia"
        },
        {
          LString.getLocalizedString("COUNTRY_FIJI"),
          "Fiji"
        },
        {
          LString.getLocalizedString("COUNTRY_FINLAND"),
          "Finland"
        },
        {
          LString.getLocalizedString("COUNTRY_FRANCE"),
          "France"
        },
        {
          LString.getLocalizedString("COUNTRY_GABON"),
          "Gabon"
        },
        {
          LString.getLocalizedString("COUNTRY_GAMBIA"),
          "Gambia, The"
        },
        {
          LString.getLocalizedString("COUNTRY_GEORGIA"),
          "Georgia"
        },
        {
          LString.getLocalizedString("COUNTRY_GERMANY"),
          "Germany"
        },
        {
          LString.getLocalizedString("COUNTRY_GHANA"),
          "Ghana"
        },
        {
          LString.getLocalizedString("COUNTRY_GREECE"),
          "Greece"
        },
        {
          LString.getLocalizedString("COUNTRY_GRENADA"),
          "Grenada"
        },
        {
          LString.getLocalizedString("COUNTRY_GUATEMALA"),
          "Guatemala"
        },
        {
          LString.getLocalizedString("COUNTRY_GUINEA"),
          "Guinea"
        },
        {
          LString.getLocalizedString("COUNTRY_GUINEA_BISSAU"),
          "Guinea-Bissau"
        },
        {
          LString.getLocalizedString("COUNTRY_GUYANA"),
          "Guyana"
        },
        {
          LString.getLocalizedString("COUNTRY_HAITI"),
          "Haiti"
        },
        {
          LString.getLocalizedString("COUNTRY_HOLY_SEE"),
          "Holy See"
        },
        {
          LString.getLocalizedString("COUNTRY_HONDURAS"),
          "Honduras"
        },
        {
          LString.getLocalizedString("COUNTRY_HUNGARY"),
          "Hungary"
        },
        {
          LString.getLocalizedString("COUNTRY_ICELAND"),
          "Iceland"
        },
        {
          LString.getLocalizedString("COUNTRY_INDIA"),
          "India"
        },
        {
          LString.getLocalizedString("COUNTRY_INDONESIA"),
          "Indonesia"
        },
        {
          LString.getLocalizedString("COUNTRY_IRAN"),
          "Iran"
        },
        {
          LString.getLocalizedString("COUNTRY_IRAQ"),
          "Iraq"
        },
        {
          LString.getLocalizedString("COUNTRY_IRELAND"),
          "Ireland"
        },
        {
          LString.getLocalizedString("COUNTRY_ISRAEL"),
          "Israel"
        },
        {
          LString.getLocalizedString("COUNTRY_ITALY"),
          "Italy"
        },
        {
          LString.getLocalizedString("COUNTRY_JAMAICA"),
          "Jamaica"
        },
        {
          LString.getLocalizedString("COUNTRY_JAPAN"),
          "Japan"
        },
        {
          LString.getLocalizedString("COUNTRY_JORDAN"),
          "Jordan"
        },
        {
          LString.getLocalizedString("COUNTRY_KAZAKHSTAN"),
          "Kazakhstan"
        },
        {
          LString.getLocalizedString("COUNTRY_KENYA"),
          "Kenya"
        },
        {
          LString.getLocalizedString("COUNTRY_KIRIBATI"),
          "Kiribati"
        },
        {
          LString.getLocalizedString("COUNTRY_KOSOVO"),
          "Kosovo"
        },
        {
          LString.getLocalizedString("COUNTRY_KUWAIT"),
          "Kuwait"
        },
        {
          LString.getLocalizedString("COUNTRY_KYRGYZSTAN"),
          "Kyrgyzstan"
        },
        {
          LString.getLocalizedString("COUNTRY_LAOS"),
          "Laos"
        },
        {
          LString.getLocalizedString("COUNTRY_LATVIA"),
          "Latvia"
        },
        {
          LString.getLocalizedString("COUNTRY_LEBANON"),
          "Lebanon"
        },
        {
          LString.getLocalizedString("COUNTRY_LESOTHO"),
          "Lesotho"
        },
        {
          LString.getLocalizedString("COUNTRY_LIBERIA"),
          "Liberia"
        },
        {
          LString.getLocalizedString("COUNTRY_LIBYA"),
          "Libya"
        },
        {
          LString.getLocalizedString("COUNTRY_LIECHTENSTEIN"),
          "Liechtenstein"
        },
        {
          LString.getLocalizedString("COUNTRY_LITHUANIA"),
          "Lithuania"
        },
        {
          LString.getLocalizedString("COUNTRY_LUXEMBOURG"),
          "Luxembourg"
        },
        {
          LString.getLocalizedString("COUNTRY_MACAU"),
          "Macau"
        },
        {
          LString.getLocalizedString("COUNTRY_MACEDONIA"),
          "Macedonia"
        },
        {
          LString.getLocalizedString("COUNTRY_MADAGASCAR"),
          "Madagascar"
        },
        {
          LString.getLocalizedString("COUNTRY_MALAWI"),
          "Malawi"
        },
        {
          LString.getLocalizedString("COUNTRY_MALAYSIA"),
          "Malaysia"
        },
        {
          LString.getLocalizedString("COUNTRY_MALDIVES"),
          "Maldives"
        },
        {
          LString.getLocalizedString("COUNTRY_MALI"),
          "Mali"
        },
        {
          LString.getLocalizedString("COUNTRY_MALTA"),
          "Malta"
        },
        {
          LString.getLocalizedString("COUNTRY_MARSHALL_ISLANDS"),
          "Marshall Islands"
        },
        {
          LString.getLocalizedString("COUNTRY_MAURITANIA"),
          "Mauritania"
        },
        {
          LString.getLocalizedString("COUNTRY_MAURITIUS"),
          "Mauritius"
        },
        {
          LString.getLocalizedString("COUNTRY_MEXICO"),
          "Mexico"
        },
        {
          LString.getLocalizedString("COUNTRY_MICRONESIA"),
          "Micronesia"
        },
        {
          LString.getLocalizedString("COUNTRY_MOLDOVA"),
          "Moldova"
        },
        {
          LString.getLocalizedString("COUNTRY_MONACO"),
          "Monaco"
        },
        {
          LString.getLocalizedString("COUNTRY_MONGOLIA"),
          "Mongolia"
        },
        {
          LString.getLocalizedString("COUNTRY_MONTENEGRO"),
          "Montenegro"
        },
        {
          LString.getLocalizedString("COUNTRY_MOROCCO"),
          "Morocco"
        },
        {
          LString.getLocalizedString("COUNTRY_MOZAMBIQUE"),
          "Mozambique"
        },
        {
          LString.getLocalizedString("COUNTRY_NAMIBIA"),
          "Namibia"
        },
        {
          LString.getLocalizedString("COUNTRY_NAURU"),
          "Nauru"
        },
        {
          LString.getLocalizedString("COUNTRY_NEPAL"),
          "Nepal"
        },
        {
          LString.getLocalizedString("COUNTRY_NETHERLANDS"),
          "Netherlands"
        },
        {
          LString.getLocalizedString("COUNTRY_NEW_ZEALAND"),
          "New Zealand"
        },
        {
          LString.getLocalizedString("COUNTRY_NICARAGUA"),
          "Nicaragua"
        },
        {
          LString.getLocalizedString("COUNTRY_NIGER"),
          "Niger"
        },
        {
          LString.getLocalizedString("COUNTRY_NIGERIA"),
          "Nigeria"
        },
        {
          LString.getLocalizedString("COUNTRY_NORTH_KOREA"),
          "North Korea"
        },
        {
          LString.getLocalizedString("COUNTRY_NORWAY"),
          "Norway"
        },
        {
          LString.getLocalizedString("COUNTRY_OMAN"),
          "Oman"
        },
        {
          LString.getLocalizedString("COUNTRY_PAKISTAN"),
          "Pakistan"
        },
        {
          LString.getLocalizedString("COUNTRY_PALAU"),
          "Palau"
        },
        {
          LString.getLocalizedString("COUNTRY_PANAMA"),
          "Panama"
        },
        {
          LString.getLocalizedString("COUNTRY_PAPUA_NG"),
          "Papua New Guinea"
        },
        {
          LString.getLocalizedString("COUNTRY_PARAGUAY"),
          "Paraguay"
        },
        {
          LString.getLocalizedString("COUNTRY_PERU"),
          "Peru"
        },
        {
          LString.getLocalizedString("COUNTRY_PHILIPPINES"),
          "Philippines"
        },
        {
          LString.getLocalizedString("COUNTRY_POLAND"),
          "Poland"
        },
        {
          LString.getLocalizedString("COUNTRY_PORTUGAL"),
          "Portugal"
        },
        {
          LString.getLocalizedString("COUNTRY_QATAR"),
          "Qatar"
        },
        {
          LString.getLocalizedString("COUNTRY_ROMANIA"),
          "Romania"
        },
        {
          LString.getLocalizedString("COUNTRY_RUSSIA"),
          "Russia"
        },
        {
          LString.getLocalizedString("COUNTRY_RWANDA"),
          "Rwanda"
        },
        {
          LString.getLocalizedString("COUNTRY_ST_KITTS"),
          "Saint Kitts and Nevis"
        },
        {
          LString.getLocalizedString("COUNTRY_ST_LUCIA"),
          "Saint Lucia"
        },
        {
          LString.getLocalizedString("COUNTRY_ST_VINCENT"),
          "Saint Vincent and the Grenadines"
        },
        {
          LString.getLocalizedString("COUNTRY_SAMOA"),
          "Samoa"
        },
        {
          LString.getLocalizedString("COUNTRY_SAN_MARINO"),
          "San Marino"
        },
        {
          LString.getLocalizedString("COUNTRY_SAO_TOME"),
          "Sao Tome and Principe"
        },
        {
          LString.getLocalizedString("COUNTRY_SAUDI_ARABIA"),
          "Saudi Arabia"
        },
        {
          LString.getLocalizedString("COUNTRY_SENEGAL"),
          "Senegal"
        },
        {
          LString.getLocalizedString("COUNTRY_SERBIA"),
          "Serbia"
        },
        {
          LString.getLocalizedString("COUNTRY_SEYCHELLES"),
          "Seychelles"
        },
        {
          LString.getLocalizedString("COUNTRY_SIERRA_LEONE"),
          "Sierra Leone"
        },
        {
          LString.getLocalizedString("COUNTRY_SINGAPORE"),
          "Singapore"
        },
        {
          LString.getLocalizedString("COUNTRY_SINT_MAARTEN"),
          "Sint Maarten"
        },
        {
          LString.getLocalizedString("COUNTRY_SLOVAKIA"),
          "Slovakia"
        },
        {
          LString.getLocalizedString("COUNTRY_SLOVENIA"),
          "Slovenia"
        },
        {
          LString.getLocalizedString("COUNTRY_SOLOMON_ISLANDS"),
          "Solomon Islands"
        },
        {
          LString.getLocalizedString("COUNTRY_SOMALIA"),
          "Somalia"
        },
        {
          LString.getLocalizedString("COUNTRY_SOUTH_AFRICA"),
          "South Africa"
        },
        {
          LString.getLocalizedString("COUNTRY_SOUTH_KOREA"),
          "South Korea"
        },
        {
          LString.getLocalizedString("COUNTRY_SOUTH_SUDAN"),
          "South Sudan"
        },
        {
          LString.getLocalizedString("COUNTRY_SPAIN"),
          "Spain"
        },
        {
          LString.getLocalizedString("COUNTRY_SRI_LANKA"),
          "Sri Lanka"
        },
        {
          LString.getLocalizedString("COUNTRY_SUDAN"),
          "Sudan"
        },
        {
          LString.getLocalizedString("COUNTRY_SURINAME"),
          "Suriname"
        },
        {
          LString.getLocalizedString("COUNTRY_SWAZILAND"),
          "Swaziland"
        },
        {
          LString.getLocalizedString("COUNTRY_SWEDEN"),
          "Sweden"
        },
        {
          LString.getLocalizedString("COUNTRY_SWITZERLAND"),
          "Switzerland"
        },
        {
          LString.getLocalizedString("COUNTRY_SYRIA"),
          "Syria"
        },
        {
          LString.getLocalizedString("COUNTRY_TAIWAN"),
          "Taiwan"
        },
        {
          LString.getLocalizedString("COUNTRY_TAJIKISTAN"),
          "Tajikistan"
        },
        {
          LString.getLocalizedString("COUNTRY_TANZANIA"),
          "Tanzania"
        },
        {
          LString.getLocalizedString("COUNTRY_THAILAND"),
          "Thailand"
        },
        {
          LString.getLocalizedString("COUNTRY_TOGO"),
          "Togo"
        },
        {
          LString.getLocalizedString("COUNTRY_TONGA"),
          "Tonga"
        },
        {
          LString.getLocalizedString("COUNTRY_TRINIDAD"),
          "Trinidad and Tobago"
        },
        {
          LString.getLocalizedString("COUNTRY_TUNISIA"),
          "Tunisia"
        },
        {
          LString.getLocalizedString("COUNTRY_TURKEY"),
          "Turkey"
        },
        {
          LString.getLocalizedString("COUNTRY_TURKMENISTAN"),
          "Turkmenistan"
        },
        {
          LString.getLocalizedString("COUNTRY_TUVALU"),
          "Tuvalu"
        },
        {
          LString.getLocalizedString("COUNTRY_UGANDA"),
          "Uganda"
        },
        {
          LString.getLocalizedString("COUNTRY_UKRAINE"),
          "Ukraine"
        },
        {
          LString.getLocalizedString("COUNTRY_UAE"),
          "United Arab Emirates"
        },
        {
          LString.getLocalizedString("COUNTRY_UK"),
          "United Kingdom"
        },
        {
          LString.getLocalizedString("COUNTRY_URUGUAY"),
          "Uruguay"
        },
        {
          LString.getLocalizedString("COUNTRY_UZBEKISTAN"),
          "Uzbekistan"
        },
        {
          LString.getLocalizedString("COUNTRY_VANUATU"),
          "Vanuatu"
        },
        {
          LString.getLocalizedString("COUNTRY_VENEZUELA"),
          "Venezuela"
        },
        {
          LString.getLocalizedString("COUNTRY_VIETNAM"),
          "Vietnam"
        },
        {
          LString.getLocalizedString("COUNTRY_YEMEN"),
          "Yemen"
        },
        {
          LString.getLocalizedString("COUNTRY_ZAMBIA"),
          "Zambia"
        },
        {
          LString.getLocalizedString("COUNTRY_ZIMBABWE"),
          "Zimbabwe"
        }
      };

    /// <summary>
    /// InitializeComponent must run first because InitializeResources writes to the controls it
    /// creates. It must also wire SelectedIndexChanged before SelectedIndex is set, so that the
    /// first check disables Next.
    /// </summary>
    public RegistrationInfoPanel()
    {
      InitializeComponent();
      InitializeResources();
    }

    /// <summary>
    /// Returns the raw text box contents with no trimming, so leading and trailing spaces are kept.
    /// </summary>
    public string FirstName
    {
      get { return firstNameText.Text; }
    }

    public string LastName
    {
      get { return lastNameText.Text; }
    }

    public string Phone
    {
      get { return phoneText.Text; }
    }

    public string EmailAddress
    {
      get { return emailText.Text; }
    }

    /// <summary>
    /// Looks up the combo's displayed localized text in countryMap and returns the English value.
    /// Because the combo is a DropDownList filled only from the map keys, the text normally matches
    /// a key; any other text would throw KeyNotFoundException. While the prompt is selected this
    /// returns the prompt's English text rather than a country.
    /// </summary>
    public string Country
    {
      get { return countryMap[countryCombo.Text]; }
    }

    /// <summary>
    /// Exposed so the hosting dialog can react to Exit; clicking it also sets the containing form's
    /// DialogResult to Abort.
    /// </summary>
    internal Button ExitButton
    {
      get { return exitButton; }
    }

    /// <summary>
    /// Exposed so the hosting dialog can react to Next; clicking it also sets the containing form's
    /// DialogResult to OK.
    /// </summary>
    internal Button NextButton
    {
      get { return nextButton; }
    }

    /// <summary>
    /// Recomputes Next's enabled state from scratch on every call, so the order of edits does not
    /// matter. IsNullOrWhiteSpace treats a field holding only spaces as empty. The country must
    /// also differ from the localized prompt text and from each of the listed localized names,
    /// compared by exact ordinal string equality. For example, picking the entry whose key is the
    /// COUNTRY_CUBA string disables Next even when the other four fields are filled.
    /// </summary>
    private void checkNextEnabled()
    {
      // The localized strings are fetched again on each call rather than cached, so the comparison
      // always uses the current values from LString.
      nextButton.Enabled = !string.IsNullOrWhiteSpace(firstNameText.Text) &&
        !string.IsNullOrWhiteSpace(lastNameText.Text) &&
        !string.IsNullOrWhiteSpace(phoneText.Text) &&
        !string.IsNullOrWhiteSpace(emailText.Text) &&
        !string.IsNullOrWhiteSpace(countryCombo.Text) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("DLG_REGISTRATION_INFO_COUNTRY_SELECT")) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_CRIMEA")) && 
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_CUBA")) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_IRAN")) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_NORTH_KOREA")) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_SUDAN")) &&
        !countryCombo.Text.Equals(
          LString.getLocalizedString("COUNTRY_SYRIA"));
    }

    /// <summary>
    /// Shared handler for TextChanged on the four text boxes and SelectedIndexChanged on the combo.
    /// The sender and arguments are ignored because the check reads all fields directly.
    /// </summary>
    private void OnTextChanged(object sender, EventArgs e)
    {
      checkNextEnabled();
    }

    /// <summary>
    /// Does nothing unless the panel sits directly inside a Panel whose own parent is a
    /// StartupFlowDialog. In any other layout, such as no parent or a different container, the
    /// click is silently ignored.
    /// </summary>
    private void helpButton_Click(object sender, EventArgs e)
    {
      var parent = Parent;
      // The type test also rules out a null Parent, because the is check returns false for null.
      if (parent is Panel)
      {
        var startup = ((Panel)parent).Parent;
        if (startup is StartupFlowDialog)
          ((StartupFlowDialog)startup).showHelp();
      }
    }

    /// <summary>
    /// Standard designer dispose pattern: managed components are released only on an explicit
    /// dispose, and the base class always runs afterward.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Replaces the designer's placeholder captions with localized strings, fills the country combo
    /// and sets up the help icon. It relies on every control already existing.
    /// </summary>
    private void InitializeResources()
    {
      headingLabel.Text = LString.getLocalizedString("DLG_REGISTRATION_INFO_CAPTION");
      firstNameLabel.Text = LString.getLocalizedString("DLG_REGISTRATION_INFO_FIRSTNAME");
      lastNameLabel.Text = LString.getLocalizedString("DLG_REGISTRATION_INFO_LASTNAME");
      emailLabel.Text = LString.getLocalizedString("RENVONIX_EMAIL_ADDRESS_1");
      phoneLabel.Text = LString.getLocalizedString("DLG_REGISTRATION_INFO_PHONE");
      countryLabel.Text = LString.getLocalizedString("DLG_REGISTRATION_INFO_COUNTRY");
      nextButton.Text = LString.getLocalizedString("DLG_ERRORINFO_013");
      exitButton.Text = LString.getLocalizedString("RENVONIX_EXIT");
      // Items are added in the map's enumeration order, so the combo shows countries in the order
      // the initializer lists them, with no sorting.
      foreach (string key in countryMap.Keys)
        countryCombo.Items.Add(key);
      // Changing the selection from -1 to 0 fires SelectedIndexChanged. That runs
      // checkNextEnabled, which disables Next while the prompt is showing. Without this line Next
      // would keep its default enabled state until the first edit.
      countryCombo.SelectedIndex = 0;

      ImageList imageList = null;
      // Turns the DPI factor into a percentage of 96 DPI; for example, a factor of 1.25 gives 125
      // and a factor of 1.0 gives 100.
      int dpi = ScaleX(100);
      // Candidate icon pixel sizes handed to the image list loader together with the scale
      // percentage.
      var listSizes = new List<int>
      {
        16, 24, 32, 48
      };
      // The image list comes from localized resources under the HELP_ICONS key, and its scaling is
      // left to LImageList.
      imageList = LImageList.getScaledLocalizedImageList("HELP_ICONS", listSizes, dpi);
      helpButton.ImageList = imageList;
      // The icon index is itself a localized value, so different locales can show different images
      // from the same list.
      helpButton.ImageIndex = LInteger.getLocalizedInteger("HELP_BUTTON_ICON");
    }

    /// <summary>
    /// Scales a 96-DPI pixel value horizontally and rounds to the nearest integer with Math.Round's
    /// default banker's rounding; for example, 100 at a factor of 1.5 gives 150.
    /// </summary>
    private Int32 ScaleX(Int32 value)
    {
      return (Int32)Math.Round(LOGICAL_SIZE_X * value);
    }

    /// <summary>
    /// Designer-style construction of all controls at fixed 96-DPI coordinates. AutoScaleMode.Font
    /// with 8x16 dimensions lets WinForms rescale the layout when the actual font metrics differ.
    /// Tab order runs through the four text boxes (1 to 4), then the country combo (5), then Next
    /// (11) before Exit (12). The four text boxes and the combo share the OnTextChanged handler.
    /// The Text values set here are placeholders that InitializeResources overwrites with localized
    /// strings, and SuspendLayout/ResumeLayout batch the layout passes while the controls are
    /// added.
    /// </summary>
    private void InitializeComponent()
    {
      headingLabel = new Label();
      firstNameText = new TextBox();
      lastNameText = new TextBox();
      emailText = new TextBox();
      phoneText = new TextBox();
      countryCombo = new ComboBox();
      firstNameLabel = new Label();
      lastNameLabel = new Label();
      emailLabel = new Label();
      phoneLabel = new Label();
      countryLabel = new Label();
      nextButton = new Button();
      exitButton = new Button();
      helpButton = new Button();
      SuspendLayout();
      // 
      // headingLabel
      // 
      headingLabel.AutoSize = true;
      headingLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      headingLabel.Location = new Point(5, 0);
      headingLabel.Margin = new Padding(4, 0, 4, 0);
      headingLabel.Name = "headingLabel";
      headingLabel.Size = new Size(344, 23);
      headingLabel.TabIndex = 0;
      headingLabel.Text = "Please enter the following information:";
      // 
      // firstNameText
      // 
      firstNameText.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      firstNameText.Location = new Point(11, 81);
      firstNameText.Margin = new Padding(4, 4, 4, 4);
      firstNameText.Name = "firstNameText";
      firstNameText.Size = new Size(185, 30);
      firstNameText.TabIndex = 1;
      firstNameText.TextChanged += new EventHandler(OnTextChanged);
      // 
      // lastNameText
      // 
      lastNameText.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      lastNameText.Location = new Point(204, 81);
      lastNameText.Margin = new Padding(4, 4, 4, 4);
      lastNameText.Name = "lastNameText";
      lastNameText.Size = new Size(179, 30);
      lastNameText.TabIndex = 2;
      lastNameText.TextChanged += new EventHandler(OnTextChanged);
      // 
      // emailText
      // 
      emailText.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      emailText.Location = new Point(11, 166);
      emailText.Margin = new Padding(4, 4, 4, 4);
      emailText.Name = "emailText";
      emailText.Size = new Size(372, 30);
      emailText.TabIndex = 3;
      emailText.TextChanged += new EventHandler(OnTextChanged);
      // 
      // phoneText
      // 
      phoneText.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      phoneText.Location = new Point(11, 251);
      phoneText.Margin = new Padding(4, 4, 4, 4);
      phoneText.Name = "phoneText";
      phoneText.Size = new Size(372, 30);
      phoneText.TabIndex = 4;
      phoneText.TextChanged += new EventHandler(OnTextChanged);
      // 
      // countryCombo
      // 
      countryCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      countryCombo.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      countryCombo.FormattingEnabled = true;
      countryCombo.Location = new Point(9, 335);
      countryCombo.Margin = new Padding(4, 4, 4, 4);
      countryCombo.Name = "countryCombo";
      countryCombo.Size = new Size(372, 31);
      countryCombo.TabIndex = 5;
      countryCombo.SelectedIndexChanged += new EventHandler(OnTextChanged);
      // 
      // firstNameLabel
      // 
      firstNameLabel.AutoSize = true;
      firstNameLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      firstNameLabel.Location = new Point(11, 43);
      firstNameLabel.Margin = new Padding(4, 0, 4, 0);
      firstNameLabel.Name = "firstNameLabel";
      firstNameLabel.Size = new Size(103, 23);
      firstNameLabel.TabIndex = 6;
      firstNameLabel.Text = "First name";
      // 
      // lastNameLabel
      // 
      lastNameLabel.AutoSize = true;
      lastNameLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      lastNameLabel.Location = new Point(200, 43);
      lastNameLabel.Margin = new Padding(4, 0, 4, 0);
      lastNameLabel.Name = "lastNameLabel";
      lastNameLabel.Size = new Size(102, 23);
      lastNameLabel.TabIndex = 7;
      lastNameLabel.Text = "Last name";
      // 
      // emailLabel
      // 
      emailLabel.AutoSize = true;
      emailLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      emailLabel.Location = new Point(7, 130);
      emailLabel.Margin = new Padding(4, 0, 4, 0);
      emailLabel.Name = "emailLabel";
      emailLabel.Size = new Size(135, 23);
      emailLabel.TabIndex = 8;
      emailLabel.Text = "Email address";
      // 
      // phoneLabel
      // 
      phoneLabel.AutoSize = true;
      phoneLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      phoneLabel.Location = new Point(11, 210);
      phoneLabel.Margin = new Padding(4, 0, 4, 0);
      phoneLabel.Name = "phoneLabel";
      phoneLabel.Size = new Size(136, 23);
      phoneLabel.TabIndex = 9;
      phoneLabel.Text = "Phone number";
      // 
      // countryLabel
      // 
      countryLabel.AutoSize = true;
      countryLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      countryLabel.Location = new Point(11, 298);
      countryLabel.Margin = new Padding(4, 0, 4, 0);
      countryLabel.Name = "countryLabel";
      countryLabel.Size = new Size(78, 23);
      countryLabel.TabIndex = 10;
      countryLabel.Text = "Country";
      // 
      // exitButton
      // 
      exitButton.BackColor = SystemColors.Control;
      exitButton.DialogResult = DialogResult.Abort;
      exitButton.FlatStyle = FlatStyle.Popup;
      exitButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      exitButton.Location = new Point(195, 412);
      exitButton.Margin = new Padding(4, 4, 4, 4);
      exitButton.Name = "exitButton";
      exitButton.Size = new Size(124, 42);
      exitButton.TabIndex = 12;
      exitButton.Text = "Exit";
      exitButton.UseVisualStyleBackColor = false;
      // 
      // nextButton
      // 
      nextButton.BackColor = SystemColors.Control;
      nextButton.DialogResult = DialogResult.OK;
      nextButton.FlatStyle = FlatStyle.Popup;
      nextButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      nextButton.Location = new Point(335, 412);
      nextButton.Margin = new Padding(4, 4, 4, 4);
      nextButton.Name = "nextButton";
      nextButton.Size = new Size(124, 42);
      nextButton.TabIndex = 11;
      nextButton.Text = "Next";
      nextButton.UseVisualStyleBackColor = false;
      // 
      // helpButton
      // 
      helpButton.BackColor = SystemColors.Control;
      helpButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      helpButton.Location = new Point(475, 412);
      helpButton.Margin = new Padding(4, 4, 4, 4);
      helpButton.Name = "helpButton";
      helpButton.Size = new Size(42, 42);
      helpButton.TabIndex = 7;
      helpButton.UseVisualStyleBackColor = false;
      helpButton.Click += new EventHandler(helpButton_Click);
      // 
      // RegistrationInfoPanel
      // 
      AutoScaleDimensions = new SizeF(8F, 16F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.White;
      Controls.Add(exitButton);
      Controls.Add(nextButton);
      Controls.Add(countryLabel);
      Controls.Add(phoneLabel);
      Controls.Add(emailLabel);
      Controls.Add(lastNameLabel);
      Controls.Add(firstNameLabel);
      Controls.Add(countryCombo);
      Controls.Add(phoneText);
      Controls.Add(emailText);
      Controls.Add(lastNameText);
      Controls.Add(firstNameText);
      Controls.Add(headingLabel);
      Controls.Add(helpButton);
      Margin = new Padding(4, 4, 4, 4);
      Name = "RegistrationInfoPanel";
      Size = new Size(533, 467);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
