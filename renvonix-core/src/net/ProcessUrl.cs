namespace com.renvonix.net
{
	using System;
	using System.Net;

	/// <summary>Utility class for specifying a process end point.</summary>
	/// <remarks>
	/// <p> Utility class for specifying a process end point.
	/// </p>
	/// <p> When the name specified is a valid IP address, network
	/// IP access is not attempted
	/// </p>
	/// <p>
	/// Note on Localize - yes because will be used during events
	/// (though except in case of failure this should never be seen)
	/// </p>
	/// </remarks>
	public sealed class ProcessUrl : IProcessUrl
	{
		
		
		/// <summary>
		/// All members of ProcessUrl throw ObsoleteException, including the constructor, so no
		/// instance can be created.
		/// </summary>
		public System.Net.IPAddress InetAddress
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public System.String Name
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public int Port
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		
		/// <summary>
		/// Public constant kept for callers that still refer to it.
		/// </summary>
		public const System.String LOCAL_HOST = "LocalHost";
		private System.String name;
		private int port;
		/// <summary>
		/// The resolved address is not serialized; the other fields would be.
		/// </summary>
		[NonSerialized()]
		private System.Net.IPAddress inetAddress;

//-----------------------------------------------------------------------------
		public ProcessUrl(System.String url)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		
		
        //-----------------------------------------------------------------------------
		public IProcessUrl copyWithNewPort(int port)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		public override bool Equals(System.Object that)
        {
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		/// <summary>
		/// GetHashCode and Equals both throw, so a ProcessUrl cannot be used as a hash key.
		/// </summary>
		public override int GetHashCode()
        {
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		public override System.String ToString()
        {
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		
        //-----------------------------------------------------------------------------
		internal static System.String parseName(System.String url)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		private static int parsePort(System.String url)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
