using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	
	/// <summary> A simple double value holder that also resets CachedData when the double value
	/// within it is modified.
	/// 
	/// </summary>
	public class OwnedDoubleValueHolder:OwnedValue, IDoubleValueHolder, IDoubleValueProducer
	{
		private double doubleValue;
		
		public OwnedDoubleValueHolder()
		{
		}
		
		public OwnedDoubleValueHolder(ICachedData owner):base(owner)
		{
		}
		
		/// <summary> Return the held double value.</summary>
		/// <returns> Returns the held double value
		/// </returns>
		public virtual double getValue()
		{
			return doubleValue;
		}
		
		/// <summary> Sets the new held double value.
		/// 
		/// </summary>
		public virtual void  setValue(double doubleValue)
		{
			this.doubleValue = doubleValue;
			// Every set notifies the owner. The value starts at 0.0 when it has not been set.
			resetCachedData();
		}
	}
}
