using com.renvonix.design;
using com.renvonix.parametrics;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface that specifies how a primitive is related to a text figure primitive.</summary>
	public interface ITextPrimitive : IBlockParameterOwningPrimitive, IBlockPrimitive, IPrimitive, IBlockComponent, IRemote,
			IHeaderPropertiesOwner, IPlanarFigureProducer
	{
		/// <summary>
		/// Each text layout value is a separate parameter, so it can be driven by equations like
		/// any other parameter.
		/// </summary>
		IAngleParameter getTextAngleParam();
		IDoubleParameter getCharHeightParam();
		IDoubleParameter getLineSpacingParam();
		IDoubleParameter getPathStartAtPercentParam();
		IDoubleParameter getCharacterSpacingParam();
		IDoubleParameter getCharPathOffsetParam();
		TextFigureUV getTextFigure();
		PointUV getTextLocationPoint();
	} // ITextPrimitive
} // com.renvonix.engineering
