/*
 * Holds where a workspace is stored (a RemoteFile) and its Profile properties. The FileInfo
 * constructor wraps the file in a RemoteFile. The Properties getter returns a clone, while
 * setProperty writes into the shared profile. StorageFile resolves the remote file using whatever
 * callback was last set through Callback.
 */
using System;
using System.IO;

namespace com.renvonix.utils
{

	using RemoteFile = com.renvonix.net.RemoteFile;
	using IRemote = com.renvonix.net.IRemote;
	using IRemoteFileCallback = com.renvonix.net.IRemoteFileCallback;

	[Serializable]
	public class SerializedWorkspace : ISerializedWorkspace, IRemote
	{
		internal const long serialVersionUID = 6694475988756502501L;

		private readonly Profile properties;
		private readonly RemoteFile remoteStorageFile;
		private CompressedByteArray compressedWorkspaceBlob;
		private IRemoteFileCallback callback;

		public SerializedWorkspace(RemoteFile remoteStorageFile, Profile properties)
		{
			this.remoteStorageFile = remoteStorageFile;
			this.properties = properties;
		}

		public SerializedWorkspace(FileInfo storageFile, Profile properties) : this(new RemoteFile(storageFile), properties)
		{
		}

		public virtual object getProperty(string key)
		{
			try
			{
				// Any exception during lookup gives null, so null can mean either a missing key or
				// a failed lookup.
				return properties.getValue(key);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public virtual Profile Properties
		{
			get
			{
				// Returns a clone, so changes to the result do not reach this workspace.
				// setProperty is the way to change it.
				return (Profile)properties.Clone();
			}
		}

		public virtual IRemoteFileCallback Callback
		{
			set
			{
				callback = value;
			}
		}

		public virtual FileInfo StorageFile
		{
			get
			{
				if (remoteStorageFile != null)
				{
					// The callback may still be null if Callback was never set. It is passed on as
					// it is.
					return remoteStorageFile.getFile(callback);
				}
				return null;
			}
		}

		public virtual CompressedByteArray CompressedWorkspaceBlob
		{
			get
			{
				return compressedWorkspaceBlob;
			}
		}

		public virtual RemoteFile RemoteStorageFile
		{
			get
			{
				return remoteStorageFile;
			}
		}

		public virtual void setProperty(string key, object value)
		{
			properties.setValue(key, value);
		}
	}

}
