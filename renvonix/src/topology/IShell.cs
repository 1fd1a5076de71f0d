namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for IShell.
	/// </summary>
	public interface IShell : ITopologyObject, com.renvonix.net.IRemote, IEdgeSource, IFaceSource, IVertexSource
	{
		/// <summary>
		/// The solid body that contains this shell.
		/// </summary>
		ISolidBody SolidBody { get; }
		/// <summary>
		/// The lump that contains this shell.
		/// </summary>
		ILump Lump { get; }
	}
}
