namespace com.renvonix.utils
{
	/// <summary>
	/// Marker interface for the objects the BusyBodyManager keys its
	/// busy bodies (progress items) by.
	/// </summary>
	public interface IBusyBodyContextObject
	{
	}
}
