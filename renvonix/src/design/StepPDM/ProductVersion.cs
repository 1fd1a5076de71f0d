/*
 * Describes one version of a product: id, description, a make-or-buy value, person and
 * organization assignments, one approval, security classifications and product definitions.
 * newProductVersion builds a default version from preset values, including a default
 * ProductDefinition and SecurityClassification. Product.newProduct uses it for a new product's
 * only version. Clone copies the version, rebuilds each list by cloning its elements through
 * Applying.inject, then clones the approval. The single-item getters return the first element of
 * their list.
 */
using System;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using BinaryFunction = com.objectspace.jgl.BinaryFunction;
using Applying = com.objectspace.jgl.algorithms.Applying;

namespace com.renvonix.design.StepPDM
{
	
	[Serializable]
	public class ProductVersion : System.ICloneable
	{
		//fields
		private System.String id;
		private System.String description;
		/// <summary>
		/// newProductVersion sets this to "not_known", one of the strings produced by
		/// Product.mapClientToSTEPRoleName.
		/// </summary>
		private System.String makeOrBuy;
		private Sequence personOrgAssignments;

		// one to one relations
		private Approval approval;
    	
		//collections
		private Sequence classifications;
		/// <summary>
		/// Read through ProductDefinition as its first element, so the order of addition decides
		/// which definition that getter returns.
		/// </summary>
		private Sequence definitions;
		
		/// <summary>
		/// Stores every reference as given; lists may be null until an add method creates them
		/// through addToSequence.
		/// </summary>
		public ProductVersion(System.String id, System.String description, System.String makeOrBuy, 
			Sequence personOrgAssignments, Approval approval, 
			Sequence classifications, Sequence definitions)
		{
			
			this.id = id;
			this.description = description;
			this.makeOrBuy = makeOrBuy;
			this.personOrgAssignments = personOrgAssignments;
			this.approval = approval;
			this.classifications = classifications;
			this.definitions = definitions;
		}

		public static ProductVersion newProductVersion()
		{
			Sequence approvers = new Array();
			ApprovalRole approvalRole = new ApprovalRole("version_approval");
			
			Person approver = new Person(IStepPDMDefaultValues.PRODUCTVER_APPROVER_ID,
				IStepPDMDefaultValues.PRODUCTVER_APPROVER_LASTNAME,
				IStepPDMDefaultValues.PRODUCTVER_APPROVER_FIRSTNAME,
				null, null, null);
			Organization approverOrg = new Organization(IStepPDMDefaultValues.PRODUCTVER_APPROVER_ORG_ID,
				IStepPDMDefaultValues.PRODUCTVER_APPROVER_ORG_NAME,
				IStepPDMDefaultValues.PRODUCTVER_APPROVER_ORG_DESCR);
			PersonOrganization personOrg = new PersonOrganization(approver, approverOrg);
			// The approver starts with an empty list of approval date-times.
			Sequence approvalDateTimes = new Array();
			Approver localApprover = new Approver(new com.objectspace.jgl.Pair(approvalRole, personOrg), approvalDateTimes);
			approvers.add(localApprover);
			
			// The version starts unapproved, with the single version_approval approver built
			// above.
			Approval approval = new Approval(
				"not_yet_approved", 
				IStepPDMDefaultValues.PRODUCTVER_APPROVAL_LEVEL,
                DateTime.newDateTime(),
				approvers);
			
			Sequence classifications = new Array();
			// Exactly one classification and one definition, so the SecurityClassification and
			// ProductDefinition getters return these defaults.
			classifications.add(SecurityClassification.newSecurityClassification());
			
			Sequence definitions = new Array();
			definitions.add(ProductDefinition.newProductDefinition());
			
			// This local is the new version itself, not a copy. It starts with an empty assignment
			// list, so after the two adds below it holds the creator first and the design supplier
			// second.
			ProductVersion clone = new ProductVersion(
				IStepPDMDefaultValues.PRODUCTVER_ID, IStepPDMDefaultValues.PRODUCTVER_DESCR, "not_known", 
				new Array(), approval, classifications, definitions);
			
			PersonOrganizationRole creator = new PersonOrganizationRole("creator");
			Person person = new Person(IStepPDMDefaultValues.PRODUCTVER_CREATOR_ID,
				IStepPDMDefaultValues.PRODUCTVER_CREATOR_LASTNAME,
				IStepPDMDefaultValues.PRODUCTVER_CREATOR_FIRSTNAME,
				null, null, null);
			Organization organization = new Organization(IStepPDMDefaultValues.PRODUCTVER_CREATOR_ORG_ID,
				IStepPDMDefaultValues.PRODUCTVER_CREATOR_ORG_NAME,
				IStepPDMDefaultValues.PRODUCTVER_CREATOR_ORG_DESCR);
			PersonOrganization personOrganizationAssignment = new PersonOrganization(person, organization);
			clone.addPersonOrgAssignment(new PersonOrganizationAssignment(creator, personOrganizationAssignment));
			
			PersonOrganizationRole designSupplier = new PersonOrganizationRole("design_supplier");
			Person designer = new Person(IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_ID,
				IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_LASTNAME,
				IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_FIRSTNAME,
				null, null, null);
			Organization designerOrg = new Organization(IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_ORG_ID,
				IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_ORG_NAME,
				IStepPDMDefaultValues.PRODUCTVER_SUPPLIER_ORG_DESCR);
			PersonOrganization designerPersonOrg = new PersonOrganization(designer, designerOrg);
			
			clone.addPersonOrgAssignment(new PersonOrganizationAssignment(designSupplier, designerPersonOrg));
			
			return clone;
		}
        
		public virtual void  addPersonOrgAssignment(PersonOrganizationAssignment assignment)
		{
			addToSequence(ref personOrgAssignments, assignment);
		}
        
		public virtual void  addSecurityClassification(SecurityClassification classification)
		{
			addToSequence(ref classifications, classification);
		}
        
		public virtual void  addProductDefinition(ProductDefinition definition)
		{
			addToSequence(ref definitions, definition);
		}

		/// <summary> Makes a deep clone of this product version.
		/// </summary>
		/// <returns> clone the clone
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				ProductVersion clone = (ProductVersion) this.MemberwiseClone();
				clone.id = this.id;
				clone.description = this.description;
				clone.makeOrBuy = this.makeOrBuy;
				clone.personOrgAssignments = new Array();
				// There is no null check before these inject calls, so every list and the approval
				// must be non-null. A null one throws, and the catch turns that into an
				// ApplicationException. A version from newProductVersion meets this.
				Applying.inject(personOrgAssignments, clone.personOrgAssignments, new CloneAssignnmentFunction());
				
				clone.approval = (Approval) this.approval.Clone();
				clone.classifications = new Array();
				Applying.inject(classifications, clone.classifications, new CloneSecurityFunction());
				clone.definitions = new Array();
				// Each definition is cloned through ProductDefinition.Clone, which also clones its
				// assignments and approval.
				Applying.inject(definitions, clone.definitions, new CloneProductFunction());
				
				return clone;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.ToString());
			}
		}

		/// <summary>
		/// Fold step for Applying.inject: clones the current element and pushes it onto the target
		/// list, returning that list so the next element is appended after it.
		/// </summary>
		private class CloneAssignnmentFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((PersonOrganizationAssignment) arg2).Clone());
				return arg1;
			}
		}

		private class CloneSecurityFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((SecurityClassification) arg2).Clone());
				return arg1;
			}
		}

		private class CloneProductFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((ProductDefinition) arg2).Clone());
				return arg1;
			}
		}

		public virtual Approval Approval
		{
			get
			{
				return approval;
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
				description = value;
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
				id = value;
			}
		}
		public virtual System.String MakeOrBuy
		{
			get
			{
				return makeOrBuy;
			}
			set
			{
				makeOrBuy = value;
			}
		}
		/// <summary>
		/// Returns the first classification added; the list must not be null.
		/// </summary>
		public virtual SecurityClassification SecurityClassification
		{
			get
			{
			    return (SecurityClassification)this.classifications.front();
			}
		}

		public virtual Sequence SecurityClassifications
		{
			get
			{
				return classifications;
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
		/// Returns the first definition added; the list must not be null.
		/// </summary>
		public virtual ProductDefinition ProductDefinition
		{
			get
			{
				return (ProductDefinition) definitions.front();
			}
		}

		public virtual Sequence ProductDefinitions
		{
			get
			{
				return definitions;
			}
		}
        
		/// <summary>
		/// The ref parameter lets a list created here replace the null field the caller passed.
		/// </summary>
		private void  addToSequence(ref Sequence sequence, System.Object obj)
		{
			if(sequence == null)
			{
				sequence = new Array();
			}
			sequence.add(obj);
		}
	}
}
