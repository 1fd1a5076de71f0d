using System.IO;

namespace com.renvonix.utils
{

	using LRuntimeException = com.renvonix.executive.locale.LRuntimeException;

	/// <summary>
	/// Runtime exception that carries the file involved and passes its full path as the argument of
	/// the localized message key. A null file throws while the exception is being built.
	/// </summary>
	public class SharingViolationException : LRuntimeException
	{
		public readonly FileInfo file;

		public SharingViolationException(FileInfo file) : base("CORE_THE_FILE_IS", file.FullName)
		{
			this.file = file;
		}
	}

}
