namespace com.renvonix.topology
{
	using com.objectspace.jgl;


	/// <summary>
	/// Anything that can list its faces.
	/// </summary>
	public interface IFaceSource
	{
		Sequence getFaces();

		// Find the faces in this source that have a stateID matching one
		// of the stateIDs passed in.
		Sequence getFacesForStateIDs(Sequence stateIDs);
	}
}
