/*
 * Encodes bytes as Base64 text using the + and / alphabet with = padding, and decodes such text
 * back. Both directions work on sbyte arrays, with strings converted through SupportClass. Main
 * round-trips each command-line argument as a self-test.
 */
using System;
using System.IO;

namespace com.renvonix.utils
{
	public class Base64
	{
		public static System.String encode(System.String data)
		{
			return encode(SupportClass.ToSByteArray(SupportClass.ToByteArray(data)));
		}
		/// <summary>
		/// Each pass takes up to three bytes and emits four characters, padding with fillchar when
		/// bytes run out: "Man" gives TWFu, "Ma" gives TWE= and "M" gives TQ==. Masking with 0x3F,
		/// 0xF and 0x3 drops the sign bits that shifting a negative sbyte brings in.
		/// </summary>
		public static System.String encode(sbyte[] data)
		{
			int chLength = data.Length;
			System.Text.StringBuilder output = new System.Text.StringBuilder((chLength / 3 + 1) * 4);
			
			int nb;
			for (int cc = 0; cc < chLength; cc++)
			{
				nb = (data[cc] >> 2) & 0x3F;
				output.Append(alphabet[nb]);
				nb = (data[cc] << 4) & 0x3F;
				if (++cc < chLength)
					nb |= (data[cc] >> 4) & 0xF;
				output.Append(alphabet[nb]);
				
				if (cc < chLength)
				{
					nb = (data[cc] << 2) & 0x3F;
					if (++cc < chLength)
						nb |= (data[cc] >> 6) & 0x3;
					output.Append(alphabet[nb]);
				}
				else
				{
					++cc;
					output.Append((char) SupportClass.Identity(fillchar));
				}
				if (cc < chLength)
				{
					nb = (data[cc]) & 0x3F;
					output.Append(alphabet[nb]);
				}
				else
				{
					output.Append((char) SupportClass.Identity(fillchar));
				}
			}
			return output.ToString();
		}
		public static sbyte[] decode(System.String data)
		{
			return decode(SupportClass.ToSByteArray(SupportClass.ToByteArray(data)));
		}
		/// <summary>
		/// Reads groups of four characters and rebuilds up to three bytes from them. A fillchar in
		/// the third or fourth place ends decoding, so padding adds no bytes.
		/// </summary>
		public static sbyte[] decode(sbyte[] data)
		{
			int tempb, nb;
			int chLength = data.Length;
			
			System.IO.MemoryStream bout = new System.IO.MemoryStream(chLength * 3 / 4);
			
			for (int c = 0; c < chLength; c++)
			{
				nb = alphabet.IndexOf((System.Char) data[c]);
				c++;
				tempb = alphabet.IndexOf((System.Char) data[c]);
				nb = (nb << 2) | ((tempb >> 4) & 0x3);
				bout.WriteByte((byte) nb);
				
				if (++c < chLength)
				{
					nb = data[c];
					if (fillchar == nb)
						break;
					nb = alphabet.IndexOf((char) nb);
					tempb = ((tempb << 4) & 0xF0) | ((nb >> 2) & 0xF);
					bout.WriteByte((byte) tempb);
				}
				if (++c < chLength)
				{
					tempb = data[c];
					if (fillchar == tempb)
						break;
					tempb = alphabet.IndexOf((char) tempb);
					nb = (((nb << 6) & 0xC0) | (tempb));
					bout.WriteByte((byte) nb);
				}
			}
			return SupportClass.ToSByteArray(bout.ToArray());
		}
		[STAThread]
		public static void  Main(System.String[] args)
		{
			for (int cc = 0; cc < args.Length; cc++)
			{
				System.String coded;
				System.String data = args[cc];
				coded = encode(data);
				// Turns the decoded bytes back into characters and compares them with the
				// argument; any difference prints FAILURE.
				System.String test = new System.String(SupportClass.ToCharArray(SupportClass.ToByteArray(decode(coded))));
				if (data.Equals(test))
					System.Console.Out.Write("SUCCESS: ");
				else
					System.Console.Out.Write("FAILURE: ");
				System.Console.Out.WriteLine(data + " " + coded + " " + test);
			}
		}
		/// <summary>
		/// Held as an int so decode can compare it directly with sbyte values.
		/// </summary>
		private const int fillchar = '=';
		private const System.String alphabet = ("ABCDEFGHIJKLMNOPQRSTUVWXYZ" + "abcdefghijklmnopqrstuvwxyz" + "0123456789" + "+/");
	}
}
