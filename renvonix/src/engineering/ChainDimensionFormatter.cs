/*
 * Lines up the text of each dependent dimension with the base dimension's text by projecting each
 * dependent's text point onto a line through the base text point, parallel to that dependent's own
 * dimension line.
 */
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering;

public class ChainDimensionFormatter : DimensionFormatter
{
	//#################################  Methods  ###################################
	public override void formatDimensions()
	{
		PointUV alignmentPoint = BaseDimensionProducer.BaseDimension.getDimension().TextPoint;
		// nextElement advances the iterator, so the loop needs no step clause.
		for (ForwardIterator iter = ((Container)DependentDimensionProducers).start(); !iter.atEnd(); )
		{
			((IDimensionProducer)iter.nextElement()).BaseDimension.getDimension().alignTextPointThroughPoint(alignmentPoint);
		}
	}
}
