namespace com.renvonix.utils
{
	/// <summary>
	/// Results of Kernel32.WaitForSingleObject.
	/// </summary>
	public enum WaitForSingleObject : uint
	{
		WAIT_OBJECT_0 = 0x00000000,
		WAIT_TIMEOUT = 0x00000102
	}
}
