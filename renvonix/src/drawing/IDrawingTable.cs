using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.objectspace.jgl;
using IHeaderPropertiesOwner = com.renvonix.design.IHeaderPropertiesOwner;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Provides access common to both types of drawing tables.
	/// 1. General Tables.
	/// 2. BOM Tables.
	/// </summary>
	public interface IDrawingTable : IHeaderPropertiesOwner, IRemote
	{
		/// <summary>
		/// Duplicates the target table.
		/// </summary>
		IDrawingTable copy();
		/// <summary>
		/// Retrieves the drawing table border type
		/// </summary>
		int getBorderType();

		/// <summary>
		/// Gets the extents of the drawing table.
		/// </summary>
		ExtentUV getExtents();

		/// <summary>
		/// Gets the extents of the drawing table including label cells (first row and first column) if present.
		/// </summary>
		ExtentUV getExtentsWithLabelCells();

		/// <summary>
		/// Gets the head cell of the drawing table
		/// </summary>
		ITableCell getHeadCell();

		/// <summary>
		/// Retrieves the total number of columns in the table.
		/// </summary>
		int getNoOfColumns();

		/// <summary>
		/// Retrieves the total number of rows in the table.
		/// </summary>
		int getNoOfRows();

		/// <summary>
		/// Gets the position of the drawing table
		/// </summary>
		PointUV getPosition();

		/// <summary>
		/// Retrieves the IDrawingSheet object to which this table belongs.
		/// </summary>
		IDrawingSheet getSheet();

		/// <summary>
		/// Retrieves the collection of table cells that make up the drawing table.
		/// </summary>
		Sequence getTableCells();

		/// <summary>
		/// Set the position of the drawing table on the sheet.
		/// </summary>
		void setPosition(PointUV position);

	}

	/// <summary>
	/// Constants for IDrawingTable.
	/// </summary>
	public struct IDrawingTableConstants
	{
		/// <summary>
		/// DEFAULT_ROW_HEIGHT is exactly half of DEFAULT_COLUMN_WIDTH (12.7 × 2 = 25.4), so a
		/// default cell is twice as wide as it is tall.
		/// </summary>
		public const double DEFAULT_ROW_HEIGHT = 12.7;
		public const double DEFAULT_COLUMN_WIDTH = 25.4;
		/// <summary>
		/// Insert positions take values 0 to 3. The row codes are 0 and 1 and the column codes are
		/// 2 and 3, so one int can tell both the axis and the side apart.
		/// </summary>
		public const int INSERT_ROW_ABOVE = 0;
		public const int INSERT_ROW_BELOW = 1;
		public const int INSERT_COLUMN_LEFT = 2;
		public const int INSERT_COLUMN_RIGHT = 3;

		/// <summary>
		/// These values start again at 0, so they overlap with the insert, border and size groups.
		/// Pass them only where this group is expected.
		/// </summary>
		public const int TOP_RIGHT = 0;
		public const int BOTTOM_LEFT = 1;
		public const int BOTTOM_RIGHT = 2;

		/// <summary>
		/// Border styles use 0 to 3. The table hands them back as a plain int from getBorderType,
		/// so nothing type-checks a value taken from another group.
		/// </summary>
		public const int ALL_REGULAR = 0;
		public const int ALL_THICK = 1;
		public const int BOUNDARY_THICK = 2;
		public const int HEADER_ROW_THICK = 3;

		/// <summary>
		/// Selects whether a size value is meant as a row height or a column width. 0 and 1 are
		/// also used by other groups here.
		/// </summary>
		public const int ROW_HEIGHT = 0;
		public const int COLUMN_WIDTH = 1;
	};
}
