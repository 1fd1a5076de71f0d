/*
 * Holds the registered mediators and the one that is current, deactivating the previous current
 * mediator whenever a new one is set.
 */
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public sealed class MediatorContext
	{
		private com.objectspace.jgl.Sequence mediators = new com.objectspace.jgl.Array();
		private Mediator current;

		public Mediator CurrentMediator
		{
			get
			{
				return current;
			}
		}

		internal void addMediator(Mediator mediator)
		{
			mediators.add(mediator);
		}

		internal Mediator Current
		{
			set
			{
				if (current != null)
				{
					// That deactivate calls resetCurrent, which clears current before the new
					// value is stored.
					current.deactivate();
				}
				current = value;
			}
		}

		internal void resetCurrent()
		{
			current = null;
		}
	}
}
