// Stand-in for the native licence library that com.renvonix.executive.license.LicenseAgent
// calls (the library itself is not available). Written from LicenseAgent's calls only; the
// method names are the library's own obfuscated entry names, kept as they are.
// It always refuses: every check answers "no licence, no trial", certificate import and
// licence release fail, no key is stored or returned, viewer mode is not granted, and no call
// throws.
using System;

/// <summary>The licence library's entry points.</summary>
public sealed class LicenseDll
{
	/// <summary>
	/// The library's status code for "not licensed and no trial available"
	/// (LicenseAgent.LicensingAPIError.TRIAL_NOT_AVAIL).
	/// </summary>
	public const int TRIAL_NOT_AVAIL = -6;

	/// <summary>A general failure result of this stand-in.</summary>
	public const int FAILED = -1;

	private static readonly LicenseDll singleton = new LicenseDll();

	public static LicenseDll Singleton
	{
		get { return singleton; }
	}

	private LicenseDll()
	{
	}

	/// <summary>Records the installed product version; the stand-in keeps nothing.</summary>
	public void callPfhdklfsdakl(string version)
	{
	}

	/// <summary>The licence check: attachment status 0 and, for every flag value, no licence and no trial.</summary>
	public int callNdiadefnzo(int flags, out int licStatus)
	{
		licStatus = TRIAL_NOT_AVAIL;
		return 0;
	}

	/// <summary>Reads the stored licence key into key: there is none.</summary>
	public bool callMgudavddpqz(LICENSE_KEY key)
	{
		return false;
	}

	/// <summary>Whether a trial can be started: no.</summary>
	public bool callMxendbqsT()
	{
		return false;
	}

	/// <summary>Days left in the trial: none.</summary>
	public void callNzdDEavAqdf(out int days)
	{
		days = 0;
	}

	/// <summary>Imports an offline certificate: fails.</summary>
	public int callKfkpedfyboef(string certificate, out int licStatus)
	{
		licStatus = FAILED;
		return FAILED;
	}

	/// <summary>Builds an offline licence request: fails, the request is left as it is.</summary>
	public int callToeckdprclp(int action, ref string request, out int licStatus)
	{
		licStatus = FAILED;
		return FAILED;
	}

	/// <summary>Releases the licence of this machine: fails, there is none.</summary>
	public int callKbpxcnkfcvg(out int licStatus)
	{
		licStatus = FAILED;
		return FAILED;
	}

	/// <summary>The stored licence key text: none.</summary>
	public string callIgvuvkpi()
	{
		return "";
	}

	/// <summary>Whether registration details are on file: answered yes, so no registration form is asked for.</summary>
	public bool callZfhfroewjsr()
	{
		return true;
	}

	/// <summary>Whether the program may run as a viewer without a licence: no.</summary>
	public bool callEoegaloergt()
	{
		return false;
	}

	/// <summary>Resets the stored licence; the stand-in keeps nothing.</summary>
	public void callUhvhvFdfkh()
	{
	}

	/// <summary>The computer id: none.</summary>
	public string callZxurdopi()
	{
		return "";
	}

	/// <summary>The maintenance date: none (all parts 0).</summary>
	public void callKnapnefncxvbyt(out int year, out int month, out int day)
	{
		year = 0;
		month = 0;
		day = 0;
	}

	/// <summary>The check made while the program runs: not licensed.</summary>
	public bool callJhwqicpmzg()
	{
		return false;
	}

	/// <summary>Runs the library's licence utility; the stand-in has none.</summary>
	public void callCpaecdbhf()
	{
	}

	/// <summary>The text for a status code: FAILED, no text.</summary>
	public int callNalpGetErrorDesc(int statusCode, ref string errDesc)
	{
		return FAILED;
	}
}

/// <summary>
/// Stand-in for the library's licence key record, filled by callMgudavddpqz. The real layout
/// is not known; these are the fields com.renvonix.executive.license.LicenseKey reads.
/// </summary>
public class LICENSE_KEY
{
	public int ProductID;
	public int LicenseID;
	public int LicenseType;
	public int LicenseTypeData;
	public long AppData;
	public long Features;
	public bool IsTrial;
	public bool IsSubscription;
	public DateTime ExpirationDate;
}
