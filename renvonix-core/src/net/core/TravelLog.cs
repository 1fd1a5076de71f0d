/*
 * Holds its entries as an array of the nested Entry type and streams through NetStreamable; every
 * constructor and method shown throws ObsoleteException.
 */
using com.renvonix.utils;

namespace com.renvonix.net.core
{
    /// <summary>Keeps track of where a particular piece of data has been and the time it took during processing.
    /// 
    /// </summary>
    public sealed class TravelLog : NetStreamable
    {
        public long InvokeTime
        {
            get
            {
                throw new ObsoleteException();
            }
        }
        public long TravelTime
        {
            get
            {
                throw new ObsoleteException();
            }
        }


        /// <summary>
        /// Entry declares no members of its own and has only what it inherits from NetStreamable.
        /// </summary>
        public class Entry : NetStreamable
        {
        }

        /// <summary>
        /// One zero-length array shared by all instances, so an empty log needs no allocation of
        /// its own.
        /// </summary>
        private static readonly Entry[] EMPTY_ENTRIES = new Entry[0];

        /// <summary>
        /// Starts as the shared empty array rather than null, so code that reads entries sees a
        /// length of zero.
        /// </summary>
        private Entry[] entries = EMPTY_ENTRIES;


        public TravelLog()
        {
            throw new ObsoleteException();
		}

		public TravelLog(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		public void addEntry(ProcessEndPoint processEndPoint, bool isDeparture)
		{
            throw new ObsoleteException();
        }

		public void dump()
		{
            throw new ObsoleteException();
        }

		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}
	}
}
