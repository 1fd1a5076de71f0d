using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a date and a time.
	/// 
	/// </summary>
	[Serializable]
	public class DateTime : System.ICloneable
	{
		private Date date;
		private Time time;
		
		/// <summary> Instantiates a new instance of DateTime from the specified calendar.
		/// 
		/// </summary>
		/// <param name="calendar">Java Calendar instance.
		/// </param>
		public DateTime(System.Globalization.Calendar calendar)
		{
			// The calendar field codes are passed to the support manager; the month gets 1 added,
			// so a 0-based month 3 becomes 4.
			date = new Date(SupportClass.CalendarManager.manager.Get(calendar, 5), SupportClass.CalendarManager.manager.Get(calendar, 2) + 1, SupportClass.CalendarManager.manager.Get(calendar, 1));
			// The time zone here is taken from the machine, not from the calendar passed in.
			time = new Time(SupportClass.CalendarManager.manager.Get(calendar, 13), SupportClass.CalendarManager.manager.Get(calendar, 12), SupportClass.CalendarManager.manager.Get(calendar, 11), new TimeZone(System.TimeZone.CurrentTimeZone));
		}
		
		/// <summary> Instantiates a new instance of DateTime with the passed in date and time
		/// instances.
		/// </summary>
		/// <param name="date">A date instance.
		/// </param>
		/// <param name="time">A time instance.
		/// </param>
		public DateTime(Date date, Time time)
		{
			this.date = date;
			this.time = time;
		}
		
		/// <summary> To facilitate the creation of a new DateTime instance and to take the work
		/// away from the clients. There is a corresponding method in the server.
		/// </summary>
		/// <returns> An instance of DateTime.
		/// </returns>
		public static DateTime newDateTime()
		{
			return newDateTime(System.DateTime.Now);
		}
		
		/// <summary> Instantiates a DateTime utilizing the information in the supplied Java Date.
		/// 
		/// </summary>
		/// <param name="dateTime">A Java Date.
		/// </param>
		/// <returns> An instance of DateTime.
		/// </returns>
		public static DateTime newDateTime(System.DateTime dateTime)
		{
			// The offset is split into a direction word and absolute hours and minutes. For
			// example, -330 minutes gives "behind", 5 hours and 30 minutes.
			double rawOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(dateTime).TotalMilliseconds;
			System.String tenseOfOffset = (rawOffset < 0)?"behind":"ahead";
			if (rawOffset < 0)
			{
				rawOffset = - rawOffset;
			}
			// Any seconds left in the offset are dropped by the integer division.
			int inMinuites = (int) (rawOffset / 60000);
			int hours = inMinuites / 60;
			int minutes = inMinuites - hours * 60;
			// Time takes second, minute, hour in that order. Sub-second precision is lost.
			return new DateTime(new Date(dateTime.Day, dateTime.Month, dateTime.Year), new Time(dateTime.Second, dateTime.Minute, dateTime.Hour, new TimeZone(hours, minutes, tenseOfOffset)));
		}
		
		/// <summary> Converts this DateTime to a Java Calendar instance.
		/// 
		/// </summary>
		/// <returns> The equivalent Java Calendar instance.
		/// </returns>
		public virtual System.Globalization.Calendar Calendar
		{
			get
			{
				System.Globalization.Calendar calendar = new System.Globalization.GregorianCalendar();
				// The month is turned back to 0-based for the calendar, reversing the +1 on
				// construction.
				SupportClass.CalendarManager.manager.Set(calendar, date.Year, date.Month - 1, date.Day, time.Hour, time.Minute, time.Second);
				return calendar;
			}
		}
		
		/// <summary> Create a deep clone copy of an instance of DateTime.
		/// </summary>
		/// <returns> A deep clone copy of an instance of DateTime.
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				DateTime dateTime = (DateTime) this.MemberwiseClone();
				// Date and time are cloned, so changing the clone does not affect the source; a
				// null date or time throws.
				dateTime.date = (Date) this.date.Clone();
				dateTime.time = (Time) this.time.Clone();
				return dateTime;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
		
		/// <summary> Get the Date instance.
		/// 
		/// </summary>
		/// <returns> The Date instance.
		/// </returns>
		public virtual Date Date
		{
			get
			{
				return date;
			}
		}
		
		/// <summary> Get the time instance.
		/// 
		/// </summary>
		/// <returns> The time instance.
		/// </returns>
		public virtual Time Time
		{
			get
			{
				return time;
			}
		}
		
		/// <summary> Converts this to a Java Date.
		/// 
		/// </summary>
		/// <returns> a Java Date.
		/// </returns>
		public virtual System.DateTime ToSystemDateTime()
		{
			// Throws ArgumentOutOfRangeException if the stored fields are out of range, since Date
			// does not check them. The time zone is ignored.
			return new System.DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second);
		}
	}
}
