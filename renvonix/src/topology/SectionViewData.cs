/*
 * Pairs a sectioned topology with its original and a flag saying whether the topology changed. The
 * constructor writes IsSectioned on the sectioned object: true when no original is given, false
 * otherwise.
 */
using System;

namespace com.renvonix.topology
{

	[Serializable()]
	public class SectionViewData : ICloneable
	{
		private ITopologyObject sectionedTopology;
		private ITopologyObject originalTopology;
		private bool hasChanged;

		public SectionViewData(ITopologyObject sectionedTopology, ITopologyObject originalTopology, bool hasChanged)
		{
			this.sectionedTopology = sectionedTopology;
			this.originalTopology = originalTopology;
			this.hasChanged = hasChanged;

			// sectionedTopology must not be null, because it is written to in both branches.
			if (originalTopology == null)
			{
				sectionedTopology.IsSectioned = true;
			}
			else
			{
				sectionedTopology.IsSectioned = false;
			}
		}

		public virtual ITopologyObject SectionedTopology
		{
			get
			{
				return sectionedTopology;
			}
		}

		public virtual ITopologyObject OriginalTopology
		{
			get
			{
				return originalTopology;
			}
		}

		public virtual bool hasTopologyChanged()
		{
			return hasChanged;
		}

		/// <summary>
		/// The shallow clone shares the same topology objects, so changing one through a clone
		/// affects the original.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

	}

}
