namespace com.renvonix.geometry
{
	/// <summary>
	/// A point holder whose point is tied to an associated entity; the found/clipped states are
	/// in IAssociatedPointHolderXYZ_Fields.
	/// </summary>
	public interface IAssociatedPointHolderXYZ : IPointHolderXYZ
	{
	}
}
