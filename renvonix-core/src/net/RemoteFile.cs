namespace com.renvonix.net
{
	using System;
	using System.IO;
	using System.Security;
	using Out = com.renvonix.net.Out;
	using TemporaryFile = com.renvonix.utils.TemporaryFile;
	using System.Runtime.Serialization;
	/// <summary>RemoteFile is a serializable File handle for transferring a File Object from one machine to another across the Net</summary>
	[Serializable]
    public class RemoteFile : ISerializable
    {
        /// <summary>
        /// Checksum, Agent and Size all throw; the sizes stored at construction are reachable only
        /// inside this class.
        /// </summary>
        public virtual long Checksum
        {
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

        public virtual IRemoteFileAgent Agent
        {
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

        public virtual long Size
        {
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		/// <summary>the actual path of the target file this remoteFile refers to</summary>
		public readonly System.String sourceName;
		/// <summary>
		/// Versioning constant; serialization itself goes through ISerializable, whose members
		/// throw here.
		/// </summary>
		private const long serialVersionUID = 1L;
		
		private IRemoteFileAgent remoteFileAgent;
		private System.String extension;
		private long fileSize;
		private long checksum;
		/// <summary>
		/// Key names for SerializationInfo entries; they are not used by any shown member, since
		/// GetObjectData and the deserialization constructor throw.
		/// </summary>
		private const System.String SERIALIZATION_ID_EXTENSION = "Extension";
		private const System.String SERIALIZATION_ID_FILE_SIZE = "FileSize";
		private const System.String SERIALIZATION_ID_CHECKSUM = "Checksum";
		private const System.String SERIALIZATION_ID_BYTES_BASE = "RemoteFileBytes";
		
		/// <summary>
		/// Not serialized; a deserialized copy could not get a file from here, since the
		/// deserialization constructor throws.
		/// </summary>
		[NonSerialized()]
		private System.IO.FileInfo file;
		
		/// <summary>Creates a RemoteFile for the given file using a temporary file as a backing store</summary>
		public RemoteFile(System.IO.FileInfo file):this(file, true, false)
		{
		}
		
		/// <summary>Creates a RemoteFile for the given file, optionally backed by a temporary copy
		/// and optionally preserving the file's extension.
		/// </summary>
		public RemoteFile(System.IO.FileInfo file, bool createTemporaryFile, bool preserveExtension)
		{
			// Preconditions:
			//
			// - the file argument represents a file on our filesystem which we are going to
			//   share using remote file
			//
			// Postconditions:
			//
			// The client can modify the contents of the file returned by getFile, and the
			// modifications affect the original file if createTemporaryFile is false.
			// The default case does not propagate changes to the original file.
			//
			RemoteFileAgent agent;
			System.String fileName;
			int nameLength;
			int extensionIndex;
			
			// - create the agent first since we need to ask it where the file is located (we create the
			//   file when we create the agent)
			//
			
			if (preserveExtension)
			{
				fileName = file.Name;
				nameLength = fileName.Length;
				// extract alleged extension from file name subsequent to last
				// period, if it exists
				extensionIndex = fileName.LastIndexOf('.');
				// extensionIndex can never equal nameLength, so a name ending in "." still gets
				// "." as its extension; for "plan.dwg" the extension is ".dwg" and includes the
				// dot.
				if (extensionIndex >= 0 && extensionIndex != nameLength)
				{
					extension = fileName.Substring(extensionIndex, (fileName.Length) - (extensionIndex));
				}
			}
			// When preserveExtension is false or the name has no period, extension stays null and
			// the agent gets a null extension.
			agent = new RemoteFileAgent(file, extension, createTemporaryFile);
			// With a temporary copy this refers to the copy, not the source, so edits through
			// getFile leave the original untouched.
			this.file = agent.ManagedFile;
			// Measured on the source file, not the managed copy; the two match only if the source
			// does not change during the copy.
			this.fileSize = SupportClass.FileLength(file);
			
			this.remoteFileAgent = agent;
			// Set last, so sourceName always holds the full path of the source even when the
			// managed file is a temporary copy.
			this.sourceName = file.FullName;
		}
		
		// DESERIALIZATION CONSTRUCTOR
		protected internal RemoteFile(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context):base()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public virtual void  GetObjectData(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Provides local acess for the file shared using RemoteFile.  This method should correctly return information
		/// about the actual file that is being shared.
		/// If you don't specify the preserveExtension argument, the resulting return file will have no extension.
		/// </summary>
		public virtual System.IO.FileInfo getFile()
		{
			// Delegates with a null callback, which the overload ignores.
			return getFile(null);
		}
		
		/// <summary>
		/// Provides local acess for the file shared using RemoteFile.  The
		/// IRemoteFileCallback argument is not used.
		/// </summary>
		public virtual System.IO.FileInfo getFile(IRemoteFileCallback callback)
		{
			// Returns the same FileInfo on every call; any caching of its state follows FileInfo's
			// own rules.
			return file;
		}
		
		private static int BLOCK_SIZE = (1024);
	}
}
