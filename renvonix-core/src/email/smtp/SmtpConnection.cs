using System;
using System.Threading;

using com.renvonix.email.mime;
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.email.smtp
{
	/// <summary>
	/// Sends mail over one reused SMTP pipe, either queued on a pool thread or at once.
	/// </summary>
	public class SmtpConnection : IThreadRunnable
	{
		private readonly System.String host;
		private readonly int port;
		private readonly Queue queue = new Queue();
		
		private bool login;
		private System.String userName;
		private System.String password;
		
		private SmtpPipe pipe;
		
		public SmtpConnection(System.String host):this(host, 25)
		{
		}
		
		public SmtpConnection(System.String host, int port):this(host, port, null, null)
		{
		}
		
		public SmtpConnection(System.String host, int port, System.String userName, System.String password)
		{
			this.host = host;
			this.port = port;
			if (userName != null)
				setCredentials(userName, password);
		}
		
		public virtual void Run()
		{
			while (true)
			{
				System.Threading.Thread.Sleep(0);
				
				/* Get the next queued message to send. */
				MimeEmail email = null;
				lock (queue)
				{
					// The message is only peeked here and stays queued while it is sent, so
					// queueEmail sees a size above one and does not start a second thread.
					email = (MimeEmail) queue.front();
				}
				if (email != null)
				{
					/* Try to send out the message. */
					try
					{
						doSendEmail(email);
					}
					catch (System.Exception exception)
					{
						// A failed message is logged and dropped, and the loop goes on to the next
						// one.
						ApplicationContext.logException(exception);
					}
				}
				
				/* Pop the current message off the queue. */
				lock (queue)
				{
					queue.pop();
					/* If there are no queued messages, then close the SMTP
					connection. */
					if (queue.isEmpty())
					{
						// The pipe is closed once the queue empties, so an idle connection is not
						// held open.
						lock (this)
						{
							try
							{
								if (pipe != null)
									pipe.close();
							}
							catch (System.Exception exception)
							{
								ApplicationContext.logException(exception);
							}
							pipe = null;
						}
						return ;
					}
				}
			}
		}
		
		public virtual void  queueEmail(MimeEmail email)
		{
			lock (queue)
			{
				queue.push(email);
				// A worker thread is started only when the queue goes from empty to one item.
				if (queue.size() == 1)
					ApplicationContext.Singleton.ThreadPool.assignThreadTo(this, "Smtp Connection to " + host);
			}
		}

		public virtual void  sendEmailImmediately(MimeEmail email)
		{
			try
			{
				doSendEmail(email);
			}
			catch (System.Exception exception)
			{
				// Wraps any failure in an EmailException with status 0.
				throw new com.renvonix.os.EmailException(0, exception);
			}
		}
		
		public virtual void  setCredentials(System.String userName, System.String password)
		{
			lock (this)
			{
				this.userName = userName;
				this.password = password;
				login = true;
			}
		}

		protected internal virtual void  doSendEmail(MimeEmail email)
		{
			lock (this)
			{
				bool exceptionOccurred = false;
				try
				{
					/* Open the pipeline, if it does not alreay exist. */
					if (pipe == null)
					{
						// Set before the connection is opened so that a failure while connecting
						// or logging in closes the half-open pipe; an already open pipe is reset
						// (RSET) and kept after a send failure.
						exceptionOccurred = true;
						pipe = new SmtpPipe(host, port);
						if (login)
							pipe.login(userName, password);
						exceptionOccurred = false;
					}
					
					/* Send out the message. */
					try
					{
						pipe.send(email);
					}
					catch (System.Exception)
					{
						pipe.reset();
						throw;
					}
					// Returning inside the try still runs the finally block.
					return ;
				}
				finally
				{
					if (exceptionOccurred && pipe != null)
					{
						try
						{
							pipe.close();
						}
						catch (System.Exception)
						{
						}
						pipe = null;
					}
				}
			}
		}
	}
}
