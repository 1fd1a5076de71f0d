/*
 * Lets a drawing table be navigated and measured one cell at a time. Each cell links to its head
 * cell, its four neighbours and a set of related cells. It reports its size, padding, merged
 * borders and role (head, row or column label, data) and holds optional content. Merged borders
 * are described with the flags in ITableCellConstants, and content is read and copied through
 * ITableCellContent.
 */
using System.Collections.Generic;

using generics;
using com.renvonix.repository;
using com.renvonix.utils;
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	public interface ITableCell
	{
		ITableCell copy();

		/// <summary>
		/// Together with getRelatedCells, these links let a caller walk the table from any cell it
		/// holds.
		/// </summary>
		ITableCell getHeadCell();

		ITableCell getLeftCell();

		ITableCell getTopCell();

		ITableCell getRightCell();

		ITableCell getBottomCell();

		HashSet getRelatedCells();

		/**
		 * Cell padding which is used for aligning the content
		 * @return
		 */
		double getCellPadding();

		double getWidth();

		double getHeight();

		int getMergedBorders();

		bool isRightBorderMerged();

		bool isLeftBorderMerged();

		bool isTopBorderMerged();

		bool isBottomBorderMerged();

		bool isHeadCell();

		bool isRowLabelCell();

		bool isColumnLabelCell();

		bool isDataCell();

		bool isLabelCell();

		bool hasContent();
		
		ITableCellContent getContent();

		ExtentUV getExtents(IDrawingTable drgTable, bool includeMergedCells);
	}


	public struct ITableCellConstants
	{
		/**
		 * <----------+
		 *       ^
		 *       |
		 *      Top Right
		 *      
		 *      
		 *      Top left
		 *      <--------------+
		 *      |
		 *      v
		 *       
		 *      Bottom Left
		 */
		public const int TOP_LEFT = 0;

		/// <summary>
		/// The corner values 0 to 2 form a separate group from the border flags, and TOP_LEFT and
		/// NONE are both 0, so a bare int does not show which group is meant.
		/// </summary>
		public const int BOTTOM_LEFT = 1;

		public const int TOP_RIGHT = 2;

		/// <summary>
		/// The border flags are distinct powers of two, so they combine by OR: LEFT | TOP gives
		/// 0x5, and NONE sets no bits.
		/// </summary>
		public const int NONE = 0x0;

		public const int LEFT = 0x1;

		public const int RIGHT = 0x2;

		public const int TOP = 0x4;

		public const int BOTTOM = 0x8;
	}


	/// <summary>
	/// Content gives both its plain label string and a cached Text object, plus an int vertical
	/// alignment code.
	/// </summary>
	public interface ITableCellContent
	{
		ITableCellContent copy();

		Text getCachedText();

		int getVerticalAlignment();

		/***
		 * @return              -   Label that is passed as content.
		 */
		string getText();
	}

	/// <summary>
	/// A data cell adds links to its row label cell and column label cell.
	/// </summary>
	public interface ITableDataCell : ITableCell
	{
		ITableCell getRowLabelCell();

		ITableCell getColumnLabelCell();
	}
}
