using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Represents an AP API_capability security classification </summary>
	[Serializable]
	public class SecurityClassification: System.ICloneable
	{
		private string name;
		private string purpose;
		private string level;
		private Sequence dateTimeAssignments;
		private Sequence personOrgAssignments;
		private Approval approval;
		
		public virtual Approval Approval
		{
			get
			{
				return approval;
			}
			
		}
		
		public virtual Sequence DateTimeAssignments
		{
			get
			{
				return dateTimeAssignments;
			}
			
		}
		
		/// <summary> Return the level of a security classification</summary>
		/// <summary> Set the level of a security classification </summary>
		public virtual string Level
		{
			get
			{
				return level;
			}
			
			set
			{
				level = value;
			}
			
		}
		/// <summary> Return the name of a security classification</summary>
		/// <summary> Set the name of a classification </summary>
		public virtual string Name
		{
			get
			{
				return name;
			}
			
			set
			{
				name = value;
			}
			
		}
		/// <summary> Return the purpose of a security classification</summary>
		/// <summary> Set the purpose of a security classification </summary>
		public virtual string Purpose
		{
			get
			{
				return purpose;
			}
			
			set
			{
				purpose = value;
			}
			
		}
		public virtual Sequence PersonOrgAssignments
		{
			get
			{
				return personOrgAssignments;
			}
			
		}
		
		/// <summary> Constructor</summary>
		/// <param name="name">the name of this security classification</param>
		/// <param name="purpose">the purpose of this security classification</param>
		/// <param name="level">the name of the security classification level</param>
		/// <param name="dateTimeAssignments">
		/// sequence of roles and dates applicable to this security classification
		/// </param>
		/// <param name="personOrgAssignments">
		/// sequence of roles and person organizations that classify this security classification
		/// </param>
		/// <param name="approval">
		/// approval status and authorizations responsible for the security classification
		/// </param>
		public SecurityClassification(string name, string purpose, string level, Sequence dateTimeAssignments, Sequence personOrgAssignments, Approval approval)
		{
			this.name = name;
			this.purpose = purpose;
			this.level = level;
			this.dateTimeAssignments = dateTimeAssignments;
			this.personOrgAssignments = personOrgAssignments;
			this.approval = approval;
		}
		
		/// <summary> Default factory method</summary>
		/// <returns> new SecurityClassification
		/// </returns>
		public static SecurityClassification newSecurityClassification()
		{
			Sequence approvers = new Array();
			ApprovalRole securityApprovalRole = new ApprovalRole("security_approval");
			Person person = new Person(IStepPDMDefaultValues.SECURITYCLASS_APPROVER_ID, IStepPDMDefaultValues.SECURITYCLASS_APPROVER_LASTNAME, IStepPDMDefaultValues.SECURITYCLASS_APPROVER_FIRSTNAME, null, null, null);
			Organization organization = new Organization(IStepPDMDefaultValues.SECURITYCLASS_APPROVER_ORG_ID, IStepPDMDefaultValues.SECURITYCLASS_APPROVER_ORG_NAME, IStepPDMDefaultValues.SECURITYCLASS_APPROVER_ORG_FIRSTNAME);
			PersonOrganization personOrganization = new PersonOrganization(person, organization);
			// The approver pairs the security approval role with the default person and
			// organization; its second list starts empty.
			Approver approver = new Approver(new Pair(securityApprovalRole, personOrganization), new Array());
			approvers.add(approver);
			
			// The approval and the classification date each get their own DateTime.newDateTime()
			// value; they are not one shared object.
			Approval approval = new Approval("not_yet_approved", IStepPDMDefaultValues.SECURITYCLASS_APPROVAL_LEVEL, DateTime.newDateTime(), approvers);
			
			PersonOrganizationRole personOrganizationRole = new PersonOrganizationRole("classification_officer");
			// Reuses the person and organization locals for the classifier, after the approver has
			// already captured the earlier instances.
			person = new Person(IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_ID, IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_LASTNAME, IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_FIRSTNAME, null, null, null);
			organization = new Organization(IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_ORG_ID, IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_ORG_NAME, IStepPDMDefaultValues.SECURITYCLASS_CLASSIFIER_ORG_DESCR);
			personOrganization = new PersonOrganization(person, organization);
			PersonOrganizationAssignment personOrganizationAssignment = new PersonOrganizationAssignment(personOrganizationRole, personOrganization);
			Sequence personOrgAssignments = new Array();
			personOrgAssignments.add(personOrganizationAssignment);
			
			Sequence dateTimeAssignments = new Array();
			DateTimeAssignment dateTimeAssignment = new DateTimeAssignment(new DateTimeRole("classification_date"), DateTime.newDateTime());
			dateTimeAssignments.add(dateTimeAssignment);
			return new SecurityClassification(IStepPDMDefaultValues.SECURITYCLASS_NAME, IStepPDMDefaultValues.SECURITYCLASS_PURPOSE, "unclassified", dateTimeAssignments, personOrgAssignments, approval);
		}
		
		/// <summary> Add a new dateTimeAssignment</summary>
		/// <param name="roleName">the role name of the date
		/// </param>
		/// <param name="dateTime">the date
		/// </param>
		public virtual void addDateTimeAssignment(string roleName, DateTime dateTime)
		{
			addToSequence(ref dateTimeAssignments, new DateTimeAssignment(new DateTimeRole(roleName), dateTime));
		}
		
		/// <summary> Add a personOrgAssignment</summary>
		/// <param name="personOrgAssignment">the personOrgAssignment
		/// </param>
		public virtual void  addPersonOrgAssignments(PersonOrganizationAssignment personOrgAssignment)
		{
			addToSequence(ref personOrgAssignments, personOrgAssignment);
		}
		
		/// <summary> Clones a security classification object</summary>
		/// <returns> cloned object
		/// </returns>
		public virtual object Clone()
		{
			try
			{
				// MemberwiseClone copies every field, so the collections and the approval below
				// are replaced here; without this the clone would share the lists and the approval
				// with the original.
				SecurityClassification securityclassification = (SecurityClassification) MemberwiseClone();
				
				// Strings are immutable, so these assignments repeat what MemberwiseClone already
				// copied.
				securityclassification.name = name;
				securityclassification.purpose = purpose;
				securityclassification.level = level;
				
				securityclassification.dateTimeAssignments = new Array();
				// Copies each date/time assignment into the new list through
				// CloneTimeAssignmentFunction, so later changes to one classification's dates do
				// not show up in the other.
				com.objectspace.jgl.algorithms.Applying.inject(dateTimeAssignments, securityclassification.dateTimeAssignments, new CloneTimeAssignmentFunction());
				
				securityclassification.personOrgAssignments = new Array();
				// Each person/organization assignment is cloned the same way, element by element.
				com.objectspace.jgl.algorithms.Applying.inject(personOrgAssignments, securityclassification.personOrgAssignments, new ClonePersonAssignmentFunction());

				// Throws if approval is null, and the catch below then turns it into an
				// ApplicationException.
				securityclassification.approval = (Approval) approval.Clone();
				
				return securityclassification;
			}
			catch (System.Exception e)
			{
				// Every failure is wrapped in ApplicationException carrying only the text of the
				// original exception.
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		/// <summary>
		/// The sequence is passed by ref so that a null field is replaced by a new Array in place;
		/// this keeps the add methods working on a classification built with null sequences.
		/// </summary>
		private void  addToSequence(ref Sequence sequence, System.Object obj)
		{
			if (sequence == null)
			{
				sequence = new Array();
			}
			sequence.add(obj);
		}

		private class CloneTimeAssignmentFunction : BinaryFunction
		{
			/// <summary>
			/// Used as the inject step: arg1 is the target sequence being built, and arg2 is the
			/// current element of the source.
			/// </summary>
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((DateTimeAssignment) arg2).Clone());
				return arg1;
			}
		}
		private class ClonePersonAssignmentFunction : BinaryFunction
		{
			/// <summary>
			/// Same as the date/time version, but for PersonOrganizationAssignment elements; any
			/// other element type fails the cast.
			/// </summary>
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((PersonOrganizationAssignment) arg2).Clone());
				return arg1;
			}
		}
	}
}
