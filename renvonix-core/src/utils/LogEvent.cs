using System;

namespace com.renvonix.utils
{
	
	[Serializable()]
	public class LogEvent
	{
		public const int DEBUG = 1;
		public const int ADVISORY = 2;
		public const int TRACE = 4;
		public const int STDERR = 8;
		public const int STDOUT = 16;
		public const int VERBOSE = 32;
		public const int REPLICATION = 64;
		public const int REPOSITORY = 128;
		public const int PROFILING = 256;
		public const int VISUALIZE = 512;
		/// <summary>
		/// Sign bit as a flag, kept apart from the low category bits.
		/// </summary>
		public const int CHANGE = unchecked((int) (0x80000000));
		
		/// <summary>
		/// The bits are distinct, so the sum equals the bitwise OR: 63 for the general mask and 960
		/// for the extended mask.
		/// </summary>
		public static readonly int GENERAL_MASK = DEBUG + ADVISORY + TRACE + STDERR + STDOUT + VERBOSE;
		public static readonly int EXTENDED_MASK = REPLICATION + REPOSITORY + PROFILING + VISUALIZE;

		/// <summary>
		/// Log levels are cumulative: each level's mask holds the bits of the levels below it. An
		/// event passes when all its bits are in the mask, so a message logged with TRACE_MASK
		/// shows at TRACE, DEBUG and VERBOSE level. The basic mask (always on) lets advisories and
		/// the redirected standard output and error through.
		/// </summary>
		public const int ADVISORY_MASK = ADVISORY;
		public const int TRACE_MASK = ADVISORY_MASK | TRACE;
		public const int DEBUG_MASK = TRACE_MASK | DEBUG;
		public const int VERBOSE_MASK = DEBUG_MASK | VERBOSE;
		public const int BASIC_MASK = ADVISORY_MASK | STDERR | STDOUT;

		/// <summary> Types of the lines written to the redirected standard output and error. </summary>
		public const int DEBUG_INFO_TYPE = STDOUT;
		public const int ERROR_INFO_TYPE = STDERR;

		/// <summary> Extended logging types (see ApplicationContext.ExtendedLogging). </summary>
		public const int REPLICATION_TYPE = REPLICATION;
		public const int REPOSITORY_TYPE = REPOSITORY;
		public const int PROFILING_TYPE = PROFILING;
		private const long serialVersionUID = 5L;
		
		/// <summary> Time this event was loged
		/// </summary>
		public readonly System.DateTime timestamp = System.DateTime.Now;
		
		/// <summary> A global sequential number identifying this event</summary>
		public readonly long sequence;
		
		/// <summary> Just what type of event this is</summary>
		public readonly int type;
		
		/// <summary> The actual message of this event</summary>
		public readonly System.String message;
		
		/// <summary> Create an Event with the given constituent parts.</summary>
		public LogEvent(long sequence, int type, System.String message)
		{
			this.sequence = sequence;
			this.type = type;
			this.message = message;
		}
	}
}
