/*
 * One thread series as the reader records it: a display name, the raw Display Order option text
 * and a sheet id, which the reader always passes as -1. sortThreadSeries orders series by the
 * parsed DisplayOrder.
 */
using System;
using com.renvonix.engineering;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
    /// <summary> Container for thread series info
    /// </summary>
    public class ADThreadSeries
    {
        /// <summary>
        /// TryParse leaves order at 0 for null, blank or non-numeric text, so "abc" and a missing
        /// order both sort like an explicit "0"; "3" gives 3.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                int order = 0;
                try
                {
                    Int32.TryParse(displayOrder,out order);
                }
                catch (Exception)
                {
                }
                return order;
            }
        }
        public string SeriesName
        {
            get
            {
                return name;
            }
        }
        public int SheetID 
        {
            get
            {
                return sheetId;
            }
        }

        //for workbook
        public const string SHEET_OPTIONS_KEY = "OptionsMap";
        /// <summary>
        /// These equal the literal keys "OptionsMap" and "PropertiesMap" that ExcelThreadReader
        /// uses in each per-series entry of WorkbookMap.
        /// </summary>
        public const string SHEET_PROPERTIES_KEY = "PropertiesMap";


        //=================================================================
        private string displayOrder = null;
        private System.String name = "";
        private System.Int32 sheetId = -1;

        public ADThreadSeries(System.Int32 sheetId, System.String displayOrder, System.String name)
        {
            this.displayOrder = displayOrder;
            this.name = name;
            this.sheetId = sheetId;
        }
    }
}
