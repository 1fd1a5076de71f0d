/*
 * Extends the flange profile source with an angle, an offset, and two center offsets in U and V.
 */
using com.renvonix.parametrics;
using com.renvonix.utils;

namespace com.renvonix.design
{
	public interface IOffsetAngleProfileProducer:ILoftedFlangeProfileProducer
	{
		IAngleParameter getAngle();
		IDoubleParameter getOffset();
		IDoubleParameter getCenterOffsetU();
		IDoubleParameter getCenterOffsetV();
	}
}
