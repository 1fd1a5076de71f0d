/*
 * Static helpers that measure drawing table cells and find a cell's corner relative to the table
 * head. Optional resize data is a sequence of Pairs keyed by label cell, whose VectorUV adds its u
 * to width and its v to height. Data cells take extra width from their column label and extra
 * height from their row label. getOffset walks left or up through neighbouring cells, summing
 * these adjusted sizes until it reaches the label or head cell, and it negates V for cells below
 * the header row.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.drawing;

public class DrawingTableHelper
{
	/// <summary>
	/// Private, so the class is used only through its static methods.
	/// </summary>
	private DrawingTableHelper()
	{
	}

	public static double getHeight(ITableCell tableCell)
	{
		return getHeight(tableCell, null);
	}

	/// <summary>
	/// Extra height is looked up on the cell's row label cell, or on the cell itself when it is
	/// not an ITableDataCell. Only the first matching entry counts, and with no match the
	/// extra is zero.
	/// </summary>
	public static double getHeight(ITableCell tableCell, Sequence resizeTableCellData)
	{
		double extraHeight = 0.0;
		if (resizeTableCellData != null)
		{
			ITableCell rowLabelCell = (tableCell is ITableDataCell) ? ((ITableDataCell)tableCell).getRowLabelCell() : tableCell;
			ForwardIterator iterator = resizeTableCellData.start();
			while (!iterator.atEnd())
			{
				Pair entry = (Pair)iterator.nextElement();
				if (entry.first == rowLabelCell)
				{
					extraHeight = ((VectorUV)entry.second).v;
					break;
				}
			}
		}
		return tableCell.getHeight() + extraHeight;
	}

	public static VectorUV getOffset(IDrawingTable drgTable, ITableCell tableCell, int corner)
	{
		return getOffset(drgTable, tableCell, corner, null);
	}

	/// <summary>
	/// A cell that is none of head, row label, column label or data cell returns (0,0).
	/// </summary>
	public static VectorUV getOffset(IDrawingTable drgTable, ITableCell tableCell, int corner, Sequence resizeTableCellData)
	{
		double offsetU = 0.0;
		double offsetV = 0.0;
		if (tableCell.isHeadCell())
		{
			// The head cell reaches back by its own width; V is zero for corner 1 and the cell
			// height for any other corner.
			offsetU = -getWidth(tableCell, resizeTableCellData);
			offsetV = ((corner == 1) ? 0.0 : getHeight(tableCell, resizeTableCellData));
		}
		else if (tableCell.isRowLabelCell())
		{
			// Heights of the cells above this label, down to but not including the head cell, are
			// summed; the walk expects that moving up eventually reaches the head cell.
			ITableCell cell = tableCell.getTopCell();
			ITableCell headCell;
			for (headCell = tableCell.getHeadCell(); cell != headCell; cell = cell.getTopCell())
			{
				offsetV += getHeight(cell, resizeTableCellData);
			}
			if (corner == 1)
			{
				offsetV += getHeight(tableCell, resizeTableCellData);
			}
			// U is zero for corner 2 and minus the width otherwise, and V is negated so the offset
			// points down.
			offsetU = ((corner == 2) ? 0.0 : (-getWidth(tableCell, resizeTableCellData)));
			offsetV = -offsetV;
		}
		else if (tableCell.isColumnLabelCell())
		{
			// Widths of the cells left of this label, up to but not including the head cell, are
			// summed; corner 2 also adds the label's own width.
			ITableCell cell = tableCell.getLeftCell();
			ITableCell headCell2;
			for (headCell2 = tableCell.getHeadCell(); cell != headCell2; cell = cell.getLeftCell())
			{
				offsetU += getWidth(cell, resizeTableCellData);
			}
			if (corner == 2)
			{
				offsetU += getWidth(tableCell, resizeTableCellData);
			}
			offsetV = ((corner == 1) ? 0.0 : getHeight(tableCell, resizeTableCellData));
		}
		else if (tableCell.isDataCell())
		{
			// U sums widths leftward up to the row label and V sums heights upward up to the
			// column label, neither label included. For example, left neighbours 10 and 15 wide
			// with corner 2 on a 20-wide cell give U = 45.
			ITableCell rowLabelCell = ((ITableDataCell)tableCell).getRowLabelCell();
			ITableCell columnLabelCell = ((ITableDataCell)tableCell).getColumnLabelCell();
			ITableCell leftCell = tableCell.getLeftCell();
			ITableCell topCell = tableCell.getTopCell();
			while (leftCell != rowLabelCell)
			{
				offsetU += getWidth(leftCell, resizeTableCellData);
				leftCell = leftCell.getLeftCell();
			}
			if (corner == 2)
			{
				offsetU += getWidth(tableCell, resizeTableCellData);
			}
			while (topCell != columnLabelCell)
			{
				offsetV += getHeight(topCell, resizeTableCellData);
				topCell = topCell.getTopCell();
			}
			if (corner == 1)
			{
				offsetV += getHeight(tableCell, resizeTableCellData);
			}
			offsetV = -offsetV;
		}
		return new VectorUV(offsetU, offsetV);
	}

	public static double getWidth(ITableCell tableCell)
	{
		return getWidth(tableCell, null);
	}

	public static double getWidth(ITableCell tableCell, Sequence resizeTableCellData)
	{
		double extraWidth = 0.0;
		if (resizeTableCellData != null)
		{
			// Mirrors getHeight: data cells look up their column label, other cells look up
			// themselves, and the u of the first matching entry is added.
			ITableCell columnLabelCell = (tableCell is ITableDataCell) ? ((ITableDataCell)tableCell).getColumnLabelCell() : tableCell;
			ForwardIterator iterator = resizeTableCellData.start();
			while (!iterator.atEnd())
			{
				Pair entry = (Pair)iterator.nextElement();
				if (entry.first == columnLabelCell)
				{
					extraWidth = ((VectorUV)entry.second).u;
					break;
				}
			}
		}
		return tableCell.getWidth() + extraWidth;
	}
}
