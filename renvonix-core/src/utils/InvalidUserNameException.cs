using System;
using System.ComponentModel;

namespace com.renvonix.utils
{
	/// <summary>
	/// Win32Exception carrying the fixed native error code 0x089A.
	/// </summary>
	[Serializable]
	public class InvalidUserNameException:Win32Exception
	{
		/// <summary> Create a new exception.</summary>
		public InvalidUserNameException()
			: base(0x089A)
		{
		}
		
		/// <summary> Create a new exception.</summary>
		public InvalidUserNameException(System.String message)
			: base(0x089A, message)
		{
		}
	}
}
