/*
 * Holds PDM vocabulary strings in two forms: a raw const value (for example "approved") and a LOC_
 * field holding that term's localized text, fetched from LString by key. The const values are
 * fixed at compile time. The LOC_ values are read once, when the struct's static fields are
 * initialized. Several raw values are also written as literals in the StepPDM classes, so a value
 * changed here must also be changed at those call sites.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.design.StepPDM
{
	/// <summary> StepPDM constants that may need to be localized.
	/// 
	/// </summary>
	public struct IStepPDMConstants
	{
		/// <summary>
		/// Same text as the DateTimeRole name that DateTimeAssignment.newDateTimeAssignment uses as
		/// its default, so keep the two identical.
		/// </summary>
		public const System.String SIGN_OFF_DATE = "sign_off_date";
		public const System.String APPROVER = "approver";
		/// <summary>
		/// These are static readonly rather than const because their values come from a method
		/// call. Each lookup runs once, during static initialization of this struct. A locale
		/// switched after that point is not reflected in these fields.
		/// </summary>
		public static readonly System.String LOC_SIGN_OFF_DATE = LString.getLocalizedString("DOM_PDM_LOC_SIGN_OFF_DATE");
		public static readonly System.String LOC_APPROVER = LString.getLocalizedString("DOM_PDM_LOC_APPROVER");
		/// <summary>
		/// Status, source, classification and date-role values. Because these are const, C# copies
		/// each value into every assembly that uses it, so changing one means rebuilding those
		/// assemblies as well as this one.
		/// </summary>
		public const System.String APPROVED = "approved";
		public const System.String BOUGHT = "bought";
		public const System.String CATEGORIES = "Categories";
		public const System.String CLASSIFIED = "classified";
		public const System.String CLASSIFICATION_DATE = "classification_date";
		public const System.String CLASSIFICATION_OFFICER = "classification_officer";
		public const System.String CONFIDENTIAL = "confidential";
		public const System.String CONFIGURATION_MANAGER = "configuration_manager";
		public const System.String CREATION_DATE = "creation_date";
		public const System.String CREATOR = "creator";
		public const System.String DESIGN = "Design";
		public const System.String DESIGN_OWNER = "design_owner";
		public const System.String DESIGN_SUPPLIER = "design_supplier";
		public const System.String DECLASSIFICATION_DATE = "declassification_date";
		public const System.String DISAPPROVED = "disapproved";
		public const System.String MADE = "made";
		public const System.String NOT_KNOWN = "not_known";
		public const System.String NOT_YET_APPROVED = "not_yet_approved";
		public const System.String PART_SUPPLIER = "part_supplier";
		public const System.String PROPRIETARY = "proprietary";
		public const System.String RELEASE_DATE = "release_date";
		public const System.String SECRET = "secret";
		public const System.String START_DATE = "start_date";
		public const System.String SUBCATEGORY = "SubCategory";
		public const System.String TOP_SECRET = "top_secret";
		public const System.String UNCLASSIFIED = "unclassified";
		public const System.String WITHDRAWN = "withdrawn";
		/// <summary>
		/// Each lookup key is "DOM_PDM_" followed by the field's own name (for example
		/// LOC_WITHDRAWN maps to "DOM_PDM_LOC_WITHDRAWN"). New pairs should follow the same pattern
		/// so the key can be found from the field name.
		/// </summary>
		public static readonly System.String LOC_APPROVED = LString.getLocalizedString("DOM_PDM_LOC_APPROVED");
		public static readonly System.String LOC_BOUGHT = LString.getLocalizedString("DOM_PDM_LOC_BOUGHT");
		public static readonly System.String LOC_CATEGORIES = LString.getLocalizedString("DOM_PDM_LOC_CATEGORIES");
		public static readonly System.String LOC_CLASSIFIED = LString.getLocalizedString("DOM_PDM_LOC_CLASSIFIED");
		public static readonly System.String LOC_CLASSIFICATION_DATE = LString.getLocalizedString("DOM_PDM_LOC_CLASSIFICATION_DATE");
		public static readonly System.String LOC_CLASSIFICATION_OFFICER = LString.getLocalizedString("DOM_PDM_LOC_CLASSIFICATION_OFFICER");
		public static readonly System.String LOC_CONFIDENTIAL = LString.getLocalizedString("DOM_PDM_LOC_CONFIDENTIAL");
		public static readonly System.String LOC_CONFIGURATION_MANAGER = LString.getLocalizedString("DOM_PDM_LOC_CONFIGURATION_MANAGER");
		public static readonly System.String LOC_CREATION_DATE = LString.getLocalizedString("DOM_PDM_LOC_CREATION_DATE");
		public static readonly System.String LOC_CREATOR = LString.getLocalizedString("DOM_PDM_LOC_CREATOR");
		public static readonly System.String LOC_DESIGN = LString.getLocalizedString("DOM_PDM_LOC_DESIGN");
		public static readonly System.String LOC_DESIGN_OWNER = LString.getLocalizedString("DOM_PDM_LOC_DESIGN_OWNER");
		public static readonly System.String LOC_DESIGN_SUPPLIER = LString.getLocalizedString("DOM_PDM_LOC_DESIGN_SUPPLIER");
		public static readonly System.String LOC_DECLASSIFICATION_DATE = LString.getLocalizedString("DOM_PDM_LOC_DECLASSIFICATION_DATE");
		public static readonly System.String LOC_DISAPPROVED = LString.getLocalizedString("DOM_PDM_LOC_DISAPPROVED");
		public static readonly System.String LOC_MADE = LString.getLocalizedString("DOM_PDM_LOC_MADE");
		public static readonly System.String LOC_NOT_KNOWN = LString.getLocalizedString("DOM_PDM_LOC_NOT_KNOWN");
		public static readonly System.String LOC_NOT_YET_APPROVED = LString.getLocalizedString("DOM_PDM_LOC_NOT_YET_APPROVED");
		public static readonly System.String LOC_PART_SUPPLIER = LString.getLocalizedString("DOM_PDM_LOC_PART_SUPPLIER");
		public static readonly System.String LOC_PROPRIETARY = LString.getLocalizedString("DOM_PDM_LOC_PROPRIETARY");
		public static readonly System.String LOC_RELEASE_DATE = LString.getLocalizedString("DOM_PDM_LOC_RELEASE_DATE");
		public static readonly System.String LOC_SECRET = LString.getLocalizedString("DOM_PDM_LOC_SECRET");
		public static readonly System.String LOC_START_DATE = LString.getLocalizedString("DOM_PDM_LOC_START_DATE");
		public static readonly System.String LOC_SUBCATEGORY = LString.getLocalizedString("DOM_PDM_LOC_SUBCATEGORY");
		public static readonly System.String LOC_TOP_SECRET = LString.getLocalizedString("DOM_PDM_LOC_TOP_SECRET");
		public static readonly System.String LOC_UNCLASSIFIED = LString.getLocalizedString("DOM_PDM_LOC_UNCLASSIFIED");
		public static readonly System.String LOC_WITHDRAWN = LString.getLocalizedString("DOM_PDM_LOC_WITHDRAWN");
		/// <summary>
		/// These match the words DateTime.newDateTime stores in its TimeZone as the direction of
		/// the UTC offset. A negative offset gives "behind" and anything else, including zero,
		/// gives "ahead". For example, an offset of minus 330 minutes becomes 5 hours, 30 minutes
		/// and "behind".
		/// </summary>
		public const System.String BEHIND = "behind";
		public static readonly System.String LOC_BEHIND = LString.getLocalizedString("DOM_PDM_LOC_BEHIND");
		public const System.String AHEAD = "ahead";
		public static readonly System.String LOC_AHEAD = LString.getLocalizedString("DOM_PDM_LOC_AHEAD");
		/// <summary>
		/// The three approval kinds have no LOC_ counterparts, so only the raw values shown here
		/// are available. Their values end in "_approval" even though the field names end in
		/// "_APPROV".
		/// </summary>
		public const System.String DEFINITION_APPROV = "definition_approval";
		public const System.String VERSION_APPROV = "version_approval";
		public const System.String SECURITY_APPROV = "security_approval";
	}
}
