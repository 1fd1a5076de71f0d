using System;
using com.renvonix.xml;

namespace com.renvonix.utils
{
	/// <summary>
	/// Wrapper around System.Guid. ToString gives the uppercase hyphenated form, and NULL_GUID is
	/// the empty value.
	/// </summary>
	[Serializable]
	public class Guid : IXmlSerializable
	{
		virtual public System.String UnformattedString
		{
			get
			{
				// Bytes come from ToByteArray, whose first three fields are little-endian. Signed
				// conversion makes bytes above 127 print as negative decimals.
				sbyte[] bytes = SupportClass.ToSByteArray(systemGuid.ToByteArray());
				System.String buffer = System.String.Empty;
				
				for (int it = 0; it < bytes.Length; it++)
				{
					System.String buffer2 = buffer;
					// Concatenates the signed decimal values with no separator, so the result
					// cannot be split back into bytes.
					int buffer_3 = bytes[it];
					buffer = buffer2 + buffer_3.ToString();
				}
				
				return buffer;
			}
			
		}
		virtual public bool NullGuid
		{
			get
			{
				return NULL_GUID.Equals(this);
			}
			
		}
		virtual public System.String UnformattedHexString
		{
			get
			{
				sbyte[] bytes = SupportClass.ToSByteArray(systemGuid.ToByteArray());
				System.String buffer = System.String.Empty;
				
				for (int it = 0; it < bytes.Length; it++)
				{
					// The radix is GUIDSIZE, which is 16. Negative sbytes give a 32-bit
					// two's-complement string; the last two digits are kept, so -1 becomes "ff".
					System.String hexDigit = System.Convert.ToString((int) bytes[it], GUIDSIZE);
					int hexDigitLen = hexDigit.Length;
					if (hexDigitLen > 2)
					{
						// Values 0 to 15 produce one digit, which is zero padded to two digits
						// below.
						buffer += hexDigit.Substring(hexDigitLen - 2);
					}
					else
					{
						buffer += hexDigit.PadLeft(2, '0');
					}
				}
				
				return buffer.ToUpper();
			}
			
		}
		/// <summary>
		/// The empty GUID. NullGuid compares against it by value.
		/// </summary>
		public static readonly Guid NULL_GUID = new Guid();
		public const int GUIDSIZE = 16;
		
		private const long serialVersionUID = 4494730941597045102L;
		
		private System.Guid systemGuid;
		/// <summary> Create a new Guid.</summary>
		public Guid()
		{
			this.systemGuid = System.Guid.Empty;
		}
		
		/// <summary> Create a new Guid from the raw bytes.</summary>
		public Guid(sbyte[] guidBytes)
		{
			this.systemGuid = new System.Guid(SupportClass.ToByteArray(guidBytes));
		}
		
		/// <summary> Create a new Guid from the given string version of a Guid.</summary>
		public Guid(System.String guidString)
		{
			if (guidString == null)
				guidString = NULL_GUID.ToString();
			this.systemGuid = new System.Guid(guidString);
		}
		
		/// <summary> Create a new Guid from the given .NET Guid.</summary>
		public Guid(System.Guid dotNetGuid)
		{
			this.systemGuid = dotNetGuid;
		}
		
		public virtual void  onXmlSerializedClassRegistration()
		{
		}
		
		public static Guid NewGuid()
		{
			return new Guid(System.Guid.NewGuid());
		}
		
		/// <summary> Compares this object to the specified object or Guid.
		/// 
		/// </summary>
		/// <param name="that">The object or Guid to compare against.
		/// </param>
		/// <returns> true if they are equal, false otherwise.
		/// </returns>
		public  override bool Equals(System.Object that)
		{
			if (!(that is Guid))
				return false;
			
			Guid thatGuid = (Guid) that;
			return systemGuid.Equals(thatGuid.systemGuid);
		}
		
		/// <summary> Returns the hash code for this object.
		/// 
		/// </summary>
		/// <returns> The hash code for this object.
		/// </returns>
		public  override int GetHashCode()
		{
			return systemGuid.GetHashCode();
		}
		
		/// <summary> Returns the string representation of this Guid.
		/// 
		/// </summary>
		/// <returns> The string representation of this Guid.
		/// </returns>
		public  override System.String ToString()
		{
			return systemGuid.ToString().ToUpper();
		}
		
		public virtual System.Guid ToDotNetGuid()
		{
			return systemGuid;
		}
		
		public virtual GuidXmlWrapper toXmlWrapper()
		{
			return new GuidXmlWrapper(this);
		}
	}
}
