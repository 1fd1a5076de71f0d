using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary> A simple axis holder that also resets CachedData when the axis
	/// within it is modified.</summary>
	public class OwnedAxisHolderXYZ:OwnedValue, IAxisHolderXYZ, IAxisProducerXYZ
	{
		private AxisXYZ axis;
		
		private void  InitBlock()
		{
			// With no axis set, the holder starts on AxisXYZ.AXIS_X.
			axis = AxisXYZ.AXIS_X;
		}
		public OwnedAxisHolderXYZ()
		{
			InitBlock();
		}
		public OwnedAxisHolderXYZ(ICachedData owner):base(owner)
		{
			InitBlock();
		}
		
		/// <summary> Return the currently held axis.</summary>
		/// <returns> Returns the axis.
		/// </returns>
		public virtual AxisXYZ getAxis()
		{
			return axis;
		}
		/// <summary> Set the axis within us.</summary>
		public virtual void  setAxis(AxisXYZ axis)
		{
			this.axis = axis;
			// Every set notifies the owner, even when the axis does not change.
			resetCachedData();
		}
	}
}
