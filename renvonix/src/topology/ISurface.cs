namespace com.renvonix.topology
{
	/// <summary>
	/// The kernel surface under a face (IFace.Surface); no members are read through it.
	/// </summary>
	public interface ISurface
	{
	}
}
