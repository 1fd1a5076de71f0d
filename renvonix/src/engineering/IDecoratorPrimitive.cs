using com.renvonix.design;
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IDecoratorPrimitive : IPrimitive, IPlanarFigureProducer
	{
        // Thread Properties
		bool BendCenter { get; }
		bool ExternalThread { get; }
		bool InternalThread { get; }
		bool Intersection { get; }
		bool CenterFigure { get; }
		bool CenterLine { get; }
		bool CenterMark { get; }
		bool PCDCenterMark { get; }
		bool PCDCircle { get; }
		IDecoratorPrimitiveHolder DecoratorPrimitiveHolder { get; }
		
		
		
		/// <summary>
		/// The figure before clipping, which can differ from the displayed figure.
		/// </summary>
		FigureUV UnclippedFigure { get; } 
		 
		bool Overriden { get; }

		/// <summary>
		/// Returns an integer id for the given end point, for use with getExtension.
		/// </summary>
		int getEndPointIndicator( PointUV endPoint );
		/// <summary>
		/// By default the clipped end points are returned; pass false for the unclipped ones.
		/// </summary>
		Sequence getEndPoints( bool checkClipped = true );
		double getExtension( int endPointID ); 
		PointUV getCentroid();
		bool isVisible();
		/// <summary>
		/// Unlike the block primitive version, this takes no flag for new parameters.
		/// </summary>
		IDecoratorPrimitive getTransformedCopy( TransformUV transform ); 
        /// <summary>
        /// Checks if dynamic panel source physical rectangle primitive is bigger then the paneling rectangle is.
        /// If that's the case delete of the resize button must be disabled.
        /// </summary>
        /// <returns> returns true if it's safe to resize/delete the decorator</returns>
        bool canResizeDecorator();
	}
}
