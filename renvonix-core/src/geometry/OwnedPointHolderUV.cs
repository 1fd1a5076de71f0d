using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary>  This class represents a simple PointUV that owns CachedData and resets the CachedData
	/// contained within it when the point within is modified.
	/// 
	/// </summary>
	public class OwnedPointHolderUV:OwnedValue, IPointHolderUV, IPointProducerUV
	{
		///<summary> This field represents the PointUV instance we're holding on to.
		/// 
		///</summary>
		private PointUV point;
		
		public OwnedPointHolderUV()
		{
			InitBlock();
		}
		
		public OwnedPointHolderUV(ICachedData owner):base(owner)
		{
			InitBlock();
		}
		
		/// <summary> This method is a property setter for redefining the position of the point being held..
		/// 
		/// </summary>
		/// <param name="point">The point to set.
		/// </param>
		public virtual void  setPoint(PointUV point)
		{
			// The public setter always resets. Subclasses can call setPointImp with false to store
			// a point without notifying the owner.
			setPointImp(point, true);
		}
		/// <summary> Sets the point and optionally resets CachedData.
		/// 
		/// </summary>
		/// <param name="bResetCachedData">true if we should call resetCachedData().
		/// </param>
		protected void setPointImp(PointUV point, bool bResetCachedData)
		{
			this.point = point;
			if (bResetCachedData)
				resetCachedData();
		}
		
		/// <summary> This method is a property getter for referencing to the point being held.
		/// 
		/// </summary>
		/// <returns> the PointUV being held
		/// </returns>
		public virtual PointUV getPoint()
		{
			return point;
		}
		
		/// <summary> This method initializes the point contained within this holder.</summary>
		protected virtual void  InitBlock()
		{
			// With no point set, the holder starts at PointUV.ORIGIN_UV.
			point = PointUV.ORIGIN_UV;
		}
	}
}
