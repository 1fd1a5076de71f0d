/*
 * Declares the contract for an edge of a solid's topology: its curve, end points and vertices,
 * shape flags such as straight or elliptic, and per-face coedge queries keyed by a native face
 * handle. Several positions and axes come in two forms, with and without the body transform.
 * Parameter queries map between curve parameters and points. B-spline data, extents and
 * intersection results come back through caller-supplied arrays or holders rather than return
 * values.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.utils;

	public interface IEdge : ITopologyObject, IGeometrySource, IFaceSource, IAxisProducerXYZ, IHandleMeshProducer
	{
		ICurve Curve {get;}

		Sequence EdgeReferences {get;}

		SeamData AllSeamEdges {get;}
		/// <summary>
		/// Each WithOutBodyTransf property sits beside a plain one, so callers choose whether the
		/// body transform is applied.
		/// </summary>
		PointXYZ EndPointWithOutBodyTransf {get;}
		PointXYZ EndPoint {get;}
		PointXYZ StartPointWithOutBodyTransf {get;}
		PointXYZ StartPoint {get;}
		Sequence Vertices {get;}
		bool Straight {get;}
		bool Closed {get;}
		bool Elliptic {get;}
		bool Spline {get;}
		double Perimeter {get;}
		VectorXYZ Direction {get;}

		VectorXYZ[] AdjactiveDirections {get;}

		Sequence TangentContinuousEdges {get;}
		IVertex Start {get;}
		bool Sense {get;}
		IVertex End {get;}
		bool LayerEdge {get;}
		bool OnBend {get;}
		bool SeamEdge {get;}
		VectorXYZ CircleAxisWithOutBodyTransf {get;}
		VectorXYZ CircleAxis {get;}
		PointXYZ CircleCenterWithOutBodyTransf {get;}
		PointXYZ CircleCenter {get;}
		PointXYZ LineStartPoint {get;}
		VectorXYZ LineDirection {get;}
		// Array of doubles n, [x,y,z], d1, d2, up to n elements
		// Array of doubles [x,y,z], [x,y,z], double, double if Arc
		double[] ArcData {get;}

		/// <summary>
		/// StartParam and EndParam give the bounds as plain values, while getEdgeParameterExtents
		/// and getCurveParameterExtents return theirs only through array arguments.
		/// </summary>
		double StartParam {get;}
		double EndParam {get;}
		bool CurveClosed {get;}
		FigureUV mapToFigureUV(PlaneXYZ plane);
		FigureXYZ mapToFigureXYZ();

		/// <summary>
		/// These coedge queries take the face as a native IntPtr handle, whereas getCoedgeByFace
		/// and isOrientingFace take an IFace.
		/// </summary>
		PointXYZ getCoedgeStartPoint(System.IntPtr face);

		PointXYZ getCoedgeEndPoint(System.IntPtr face);

		AxisXYZ getCoedgeStartTangent(System.IntPtr face);

		/// <summary>
		/// The bool overload lets one call ask for the end tangent instead of the start tangent.
		/// </summary>
		AxisXYZ getCoedgeStartTangent(System.IntPtr face, bool getEndTangent);



		IEdgeReference getCoedgeByFace(IFace face);

		bool isOrientingFace(IFace face);
		/// <summary>
		/// The hit point comes back in the holder and its parameter in hitParameter, with the bool
		/// reporting whether a hit was found.
		/// </summary>
		bool getIntersectionPoint(PointXYZ rayOrigin, PointXYZ rayEnd, double tolerance, PointHolderXYZ hitPointHolder, double[] hitParameter);
		bool hasChanged();
		bool hasEdgeReferences();
		bool hasVertices();
		VectorXYZ getCoedgeDirection(System.IntPtr face);
		Sequence getOrderedTangentContinuousEdges(Sequence flipDirections, Sequence lengths);
		double getParam(PointXYZ point);
		/// <summary>
		/// Uses out parameters, so both results are assigned on every normal return, unlike the
		/// array-based queries.
		/// </summary>
		bool getClosestPoint(PointXYZ targetPoint, out PointXYZ closestPoint, out double distance);
		PointXYZ getPoint(double parameter);
		bool isExternalCosmeticThreadCandidate(Sequence geometryData, bool withoutHistory);
		string getAutographUsingSMOpcode(int nSMOpCode);
		/// <summary>
		/// Every argument is an array and the method returns void, so the curve definition can only
		/// reach the caller through those arrays.
		/// </summary>
		void getBsplineCurveDefinition(int[] order, int[] numPoles, int[] numKnots, bool[] isRational, bool[] isClosed, bool[] isPeriodic, bool[] isPlanar);
		// Can accept with int[][] and double[][] arrays
		void getBsplineCurveData(System.Array pPoles, System.Array knotVector, System.Array pWeights);
		VectorXYZ getCurvature(double param);
		VectorXYZ getTangent(double param);
		void getEdgeParameterExtents(double[] uMin, double[] uMax);
		void getCurveParameterExtents(double[] uMin, double[] uMax);
		double getParamAtPoint(PointXYZ point);
		PointXYZ getPointAtParam(double parameter);
		int getConvexity();
	}
}
