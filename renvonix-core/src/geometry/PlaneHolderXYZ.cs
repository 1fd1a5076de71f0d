using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	/// <summary>  This class represents a simple PlaneXYZ which owns CachedData and resets the CachedData
	/// contained within it when the plane within is modified.
	/// </summary>
	[Serializable]
	public class PlaneHolderXYZ:OwnedValue, IPlaneHolderXYZ, IPlaneProducerXYZ
	{
		
		///<summary> This field represents the PlaneXYZ instance we're holding on to.
		/// 
		///</summary>
		private PlaneXYZ plane;
		
		/// <summary>
		/// With no owner, setPlane only stores the plane.
		/// </summary>
		public PlaneHolderXYZ(PlaneXYZ plane)
		{
			this.plane = plane;
		}
		
		public PlaneHolderXYZ(PlaneXYZ plane, ICachedData owner):base(owner)
		{
			this.plane = plane;
		}
		
		/// <summary> This method is a property getter for referencing to the plane being held.
		/// 
		/// </summary>
		/// <returns> the PlaneXYZ being held
		/// </returns>
		public virtual PlaneXYZ getPlane()
		{
			return plane;
		}
		
		/// <summary> This method is a property setter for redefining the position of the plane being held..
		/// 
		/// </summary>
		/// <param name="plane">The plane to set.
		/// </param>
		public virtual void  setPlane(PlaneXYZ plane)
		{
			this.plane = plane;
			// Every set notifies the owner, even when the plane does not change.
			resetCachedData();
		}
	}
}
