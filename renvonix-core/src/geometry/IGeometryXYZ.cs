namespace com.renvonix.geometry
{
	/// <summary>
	/// Marker for XYZ geometry (points, axes, planes and figures) that a geometry producer can
	/// return; callers cast to the concrete type.
	/// </summary>
	public interface IGeometryXYZ
	{
	}
}
