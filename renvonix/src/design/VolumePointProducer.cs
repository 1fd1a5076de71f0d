using System;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	
	/// <summary> The point producer that goes with the xtra facet of the VolumePointRemote.
	/// 
	/// </summary>
	[Serializable]
	public class VolumePointProducer:IPointProducerXYZ
	{
		public virtual PointXYZ getPoint()
		{
			// Gives no position; instances differ only by type.
			return null;
		}
		public  override bool Equals(System.Object that)
		{
			// All instances compare equal, and null does not. GetHashCode gives the same
			// hash for every instance, so equal instances hash alike.
			return that is VolumePointProducer;
		}
		public override int GetHashCode()
		{
			return typeof(VolumePointProducer).GetHashCode();
		}
	}
}
