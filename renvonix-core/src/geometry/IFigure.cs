namespace com.renvonix.geometry
{
	/// <summary>
	/// Marker for every figure; the winding constants are in IFigure_Fields.
	/// </summary>
	public interface IFigure
	{
	}
}
