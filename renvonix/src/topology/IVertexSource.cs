namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for IVertexSource.
	/// </summary>
	public interface IVertexSource
	{		
		/// <summary>
		/// Vertices of this source.
		/// </summary>
		com.objectspace.jgl.Sequence Vertices {get;}
	}
}
