/*
 * Maps cells of a thread-data spreadsheet to property descriptors. The constructor fills two
 * lookup tables: one for a block of series options and one for the columns of the thread record
 * table. Each descriptor carries a name, a tag, an initial value, a zero-based row and column, an
 * address string and, for the record table's external and internal columns, a geometry target.
 * getProperty takes a cell's row and column plus flags for which thread sides are wanted. Rows
 * from the record boundary onward are resolved by column; rows above it are resolved through the
 * options table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.renvonix.engineering
{
    public class ExcelThreadDataParser : IExcelDataParser
    {
        /// <summary>
        /// Text values for the geometry-target setting. The two single-side values are stored as
        /// the geometryTarget of the external and internal record columns registered below.
        /// </summary>
        public const String GEO_TARGETS_EXTERNAL = "External Only";
        public const String GEO_TARGETS_INTERNAL = "Internal Only";
        public const String GEO_TARGETS_EXTERNAL_AND_INTERNAL = "External + Internal";

        /// <summary>
        /// Labels of the series option rows. Each becomes an OptionsMap entry whose name and
        /// excelTag are both the label.
        /// </summary>
        public const String GEOMETRY_TARGETS = "Geometry Targets";

        public const String THREAD_SERIES_DISPLAY_NAME = "Thread Series Display Name";
        public const String THREAD_SERIES_UNITS = "Thread Series Units";
        public const String DISPLAY_THREAD_SERIES = "Display Thread Series";
        public const String DISPLAY_ORDER = "Display Order";
        public const String THREAD_DEFINITION_TYPE = "Thread Definition Type";

        // Thread Record Details
        public const String COL_FAVORITE = "Favorite (put Yes)";
        /// <summary>
        /// Header texts of the record columns that apply to both sides. These are registered at
        /// columns 0 to 6, with excelTag equal to the header.
        /// </summary>
        public const String COL_DISPLAY_IN_UI = "Display In UI";
        public const String COL_SIZE = "Size";
        public const String COL_SUFFIX = "Suffix";
        public const String COL_DESIGNATION = "Designation";
        public const String COL_CUSTOM_NAME = "Custom Name";
        public const String COL_TPI = "Threads Per Inch";

        // external
        public const String COL_EXTERNAL_CLASS = "External Class";
        /// <summary>
        /// External diameters come as Max/Min pairs for the major, pitch and minor diameter. They
        /// are registered at columns 9 to 14, after the external class at column 8.
        /// </summary>
        public const String COL_EX_MAJ_DIA_MAX = "External Major Diameter Max";
        public const String COL_EX_MAJ_DIA_MIN = "External Major Diameter Min";
        public const String COL_EX_PITCH_DIA_MAX = "External Pitch Diameter Max";
        public const String COL_EX_PITCH_DIA_MIN = "External Pitch Diameter Min";
        public const String COL_EX_MIN_DIA_MAX = "External Minor Diameter Max";
        public const String COL_EX_MIN_DIA_MIN = "External Minor Diameter Min";

        // internal 
        public const String COL_INTERNAL_CLASS = "Internal Class";
        /// <summary>
        /// Internal diameters follow the same Max/Min pattern at columns 17 to 22. Tap drill,
        /// thread depth and runouts take columns 23 to 25, all tagged with the internal target.
        /// </summary>
        public const String COL_IN_MAJ_DIA_MAX = "Internal Major Diameter Max";
        public const String COL_IN_MAJ_DIA_MIN = "Internal Major Diameter Min";
        public const String COL_IN_PITCH_DIA_MAX = "Internal Pitch Diameter Max";
        public const String COL_IN_PITCH_DIA_MIN = "Internal Pitch Diameter Min";
        public const String COL_IN_MIN_DIA_MAX = "Internal Minor Diameter Max";
        public const String COL_IN_MIN_DIA_MIN = "Internal Minor Diameter Min";
        public const String COL_TAP_DRILL = "Tap Drill";
        public const String COL_THREAD_DEPTH = "Thread Depth";
        public const String COL_RUNOUTS = "Runouts";

        /// <summary>
        /// PropertyMap is keyed by the zero-based column of the record table. OptionsMap is keyed
        /// by the zero-based row of the options block. Both are filled only by registerProperty.
        /// </summary>
        private com.objectspace.jgl.HashMap PropertyMap = new com.objectspace.jgl.HashMap();
        private com.objectspace.jgl.HashMap OptionsMap = new com.objectspace.jgl.HashMap();

        /// <summary>
        /// getProperty finds nothing until registerProperty has filled the maps, so the constructor
        /// runs it first.
        /// </summary>
        public ExcelThreadDataParser()
        {
            registerProperty();
        }
        /// <summary>
        /// Option entries occupy rows 0 to 5, all at column 4. Record entries share header row 7
        /// and are keyed by their column. Columns 7 and 15 get no entry, so lookups there return
        /// null. The address strings are stored as written and are not derived from the indices.
        /// </summary>
        public void registerProperty()
        {
            ExcelThreadProperty property = new ExcelThreadProperty();
            // The arguments are name, excelTag, initial value (empty), row, column and address.
            // This six-argument overload stores an empty geometry target.
            property.addProperty(THREAD_SERIES_DISPLAY_NAME, THREAD_SERIES_DISPLAY_NAME, "", 0, 4, "A1");
            OptionsMap.add(0, property);

            property = new ExcelThreadProperty();
            property.addProperty(THREAD_SERIES_UNITS, THREAD_SERIES_UNITS, "", 1, 4, "A2");
            OptionsMap.add(1, property);

            property = new ExcelThreadProperty();
            property.addProperty(DISPLAY_THREAD_SERIES, DISPLAY_THREAD_SERIES, "", 2, 4, "A3");
            OptionsMap.add(2, property);

            property = new ExcelThreadProperty();
            property.addProperty(DISPLAY_ORDER, DISPLAY_ORDER, "", 3, 4, "A4");
            OptionsMap.add(3, property);

            property = new ExcelThreadProperty();
            property.addProperty(GEOMETRY_TARGETS, GEOMETRY_TARGETS, "", 4, 4, "A5");
            OptionsMap.add(4, property);

            property = new ExcelThreadProperty();
            property.addProperty(THREAD_DEFINITION_TYPE, THREAD_DEFINITION_TYPE, "", 5, 4, "A6");
            OptionsMap.add(5, property);

            // Row 7 is the zero-based header row of the record table. The addresses A8 to Z8 give
            // the same row in one-based spreadsheet notation.
            int row = 7;

            property = new ExcelThreadProperty();
            property.addProperty(COL_FAVORITE, COL_FAVORITE, "", row, 0, "A8");
            PropertyMap.add(0, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_DISPLAY_IN_UI, COL_DISPLAY_IN_UI, "", row, 1, "B8");
            PropertyMap.add(1, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_SIZE, COL_SIZE, "", row, 2, "C8");
            PropertyMap.add(2, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_SUFFIX, COL_SUFFIX, "", row, 3, "D8");
            PropertyMap.add(3, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_DESIGNATION, COL_DESIGNATION, "", row, 4, "E8");
            PropertyMap.add(4, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_CUSTOM_NAME, COL_CUSTOM_NAME, "", row, 5, "F8");
            PropertyMap.add(5, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_TPI, COL_TPI, "", row, 6, "G8");
            PropertyMap.add(6, property);

            //External
            property = new ExcelThreadProperty();
            // From here on, the seven-argument overload records the side each column belongs to.
            // The excelTag is only "Class", "Max" or "Min", so the full column name survives only
            // in propertyName.
            property.addProperty(COL_EXTERNAL_CLASS, "Class", "", row, 8, "I8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(8, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_MAJ_DIA_MAX, "Max", "", row, 9, "J8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(9, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_MAJ_DIA_MIN, "Min", "", row, 10, "K8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(10, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_PITCH_DIA_MAX, "Max", "", row, 11, "L8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(11, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_PITCH_DIA_MIN, "Min", "", row, 12, "M8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(12, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_MIN_DIA_MAX, "Max", "", row, 13, "N8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(13, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_EX_MIN_DIA_MIN, "Min", "", row, 14, "O8", GEO_TARGETS_EXTERNAL);
            PropertyMap.add(14, property);

            //intenal

            property = new ExcelThreadProperty();
            property.addProperty(COL_INTERNAL_CLASS, "Class", "", row, 16, "Q8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(16, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_MAJ_DIA_MAX, "Max", "", row, 17, "R8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(17, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_MAJ_DIA_MIN, "Min", "", row, 18, "S8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(18, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_PITCH_DIA_MAX, "Max", "", row, 19, "T8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(19, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_PITCH_DIA_MIN, "Min", "", row, 20, "U8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(20, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_MIN_DIA_MAX, "Max", "", row, 21, "V8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(21, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_IN_MIN_DIA_MIN, "Min", "", row, 22, "W8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(22, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_TAP_DRILL, COL_TAP_DRILL, "", row, 23, "X8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(23, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_THREAD_DEPTH, COL_THREAD_DEPTH, "", row, 24, "Y8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(24, property);

            property = new ExcelThreadProperty();
            property.addProperty(COL_RUNOUTS, COL_RUNOUTS, "", row, 25, "Z8", GEO_TARGETS_INTERNAL);
            PropertyMap.add(25, property);
        }

        /// <summary>
        /// Returns the registered descriptor for a cell, or null. For rows from 8 upward, a column
        /// in an external or internal range is returned only when the matching flag is true. Other
        /// columns are returned unconditionally if registered. For example, (10, 9, false, true)
        /// yields External Major Diameter Max, while (10, 9, true, false) yields null.
        /// </summary>
        public ExcelThreadProperty getProperty(int rowIndex, int columnIndex, bool isInternal, bool isExternal)
        {
            ExcelThreadProperty property = null;
            // Rows 6 and 7 fall into the options branch, but OptionsMap has no entry for them, so
            // they return null.
            if (rowIndex >= getThreadRecordRowIndex())
            {
                // The ranges 8–14 and 16–25 match exactly the columns registered with the external
                // and internal targets.
                if (columnIndex >= 8 && columnIndex <= 14) // contains the External data
                {
                    if (isExternal)
                        property = getproperty(columnIndex);
                }
                else if (columnIndex >= 16 && columnIndex <= 25) // contains the internal data
                {
                    if (isInternal)
                        property = getproperty(columnIndex);
                }
                else // contains the favorite , display in ui , size , suffix designation , custom name and tpi
                    property = getproperty(columnIndex);
            }
            else
            {
                // The row selects the option and the column must also equal its stored column,
                // which is 4 for every option. So (4, 4, …) returns Geometry Targets and (4, 3, …)
                // returns null.
                Object prop = OptionsMap.get(rowIndex);
                if (prop != null)
                {
                    property = (ExcelThreadProperty)prop;
                    if (property.columnIndex != columnIndex)
                        property = null;
                }
            }
            return property;
        }
        /// <summary>
        /// Looks up a record column in PropertyMap and casts the result. It yields null for
        /// unregistered columns such as 7, 15 or anything above 25.
        /// </summary>
        private ExcelThreadProperty getproperty(int columnIndex)
        {
            ExcelThreadProperty property = null;
            Object o = PropertyMap.get(columnIndex);
            if (o != null)
                property = (ExcelThreadProperty)o;
            return property;
        }
        /// <summary>
        /// First row treated as thread record data by getProperty's &gt;= test. It is one past
        /// header row 7.
        /// </summary>
        public int getThreadRecordRowIndex()
        {
            return 8;
        }
    }
    public class ExcelThreadProperty
    {
        public String propertyName;
        public String propertyValue;
        public int rowIndex;
        public int columnIndex;
        public String address;
        public String geometryTarget;
        public String excelTag;

        public void addProperty(String propertName, String excelTag, String propertyValue, int rIndex, int cIndex, String address)
        {
            addProperty(propertName, excelTag, propertyValue, rIndex, cIndex, address, "");
        }
        public void addProperty(String propertName, String excelTag, String propertyValue, int rIndex, int cIndex, String address, String geometryTarget)
        {
            this.propertyName = propertName;
            this.propertyValue = propertyValue;
            this.rowIndex = rIndex;
            this.columnIndex = cIndex;
            this.address = address;
            this.geometryTarget = geometryTarget;
            this.excelTag = excelTag;
        }
    }
}
