namespace com.renvonix.geometry
{
	/// <summary>
	/// Pairs a curve with a point in UV space.
	/// </summary>
	public interface IParametricCurve
	{
		ICurve Curve { get;}
		PointUV Point { get;}
	}

}
