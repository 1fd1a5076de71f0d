/*
 * Serializable result of one monitor poll: a sequence number plus provider data pairs, which
 * LogMonitor.query fills with its event list under its IDENTIFIER.
 */
using System;
using com.objectspace.jgl;
using SupportClass = global::SupportClass;

namespace com.renvonix.utils
{
	[Serializable]
	public class MonitorUpdate
	{
		private const long serialVersionUID = 5;

		public readonly long sequence;

		private readonly com.objectspace.jgl.Array providerDataPairs = new com.objectspace.jgl.Array();

		public MonitorUpdate(long sequence)
		{
			this.sequence = sequence;
		}

		public virtual object getData(string providerIdentifier)
		{
			for (int i = 0; i < providerDataPairs.size(); i++)
			{
				com.objectspace.jgl.Pair pair = (com.objectspace.jgl.Pair)providerDataPairs.at(i);
				if (pair.first.Equals(providerIdentifier))
				{
					return pair.second;
				}
			}
			// An identifier with no pair gives null. Duplicates are not merged, so the earliest
			// pair for an identifier wins.
			return null;
		}

		public virtual void setData(string providerIdentifier, object data)
		{
			providerDataPairs.add(new com.objectspace.jgl.Pair(providerIdentifier, data));
		}
	}
}
