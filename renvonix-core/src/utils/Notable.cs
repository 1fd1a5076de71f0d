using System;
using System.Collections;
using static SupportClass;

namespace com.renvonix.utils
{
	/// <summary>
	/// This class is deprecated, please use the Observable/Observer, which correspond loosly with the
	/// java Observer and Observable.
	/// </summary>
	/// <seealso cref="Observable">
	/// </seealso>
	/// <seealso cref="Observer">
	/// </seealso>
    [Serializable()]
	public class Notable : global::SupportClass.Observable
	{

        /// <summary>
        /// Set while NotifyObservers runs. Removals requested during that time are queued and
        /// applied afterwards, so the observer list is not modified mid-notification.
        /// </summary>
        internal bool notifyingObservers;
        internal com.objectspace.jgl.Array deferedDeletedObservers;

		/// <summary>
		/// creates an empty change note and signals observers
		/// </summary>
		public void noteChanges()
		{
			noteChanges(null);
		}

		/// <summary>
		/// creates a change note with object as it's contents, and signals observers
		/// </summary>
		public virtual void noteChanges(object argument)
		{
			SetChanged();
			notifyingObservers = true;
			NotifyObservers(argument);
			// This flag is not reset if an observer throws, and in that case later removals stay
			// queued.
			notifyingObservers = false;
			if (deferedDeletedObservers != null)
			{
                IEnumerator it = deferedDeletedObservers.elements();
                while (it.MoveNext())
				{
					// Queued removals are applied only after every observer has been notified of
					// this change.
					IObserver observerToRemove = (IObserver)it.Current;
					RemoveObserver(observerToRemove);
				}
				deferedDeletedObservers.clear();
				deferedDeletedObservers = null;
			}
		}

		public override void RemoveObserver(IObserver o)
		{
			if (notifyingObservers)
			{
				if (deferedDeletedObservers == null)
				{
					deferedDeletedObservers = new com.objectspace.jgl.Array();
				}
				deferedDeletedObservers.add(o);
			}
			else
			{
				base.RemoveObserver(o);
			}
		}

		protected internal virtual void onDeserializingChild()
		{
		}
	}

}
