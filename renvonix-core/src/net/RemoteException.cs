using com.renvonix.net;
namespace com.renvonix.net
{
	using System;
	using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
	using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;

	//
	// NOTE: the contructor signature is important for the domain protocol.  This
	// constructor signature can never be changed, but it can overload with other
	// constructors.
	//
	public class RemoteException:NetException
	{
		/// <summary>
		/// Public fields remain, but the constructor throws before either is assigned.
		/// </summary>
		public System.Exception targetException;
		public System.String formattedException;

//-----------------------------------------------------------------------------
		public RemoteException(System.Exception targetException, System.String formattedException):base(targetException)
        //-----------------------------------------------------------------------------
		{
			// The base constructor runs before this throws, so no instance reaches the caller.
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		
        //-----------------------------------------------------------------------------
		public override System.String toString()
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
