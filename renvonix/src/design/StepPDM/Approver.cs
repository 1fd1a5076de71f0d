using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a person organization assignment pair and an optional list of date time assignments.
	/// 
	/// </summary>
	[Serializable]
	public class Approver : System.ICloneable
	{
		/// <summary> Get the first date time assignment associated with this approver.
		/// </summary>
		/// <returns> The first date time assignment associated with this approver. Null if none.
		/// </returns>
		virtual public DateTimeAssignment DateTimeAssignment
		{
			get
			{
				// Null and empty lists both report no assignment.
				if (dateTimeAssignments == null || dateTimeAssignments.isEmpty())
				{
					return null;
				}
				return (DateTimeAssignment) dateTimeAssignments.front();
			}
		}
		/// <summary> Get or set the date time assignments associated with this approver.
		/// 
		/// </summary>
		/// <param name="dateTime">The sequence of date time assignments. Null if none.
		/// </param>
		virtual public Sequence DateTimeAssignments
		{
			get
			{
				return dateTimeAssignments;
			}
			set
			{
				this.dateTimeAssignments = value;
			}
		}
		/// <summary> Get the person organization association this approver.
		/// 
		/// </summary>
		/// <returns> The pair of Role and PersonOrganization instances.
		/// </returns>
		virtual public Pair PersonOrgAssignment
		{
			get
			{
				return personOrganizationAssignment;
			}
		}
		private Pair personOrganizationAssignment;
		private Sequence dateTimeAssignments;
		
		/// <summary> Instantiate an approver with a person organization association and an
		/// aggregate of date time assignment instances.
		/// 
		/// </summary>
		/// <param name="personOrgAssignment">The pair of Role and PersonOrganization instances.
		/// </param>
		/// <param name="dateTimeAssignments">The sequence of date time assignments. Null if none.
		/// </param>
		public Approver(Pair personOrgAssignment, Sequence dateTimeAssignments)
		{
			this.personOrganizationAssignment = personOrgAssignment;
			this.dateTimeAssignments = dateTimeAssignments;
		}
		
		/// <summary> Instantiates a new instance of Approver.
		/// 
		/// </summary>
		/// <returns> An instance of Approver.
		/// </returns>
		public static Approver newApprover()
		{
			// The role name starts null and there are no date time assignments yet.
			return new Approver(new Pair(new ApprovalRole(null), PersonOrganization.newPersonOrganization()), null);
		}
		
		/// <summary> Add a date time assignment to the aggregated sequence of date time assignments.
		/// Instantiates an aggregate collection instance when necessary.
		/// 
		/// </summary>
		/// <param name="dateTimeAssignment">A date time assignment instance.
		/// </param>
		public virtual void  addDateTimeAssignment(DateTimeAssignment dateTimeAssignment)
		{
			// The list is created on first add, so a null list means no assignments were ever
			// added.
			if (dateTimeAssignments == null)
			{
				dateTimeAssignments = new com.objectspace.jgl.Array();
			}
			dateTimeAssignments.add(dateTimeAssignment);
		}
		
		/// <summary> A deep cloning method that clones representative approver instances.
		/// </summary>
		/// <returns> A clone of an approver.
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				Approver approver = (Approver) this.MemberwiseClone();
				// Throws if the assignment pair is null, rethrown as ApplicationException.
				approver.personOrganizationAssignment = (Pair) this.personOrganizationAssignment.Clone();
				// A null list stays null in the clone, so it is not turned into an empty one.
				if (this.dateTimeAssignments != null)
				{
					approver.dateTimeAssignments = new com.objectspace.jgl.Array();
					// Each assignment is cloned in order into a new Array.
					Applying.inject(this.dateTimeAssignments, approver.dateTimeAssignments, new CloneBinaryFunction());
				}
				return approver;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		/// <summary> A deep cloning method that clones representative date time assignment 
		/// instances.
		/// 
		/// </summary>
		private class CloneBinaryFunction:BinaryFunction
		{
			/// <summary>
			/// arg1 is the target sequence and arg2 the current source assignment.
			/// </summary>
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((DateTimeAssignment) arg2).Clone());
				return arg1;
			}
		}
	}
}
