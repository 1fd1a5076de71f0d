/*
 * Holds a long total that every method reads or changes under a lock on the instance, so adds from
 * several threads are not lost.
 */
namespace com.renvonix.utils
{
    public class Counter
    {
        private long count;

        public virtual void add(long added)
        {
            lock (this)
            {
                count += added;
            }
        }

        /// <summary>
        /// The returned value is taken before finally zeroes the count, so with count 5,
        /// getCount(true) returns 5 and leaves 0, both inside one lock.
        /// </summary>
        public virtual long getCount(bool reset)
        {
            lock (this)
            {
                try
                {
                    return count;
                }
                finally
                {
                    if (reset)
                        this.count = 0;
                }
            }
        }

        public virtual long getCount()
        {
            lock (this)
            {
                return count;
            }
        }

        public virtual void reset()
        {
            lock (this)
            {
                count = 0;
            }
        }

        public virtual void setCount(long count)
        {
            lock (this)
            {
                this.count = count;
            }
        }
    }
}
