namespace com.renvonix.security
{
	/// <summary>
	/// Marks the (retired) authentication messages.
	/// </summary>
	public interface ISecurityMessage
	{
	}
}
