using System;


namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates month, day, and year.
	/// 
	/// </summary>
	[Serializable]
	public class Date : System.ICloneable
	{
		/// <summary> Get the day of month.
		/// 
		/// </summary>
		/// <returns> The day of month.
		/// </returns>
		/// <summary> Set the day of month.
		/// 
		/// </summary>
		/// <param name="day">The day of month.
		/// </param>
		virtual public int Day
		{
			set
			{
				this.day = value;
			}
			
			get
			{
				return day;
			}
		}
		/// <summary> Get the month of year.
		/// 
		/// </summary>
		/// <returns> The month of year.
		/// </returns>
		/// <summary> Set the month of year.
		/// 
		/// </summary>
		/// <param name="month">The month of year.
		/// </param>
		virtual public int Month
		{
			set
			{
				this.month = value;
			}
			
			get
			{
				return month;
			}
		}
		/// <summary> Get the year.
		/// 
		/// </summary>
		/// <returns> The year.
		/// </returns>
		/// <summary> Set the year.
		/// 
		/// </summary>
		/// <param name="year">The year.
		/// </param>
		virtual public int Year
		{
			set
			{
				this.year = value;
			}
			
			get
			{
				return year;
			}
		}
		
		private int day;
		private int month;
		private int year;
		
		/// <summary> Instantiate a new Date.
		/// 
		/// </summary>
		/// <param name="day">The day of month.
		/// </param>
		/// <param name="month">The month of year.
		/// </param>
		/// <param name="year">The year.
		/// </param>
		public Date(int day, int month, int year)
		{
			this.day = day;
			this.month = month;
			this.year = year;
		}
		
		public virtual System.Object Clone()
		{
			try
			{
				// The fields are value types that MemberwiseClone already copies; the extra
				// assignments change nothing.
				Date date = (Date) this.MemberwiseClone();
				date.day = this.day;
				date.month = this.month;
				date.year = this.year;
				return date;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		public override System.String ToString()
		{
			// Month comes first with no padding, so the third of April in year 2000 prints
			// 4/3/2000.
			return System.Convert.ToString(month) + "/" + System.Convert.ToString(day) + "/" + System.Convert.ToString(year);
		}
	}
}
