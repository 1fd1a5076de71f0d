/*
 * Serializable list of provider identifier and data pairs, looked up by identifier.
 */
using System;
using com.objectspace.jgl;
using SupportClass = global::SupportClass;

namespace com.renvonix.utils
{
	[Serializable]
	public class MonitorExtendedQueryInfo
	{
		private const long serialVersionUID = 5;

		private readonly com.objectspace.jgl.Array providerDataPairs = new com.objectspace.jgl.Array();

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
			return null;
		}

		public virtual void setData(string providerIdentifier, object data)
		{
			// Appends without replacing, and getData returns the first match, so after
			// setData("x", 1) and setData("x", 2), getData("x") returns 1.
			providerDataPairs.add(new com.objectspace.jgl.Pair(providerIdentifier, data));
		}
	}
}
