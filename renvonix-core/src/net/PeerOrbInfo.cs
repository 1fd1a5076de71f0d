using System;
using com.objectspace.jgl;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net
{
	
	/// <summary> Class for holding information about the grid (ORB).
	/// 
	/// </summary>
	[Serializable]
	public class PeerOrbInfo
	{
        /// <summary>
        /// Marked Serializable, so every field, serviceEvents included, has to be serializable.
        /// </summary>
        internal int flags;
		internal System.String hostnameUrl;
        internal Sequence serviceEvents;
		
		internal PeerOrbInfo(int flags, System.String hostnameUrl, Sequence serviceEvents)
		{
            throw new ObsoleteException();
		}
	}
}
