/*
 * Combines the boolean, sketch, thin, draft-angle and boundary-condition producer contracts for an
 * extrude, and adds a default dimension style and a flag for whether the draft angle is valid.
 */
using com.renvonix.net;
using com.renvonix.engineering;

namespace com.renvonix.design
{
	public interface IExtrudeSketchProducer:IBooleanProducer,IDesignSketchProducer,IThinProducer,
						IDraftAngleProducer,IBoundaryConditionProducer
	{
		DimensionStyle DefaultDimensionStyle
		{
			get;
		}

		bool DraftAngleValid
		{
			get;
		}
	}
}
