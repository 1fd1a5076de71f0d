/*
 * Describes one definition of a product version: id, description, person and organization
 * assignments, date-time assignments, one approval and a shape flag. newProductDefinition
 * assembles a default definition from preset values. It gets a creator assignment, a creation_date
 * entry and a not_yet_approved approval with one definition_approval approver. Clone copies the
 * definition, rebuilds both assignment lists element by element through Applying.inject, then
 * clones the approval. The add methods share addToSequence, which creates a missing list on first
 * use.
 */
using System;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using BinaryFunction = com.objectspace.jgl.BinaryFunction;
using Pair = com.objectspace.jgl.Pair;
using Applying = com.objectspace.jgl.algorithms.Applying;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> use to take shape out of a ProductDefinition in step.  </summary>
	[Serializable]
	public class ProductDefinition : System.ICloneable
	{
	    
		private System.String id;
		private System.String description;
    	
		//collections
		private Sequence personOrgAssignments;
		private Sequence dateTimeAssignments;
    	
		// one to one
		private Approval approval;

		/// <summary>
		/// Defaults to false. It is read through ShapeNeeded and written only through the set-only
		/// IsShapeNeeded property, and Clone carries it over through MemberwiseClone.
		/// </summary>
		private bool isShapeNeededInternal;

		/// <summary>
		/// Keeps the caller's list and approval references without copying; either list may be null
		/// until an add method creates it.
		/// </summary>
		public ProductDefinition(System.String id, System.String description, 
                    Sequence personOrgAssignments, Sequence dateTimeAssignments,
                    Approval approval)
		{
			this.id = id;
			this.description = description;
			this.personOrgAssignments = personOrgAssignments;
			this.dateTimeAssignments = dateTimeAssignments;
			this.approval = approval;
		}
        
		public static ProductDefinition newProductDefinition()
		{
			Sequence personAssignments = new Array();
			PersonOrganizationRole creator = new PersonOrganizationRole("creator");
			
			Person person = new Person(IStepPDMDefaultValues.PRODUCTDEF_CREATER_ID,
				IStepPDMDefaultValues.PRODUCTDEF_CREATER_LASTNAME,
				IStepPDMDefaultValues.PRODUCTDEF_CREATER_FIRSTNAME,
				null, null, null);
			Organization organization = new Organization(IStepPDMDefaultValues.PRODUCTDEF_CREATER_ORG_ID,
				IStepPDMDefaultValues.PRODUCTDEF_CREATER_ORG_NAME,
				IStepPDMDefaultValues.PRODUCTDEF_CREATER_ORG_DESC);
			PersonOrganization personOrganizationAssignment = new PersonOrganization(person, organization);
			// The creator assignment is the only entry in the new definition's person list.
			personAssignments.add(new PersonOrganizationAssignment(creator, personOrganizationAssignment));
			
			Sequence timeAssignments = new Array();
			
			// The role string matches what mapClientToSTEPRoleName returns for LOC_CREATION_DATE.
			DateTimeAssignment dateTimeAssignment = new DateTimeAssignment(new DateTimeRole("creation_date"), DateTime.newDateTime());
			timeAssignments.add(dateTimeAssignment);
			
			Sequence approvers = new Array();
			ApprovalRole approvalRole = new ApprovalRole("definition_approval");
			
			Person approver = new Person(IStepPDMDefaultValues.PRODUCTDEF_APPROVER_ID,
				IStepPDMDefaultValues.PRODUCTDEF_APPROVER_LASTNAME,
				IStepPDMDefaultValues.PRODUCTDEF_APPROVER_FIRSTNAME,
				null, null, null);
			Organization approverOrg = new Organization(IStepPDMDefaultValues.PRODUCTDEF_APPROVER_ORG_ID,
				IStepPDMDefaultValues.PRODUCTDEF_APPROVER_ORG_NAME,
				IStepPDMDefaultValues.PRODUCTDEF_APPROVER_ORG_DESCR);
			PersonOrganization approverPersonOrg = new PersonOrganization(approver, approverOrg);
			// The pair holds the approval role first and the approving person with organization
			// second.
			Pair pair = new Pair(approvalRole, approverPersonOrg);
			
			// The approver starts with an empty list of its own date-times.
			Approver approverObj = new Approver(pair, new Array());
			approvers.add(approverObj);
			
			// The status string is one the role mapping recognizes, so mapSTEPToClientRoleName
			// turns it into LOC_NOT_YET_APPROVED.
			Approval localApproval = new Approval("not_yet_approved", IStepPDMDefaultValues.PRODUCTDEF_APPROVAL_LEVEL, DateTime.newDateTime(), approvers);
			
			return new ProductDefinition(IStepPDMDefaultValues.PRODUCTDEF_ID, IStepPDMDefaultValues.PRODUCTDEF_DESC, personAssignments, timeAssignments, localApproval);
		}
        
		public virtual void  addPersonOrgAssignment(PersonOrganizationAssignment personOrgAssignment)
		{
			addToSequence(ref personOrgAssignments, personOrgAssignment);
		}
        
		public virtual void  addDateTimeAssignment(DateTimeAssignment dateTimeAssignment)
		{
			addToSequence(ref dateTimeAssignments, dateTimeAssignment);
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
		public virtual Sequence DateTimeAssignments
		{
			get
			{
				return dateTimeAssignments;
			}
		}

		public virtual Sequence PersonOrgAssignments
		{
			get
			{
				return personOrgAssignments;
			}
		}

		public virtual bool ShapeNeeded
		{
			get
			{
				return this.isShapeNeededInternal;
			}
		}

		public virtual bool IsShapeNeeded
		{
			set
			{
				this.isShapeNeededInternal = value;
			}
		}

		private class ClonePersonAssignmentFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((PersonOrganizationAssignment) arg2).Clone());
				return arg1;
			}
		}

		private class CloneTimeAssignmentFunction : BinaryFunction
		{
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((DateTimeAssignment) arg2).Clone());
				return arg1;
			}
		}

		/// <summary> Clone a ProductDefinition, making a deep copy of the object and all fields.
		/// </summary>
		/// <returns> clone
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				ProductDefinition clone = (ProductDefinition) this.MemberwiseClone();
				clone.id = this.id;
				clone.description = this.description;
				// Unlike Product.Clone, a null list in the source becomes an empty list in the
				// clone, so both lists of a fresh clone are non-null.
				clone.personOrgAssignments = new Array();
				if (personOrgAssignments != null)
					Applying.inject(personOrgAssignments, clone.personOrgAssignments, new ClonePersonAssignmentFunction());
				
				clone.dateTimeAssignments = new Array();
				if (dateTimeAssignments != null)
					Applying.inject(dateTimeAssignments, clone.dateTimeAssignments, new CloneTimeAssignmentFunction());
				// The approval must not be null. A null one makes this line throw, which the catch
				// turns into an ApplicationException.
				clone.approval = (Approval) this.approval.Clone();
				
				return clone;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.ToString());
			}
		}
        
		/// <summary>
		/// The list is passed by ref so that a list created here is written back into the field the
		/// caller named, such as personOrgAssignments.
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
