/*
 * Holds one product's identity, its versions, its person and organization assignments and its
 * categories, and builds a default product tree from preset values. newProduct creates a single
 * default ProductVersion and wraps it in a new product. It then attaches a design_owner assignment
 * and one detail category. Clone copies the product and rebuilds each list by folding the source
 * list into a new Array with Applying.inject, where a small BinaryFunction clones each element and
 * pushes it onto the target. The two static map methods translate in opposite directions between
 * client-side constants and fixed role and status strings, and return any unmatched input
 * unchanged.
 */
using System;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using BinaryFunction = com.objectspace.jgl.BinaryFunction;
using Applying = com.objectspace.jgl.algorithms.Applying;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// Serializable so the product and everything reachable from it can be serialized together;
	/// ICloneable is met by the deep Clone below.
	/// </summary>
	[Serializable]
	public class Product : System.ICloneable{
    	
		private System.String id;
		private System.String name;
		private System.String description;
		/// <summary>
		/// May be null when the constructor receives null; addProductVersion then creates the list
		/// on first use, and the ProductVersion getter returns null.
		/// </summary>
		private Sequence versions;
		/// <summary>
		/// Also may be null after construction; addPersonOrgAssignment creates it on first use, and
		/// Clone keeps a null as null.
		/// </summary>
		private Sequence personOrgAssignments;
		
		
		//collections
		private Sequence productCategories = new Array();
        

		/// <summary>
		/// Stores the given references as they are, so the product shares its versions and
		/// assignment lists with the caller; the category list always starts empty from its field
		/// initializer.
		/// </summary>
		public Product(System.String id, System.String name, System.String description, 
			Sequence versions, Sequence personOrgAssignments)
		{
			this.id = id;
			this.description = description;
			this.name = name;
			this.versions = versions;
			this.personOrgAssignments = personOrgAssignments;
		}
    	
		/// <summary> Generates a new Product with the following structure, which defaults are set in IStepPDMDefaultValues
		/// object.
		/// 
		/// Product { versions[] { PersonOrganisationAssignment,
		/// Approval,
		/// SecurityClassification,
		/// ProductDefinition { approval,
		/// personOrgAssignment,
		/// dateTimeAssignment
		/// }
		/// }
		/// personOrgAssignments[]
		/// }
		/// </summary>
		public static Product newProduct(System.String productName)
		{
			// The new product starts with exactly one version, which newProductVersion fills with
			// its own default approval, classification, definition and assignments.
			Sequence versions = new Array();
			ProductVersion version = ProductVersion.newProductVersion();
			versions.add(version);
			
			// The id is left as an empty string and the assignment list starts empty, so the
			// design_owner assignment added below is its only entry.
			Product product = new Product("",
				productName,
				IStepPDMDefaultValues.PRODUCT_DESC,
				versions,
				new Array());
			
			// This role string is the same value mapClientToSTEPRoleName returns for
			// LOC_DESIGN_OWNER.
			PersonOrganizationRole personOrgRole = new PersonOrganizationRole("design_owner");
			Person person = new Person(IStepPDMDefaultValues.PRODUCT_OWNER_ID,
				IStepPDMDefaultValues.PRODUCT_OWNER_LASTNAME,
				IStepPDMDefaultValues.PRODUCT_OWNER_FIRSTNAME,
				null, null, null);
			
			Organization organization = new Organization(IStepPDMDefaultValues.PRODUCT_ORG_OWNER_ID,
				IStepPDMDefaultValues.PRODUCT_ORG_OWNER_NAME,
				IStepPDMDefaultValues.PRODUCT_ORG_OWNER_DESC);
			
			PersonOrganization personOrg = new PersonOrganization(person, organization);
			product.addPersonOrgAssignment(new PersonOrganizationAssignment(personOrgRole, personOrg));
			
			// Categories are added last, once the product object exists, since
			// createDefaultCategories appends to that object's list.
			createDefaultCategories(product);
			return product;
		}
        
		private static void  createDefaultCategories(Product product)
		{
			// One category named by the default detail value, with an empty description, so
			// newProduct yields exactly one category.
			ProductRelatedCategory category = new ProductRelatedCategory(IStepPDMDefaultValues.PRODUCT_CATEGORY_DETAIL, "");
			product.addProductCategory(category);
		}



		/// <summary>
		/// Returns the live list, not a copy, so adding to it changes this product. It is never
		/// null, because the field is initialized at declaration and Clone always replaces it with
		/// a new Array.
		/// </summary>
		public virtual Sequence Categories
		{
			get
			{
				return productCategories;
			}
		}
		public virtual System.String Description
		{
			get
			{
				return description;
			}
			set
			{
				this.description = value;
			}
		}
		public virtual System.String ID
		{
			get
			{
				return id;
			}
			set
			{
				this.id = value;
			}
		}
		public virtual System.String Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		public virtual Sequence PersonOrgAssignments
		{
			get
			{
				return personOrgAssignments;
			}
		}
		/// <summary>
		/// Gives the first version in the list, which for a product from newProduct is its single
		/// default version; a null list yields null rather than an exception.
		/// </summary>
		public virtual ProductVersion ProductVersion
		{
			get
			{
				if(versions != null)
					return (ProductVersion) versions.front();
				return null;
			}
		}
		public virtual Sequence Versions
		{
			get
			{
				return versions;
			}
		}
        
		public virtual void  addPersonOrgAssignment(PersonOrganizationAssignment assignment)
		{
			if(this.personOrgAssignments == null)
			{
				personOrgAssignments = new Array();
			}
			this.personOrgAssignments.add(assignment);
		}

		/// <summary>
		/// No null check is needed here, because productCategories is never null.
		/// </summary>
		public virtual void  addProductCategory(ProductRelatedCategory category)
		{
			this.productCategories.add(category);
		}

		/// <summary>
		/// Creates the list on first use when the product was constructed with null versions, then
		/// appends.
		/// </summary>
		public virtual void  addProductVersion(ProductVersion version)
		{
			if(this.versions == null)
			{
				versions = new Array();
			}
			this.versions.add(version);
		}
        
		/// <summary> Makes a deep clone of product.
		/// </summary>
		/// <returns> clone the clone
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				// MemberwiseClone copies every field by reference. The lines below then replace
				// each list with a new one, while the strings can stay shared because they cannot
				// be changed in place.
				Product clone = (Product) this.MemberwiseClone();
				clone.id = this.id;
				clone.name = this.name;
				clone.description = this.description;
				clone.versions = versions == null ? null : new Array();
				// Each version is cloned into the new list by the function below. A null versions
				// field stays null in the clone, and any failure comes out as the
				// ApplicationException below.
				if(versions != null)
					Applying.inject(versions, clone.versions, new CloneProductVersionFunction());
				
				// Same null rule as versions: a null list stays null; otherwise each assignment is
				// cloned in order.
				clone.personOrgAssignments = personOrgAssignments == null ? null : new Array();
				if(personOrgAssignments != null)
					Applying.inject(personOrgAssignments, clone.personOrgAssignments, new CloneAssignmentFunction());
				
				// Unlike the other two lists, categories are always rebuilt because the field is
				// never null.
				clone.productCategories = new Array();
				Applying.inject(productCategories, clone.productCategories, new CloneProductCategoryFunction());
				return clone;
			}
			catch(System.Exception ex)
			{
				// The message holds ex.ToString(), so the original exception's type and stack text
				// travel only as plain text.
				throw new System.ApplicationException(ex.ToString());
			}
		}

		/// <summary>
		/// Serves as the fold step of Applying.inject. arg1 is the running result, starting as the
		/// target list, and arg2 is the current source element. Returning arg1 keeps the same list
		/// as the result for the next element, so element order is preserved.
		/// </summary>
		private class CloneProductVersionFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((ProductVersion) arg2).Clone());
				return arg1;
			}
		}

		private class CloneAssignmentFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((PersonOrganizationAssignment) arg2).Clone());
				return arg1;
			}
		}

		/// <summary>
		/// The cast is to ProductCategory, but Clone is virtual, so a ProductRelatedCategory
		/// element is cloned through its own override.
		/// </summary>
		private class CloneProductCategoryFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((ProductCategory) arg2).Clone());
				return arg1;
			}
		}

        /// <summary>
        /// Tests the constants one by one with case-sensitive String.Equals and returns the first
        /// match. For example, input equal to LOC_BOUGHT returns "bought". If two constants held
        /// the same text, the earlier test would win. A null argument throws NullReferenceException
        /// because Equals is called on it, and input matching no constant comes back unchanged.
        /// </summary>
        public static System.String mapClientToSTEPRoleName(System.String clientString)
        {
			if(clientString.Equals(IStepPDMConstants.LOC_MADE))
			{
				return "made";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_BOUGHT))
			{
				return "bought";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_NOT_KNOWN))
			{
				return "not_known";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_PART_SUPPLIER))
			{
				return "part_supplier";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_DESIGN_SUPPLIER))
			{
				return "design_supplier";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CREATOR))
			{
				return "creator";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_DESIGN_OWNER))
			{
				return "design_owner";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CLASSIFICATION_OFFICER))
			{
				return "classification_officer";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CONFIGURATION_MANAGER))
			{
				return "configuration_manager";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CLASSIFICATION_DATE))
			{
				return "classification_date";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_DECLASSIFICATION_DATE))
			{
				return "declassification_date";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CREATION_DATE))
			{
				return "creation_date";
			}
            if(clientString.Equals(IStepPDMConstants.LOC_RELEASE_DATE))
			{
				return "release_date";
			}
            if(clientString.Equals(IStepPDMConstants.LOC_START_DATE))
			{
				return "start_date";
			}
            if(clientString.Equals(IStepPDMConstants.LOC_SIGN_OFF_DATE))
            {
                return "sign_off_date";
            }
			if(clientString.Equals(IStepPDMConstants.LOC_UNCLASSIFIED))
			{
				return "unclassified";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CLASSIFIED))
			{
				return "classified";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_PROPRIETARY))
			{
				return "proprietary";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_CONFIDENTIAL))
			{
				return "confidential";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_SECRET))
			{
				return "secret";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_TOP_SECRET))
			{
				return "top_secret";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_DESIGN))
			{
				// The only result beginning with a capital letter; mapSTEPToClientRoleName expects
				// exactly "Design".
				return "Design";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_APPROVED))
			{
				return "approved";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_NOT_YET_APPROVED))
			{
				return "not_yet_approved";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_DISAPPROVED))
			{
				return "disapproved";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_WITHDRAWN))
			{
				return "withdrawn";
			}
			if(clientString.Equals(IStepPDMConstants.LOC_APPROVER))
			{
				return "approver";
			}
			// These last three compare against default-value approval role names rather than
			// client constants.
			if (clientString.Equals(IStepPDMDefaultValues.APPROVALROLE_DEFINITION_APPROV))
			{
				return "definition_approval";
			}
			if (clientString.Equals(IStepPDMDefaultValues.APPROVALROLE_VERSION_APPROV))
			{
				return "version_approval";
			}
            if (clientString.Equals(IStepPDMDefaultValues.APPROVALROLE_SECURITY_APPROV))
            {
                return "security_approval";
            }
            return clientString;
        }
        /// <summary>
        /// Inverse of mapClientToSTEPRoleName, with the same tests reversed, so when the client
        /// constants are distinct, a value matched in one direction maps back to itself. Matching
        /// is case-sensitive: "design" would not match "Design" and comes back unchanged. Null
        /// input throws NullReferenceException.
        /// </summary>
        public static System.String mapSTEPToClientRoleName(System.String stepString)
        {
            if (stepString.Equals("made"))
			{
				return IStepPDMConstants.LOC_MADE;
			}
			if(stepString.Equals("bought"))
			{
				return IStepPDMConstants.LOC_BOUGHT;
			}
			if(stepString.Equals("not_known"))
			{
				return IStepPDMConstants.LOC_NOT_KNOWN;
			}
			if(stepString.Equals("part_supplier"))
			{
				return IStepPDMConstants.LOC_PART_SUPPLIER;
			}
			if(stepString.Equals("design_supplier"))
			{
				return IStepPDMConstants.LOC_DESIGN_SUPPLIER;
			}
			if(stepString.Equals("creator"))
			{
				return IStepPDMConstants.LOC_CREATOR;
			}
			if(stepString.Equals("design_owner"))
			{
				return IStepPDMConstants.LOC_DESIGN_OWNER;
			}
			if(stepString.Equals("classification_officer"))
			{
				return IStepPDMConstants.LOC_CLASSIFICATION_OFFICER;
			}
			if(stepString.Equals("configuration_manager"))
			{
				return IStepPDMConstants.LOC_CONFIGURATION_MANAGER;
			}
			if(stepString.Equals("classification_date"))
			{
				return IStepPDMConstants.LOC_CLASSIFICATION_DATE;
			}
			if(stepString.Equals("declassification_date"))
			{
				return IStepPDMConstants.LOC_DECLASSIFICATION_DATE;
			}
			if(stepString.Equals("creation_date"))
			{
				return IStepPDMConstants.LOC_CREATION_DATE;
			}
            if(stepString.Equals("release_date"))
			{
				return IStepPDMConstants.LOC_RELEASE_DATE;
			}
            if(stepString.Equals("start_date"))
			{
				return IStepPDMConstants.LOC_START_DATE;
			}
            if(stepString.Equals("sign_off_date"))
            {
                return IStepPDMConstants.LOC_SIGN_OFF_DATE;
            }
			if(stepString.Equals("unclassified"))
			{
				return IStepPDMConstants.LOC_UNCLASSIFIED;
			}
			if(stepString.Equals("classified"))
			{
				return IStepPDMConstants.LOC_CLASSIFIED;
			}
			if(stepString.Equals("proprietary"))
			{
				return IStepPDMConstants.LOC_PROPRIETARY;
			}
			if(stepString.Equals("confidential"))
			{
				return IStepPDMConstants.LOC_CONFIDENTIAL;
			}
			if(stepString.Equals("secret"))
			{
				return IStepPDMConstants.LOC_SECRET;
			}
			if(stepString.Equals("top_secret"))
			{
				return IStepPDMConstants.LOC_TOP_SECRET;
			}
			if(stepString.Equals("Design"))
			{
				return IStepPDMConstants.LOC_DESIGN;
			}
			if(stepString.Equals("approved"))
			{
				return IStepPDMConstants.LOC_APPROVED;
			}
			if(stepString.Equals("not_yet_approved"))
			{
				return IStepPDMConstants.LOC_NOT_YET_APPROVED;
			}
			if(stepString.Equals("disapproved"))
			{
				return IStepPDMConstants.LOC_DISAPPROVED;
			}
			if(stepString.Equals("withdrawn"))
			{
				return IStepPDMConstants.LOC_WITHDRAWN;
			}
			if(stepString.Equals("approver"))
			{
				return IStepPDMConstants.LOC_APPROVER;
			}
			if (stepString.Equals("definition_approval"))
			{
				return IStepPDMDefaultValues.APPROVALROLE_DEFINITION_APPROV;
			}
			if (stepString.Equals("version_approval"))
			{
				return IStepPDMDefaultValues.APPROVALROLE_VERSION_APPROV;
			}
            if (stepString.Equals("security_approval"))
            {
                return IStepPDMDefaultValues.APPROVALROLE_SECURITY_APPROV;
            }
            return stepString;
        }
    }
}
