using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Represents an AP API_capability time </summary>
	[Serializable]
	public class Time: System.ICloneable
	{
		private int second;
		private int minute;
		private int hour;
		private com.renvonix.design.StepPDM.TimeZone zone;
		
		/// <summary> Return the minute component of a Time</summary>
		/// <summary> Set the minute component of a Time</summary>
		public virtual int Minute
		{
			get
			{
				return minute;
			}
			
			set
			{
				minute = value;
			}
			
		}
		/// <summary> Return the hour component of a Time</summary>
		/// <summary> Set the hour component of a Time</summary>
		public virtual int Hour
		{
			get
			{
				return hour;
			}
			
			set
			{
				hour = value;
			}
			
		}
		/// <summary> Return the second component of a Time</summary>
		/// <summary> Set the second component of a Time</summary>
		public virtual int Second
		{
			get
			{
				return second;
			}
			
			set
			{
				second = value;
			}
			
		}
		/// <summary> Returns the timezone of a time</summary>
		public virtual com.renvonix.design.StepPDM.TimeZone TimeZone
		{
			get
			{
				return zone;
			}
			
		}
		
		/// <summary> Construct a new Time</summary>
		/// <param name="second"> second of the time()
		/// </param>
		/// <param name="minute">minute of the time()
		/// </param>
		/// <param name="hour">hour of the time()
		/// </param>
		/// <param name="zone">timezone of the time
		/// </param>
		public Time(int second, int minute, int hour, com.renvonix.design.StepPDM.TimeZone zone)
		{
			this.second = second;
			this.minute = minute;
			this.hour = hour;
			this.zone = zone;
		}
		
		/// <summary> Override Clone method</summary>
		/// <returns> cloned object
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				Time time = (Time) this.MemberwiseClone();
				time.second = this.second;
				time.minute = this.minute;
				time.hour = this.hour;
				// Gives the copy its own time zone, so the two do not share one; throws if zone is
				// null, which is wrapped below.
				time.zone = (com.renvonix.design.StepPDM.TimeZone) this.zone.Clone();
				
				return time;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
		/// <summary> To string</summary>
		/// <returns> epxressed as a string
		/// </returns>
		public override System.String ToString()
		{
			// Fields are written without zero padding, so 9:05:03 comes out as "9:5:3"; update
			// still parses this form.
			return System.Convert.ToString(Hour) + ":" + System.Convert.ToString(Minute) + ":" + System.Convert.ToString(second);
		}
		/// <summary> update the local time string for this time entity</summary>
		public virtual void  update(System.String timeString)
		{
            SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(timeString, ":");
			System.String hourString = tokenizer.NextToken();
			Hour = Int32.Parse(hourString);
			System.String minString = tokenizer.NextToken();
			Minute = Int32.Parse(minString);
			System.String secString = tokenizer.NextToken();
			Second = Int32.Parse(secString);
        }
    }
}
