/*
 * Engineering property for drawings that adds nothing beyond the base constructor.
 */
using com.renvonix.engineering;

namespace com.renvonix.drawing;

public class DrawingProperty : EngineeringProperty
{
	public DrawingProperty(string uniqueID, int dataType, int propertyType)
		: base(uniqueID, dataType, propertyType)
	{
	}
}
