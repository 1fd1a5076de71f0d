/*
 * Extends IRemoteMeshProducer with a source code, a file name, a numeric UID and a read-only
 * filter status, plus events for source and file-name changes. The companion struct defines source
 * values 0 and 1.
 */
namespace com.renvonix.design
{
	/// <summary>
	/// Top-level mesh producing feature, operation is file-based
	/// </summary>
	public interface IRemoteFileMeshProducer : IRemoteMeshProducer
	{
		long FilterStatus{ get; }
		int Source {get; set;}
		string FileName { get; set;}
		ulong UID { get; set;}
		event ValueChangedCallback sourceChanged;
		event ValueChangedCallback fileNameChanged;
	}

	public struct IRemoteFileMeshProducer_Fields
	{
		public static readonly int MESH_FROM_SCANNER = 0;
		public static readonly int MESH_FROM_FILE = 1;
	}

}
