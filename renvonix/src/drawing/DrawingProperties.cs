/*
 * Registers the sheet number and sheet scale as drawing properties, on top of the standard design
 * properties.
 */
using com.renvonix.engineering;

namespace com.renvonix.drawing;

public class DrawingProperties : StandardDesignProperties
{
	public DrawingProperties()
	{
		properties.add("ID_SHEET_NUMBER", new DrawingProperty("ID_SHEET_NUMBER", 1, 4));
		properties.add("ID_SHEET_SCALE", new DrawingProperty("ID_SHEET_SCALE", 1, 2));
	}
}
