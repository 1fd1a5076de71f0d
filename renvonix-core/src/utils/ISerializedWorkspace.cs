/*
 * Declares a remotely callable workspace with property lookup by key, a Profile, a backing storage
 * file and a write-only file callback.
 */
using System.IO;

using com.renvonix.net;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for ISerializedWorkspace.
	/// </summary>
	public interface ISerializedWorkspace : IRemote
	{
		object getProperty (string key);

		Profile Properties { get; }

		FileInfo StorageFile { get; }
		IRemoteFileCallback Callback { set; }
	}
}
