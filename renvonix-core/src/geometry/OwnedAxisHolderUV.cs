using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary> A simple axis holder that also resets CachedData when the axis
	/// within it is modified.</summary>
	public class OwnedAxisHolderUV:OwnedValue, IAxisHolderUV, IAxisProducerUV
	{
		/// <summary> Sets the value of Axis
		/// 
		/// </summary>
		public virtual void  setAxis(AxisUV axis)
		{
			setAxisImp(axis, true);
		}
		
		/// <summary> Gets the value of Perpendicular
		/// 
		/// </summary>
		/// <summary> Sets the value of Perpendicular.  If true,
		/// axis will be set using its perpendicular.
		/// 
		/// </summary>
		public virtual bool Perpendicular
		{
			get
			{
				return isPerpendicular;
			}
			
			set
			{
				this.isPerpendicular = value;
			}
			
		}
		private AxisUV axis;
		private bool isPerpendicular;
		
		public OwnedAxisHolderUV()
		{
			InitBlock();
		}
		
		public OwnedAxisHolderUV(ICachedData owner):base(owner)
		{
			InitBlock();
		}
		
		/// <summary>
		/// This constructor has no owner and skips InitBlock. The given axis is stored as is, even
		/// when the perpendicular flag is true.
		/// </summary>
		public OwnedAxisHolderUV(AxisUV targetAxis, bool targetIsPerpendicular)
		{
			axis = targetAxis;
			isPerpendicular = targetIsPerpendicular;
		}
		
		/// <summary> Set the axis within us.  If isPerpendicular is true,
		/// axis is set using the holder's perpendicular.</summary>
		/// <param name="bResetCachedData">If true calls resetCachedData() after resetting our axis
		/// </param>
		protected void setAxisImp(AxisUV axis, bool bResetCachedData)
		{
			// The perpendicular flag is read only at set time. Changing Perpendicular afterward
			// leaves the stored axis as it was. A null axis is stored as null.
			this.axis = axis != null && isPerpendicular?axis.perpendicular():axis;
			if (bResetCachedData)
				resetCachedData();
		}
		
		/// <summary> Return the currently held axis.</summary>
		/// <returns> Returns the axis.
		/// </returns>
		public virtual AxisUV getAxis()
		{
			return axis;
		}
		
		/// <summary> Initializes our axis to AxisUV.AXIS_U.
		/// </summary>
		protected virtual void  InitBlock()
		{
			// With no axis set, the holder starts on AxisUV.AXIS_U.
			axis = AxisUV.AXIS_U;
		}
	}
}
