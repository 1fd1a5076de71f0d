namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ISubstituteFace.
	/// </summary>
	public interface ISubstituteFace : ISubstituteTopologyObject, IFace
	{
		/// <summary>
		/// Point at the center of the face.
		/// </summary>
		com.renvonix.geometry.PointXYZ CenterPoint { get; }

		/// <summary>
		/// Face normal at CenterPoint.
		/// </summary>
		com.renvonix.geometry.VectorXYZ CenterNormal { get; }
	}
}
