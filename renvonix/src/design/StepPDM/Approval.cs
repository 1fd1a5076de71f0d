using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.design.StepPDM;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a status, status level, time, and a sequence of approvers into one class.
	/// 
	/// </summary>
	[Serializable]
	public class Approval : System.ICloneable
	{
		private System.String level;
		private System.String status;
		private DateTime dateTime;
		private Sequence approvers;
		
		public Approval(System.String status, System.String level, DateTime dateTime, Sequence approvers)
		{
			this.status = status;
			this.level = level;
			this.dateTime = dateTime;
			this.approvers = approvers;
		}
		
		/// <summary> This method creates a new Approval with defaults where possible.</summary>
		public static Approval newApproval()
		{
			// Defaults are an empty level, the current local time and an empty approver array.
			return new Approval("NOT_YET_APPROVED", "", DateTime.newDateTime(), new com.objectspace.jgl.Array());
		}
		
		/// <summary> This function adds an approver to the approver list which is a Sequence data structure
		/// from the Java Generic Library.
		/// 
		/// </summary>
		/// <param name="approver">This is an Approver instance.
		/// </param>
		public virtual void  addApprover(Approver approver)
		{
			// A null list from the constructor is created lazily as an SList, while newApproval
			// uses an Array.
			if (approvers == null)
			{
				approvers = new SList();
			}
			approvers.add(approver);
		}
		
		/// <summary> This function returns the Approver list.  What is returned is a Sequence data structure
		/// from the Java Generic Library.
		/// 
		/// </summary>
		/// <returns> Sequence data structure from the Java Generic Library. This holds a sequence
		/// of Approvers.
		/// </returns>
		public virtual Sequence Approvers
		{
			get
			{
				return approvers;
			}
		}
		/// <summary> Get the approval DateTime.
		/// 
		/// </summary>
		/// <returns> The approval DateTime.
		/// </returns>
		/// <summary> Set the approval DateTime.
		/// 
		/// </summary>
		/// <param name="dateTime">The approval DateTime.
		/// </param>
		public virtual DateTime DateTime
		{
			set
			{
				this.dateTime = value;
			}
			
			get
			{
				return dateTime;
			}
		}
		/// <summary> Get the status level.
		/// 
		/// </summary>
		/// <returns> The status level.
		/// </returns>
		/// <summary> Set the status level.
		/// 
		/// </summary>
		/// <param name="level">The status level.
		/// </param>
		public virtual System.String Level
		{
			set
			{
				this.level = value;
			}
			
			get
			{
				return level;
			}
		}
		/// <summary> Get the approval status.
		/// 
		/// </summary>
		/// <returns> The approval status.
		/// </returns>
		/// <summary> Set the approval status.
		/// 
		/// </summary>
		/// <param name="status">The approval status.
		/// </param>
		public virtual System.String Status
		{
			set
			{
				this.status = value;
			}
			
			get
			{
				return status;
			}
		}
		public virtual System.Object Clone()
		{
			try
			{
				Approval approval = (Approval) this.MemberwiseClone();
				// The StringBuilder round trip yields new string instances; it throws if level or
				// status is null, and that surfaces as ApplicationException.
				approval.level = new System.Text.StringBuilder(this.level).ToString();
				approval.status = new System.Text.StringBuilder(this.status).ToString();
				approval.dateTime = (DateTime) this.dateTime.Clone();
				// The clone always gets an Array, whatever sequence type the source held.
				approval.approvers = new com.objectspace.jgl.Array();
				// Each approver is cloned and appended, so the clone shares no approver objects
				// and keeps their order.
				if (this.approvers != null)
				{
					Applying.inject(this.approvers, approval.approvers, new CloneBinaryFunction());
				}
				return approval;
			}
			catch (System.Exception e)
			{
				// Any failure, including a null field, is rethrown as ApplicationException
				// carrying only the original text.
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		/// <summary> This class is used by the clone method to deep clone approvers from one instance
		/// of Approval to another Approval instance.
		/// 
		/// </summary>
		private class CloneBinaryFunction:BinaryFunction
		{
			/// <summary>
			/// arg1 is the accumulating target sequence and arg2 the current source item; the
			/// sequence is returned so it carries to the next step.
			/// </summary>
			public virtual System.Object execute(System.Object arg1, System.Object arg2)
			{
				((Sequence) arg1).pushBack(((Approver) arg2).Clone());
				return arg1;
			}
		}
	}
}
