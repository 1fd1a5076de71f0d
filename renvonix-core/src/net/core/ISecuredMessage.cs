namespace com.renvonix.net.core
{
	/// <summary>
	/// Marks a message that travels only over a secured connection.
	/// </summary>
	public interface ISecuredMessage
	{
	}
}
