using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	/// <summary> A simple abstract class for creating objects that own other objects, like PointUVs, AxisUVs,
	/// PointXYZs, etc.
	/// 
	/// </summary>
	[Serializable]
	public abstract class OwnedValue
	{
		/// <summary> This method is a property getter for obtaining the object that owns this OwnedValue.
		/// 
		/// </summary>
		/// <returns> a CachedData instance representing the owner
		/// </returns>
		/// <summary> This method is a property setter for defining the object that owns this OwnedValue.
		/// 
		/// </summary>
		/// <param name="owner">a CachedData instance representing the owner
		/// </param>
		virtual public ICachedData Owner
		{
			get
			{
				return owner;
			}
			
			set
			{
				owner = value;
			}
			
		}
		/// <summary>
		/// There is only one owner field, so if one holder is shared by several figures, only the
		/// last figure that claimed it receives resets.
		/// </summary>
		private ICachedData owner;
		
		public OwnedValue()
		{
		}
		
		public OwnedValue(ICachedData owner)
		{
			Owner = owner;
		}
		
		///<summary> This method is called to ask the owner of this OwnedValue to reset its cached data..
		/// 
		///</summary>
		virtual public void  resetCachedData()
		{
			// Without an owner, setting a value only stores it.
			if (owner != null)
			{
				owner.resetCachedData();
			}
		}
	}
}
