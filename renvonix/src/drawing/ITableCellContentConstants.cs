/*
 * Shared defaults for table cell text: a 1.25 font description, black colour and two alignment
 * codes.
 */
using System.Drawing;
using com.renvonix.utils;

namespace com.renvonix.drawing;

public struct ITableCellContentConstants
{
	public static readonly FontDescription fontDesc = new FontDescription(1.25f);

	public static readonly Color fontColor = Color.Black;

	public static readonly int horzAlignment = 2;

	public static readonly int vertAlignment = 32;
}
