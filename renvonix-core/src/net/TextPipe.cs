/*
 * Shaped as a line-oriented text channel over a TCP socket, but the constructor, the Debug setter
 * and every read, write and close method throw ObsoleteException. The socket, reader, writer and
 * debug fields are therefore never assigned. Only the CRLF constant can be used, since it needs no
 * instance.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using ApplicationContext = com.renvonix.utils.ApplicationContext;

namespace com.renvonix.net
{
	public class TextPipe
	{
		virtual public bool Debug
		{
			set
			{
				throw new ObsoleteException();
			}
			
		}
		/// <summary>
		/// A compile-time constant, so the value is embedded where it is referenced and stays
		/// usable even though the type cannot be constructed.
		/// </summary>
		public const System.String CRLF = "\r\n";
		private System.Net.Sockets.TcpClient socket;
		private System.IO.StreamReader in_Renamed;
		private System.IO.StreamWriter out_Renamed;
		private bool debug;
		/// <summary>
		/// The field initializer runs before the constructor body, so this buffer is allocated and
		/// then dropped when the constructor throws.
		/// </summary>
		protected internal System.Text.StringBuilder lineBuffer = new System.Text.StringBuilder();
		
		public TextPipe(System.String server, int port)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  write(int data)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  flush()
		{
			throw new ObsoleteException();
		}
		
		public virtual void  write(System.String data)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  write(System.String data, int start, int length)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  write(char[] data)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  write(char[] data, int start, int length)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  writeln(System.String data)
		{
			throw new ObsoleteException();
		}
		
		public virtual void  writeln()
		{
			throw new ObsoleteException();
		}
		
		public virtual char read()
		{
			throw new ObsoleteException();
		}
		
		public virtual int read(char[] buffer)
		{
			throw new ObsoleteException();
		}
		
		public virtual int read(char[] buffer, int start, int length)
		{
			throw new ObsoleteException();
		}
		
		public virtual System.String readln()
		{
			throw new ObsoleteException();
		}
		
		public virtual void  close()
		{
			throw new ObsoleteException();
		}
		
		protected internal virtual System.String readUntil(System.String target)
		{
			throw new ObsoleteException();
		}
	}
}
