/*
 * Describes a topology operation for an imported file, with its options, its report, and whether
 * that report can be shown.
 */
using com.renvonix.topology;
using com.renvonix.engineering;

namespace com.renvonix.design
{
	public interface IImportFileOperation:ITopologyOperation
	{
		ImportFileOperationOptions ImportFileOperationOptions
		{
			get;
		}

		ImportFileOperationReport ImportFileOperationReport
		{
			get;
		}

		bool importFileReportShowable();

		/// <summary>
		/// No member of this interface turns showing back on once it is switched off.
		/// </summary>
		void setImportFileReportUnshownable();
	}

	public struct IImportFileOperation_Fields
	{
		public const int STITCH_TO_SOLID   = 0;
		public const int UNSTITCH_FACES    = 1;
		public const int STITCH_NONE       = 2;
	}
}
