namespace com.renvonix.geometry
{
	/// <summary>
	/// Source of a UV path given as one composite figure.
	/// </summary>
	public interface IPathProducerUV
	{
		CompositeFigureUV getPath();
	}
}
