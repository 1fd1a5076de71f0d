namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ISurfaceBody.
	/// </summary>
	public interface ISurfaceBody : ISolidBody
	{
		/// <summary>
		/// Numeric ID of the surface body.
		/// </summary>
		int BodyID { get; }
	}
}
