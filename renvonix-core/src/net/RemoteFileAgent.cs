namespace com.renvonix.net
{
	using System;
	using System.IO;
	using HashMap = com.objectspace.jgl.HashMap;
	using TemporaryFile = com.renvonix.utils.TemporaryFile;

	/// <summary>
	/// This implementation is not very efficient as it reads the requested chunk of bytes
	/// from the file for every request.
	/// </summary>
	public class RemoteFileAgent : IRemoteFileAgent, IRemote
	{
		/// <summary>
		/// The file actually served: either the caller's file or its temporary copy.
		/// </summary>
		virtual public System.IO.FileInfo ManagedFile
		{
			get
			{
				return managedFile;
			}			
		}
		
		private readonly System.IO.FileInfo managedFile;
		private readonly long fileLength;
		private System.IO.FileStream randomAccessFile;
		
		private int nextCallerID;
		private readonly HashMap callerMap = new HashMap();
		
		private class CallerData
		{
			internal long currentPosition;
			internal sbyte[] segmentBuffer;
		}
		
		public RemoteFileAgent(System.IO.FileInfo file, System.String extension, bool createTemporaryFile)
		{
			// Without a temporary copy the agent works directly on the caller's file, so writes
			// through it reach the original.
			if (!createTemporaryFile)
			{
				managedFile = file;
			}
			else
			{
                managedFile = TemporaryFile.newTemporaryFile(extension);
                // Overwrite is true because the new temporary file may already exist on disk; a
                // failed copy throws out of the constructor.
                System.IO.File.Copy(file.FullName, managedFile.FullName, true);
                
			}
			
			// Length of the managed file at construction; later changes to that file are not
			// reflected.
			fileLength = SupportClass.FileLength(managedFile);
		}
		
		/// <summary>Locally note that a particular caller is interested in transferring the bytes of this file.</summary>
		/// <remarks>
		/// Locally note that a particular caller is interested in transferring
		/// the bytes of this file.  Returns an identifier that can be used to
		/// retrieve individual segments.
		/// note :
		/// caller may well be on the same machine as the agent.  This can happen if you're
		/// doing development work in the server, for example.  The development machine has
		/// a domain that is server and client all at the same time, and if your code passes
		/// around net.RemoteFiles, the developer machine will have local (non-transferrred)
		/// RemoteFileAgent agents created.  However, as the code starts getting file bytes
		/// from the agents, and passes callIDs to the agent, because the caller and agent
		/// are in the same JVM, we'll see unexpected behaviour.
		/// </remarks>
		public virtual int beginTransfer()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		private static int MAX_SEGMENT_SIZE = 200000;
		
		
        //-----------------------------------------------------------------------------
		~RemoteFileAgent()
        //-----------------------------------------------------------------------------
		{
            // Finalizers must not throw, so close errors are swallowed; randomAccessFile is never
            // assigned in this class, so it stays null here.
            try
            {
                if (randomAccessFile != null)
                    randomAccessFile.Close();
            }
			catch (System.Exception)
            {
				// we're done anyway...
			}

		}

		/// <summary>
		/// Throws ObsoleteException before any argument is read, so nothing is written to
		/// isCompleteOut.
		/// </summary>
		public virtual sbyte[] getSegment(int callerID, int sequenceNumber, Out isCompleteOut)
		{
			throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
