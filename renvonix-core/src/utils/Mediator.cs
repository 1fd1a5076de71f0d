/*
 * Base for an editing controller that moves between active and inactive, batches change
 * notifications, and tracks an interest area that drives selection updates. activate and
 * deactivate go through the optional MediatorContext so that one mediator is current, and they
 * call the onActivate and onDeactivate hooks, which must flip IsActive. commit, Applycommit and
 * cancel end an edit by committing or discarding pending changes and then deactivating.
 * unhookObservers moves this mediator's MediatorObservers onto another mediator and switches
 * activation to it.
 */
using com.objectspace.jgl;
using com.objectspace.jgl.adapters;

namespace com.renvonix.utils
{
	public abstract class Mediator : Notable
	{
		public readonly static InterestArea UNSPECIFIED = new InterestArea();

		private int insideChangeCount;
		private bool bInsideSetCurrentInterestArea;
		private InterestArea currentInterestArea = UNSPECIFIED;
		private com.objectspace.jgl.Sequence allObservers = new com.objectspace.jgl.Array();
		private MediatorContext context;
		private bool isActiveInternal;
		private bool updatingSelection;

		private int errorCode;

		public Mediator(MediatorContext context)
		{
			this.context = context;
			// With a null context, activation stays local and no other mediator is deactivated.
			if (context != null)
			{
				context.addMediator(this);
			}
		}

		public void activate()
		{
			if (!isActiveInternal)
			{
				if (context != null)
				{
					// Setting Current deactivates whichever mediator was current before, so
					// switching mediators needs no separate call.
					context.Current = this;
				}
				onActivate();
				// Overrides of onActivate must call the base or set IsActive, or this assertion
				// fails.
				ErrorHandling.assert(isActiveInternal);
				noteChanges();
			}
		}

		public virtual bool canApply()
		{
			return true;
		}

		public virtual bool canCancel()
		{
			return true;
		}

		public virtual bool canCommit()
		{
			return true;
		}

		public void Applycommit()
		{
			if (canApply())
			{
				commitPendingChanges();
				// deactivate then calls cancelPendingChanges as well, so an override sees a commit
				// followed by a cancel.
				deactivate();
			}
		}

		public void cancel()
		{
			deactivate();
		}

		public virtual void commit()
		{
			if (canCommit())
			{
				commitPendingChanges();
				deactivate();
			}
		}

		public void deactivate()
		{
			if (isActiveInternal)
			{
				cancelPendingChanges();
				onDeactivate();
				ErrorHandling.assert(!isActiveInternal);
				currentInterestArea = UNSPECIFIED;
				if (context != null)
				{
					// Clears the context's current mediator, whichever mediator it holds.
					context.resetCurrent();
				}
				noteChanges();
			}
		}
		/// <summary>
		/// Returns (public) the last recorded error related to the data in the
		/// current mediator state.
		/// </summary>
		public virtual int ErrorCode
		{
			get
			{
				return errorCode;
			}

			set
			{
				this.errorCode = value;
			}
		}

		public virtual bool IsActive
		{
			get
			{
				return isActiveInternal;
			}

			set
			{
				isActiveInternal = value;
			}
		}
		public override void AddObserver(SupportClass.IObserver o)
		{
			// Mirrors the base registration so unhookObservers can enumerate the observers.
			allObservers.add(o);
			base.AddObserver(o);
		}

		public override void RemoveObserver(SupportClass.IObserver o)
		{
			allObservers.remove(o);
			base.RemoveObserver(o);
		}

		public virtual void unhookObservers(object argument)
		{
			lock (this)
			{
				Mediator source = this;
				if (argument is Mediator)
				{
					source = (Mediator)argument;
				}
				// An argument that is not a Mediator, or is this mediator, leaves everything
				// unchanged.
				if (this == source)
				{
					return;
				}

				// clone the list
				com.objectspace.jgl.Sequence localObservers = new com.objectspace.jgl.Array();
				// The copy is needed because RemoveObserver below edits allObservers while the
				// loop walks it. Every entry is cast to MediatorObserver, so any other observer
				// type throws InvalidCastException.
				ForwardIterator observers = allObservers.start();
				while (!observers.atEnd())
				{
					MediatorObserver mediatorObserver = (MediatorObserver)observers.get();
					localObservers.add(mediatorObserver);
					observers.advance();
				}
				ForwardIterator localObservers2 = localObservers.start();
				while (!localObservers2.atEnd())
				{
					MediatorObserver mediatorObserver = (MediatorObserver)localObservers2.get();
					RemoveObserver(mediatorObserver);
					mediatorObserver.Mediator = source;
					source.AddObserver(mediatorObserver);
					localObservers2.advance();
				}

				// Activation follows the observers: this mediator is deactivated before the source
				// becomes current.
				deactivate();
				source.activate();
			}
		}

		public InterestArea getCurrentInterestArea()
		{
			return currentInterestArea;
		}

		public virtual object exportSettings()
		{
			return null;
		}

		public override void noteChanges(object argument)
		{
			// While a startChanging block is open, notifications are dropped rather than queued;
			// stopChanging sends one when the count returns to zero.
			if (insideChangeCount <= 0)
			{
				base.noteChanges(argument);
			}
		}

		protected InterestArea restrictiveSetCurrentInterestArea(InterestArea targetInterestArea)
		{
			// Unlike setCurrentInterestArea, this swaps the area without syncing the selection. It
			// returns the previous area, or null when the mediator is inactive or the target is
			// null.
			if (IsActive && null != targetInterestArea)
			{
				InterestArea res = currentInterestArea;
				currentInterestArea = targetInterestArea;
				return res;
			}
			return null;
		}

		public virtual void setCurrentInterestArea(InterestArea currentInterestArea)
		{
			// Saving and restoring the flag keeps InsideSetCurrentInterestArea true through nested
			// calls until the outermost one returns.
			bool oldInsideSetCurrentInterestArea = bInsideSetCurrentInterestArea;
			bInsideSetCurrentInterestArea = true;
			try
			{
				if (IsActive && this.currentInterestArea != currentInterestArea)
				{
					this.currentInterestArea = currentInterestArea;
					if (currentInterestArea == UNSPECIFIED)
					{
						onUnspecified();
					}
					syncSelection();
				}
			}
			finally
			{
				bInsideSetCurrentInterestArea = oldInsideSetCurrentInterestArea;
			}
		}

		public virtual void startChanging()
		{
			insideChangeCount++;
		}

		public virtual void stopChanging()
		{
			insideChangeCount--;
			// Example: start, start, stop leaves the count at 1 and sends nothing; the next stop
			// reaches 0 and notifies. An unmatched stop drops the count to -1, still notifies, and
			// is clamped back to 0.
			if (insideChangeCount <= 0)
			{
				noteChanges();
				insideChangeCount = 0;
			}
		}

		public void syncSelection()
		{
			UpdatingSelection = true;
			updateSelection(getCurrentInterestArea());
			noteChanges();
			UpdatingSelection = false;
		}

		/// <summary>
		/// Indicates that we are synching the selections (from the window to the RenvonixApp selection).
		/// This can be used to avoid feedback.
		/// </summary>
		/// <returns>true if we are already updating the selection</returns>
		public bool UpdatingSelection
		{
			get
			{
				return updatingSelection;
			}

			set
			{
				updatingSelection = value;
			}
		}

		public bool InsideSetCurrentInterestArea
		{
			get
			{
				return bInsideSetCurrentInterestArea;
			}
		}

		public virtual void updateValue(object value)
		{
		}

		protected internal virtual void cancelPendingChanges()
		{
			insideChangeCount = 0;
		}

		protected internal virtual void commitPendingChanges()
		{
			insideChangeCount = 0;
		}

		protected internal virtual void onActivate()
		{
			insideChangeCount = 0;
			isActiveInternal = true;
		}

		protected internal virtual void onDeactivate()
		{
			isActiveInternal = false;
			insideChangeCount = 0;
			errorCode = 0;
		}

		protected internal virtual void onUnspecified()
		{
		}

		protected internal virtual void resetErrorCode()
		{
			errorCode = 0;
		}

		protected virtual void updateSelection(InterestArea interestArea)
		{
		}
	}
}
