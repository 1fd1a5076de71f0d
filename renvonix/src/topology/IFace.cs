/*
 * Declares the contract for a face of a solid's topology: its surface, loops, shell and lump,
 * shape and sheet-metal flags, and queries that mix geometry with state bookkeeping. Geometric
 * queries map between surface parameters and points, evaluate normals, derivatives and tangent
 * planes, and intersect rays. Bulk data such as B-spline definitions, trimmed curves and triangle
 * meshes comes back through caller-supplied or ref arrays rather than return values. State-ID
 * queries tie the face back to modelling states.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.utils;

	/// <summary>
	/// Extends the shared geometry contract as well, so a face also answers every IGeometrySource
	/// query, such as Center or getSymmetryAxis.
	/// </summary>
	public interface IFace : ITopologyObject, IGeometrySource, IEdgeSource, ILoftable, IPlaneProducerXYZ, IAxisProducerXYZ, IHandleMeshProducer
	{
		LineXYZ BendCenterLine {get;}
		int CurveSignature {get;}
		string AppearanceID {get;}
		ILump Lump {get;}
		Sequence CosmeticThreadData {get;}
		int Color {get;}
		ISurface Surface {get;}
		Sequence Loops {get;}
		IShell Shell {get;}
		Sequence Vertices {get;}
		VectorXYZ Normal {get;}
		double Area {get;}
		bool FullCylinder {get;}
		bool Cylindrical {get;}
		double MinorRadius {get;}
		bool OnBend {get;}
		bool Unbent {get;}
		bool LayerFace {get;}

		Sequence ThicknessEdges {get;}
		Sequence SMCongruentBendFaces {get;}
		SphereXYZ Sphere {get;}
		bool Sense {get;}
		PointXYZ PlaneRootPoint {get;}
		VectorXYZ PlaneNormal {get;}

		/// <summary>
		/// Takes a transform, two points and a projection flag, and returns the silhouette edges as
		/// a Sequence.
		/// </summary>
		Sequence getFHLSilhouetteEdges(TransformXYZ transf, PointXYZ fromPt, PointXYZ toPt, bool needParallelProj);
		/// <summary>
		/// Both ray queries share one signature and report the hit point through the holder; the
		/// bool return says whether a hit was found, and needFirstXion asks for the first
		/// intersection.
		/// </summary>
		bool getIntersectionPoint(PointXYZ rayOrigin, VectorXYZ rayDirection, bool needFirstXion, PointHolderXYZ hitPointHolder);
		bool getSurfaceIntersectionPoint(PointXYZ rayOrigin, VectorXYZ rayDirection, bool needFirstXion, PointHolderXYZ hitPointHolder);
		PlaneXYZ getTangentPlane(PointXYZ point);
		PlaneXYZ getTangentPlane(PlaneXYZ plane);
		PlaneXYZ getSurfaceTangentPlane(PointXYZ point);
		PlaneXYZ getSymmetryAxisTangentPlane(PlaneXYZ plane, bool isReversed);
		/// <summary>
		/// Returns a nullable int, so a missing value arrives as null rather than as a sentinel
		/// number.
		/// </summary>
		int? getPrimaryAutographTrailingOpdataInt();
		VectorXYZ findPointNormal(PointXYZ point);
		bool hasChanged();
		/// <summary>
		/// Returns one perimeter directly; the inner perimeter can only come back through the array
		/// argument, so callers pass an allocated array.
		/// </summary>
		double getPerimeter(double[] innerPerimeter);
		PointXYZ getExtrema(VectorXYZ direction);
		/// <summary>
		/// The pair overloads return two ints where the int forms return one, so a sub-state ID
		/// travels alongside the state ID.
		/// </summary>
		int getStateID(bool checkForPartLoadState);
		System.Collections.Generic.KeyValuePair<int, int> getStateSubStateIdPair(bool checkForPartLoadState);
		int getDesignBooleanSourceStateID();
		System.Collections.Generic.KeyValuePair<int, int> getDesignBooleanSourceStateSubStateIdPair();

		/// <summary>
		/// The bool answers the test, and a diameter can only come back through the array argument.
		/// </summary>
		bool hasFullCircle(double[] diameter);
		VectorXYZ evaluateNormal(PointXYZ point);
		/// <summary>
		/// Both face IDs come back through the two int arrays, while the bool reports success.
		/// </summary>
		bool getSheetMetalIDs(int[] pThisFaceID, int[] pOtherFaceID);
		PointXYZ getPointAtParameter(double uParam, double vParam);
		/// <summary>
		/// Maps a point back to surface parameters, returned as a double array, whereas
		/// getPointAtParameter takes u and v as separate arguments.
		/// </summary>
		double[] getParameterAtPoint(PointXYZ point);
		bool getClosestPoint(PointXYZ targetPoint, out PointXYZ closestPoint, out double distance);
		/// <summary>
		/// The second overload adds bForceUpdate ahead of the four extent arrays; both return void,
		/// so the extents come back only through those arrays.
		/// </summary>
		void getParameterExtents(double[] uMin, double[] uMax, double[] vMin, double[] vMax);
		void getParameterExtents(bool bForceUpdate, double[] uMin, double[] uMax, double[] vMin, double[] vMax);
		/// <summary>
		/// Every argument is an array and the method returns void, so orders, pole and knot counts
		/// and the per-direction flags can only reach the caller through them.
		/// </summary>
		void getBsplineSurfaceDefinition(int[] orderU, int[] orderV, int[] nPolesU, int[] nPolesV, int[] nKnotsU, int[] nKnotsV, bool[] isRationalU, bool[] isRationalV, bool[] isClosedU, bool[] isClosedV, bool[] isPeriodicU, bool[] isPeriodicV, bool[] isPlanar);
		// Can accept with double[][][] and double[][] arrays
		void getBsplineSurfaceData(System.Array poles, System.Array knotVectorU, System.Array knotVectorV, System.Array weights);
		// surfaceOrderUV must be int[2][], surfaceNoOfControlPointsArray must be int[][], surfaceNoOfKnotsUV must be int[2][], surfaceControlPoints must be double[][][], surfaceWeight must be double[][],
		// surfaceKnotVectorU must be double[], surfaceKnotVectorV must be double[]
		// surfaceInfoBooleans is boolean[2][3] and contains isRational and isClosed and isPeriodic information for [u], then [v]
		// regionInfoForLoopsArray must be int[][], noOfTrimmedCurvesForLoopsArray must be int[][], noOfControlPointsArray must be int[][][], noOfKnotsArray must be int[][][],
		// surfaceIndicesArray must be int[][][], controlPointsArray must be double[][][][], knotsArray must be double[][][], weightsArray must be double[][][]
		void getTrimmedCurvesWithSurfaceData(ref System.Array surfaceOrderUV, ref System.Array surfaceInfoBooleans, ref System.Array surfaceNoOfControlPointsArray, ref System.Array surfaceNoOfKnotsUV, ref System.Array surfaceControlPoints, ref System.Array surfaceWeight, ref System.Array surfaceKnotVectorU, ref System.Array surfaceKnotVectorV, ref System.Array regionInfoForLoopsArray, ref System.Array noOfTrimmedCurvesForLoopsArray, ref System.Array noOfControlPointsArray, ref System.Array noOfKnotsArray, ref System.Array surfaceIndicesArray, ref System.Array controlPointsArray, ref System.Array knotsArray, ref System.Array weightsArray);

		/// <summary>
		/// Takes the trimmed-curve subset of the arrays used by getTrimmedCurvesWithSurfaceData;
		/// because each is passed by ref, the callee may replace an array outright rather than fill
		/// the caller's.
		/// </summary>
		void getTrimmedCurvesData(ref System.Array regionInfoForLoopsArray, ref System.Array noOfTrimmedCurvesForLoopsArray, ref System.Array noOfControlPointsArray, ref System.Array noOfKnotsArray, ref System.Array controlPointsArray, ref System.Array knotsArray, ref System.Array weightsArray);
		/// <summary>
		/// Derivatives at a given (u, v) come back through VectorXYZ arrays because the method
		/// returns void; the second-order call fills three of them, for uu, uv and vv.
		/// </summary>
		void getFirstDerivatives(double uParam, double vParam, VectorXYZ[] vectorU, VectorXYZ[] vectorV);
		void getSecondDerivatives(double uParam, double vParam, VectorXYZ[] vectorUU, VectorXYZ[] vectorUV, VectorXYZ[] vectorVV);
		bool hasAllAdjacentFaces();
		Sequence getPatternBump(Sequence noCrossFaces);
		/// <summary>
		/// Returns an int rather than a bool, so the test can report more than two outcomes.
		/// </summary>
		int getIsPointOnFace(PointXYZ point);

		double[] getTriangleMeshCoordinates(double surfaceTol, double normalTol, double maxEdgeLength, bool clearBeforeFaceting);
		/// <summary>
		/// Takes the same four settings as getTriangleMeshCoordinates but returns faces, normals
		/// and vertices through ref arrays instead of one flat coordinate array.
		/// </summary>
		void getMeshData(double surfaceTol, double normalTol, double maxEdgeLength, bool clearBeforeFaceting, ref System.Array faceArray, ref System.Array normalArray, ref System.Array vertexArray);

		/// <summary>
		/// Replaces the tolerance, edge-length and clearing settings with a single zoom level.
		/// </summary>
		void getMeshData(double zoomLevel, ref System.Array faceArray, ref System.Array normalArray, ref System.Array vertexArray);
		bool isCylinderConcave();
		Sequence PeripheralEdges {get;}
	}
}
