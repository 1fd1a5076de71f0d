namespace com.renvonix.net.collaboration
{
	/// <summary>
	/// Marks the context of one collaboration (its members, channels and baton) as handed to the moderator.
	/// </summary>
	public interface ICollaborationContext : IRemote
	{
	}
}
