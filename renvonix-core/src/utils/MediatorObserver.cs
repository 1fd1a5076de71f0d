/*
 * Subscribes itself to one Mediator and forwards only that mediator's notifications to
 * updateMediatorObserver. When the Mediator property is reassigned, the subscription moves with
 * it.
 */
using System;

namespace com.renvonix.utils
{
	public abstract class MediatorObserver : SupportClass.IObserver
	{
		private Mediator target;

		public MediatorObserver(Mediator target)
		{
			this.target = target;
			if (target != null)
			{
				target.AddObserver(this);
			}
		}

		~MediatorObserver()
		{
			if (target != null)
			{
				target.RemoveObserver(this);
			}
		}

		public virtual void Update(SupportClass.Observable observedObject, object argument)
		{
			// Reference comparison, so notifications from any other observable are ignored.
			if ((object)observedObject == (object)target)
			{
				updateMediatorObserver(target, argument);
			}
		}

		public abstract void updateMediatorObserver(Mediator target, object argument);

		public virtual Mediator Mediator
		{
			get
			{
				return target;
			}

			set
			{
				// Unsubscribing first means the observer does not stay attached to the old target.
				if (target != null)
				{
					target.RemoveObserver(this);
				}
				target = value;
				if (target != null)
				{
					target.AddObserver(this);
				}
			}
		}

	}
}
