using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a date time role and a date time instance into one class.
	/// 
	/// </summary>
	[Serializable]
	public class DateTimeAssignment : System.ICloneable
	{
		private DateTimeRole role;
		private DateTime dateTime;
		
		/// <summary> Instantiates a new instance of DateTimeAssignment.
		/// 
		/// </summary>
		/// <param name="role">An instance of DateTimeRole.
		/// </param>
		/// <param name="dateTime">An instance of DateTime.
		/// </param>
		public DateTimeAssignment(DateTimeRole role, DateTime dateTime)
		{
			this.role = role;
			this.dateTime = dateTime;
		}
		
		/// <summary> This method creates a new DateTimeAssignment with defaults where possible.
		/// 
		/// </summary>
		/// <returns> An instance of DateTimeAssignment.
		/// </returns>
		public static DateTimeAssignment newDateTimeAssignment()
		{
			// The role name matches SIGN_OFF_DATE in IStepPDMConstants.
			return new DateTimeAssignment(new DateTimeRole("sign_off_date"), StepPDM.DateTime.newDateTime());
		}
		
		/// <summary> Clone an instance of DateTimeAssignment.
		/// </summary>
		/// <returns> A clone of an instance of DateTimeAssignment.
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				DateTimeAssignment dateTimeAssignment = (DateTimeAssignment) this.MemberwiseClone();
				// A null role is allowed and stays null in the clone; a null dateTime throws on
				// the next line.
				if (role != null)
				{
					dateTimeAssignment.role = (DateTimeRole) role.Clone();
				}
				dateTimeAssignment.dateTime = (DateTime) dateTime.Clone();
				return dateTimeAssignment;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		/// <summary> Get the Role instance.
		/// 
		/// </summary>
		/// <returns> A Role instance.
		/// </returns>
		/// <summary> Set the Role instance.
		/// 
		/// </summary>
		/// <param name="role">A Role instance.
		/// </param>
		public virtual DateTimeRole Role
		{
			get
			{
				return role;
			}
			set
			{
				this.role = value;
			}
		}
		
		/// <summary> Get the DateTime instance.
		/// 
		/// </summary>
		/// <returns> A DateTime instance.
		/// </returns>
		/// <summary> Set the DateTime instance.
		/// 
		/// </summary>
		/// <param name="dateTime">A DateTime instance.
		/// </param>
		public virtual DateTime DateTime
		{
			get
			{
				return dateTime;
			}
			set
			{
				this.dateTime = value;
			}
		}
	}
}
