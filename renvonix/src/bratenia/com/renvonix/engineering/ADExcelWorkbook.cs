/*
 * Wraps an NPOI workbook and its sheets, rows and cells, so spreadsheet files are read through a
 * few calls. A workbook is opened from a path, sheets are fetched by index, rows are listed per
 * sheet, and cells are read as strings. The zip library's process-wide code page is set on opening
 * and reset in clear, so clear must be called once reading is done.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using ICSharpCode.SharpZipLib.Zip;

namespace bratenia.com.renvonix.engineering
{
    public class ADExcelWorkbook
    {
        IWorkbook book;

        public ADExcelWorkbook(string filePath)
        {
            // Set before Create so the file's zip entry names are read with this code page. It is
            // a static setting shared by every zip read in the process.
            ZipStrings.CodePage = 65001;
            book = WorkbookFactory.Create(filePath);
        }

        public int NumberOfSheets
        {
            get { return book.NumberOfSheets; }
        }

        public ADEXCellSheet GetSheetAt(int i)
        {
            return new ADEXCellSheet(book.GetSheetAt(i));
        }

        public void clear()
        {
            // Closes the file, then restores the static code page; any other workbook still open
            // also sees this change.
            book.Close();
            ZipStrings.CodePage = 1200;
        }
    }
    public class ADExcelCell
    {
        ICell cell;
        public ADExcelCell(ICell cell)
        {
            this.cell = cell;
        }

        public int ColumnIndex
        {
            get { return cell.ColumnIndex; }
        }

        public bool ColumnHidden
        {
            // Asks the owning sheet, since hiding is recorded per column, not per cell.
            get { return cell.Sheet.IsColumnHidden(cell.ColumnIndex); }
        }

        public int RowIndex
        {
            get { return cell.RowIndex; }
        }

        public String StringCellValue
        {
            get { return cell.StringCellValue; }
        }

        public double NumericCellValue
        {
            get { return cell.NumericCellValue; }
        }

        /// <summary>
        /// Strings come back as is and numbers through double.ToString. Blank cells, cells of any
        /// other type and a null cell all give "".
        /// </summary>
        public String getCellValue()
        {
            if (cell != null)
            {
                if(cell.CellType == CellType.String)
                    return cell.StringCellValue;
                else if (cell.CellType == CellType.Numeric)
                    return cell.NumericCellValue.ToString();
                else if (cell.CellType == CellType.Blank)
                    return "";
            }
            return "";
        }

        /// <summary>
        /// Only numeric cells give a value: the number is printed and read back through
        /// ParseFraction. Every other cell, and a null one, gives "".
        /// </summary>
        public String getConvertedValue()
        {
            if(cell != null)
            {
                if(cell.CellType == CellType.Numeric)
                {
                    String stringValue = cell.NumericCellValue.ToString();
                    double value = ParseFraction(stringValue);
                    return value.ToString();
                }
            }
            return "";
        }

        public Boolean IsEmpty()
        {
            if (cell != null)
            {
                if (cell.CellType == CellType.Blank)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plain numbers parse directly. Otherwise "3/4" gives 0.75, and "1 1/2" splits into 1, 1
        /// and 2 to give 1.5. Anything else throws FormatException.
        /// </summary>
        private double ParseFraction(string fraction)
        {
            double value;
            if (double.TryParse(fraction, out value))
            {
                return value;
            }

            string[] parts = fraction.Split(new char[] { ' ', '/' });
            if ((parts.Length == 2 || parts.Length == 3) && int.TryParse(parts[0], out int num) && int.TryParse(parts[1], out int den))
            { 
                if (parts.Length == 2)
                    return (double)num / den;
                else if (int.TryParse(parts[2], out int den2))
                    return num + (double)den / den2;
            }

            throw new FormatException("Not a valid fraction.");
        }
    }

    public class ADExcelRow
    {
        IRow row;

        public ADExcelRow(IRow row)
        {
            this.row = row;
        }

        public int RowNum
        {
            get { return row.RowNum; }
        }

        public short LastCellNum
        {
            get { return row.LastCellNum; }
        }

        public bool? Hidden
        {
            get { return row.Hidden; }
        }

        public ADExcelCell GetCell(int cellNum)
        {
            // Gives null when the row has no cell at that index, so callers must check.
            return row.GetCell(cellNum) != null ? new ADExcelCell(row.GetCell(cellNum)) : null;
        }

        public Boolean isRowEmpty()
        {
            // A row with no cells at all also counts as empty, since All is true on an empty list.
            if (row.Cells.All(d => d.CellType == CellType.Blank))
            {
                return true;
            }
            return false;
        }
    }

    public class ADEXCellSheet
    {
        ISheet sheet;

        public ADEXCellSheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public String SheetName
        {
            get { return sheet.SheetName; }
        }

        /// <summary>
        /// The rows the sheet holds, in order, each wrapped; rows that were never written are
        /// left out.
        /// </summary>
        public global::com.objectspace.jgl.Sequence getRows()
        {
            global::com.objectspace.jgl.Sequence rows = new global::com.objectspace.jgl.Array();
            foreach (IRow row in sheet)
            {
                rows.add(new ADExcelRow(row));
            }
            return rows;
        }
    }
}
