using com.renvonix.engineering;

namespace com.renvonix.drawing;

/// <summary>
/// Adds the sheet number and sheet scale to the standard design properties.
/// </summary>
public class DrawingProperties : StandardDesignProperties
{
	public DrawingProperties()
	{
		properties.add((object)"ID_SHEET_NUMBER", (object)new DrawingProperty("ID_SHEET_NUMBER", 1, 4));
		properties.add((object)"ID_SHEET_SCALE", (object)new DrawingProperty("ID_SHEET_SCALE", 1, 2));
	}
}
