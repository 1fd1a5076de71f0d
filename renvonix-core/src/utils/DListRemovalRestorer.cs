/*
 * Removes an object from a DList when constructed and can put it back later. The constructor
 * records the target's index and removes it. restore reinserts it at that index only once, and
 * does nothing if the target was never found.
 */
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class DListRemovalRestorer : Restorer {
		protected internal virtual object Target{
			get{
				return target;		
			}
		}
		private DList collection;
		private object target;
		private int index;
        public DListRemovalRestorer(DList collection, object target) {
            if ((index = collection.indexOf(target)) >= 0) {
                this.collection = collection;
                this.target = target;
                collection.remove(target);
            }
        }
        /// <summary>
        /// Puts the removed target back at its former index, once.
        /// </summary>
        public override void restore() {
            if (collection != null) {
                collection.insert(index, target);
                collection = null;
                target = null;
            }
        }
	}
}
