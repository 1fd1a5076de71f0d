/*
 * 2D B-spline figure exposing its spline, reference points and a DefinitionMethod code. The
 * companion constants 0 and 1 name two definition methods.
 */
namespace com.renvonix.constraint{
	public struct IReferenceBSplineCurveUV_Fields{
		public const int SPLINE_CP_VECTORS=0;
		public const int SPLINE_INTERP_G_NODES=1;
	}

	public interface IReferenceBSplineCurveUV:IReferenceFigureUV{
		geometry.BSplineCurveUV getBSpline();
		int DefinitionMethod{get;}
		objectspace.jgl.Sequence ReferencePoints{get;}
	} // IReferenceBSplineCurveUV
} // com.renvonix.constraint
