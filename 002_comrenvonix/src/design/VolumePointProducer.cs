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
			// All instances compare equal, and so does null. GetHashCode keeps the per-object
			// hash, so equal instances can hash differently.
			return that is VolumePointProducer || that == null;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
