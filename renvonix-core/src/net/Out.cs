namespace com.renvonix.net
{
	using ArgumentHolder = com.renvonix.net.dom.ArgumentHolder;

	/// <seealso cref="InBox">
	/// </seealso>
	public sealed class Out : ArgumentHolder
	{
	}
}
