namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IWaitUntilProvider.
	/// </summary>
	public interface IWaitUntilProvider
	{
		/// <summary>
		/// Polled by IStandardStatusHandler.wait. Processing holds until this returns true.
		/// </summary>
		bool isDone();
	}
}
