/*
 * Supplies default text for the PDM organization, person, product, definition, version and
 * security-class records. Each value is a static readonly string fetched once through
 * LString.getLocalizedString, using a key of "DOM_PDM_" followed by the field's own name. The
 * lookups run during type initialization, before any field is first read, and their results are
 * kept for the rest of the process, so a later change in what the lookup would return is not seen
 * here. The struct has no instance members, and callers read the fields directly through the type.
 * Most groups repeat one shape for each role holder: an id, a last name and a first name, then an
 * organization id, name and description.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// Localized default values for the PDM entities.
	/// </summary>
	public struct IStepPDMDefaultValues
	{
		//externals
		public static readonly string ORGANIZATION_NAME = LString.getLocalizedString("DOM_PDM_ORGANIZATION_NAME");
		/// <summary>
		/// The key string decides which localized entry is read, not the field name. Renaming a
		/// field leaves its text unchanged, while editing the key switches the field to another
		/// entry.
		/// </summary>
		public static readonly string ORGANIZATION_DESC = LString.getLocalizedString("DOM_PDM_ORGANIZATION_DESC");

		/// <summary>
		/// A single default person identifier, kept apart from the role-holder groups below, which
		/// each carry their own id key.
		/// </summary>
		public static readonly string PERSON_ID = LString.getLocalizedString("DOM_PDM_PERSON_ID");

		/// <summary>
		/// Product defaults start with a description and end with a category detail. In between,
		/// the owner appears twice: as a person (id, last name, first name) and as an owning
		/// organization (id, name, description).
		/// </summary>
		public static readonly string PRODUCT_DESC = LString.getLocalizedString("DOM_PDM_PRODUCT_DESC");
		public static readonly string PRODUCT_OWNER_ID = LString.getLocalizedString("DOM_PDM_PRODUCT_OWNER_ID");
		public static readonly string PRODUCT_OWNER_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCT_OWNER_LASTNAME");
		public static readonly string PRODUCT_OWNER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCT_OWNER_FIRSTNAME");
		public static readonly string PRODUCT_ORG_OWNER_ID = LString.getLocalizedString("DOM_PDM_PRODUCT_ORG_OWNER_ID");
		public static readonly string PRODUCT_ORG_OWNER_NAME = LString.getLocalizedString("DOM_PDM_PRODUCT_ORG_OWNER_NAME");
		public static readonly string PRODUCT_ORG_OWNER_DESC = LString.getLocalizedString("DOM_PDM_PRODUCT_ORG_OWNER_DESC");
		public static readonly string PRODUCT_CATEGORY_DETAIL = LString.getLocalizedString("DOM_PDM_PRODUCT_CATEGORY_DETAIL");

		//PRODUCT DEFINITION_CREATER
		public static readonly string PRODUCTDEF_CREATER_ID = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_ID");

		/// <summary>
		/// The definition creator repeats the person-plus-organization set in the usual order: id,
		/// last name, first name, then organization id, name and description.
		/// </summary>
		public static readonly string PRODUCTDEF_CREATER_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_LASTNAME");

		public static readonly string PRODUCTDEF_CREATER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_FIRSTNAME");

		public static readonly string PRODUCTDEF_CREATER_ORG_ID = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_ORG_ID");
		public static readonly string PRODUCTDEF_CREATER_ORG_NAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_ORG_NAME");
		public static readonly string PRODUCTDEF_CREATER_ORG_DESC = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_CREATER_ORG_DESC");

		//PRODUCTDEF_APPROVER 
		public static readonly string PRODUCTDEF_APPROVER_ID = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_ID");
		/// <summary>
		/// The definition approver keeps the same six-field shape. Its organization description
		/// field and key end in DESCR rather than DESC, so key names cannot be derived from one
		/// fixed suffix across all groups.
		/// </summary>
		public static readonly string PRODUCTDEF_APPROVER_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_LASTNAME");
		public static readonly string PRODUCTDEF_APPROVER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_FIRSTNAME");
		public static readonly string PRODUCTDEF_APPROVER_ORG_ID = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_ORG_ID");
		public static readonly string PRODUCTDEF_APPROVER_ORG_NAME = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_ORG_NAME");
		public static readonly string PRODUCTDEF_APPROVER_ORG_DESCR = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVER_ORG_DESCR");

		//PRODUCT DEFINITION
		public static readonly string PRODUCTDEF_ID = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_ID");

		/// <summary>
		/// Description of the product definition; its identifier above is a separate key.
		/// </summary>
		public static readonly string PRODUCTDEF_DESC = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_DESC");
		//either a "high level" or a "minor level" value
		public static readonly string PRODUCTDEF_APPROVAL_LEVEL = LString.getLocalizedString("DOM_PDM_PRODUCTDEF_APPROVAL_LEVEL");

		//PRODUCTVER_APPROVER
		public static readonly string PRODUCTVER_APPROVER_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_ID");
		/// <summary>
		/// The version approver mirrors the definition approver field for field, including the
		/// DESCR ending on the organization description.
		/// </summary>
		public static readonly string PRODUCTVER_APPROVER_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_LASTNAME");
		public static readonly string PRODUCTVER_APPROVER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_FIRSTNAME");
		public static readonly string PRODUCTVER_APPROVER_ORG_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_ORG_ID");
		public static readonly string PRODUCTVER_APPROVER_ORG_NAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_ORG_NAME");
		public static readonly string PRODUCTVER_APPROVER_ORG_DESCR = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVER_ORG_DESCR");

		//PRODUCT VERSION
		//either a "high level" or a "minor level" value
		public static readonly string PRODUCTVER_APPROVAL_LEVEL = LString.getLocalizedString("DOM_PDM_PRODUCTVER_APPROVAL_LEVEL");
		/// <summary>
		/// Version identifier and description. Like every other field, each is fetched through the
		/// same localized lookup as the approval level above.
		/// </summary>
		public static readonly string PRODUCTVER_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_ID");
		public static readonly string PRODUCTVER_DESCR = LString.getLocalizedString("DOM_PDM_PRODUCTVER_DESCR"); 

		//Version Creator
		public static readonly string PRODUCTVER_CREATOR_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_ID"); 
		/// <summary>
		/// The version creator has six fields, in the same order as the other role holders.
		/// </summary>
		public static readonly string PRODUCTVER_CREATOR_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_LASTNAME"); 
		public static readonly string PRODUCTVER_CREATOR_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_FIRSTNAME"); 
		public static readonly string PRODUCTVER_CREATOR_ORG_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_ORG_ID"); 
		public static readonly string PRODUCTVER_CREATOR_ORG_NAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_ORG_NAME"); 
		public static readonly string PRODUCTVER_CREATOR_ORG_DESCR = LString.getLocalizedString("DOM_PDM_PRODUCTVER_CREATOR_ORG_DESCR");

		//supplier
		public static readonly string PRODUCTVER_SUPPLIER_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_ID"); 
		/// <summary>
		/// The version supplier is again given as a person with an owning organization, ending with
		/// an organization description key in DESCR form.
		/// </summary>
		public static readonly string PRODUCTVER_SUPPLIER_LASTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_LASTNAME"); 
		public static readonly string PRODUCTVER_SUPPLIER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_FIRSTNAME"); 
		public static readonly string PRODUCTVER_SUPPLIER_ORG_ID = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_ORG_ID"); 
		public static readonly string PRODUCTVER_SUPPLIER_ORG_NAME = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_ORG_NAME"); 
		public static readonly string PRODUCTVER_SUPPLIER_ORG_DESCR = LString.getLocalizedString("DOM_PDM_PRODUCTVER_SUPPLIER_ORG_DESCR");


		//Security Approver
		public static readonly string SECURITYCLASS_APPROVER_ID = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_ID");

		/// <summary>
		/// The security-class approver differs from the other role holders. Its sixth field and key
		/// are ORG_FIRSTNAME, and this group has no ORG_DESC or ORG_DESCR entry.
		/// </summary>
		public static readonly string SECURITYCLASS_APPROVER_LASTNAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_LASTNAME");

		public static readonly string SECURITYCLASS_APPROVER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_FIRSTNAME");

		public static readonly string SECURITYCLASS_APPROVER_ORG_ID = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_ORG_ID");

		public static readonly string SECURITYCLASS_APPROVER_ORG_NAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_ORG_NAME");

		public static readonly string SECURITYCLASS_APPROVER_ORG_FIRSTNAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVER_ORG_FIRSTNAME");

		/// <summary>
		/// Approval level for the security class, the third approval-level key alongside those for
		/// the definition and the version.
		/// </summary>
		public static readonly string SECURITYCLASS_APPROVAL_LEVEL = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_APPROVAL_LEVEL");

		//Security Classifier
		public static readonly string SECURITYCLASS_CLASSIFIER_ID = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_ID");

		/// <summary>
		/// The security classifier uses the full six-field set, ending in ORG_DESCR.
		/// </summary>
		public static readonly string SECURITYCLASS_CLASSIFIER_LASTNAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_LASTNAME");

		public static readonly string SECURITYCLASS_CLASSIFIER_FIRSTNAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_FIRSTNAME");

		public static readonly string SECURITYCLASS_CLASSIFIER_ORG_ID = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_ORG_ID");

		public static readonly string SECURITYCLASS_CLASSIFIER_ORG_NAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_ORG_NAME");

		public static readonly string SECURITYCLASS_CLASSIFIER_ORG_DESCR = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_CLASSIFIER_ORG_DESCR");

		/// <summary>
		/// The security class itself carries a name and a purpose, separate from the people who
		/// approve or classify it.
		/// </summary>
		public static readonly string SECURITYCLASS_NAME = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_NAME");
		public static readonly string SECURITYCLASS_PURPOSE = LString.getLocalizedString("DOM_PDM_SECURITYCLASS_PURPOSE");

		/// <summary>
		/// Three approval role names, one each for definition, version and security approval,
		/// matching the three approver groups above.
		/// </summary>
		public static readonly string APPROVALROLE_DEFINITION_APPROV = LString.getLocalizedString("DOM_PDM_APPROVALROLE_DEFINITION_APPROV");
		public static readonly string APPROVALROLE_VERSION_APPROV = LString.getLocalizedString("DOM_PDM_APPROVALROLE_VERSION_APPROV");
		public static readonly string APPROVALROLE_SECURITY_APPROV = LString.getLocalizedString("DOM_PDM_APPROVALROLE_SECURITY_APPROV");
		//externals
	}
}
