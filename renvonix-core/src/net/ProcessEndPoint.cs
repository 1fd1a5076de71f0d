/*
 * Pairs an IpAddress base with a public integer port to form one process endpoint, the type that
 * PerformanceCounter and PeerEndPoint are built on. Only the private constructor, ToString and
 * GetHashCode do work: the first builds NULL_PROCESS_END_POINT with port 0, ToString renders "//",
 * the base text, ':' and the port, and GetHashCode defers to IpAddress. Every other constructor,
 * accessor and method throws ObsoleteException.
 */
namespace com.renvonix.net
{
	using System;
	using System.Text;
	using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
	using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
	
	/// <summary>
	///Unique IP:port that identifies a process in the Orb fabric.
	/// </summary>
	public class ProcessEndPoint:IpAddress, IProcessUrl, System.ICloneable
	{
		/// <summary>
		/// Declared new rather than override, so a call through an IpAddress-typed reference binds
		/// to the base member instead of this getter, which throws.
		/// </summary>
		virtual public new System.String Name
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// The same hiding applies here; the actual port value lives in the public port field,
		/// which ToString reads directly.
		/// </summary>
		virtual public new int Port
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		private const long serialVersionUID = 1802428984362051454L;
		public int port;
		/// <summary>
		/// Built by the private constructor during type initialization; it is the one instance that
		/// the shown code can create, and PeerEndPoint's private constructor uses it for both of
		/// its endpoints.
		/// </summary>
		public static readonly ProcessEndPoint NULL_PROCESS_END_POINT = new ProcessEndPoint();

//-----------------------------------------------------------------------------
		private ProcessEndPoint(): base()
        //-----------------------------------------------------------------------------
        {
			// This is the only assignment to port in the class, so the null endpoint carries port
			// 0.
			port = 0;
		}
		
		
        //-----------------------------------------------------------------------------
		public ProcessEndPoint(int port):base()
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

        //-----------------------------------------------------------------------------
		public ProcessEndPoint(sbyte[] address, int port):base(address)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		public ProcessEndPoint(System.Net.IPAddress inetAddress, int port):base(inetAddress)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		
        //-----------------------------------------------------------------------------
		public ProcessEndPoint(System.String processEndPointString):base(parseAddress(processEndPointString))
        //-----------------------------------------------------------------------------
        {
			// Never reached: parseAddress throws while the base constructor's argument is being
			// evaluated, so for this overload neither the IpAddress constructor nor this body
			// runs.
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		public ProcessEndPoint(System.String addressString, int port):base(addressString)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

        //-----------------------------------------------------------------------------
		public ProcessEndPoint(ProcessEndPoint thatProcessEndPoint):base((IpAddress) thatProcessEndPoint)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		public ProcessEndPoint(NetDataInputStream stream):base(stream)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		public virtual IProcessUrl copyWithNewPort(int port)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

		public override System.Object Clone()
        {
			throw new com.renvonix.utils.ObsoleteException();
        }

		public override bool Equals(System.Object that)
        {
			throw new com.renvonix.utils.ObsoleteException();
        }

		public override void  toStream(NetDataOutputStream stream)
        {
			throw new com.renvonix.utils.ObsoleteException();
        }
		
		public override System.String ToString()
		{
            StringBuilder buffer = new StringBuilder("//");
            buffer.Append(base.ToString());
			buffer.Append(':');
			buffer.Append(port);
			return buffer.ToString();
		}
        //-----------------------------------------------------------------------------
		public static void  validatePort(int port)
        //-----------------------------------------------------------------------------
		{
			// Throws ObsoleteException for every port value, valid or not, so callers cannot use
			// it as a range check.
			throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		protected internal static System.String parseAddress(System.String processEndPointString)
        //-----------------------------------------------------------------------------
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        //-----------------------------------------------------------------------------
		private static int parsePort(System.String processEndPointString)
        //-----------------------------------------------------------------------------
		{
			throw new com.renvonix.utils.ObsoleteException();
        }

		public override int GetHashCode()
		{
			// The hash comes from IpAddress alone and ignores port, so endpoints that differ only
			// in port hash alike; PeerEndPoint's hash reduces to this one through its
			// peerProcessEndPoint.
			return base.GetHashCode();
		}
	}
}
