using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	
	/// <summary> A simple AngleUV holder that also resets CachedData when the
	/// angle within it is modified.</summary>
	public class OwnedAngleHolderUV:OwnedValue, IAngleHolderUV, IAngleProducerUV
	{
		private AngleUV angle;
		
		public OwnedAngleHolderUV()
		{
			// With no angle set, the holder starts at AngleUV.ZERO.
			this.angle = AngleUV.ZERO;
		}
		
		public OwnedAngleHolderUV(ICachedData owner):base(owner)
		{
			this.angle = AngleUV.ZERO;
		}
		
		/// <summary> Return the angle held.</summary>
		/// <returns> Returns the angle.
		/// </returns>
		public virtual AngleUV getAngle()
		{
			return angle;
		}
		
		/// <summary> Set the angle held and resetCachedData.
		/// 
		/// </summary>
		public virtual void  setAngle(AngleUV angle)
		{
			this.angle = angle;
			// Every set notifies the owner, even when the new angle is the same as the old one.
			resetCachedData();
		}
	}
}
