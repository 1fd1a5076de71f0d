namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Marks a set of session methods whose invocations are replicated to the other members.
	/// </summary>
	public interface IReplicatedMethods
	{
	}
}
