/*
 * Bundles the settings for one file download (source URL, target directory, progress callback, and
 * flags for cache use, downloading and certificate errors) in internal fields that other classes
 * in the assembly read directly.
 */
using System.IO;


using com.renvonix.net.transport;
using com.renvonix.utils;

namespace com.renvonix.net {
	public sealed class NetFileDownloadRequest {
		internal string url;
		internal FileInfo downloadDirectory;
		internal INetDownloadProgress progressCallBack;
		internal bool useCachedFile;
		internal bool downloadFile;
		internal bool ignoreCertificateErrors;

		/// <summary>
		/// Is public, because this written by another class
		/// </summary>
		public NetFileDownloadRequest(string url, string downloadDirectoryLocation, INetDownloadProgress progressCallBack, bool useCachedFile, bool downloadFile, bool ignoreCertificateErrors) {
			throw new ObsoleteException();
		}
	}
}
