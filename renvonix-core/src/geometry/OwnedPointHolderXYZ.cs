using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary>  This class represents a simple PointXYZ that owns CachedData and resets the CachedData
	/// contained within it when the point within is modified.
	/// </summary>
	public class OwnedPointHolderXYZ:OwnedValue, IPointHolderXYZ, IPointProducerXYZ
	{
		
		///<summary> This field represents the PointXYZ instance we're holding on to.
		/// 
		///</summary>
		private PointXYZ point;
		
		private void  InitBlock()
		{
			point = PointXYZ.ORIGIN_XYZ;
		}
		public OwnedPointHolderXYZ()
		{
			InitBlock();
		}
		public OwnedPointHolderXYZ(ICachedData owner):base(owner)
		{
			InitBlock();
		}
		
		/// <summary> This method is a property getter for referencing to the point being held.
		/// 
		/// </summary>
		/// <returns> the PointXYZ being held
		/// </returns>
		public virtual PointXYZ getPoint()
		{
			return point;
		}
		
		/// <summary> This method is a property setter for redefining the position of the point being held..
		/// 
		/// </summary>
		/// <param name="point">The point to set.
		/// </param>
		public virtual void  setPoint(PointXYZ point)
		{
			this.point = point;
			// Every set notifies the owner.
			resetCachedData();
		}
		
		public virtual void  applyTransformToHolder(TransformXYZ transform)
		{
			// This transforms the held point in place without calling resetCachedData. A null
			// point stays null.
			if (point != null)
				point = transform.transform(point);
		}
	}
}
