/*
 * Collects the results of a topology check. Each addObjectDescription call stores a Pair of a
 * topology object and its description, alongside a shared text prefix and an error flag that
 * callers set. clear() empties the pairs and resets the prefix but leaves ErrorOccurred unchanged,
 * so that flag must be reset separately.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.topology
{
	public class CheckTopologyDescription
	{
		public const int ACCURACY_LOW = 10;
		public const int ACCURACY_MEDIUM = 30;
		public const int ACCURACY_HIGH = 50;
		public const int ACCURACY_VERYHIGH = 70;

		private com.objectspace.jgl.Array objectDescriptionPairs = new com.objectspace.jgl.Array();

		private System.String prefix = System.String.Empty;

		private bool errorOccurred;

		public CheckTopologyDescription()
		{
		}

		public virtual System.String Prefix
		{
			get
			{
				return prefix;
			}
			set
			{
				prefix = value;
			}
		}

		public virtual bool ErrorOccurred
		{
			get
			{
				return errorOccurred;
			}
			set
			{
				errorOccurred = value;
			}
		}

		public virtual com.objectspace.jgl.Sequence ObjectDescriptionPairs
		{
			get
			{
				// Returns the live collection, so later additions and clear() are visible through
				// it.
				return objectDescriptionPairs;
			}
		}

		public class Pair
		{
			virtual public ITopologyObject First
			{
				get
				{
					return first;
				}
			}

			virtual public System.String Second
			{
				get
				{
					return second;
				}
			
				// Only the description can be replaced after a Pair is added; its object is fixed
				// by the constructor.
				set
				{
					second = value;
				}
			}

			private ITopologyObject first;
			private System.String second;

			public Pair(ITopologyObject topologyObject, System.String description)
			{
				first = topologyObject;
				second = description;
			}
		}

		public virtual void  addObjectDescription(ITopologyObject topologyObject, System.String description)
		{
			Pair d = new Pair(topologyObject, description);
			
			objectDescriptionPairs.add(d);
		}

		public virtual void  clear()
		{
			prefix = "";
			objectDescriptionPairs.clear();
		}
	}
}
