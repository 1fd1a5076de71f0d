namespace com.renvonix.utils
{
	/// <summary>
	/// Native constants shared by the client's window code. The toolbar dock sides
	/// follow the Win32 app-bar edge numbering (ABE_LEFT = 0, ABE_TOP = 1).
	/// </summary>
	public class NativeMethods
	{
		public const int ARWDOCK_LEFT = 0;
		public const int ARWDOCK_TOP = 1;
	}
}
