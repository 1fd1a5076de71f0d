using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Represents an AP API_capability time zone</summary>
	[Serializable]
	public class TimeZone: System.ICloneable
	{
		public const System.String BEHIND_SENSE = "behind";
		public const System.String AHEAD_SENSE = "ahead";
		private int hourOffset;
		private int minuteOffset;
		private System.String sense;
		
		/// <summary> Returns the hour component of the offset</summary>
		public virtual int HourOffset
		{
			get
			{
				return hourOffset;
			}
			
		}
		/// <summary> Returns the current system time zone</summary>
		public virtual System.TimeZone JavaTimeZone
		{
			get
			{
				return System.TimeZone.CurrentTimeZone;
			}
			
		}
		/// <summary> Returns the minute component of the offset</summary>
		public virtual int MinuteOffset
		{
			get
			{
				return minuteOffset;
			}
			
		}
		/// <summary> Returns the sense of the zone, BEHIND_SENSE or AHEAD_SENSE</summary>
		public virtual System.String Sense
		{
			get
			{
				return sense;
			}
			
		}
		
		/// <summary> Constructor, construct a time zone when you know the offset vales</summary>
		/// <param name="hourOffset">hour component of the offset
		/// </param>
		/// <param name="minuteOffset">minute component of the ofset
		/// </param>
		/// <param name="sense">TimeZone.BEHIND_SENSE or TimeZone.AHEAD_SENSE
		/// </param>
		public TimeZone(int hourOffset, int minuteOffset, System.String sense)
		{
			this.hourOffset = hourOffset;
			this.minuteOffset = minuteOffset;
			this.sense = sense;
		}
		
		/// <summary> Constructor, construct a time zone given a java TimeZone</summary>
		/// <param name="javaTimeZone">the javaTimeZone
		/// </param>
		public TimeZone(System.TimeZone javaTimeZone)
		{
			// Takes the offset at the current moment, so whether daylight saving applies depends
			// on when this runs.
			double offset = javaTimeZone.GetUtcOffset(System.DateTime.Now).TotalMilliseconds;
			// A zero offset counts as ahead.
			sense = offset < 0 ? BEHIND_SENSE : AHEAD_SENSE;
			if (offset < 0)
			{
				// The magnitude is kept positive, and the sign is carried only by sense.
				offset = -offset;
			}
			// Whole minutes; any leftover seconds are dropped. For example, 19800000 ms gives 330
			// minutes, which is 5 hours 30 minutes ahead.
			int millisOffset = (int) (offset / 60000);
			
			hourOffset = millisOffset / 60;
			minuteOffset = millisOffset - (hourOffset * 60);
		}
		
		/// <summary> Clones a timezone object</summary>
		/// <returns> cloned object
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				// All the fields are value types or immutable strings, so the reassignments below
				// change nothing after MemberwiseClone.
				TimeZone timeZone = (TimeZone) this.MemberwiseClone();
				
				timeZone.hourOffset = this.hourOffset;
				timeZone.minuteOffset = this.minuteOffset;
				timeZone.sense = this.sense;
				
				return timeZone;
			}
			catch (System.Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}
	}
}
