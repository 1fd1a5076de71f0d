/*
 * Holds the constants for BOM tables: line-style flags, layout defaults in millimetres, default
 * font colours, a workspace key, placeholder values and one shared auto-fit row marker.
 */
using com.renvonix.engineering;
using com.renvonix.utils;

namespace com.renvonix.BOM
{
    /// <summary>
    /// Constant data used by BOM implementation.
    /// </summary>
    public class IBOMTableConstants : IEngineeringProperties
    {
        public const int BOM_WITH_NO_LINES = 0x00000000;
        public const int BOM_WITH_ROW_LINES = 0x00000001;
        public const int BOM_WITH_COLUMN_LINES = 0x00000002;
        /// <summary>
        /// Row and column lines together, the bitwise OR of the two flags above.
        /// </summary>
        public const int BOM_WITH_ROW_COLUMN_LINES = 0x00000003;

        /// <summary>
        /// Keeps the low eight bits of a style value, where the line flags sit.
        /// </summary>
        public const int BOM_TABLE_STYLE_MASK = 0x000000FF;

        public const string ID_ITEM_NUMBER = "ID_E6E51E08_2427_446C_968B_26372EA765C4";
        public const double DEFAULT_ROW_HEIGHT_MM = 6.25;
        public const double DEFAULT_COLUMN_WIDTH_MM = 25.0;
        public const double DEFAULT_MAX_COLUMN_WIDTH_MM = 40.0;

        public const int DEFAULT_HEADER_FONT_COLOR = -16777216;
        public const int DEFAULT_DATA_FONT_COLOR = -16777216;

        public const string BOM_PROPERIES_KEY = "Bill of Materials Workspace";
        public const string BOM_ZERO_QUANTITY = "0";
        public const int UNSPECIFIED = -1;
    }

    /// <summary>
    /// IBOMTableSession implementation use.
    /// </summary>

    public struct IBOMTableSession_Fields
	{
		public static readonly ObservationAdjective AUTOFIT_ROW;
		
		/// <summary>
		/// The static constructor creates AUTOFIT_ROW once, so every user sees the same instance.
		/// </summary>
		static IBOMTableSession_Fields()
		{
			AUTOFIT_ROW = new ObservationAdjective();
		}
	}
}
