/*
 * Holds a start time for timing; its constructor, mark and start each throw ObsoleteException.
 */
namespace com.renvonix.database
{
	using com.renvonix.utils;

	public class TimeKeeper
	{
		private long startTime;

		internal TimeKeeper(bool startTiming)
		{
			throw new ObsoleteException();
		}

		internal virtual long mark(string prefix)
		{
			throw new ObsoleteException();
		}

		internal virtual void start()
		{
			throw new ObsoleteException();
		}
	}
}
