/*
 * Holds an IP address as a signed byte array, which is the state used for text output and hashing,
 * plus an IPAddress field left out of serialization. Only the protected parameterless constructor,
 * AddressAsString, ToString and GetHashCode run. The other constructors, Clone, Equals, toStream
 * and the remaining properties throw ObsoleteException.
 */
using System;
using com.renvonix.net.core;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using System.Net;

namespace com.renvonix.net
{
	
	/// <summary> Class that encapsulates an IP address for a peer.</summary>
    [Serializable]
    public class IpAddress : NetStreamable, System.ICloneable
	{
		
		/// <summary>
		/// This is declared before NULL_IP_ADDRESS because static initializers run in textual
		/// order, and the null address constructor must find this array already created.
		/// </summary>
		private static readonly sbyte[] NULL_ADDRESS_ARRAY = new sbyte[4];
		public static readonly IpAddress NULL_IP_ADDRESS = new IpAddress();
		public const System.String LOCALHOST = "LocalHost";
		
		private sbyte[] address;
		[NonSerialized] private System.Net.IPAddress inetAddress;
		
        public virtual System.String AddressAsString
        {
            get
            {
                System.Text.StringBuilder s = new System.Text.StringBuilder();
                for (int i = 0; i < address.Length; i++)
                {
                    if (i > 0)
                    {
                        s.Append('.');
                    }
                    // Masking widens the signed byte to the range 0 to 255, so -64 prints as 192,
                    // and the bytes {-64, -88, 1, 10} give 192.168.1.10.
                    s.Append(address[i] & 0xFF);
                }
                return s.ToString();
            }
        }

        public virtual System.Net.IPAddress InetAddress
        {
            get { throw new ObsoleteException(); }
        }

        public virtual IpAddress SafeIpAddress
        {
            get { throw new ObsoleteException(); }
        }

        public virtual bool NullAddress
        {
            get { throw new ObsoleteException(); }
        }

        protected internal IpAddress()
        { 
			// Stores the static array itself rather than a copy, so every instance built here
			// shares the same four bytes.
			this.address = NULL_ADDRESS_ARRAY;
		}
		
		public IpAddress(System.Net.IPAddress inetAddress)
		{
            throw new ObsoleteException();
		}
		
		public IpAddress(System.String addressString)
		{
            throw new ObsoleteException();
		}
		
		public IpAddress(sbyte[] address)
		{
            throw new ObsoleteException();
		}
		
		public IpAddress(IpAddress ipAddress)
		{
            throw new ObsoleteException();
		}
		
		public IpAddress(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
		}

        public virtual System.Object Clone()
        {
            throw new ObsoleteException();
        }
		
        public override bool Equals(Object that)
        {
            throw new ObsoleteException();
        }

        public override int GetHashCode()
        {
            int hashValue = 0;
            for (int i = 0; i < address.Length; i++)
            {
                hashValue += address[i] & 0xFF;
            }
            return hashValue;
        }

        override public void toStream(NetDataOutputStream stream)
        {
            throw new ObsoleteException();
        }

        public override String ToString()
        {
            return AddressAsString;
        }
    }
}
