using System;

using com.renvonix.utils;

namespace com.renvonix.net.collaboration
{
	/// <summary>Associates a human communication channel such as Talk with a designated channel id. </summary>
	[Serializable]
	public class CollaborationChannel
	{

        /// <summary>
        /// Public channel id and display name; Equals and GetHashCode throw, so channels cannot be
        /// compared or used as keys.
        /// </summary>
        public int channel;
		public String name;

		/// <summary>
		/// Internal, so only this assembly can create channels, and construction always throws.
		/// </summary>
		internal CollaborationChannel(int channel, String name)
		{
            throw new ObsoleteException();
		}

		public override bool Equals(Object that)
		{
            throw new ObsoleteException();
        }


		public override int GetHashCode()
		{
            throw new ObsoleteException();
        }


		public override String ToString()
		{
            throw new ObsoleteException();
        }
	}
}
