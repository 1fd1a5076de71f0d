namespace com.renvonix.geometry
{
	/// <summary>
	/// Marker for the curve beneath a parametric curve or a topology edge.
	/// </summary>
	public interface ICurve
	{
	}
}
