/*
 * Key names of the sheet number and sheet scale drawing properties.
 */
using com.renvonix.engineering;

namespace com.renvonix.drawing;

public class IDrawingProperties : IEngineeringProperties
{
	public const string ID_SHEET_NUMBER = "ID_SHEET_NUMBER";

	public const string ID_SHEET_SCALE = "ID_SHEET_SCALE";
}
