namespace com.renvonix.engineering
{
	/// <summary>
	/// How cosmetic threads are drawn; the textured mode builds on the coloured mesh mode.
	/// </summary>
	public enum CosmeticThreadVisualizationMode
	{
		THREAD_VISUALIZATION_NO_MESH,

		/**
		 * Uses the LceEdge class to display cosmetic thread
		 * as a zero-width line edge with symbol text and color override
		 * 
		 */
		THREAD_VISUALIZATION_COLORED_MESH,

		/**
		 * Used with the THREAD_VISUALIZATION_COLORED_MESH. 
		 * Allows cosmetic threads to have their representation more comply with industry standards.
		 */
		THREAD_VISUALIZATION_TEXTURED_MESH
	}
}
