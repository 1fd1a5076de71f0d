using System;

namespace com.renvonix.utils
{

	/// <summary>
	/// Immutable pairing of a sequence number with an event payload. ServicesMonitor queues these
	/// for monitor queries.
	/// </summary>
	[Serializable]
	public class ServicesEvent
	{
		private const long serialVersionUID = 5L;

		public readonly long sequence;
		public readonly object obj;

		public ServicesEvent(long sequence, object obj)
		{
			this.sequence = sequence;
			this.obj = obj;
		}
	}

}
