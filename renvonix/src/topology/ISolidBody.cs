using System;

using com.renvonix.geometry;
using com.renvonix.design;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ISolidBody.
	/// </summary>
	public interface ISolidBody : ITopologyObject, com.renvonix.net.IRemote, IEdgeSource, IFaceSource, IVertexSource
	{
		/// <summary>
		/// Releases the native body behind SourceHandle, so members that use that handle must not
		/// be called afterwards.
		/// </summary>
		void deleteSource();
		
		/// <summary>
		/// Returns the point of the body that lies farthest along the given direction.
		/// </summary>
		PointXYZ getBodyExtrema(VectorXYZ direction);

		/// <summary>
		/// The caller supplies the arrays, and the counts of faces, edges and vertices are written
		/// into them.
		/// </summary>
		void getTopologyData(int[] faces, int[] edges, int[] vertices);

		TopologySummary getTopologySummary(int filter);

		/// <summary>
		/// When needFirstFace is set, the face hit nearest the ray origin is returned, and the hit
		/// point is written into hitPointHolder.
		/// </summary>
		IFace getIntersectedFace(PointXYZ rayOrigin, VectorXYZ rayDirection, bool needFirstFace, PointHolderXYZ hitPointHolder);
		
		/// <summary>
		/// The faces behind the silhouette edges come back as handles through the out sequence,
		/// apart from the edge sequence that is returned.
		/// </summary>
		Sequence getSilhouetteEdges(TransformXYZ transf, PointXYZ fromPt, PointXYZ toPt, bool needParallelProj, out Sequence silhouetteFaceHandles);
		
		/// <summary>
		/// Same inputs as getSilhouetteEdges, but without returning the silhouette face handles.
		/// </summary>
		Sequence getFHLSilhouetteEdges(TransformXYZ transf, PointXYZ fromPt, PointXYZ toPt, bool needParallelProj);
		
		/// <summary>
		/// True when the body has inner shells, as listed by Insides.
		/// </summary>
		bool hasInsides();

		/// <summary>
		/// Both bodies are compared in the frames given by their transforms, so the same geometry
		/// can be tested at different placements.
		/// </summary>
		bool isInterfering(TransformXYZ thisTransform, ISolidBody otherBody, TransformXYZ otherTransform);

		InterferenceData getInterferenceData(TransformXYZ thisTransform, ISolidBody otherBody, TransformXYZ otherTransform);

		/// <summary>
		/// Each pair holds a divergence value and a count. The sample size lies between
		/// minSampleSize and maxSampleSize, and the size actually used is returned through
		/// actualSampleSize.
		/// </summary>
		System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<double, int>> getMirrorTypeDivergence(
			TransformXYZ memberTransform, double unitScale, PlaneXYZ mirrorPlane, double samplePercentage, int minSampleSize, int maxSampleSize, 
			out int actualSampleSize);

		/// <summary>
		/// The caller supplies the arrays, and the history handle and status are written into them.
		/// The status is compared with the constants in ISolidBody_Fields.
		/// </summary>
		ISolidBody sectionView(PlaneXYZ plane, IntPtr[] bodyHistoryHandle, int[] operationStatus);

		/// <summary>
		/// Native handle of the body. It is only valid until deleteSource is called.
		/// </summary>
		IntPtr SourceHandle { get; }

		/// <summary>
		/// Each output is a one-element array that is filled with the facet indices, the vertex
		/// coordinates and the normal components.
		/// </summary>
		void getMeshData(com.objectspace.jgl.adapters.IntArray[] facets, com.objectspace.jgl.adapters.FloatArray[] vertexData, com.objectspace.jgl.adapters.FloatArray[] normalData);

		/// <summary>
		/// Same as the other overload, with a zoom level that sets the mesh density.
		/// </summary>
		void getMeshData(double zoomLevel, com.objectspace.jgl.adapters.IntArray[] facets, com.objectspace.jgl.adapters.FloatArray[] vertexData, com.objectspace.jgl.adapters.FloatArray[] normalData);

		void rotate(double rotateAngle, double originX, double originY, double originZ, double axisX, double axisY, double axisZ);

		void scale(double scaleFactor);

		/// <summary>
		/// Returns the transform that was applied, so the caller can reuse it or undo it.
		/// </summary>
		TransformXYZ scale(double scaleFactorX, double scaleFactorY, double scaleFactorZ, bool isAboutCentroid);

		void translate(double translateX, double translateY, double translateZ);

		DataMeshHolder createMesh();
		
		/// <summary>
		/// Meshes the body using a maximum cell size, a normal deviation and a surface deviation.
		/// </summary>
		DataBodyTessellatedMeshHolder createMesh(double dMaxCellSize, double dNormalDeviation, double dSurfaceDeviation);

		///<summary> 
		/// Create the mesh on server which run remote tesselation service.
		///</summary>
		/// <param name="dMaxCellSizeCoefficient"> The coefficient of max cell size.</param>
		/// <param name="dNormalDeviation"> The normal deviation.</param>
		/// <param name="dSurfaceDeviationCoefficient"> The coefficient of surface deviation.</param>
		/// <param name="workspaceID"> The workspace that tesselation service ran with.</param>
		///<returns> A DataBodyTessellatedMeshHolder wrapper instance which contains facets(3 indexes of triangle vertex),vertices and normals.</returns>
		DataBodyTessellatedMeshHolder createMeshByRemoteServer(double dMaxCellSizeCoefficient, double dNormalDeviation, double dSurfaceDeviationCoefficient, int workspaceID);
		
		/// <summary>
		/// Flat array of the triangle vertex coordinates.
		/// </summary>
		double[] TriangleMeshCoordinates { get; }

		/// <summary>
		/// Edges where the faces on either side meet tangentially.
		/// </summary>
		HashSet TangentEdges { get; }
				
		/// <summary>
		/// Bad objects are added to the caller's sequence, and the details go into
		/// checkTopologyDescription.
		/// </summary>
		void checkPhysicalAndMassProperties(int checkLevel, Sequence badTopologyObjects, CheckTopologyDescription checkTopologyDescription);

		/// <summary>
		/// Builds a surface body from this body. The flag reverses the face normals of the tool.
		/// </summary>
		ISolidBody makeSingleSidedSurfaceBody(bool reverseFaceNormalsOfTool, int options);

		/// <summary>
		/// Finds the member of the given assembly that owns this body.
		/// </summary>
		IDesignMember getMember(IDesignAssembly design);

		/// <summary>
		/// Placement of the body.
		/// </summary>
		TransformXYZ Transform { get; }
		
		/// <summary>
		/// When updateTimeStamps is set, the time stamps of the returned faces are refreshed.
		/// </summary>
		Sequence getFaces(bool updateTimeStamps);

		//added for part 3d design properties (performance improvement).
		//returns empty sequence if part is not loaded
		Sequence getFaces(bool updateTimeStamps, bool checkForPartLoadState);
		
		//returns faces, whose geom flag matches to the passed geom flags
		Sequence getFacesByGeometry(int targetGeometryFlags);

		/// <summary>
		/// Filters faces by geometry flags, and also by the given cone axis.
		/// </summary>
		Sequence getFacesByGeometry(int targetGeometryFlags, VectorXYZ restrictedConeAxis);

		/// <summary>
		/// When updateTimeStamps is set, the time stamps of the returned edges are refreshed.
		/// </summary>
		Sequence getEdges(bool updateTimeStamps);

		/// <summary>
		/// Returns faces and edges for the given state IDs. The flag switches to section-view data.
		/// </summary>
		Sequence getFacesAndEgesForStateIDs(Sequence stateIDs, bool getSectionViewData);

		/// <summary>
		/// Maps faces to their colors.
		/// </summary>
		HashMap getColoredFaceMap();

		/// <summary>
		/// Break a solid with multiple disjointed closed shells into separate Solid Bodies
		/// </summary>
		/// <returns>returns a sequence of ISolidBodies.</returns>
		///<exception cref="com.renvonix.utils.RenvonixException"></exception>
		Sequence makeLumpsToSolidBodies();

		/// <summary>
		/// Faces that belong to bends.
		/// </summary>
		Sequence BendFaces { get; }

		/// <summary>
		/// Writes the body's internal state out for inspection.
		/// </summary>
		void debugDump();

		/// <summary>
		/// Inner shells of the body. Outside is the outer shell.
		/// </summary>
		Sequence Insides { get; }

		IShell Outside { get; }

		/// <summary>
		/// Text form of the topology tables.
		/// </summary>
		String TopologyTables { get; }

		/// <summary>
		/// Face data for the section view.
		/// </summary>
		Sequence SectionViewFaceData { get; }

		Sequence SectionViewEdgeData { get; }

		/// <summary>
		/// Called after the wrapper has updated its state.
		/// </summary>
		void onPostWrapperUpdateState();

		bool isClosedSolidBody();

		/// <summary>
		/// A tolerance of 0 is the default.
		/// </summary>
		void simplify(double tolerance = 0);

		void fixingTransform();

		bool hasTexturedThreads();

		Sequence Lumps { get; }

		Sequence Shells { get; }
}

	/// <summary>
	/// Status codes written by sectionView into operationStatus.
	/// </summary>
	public struct ISolidBody_Fields
	{
		/// <summary>
		/// Constant int PART_3D_SECTION_VIEW_SUCCEED
		/// The value of Part 3D section view success.
		/// </summary>
		public const int PART_3D_SECTION_VIEW_SUCCEED = 0;

		/// <summary>
		/// Constant int PART_3D_SECTION_VIEW_FAIL
		/// The value of Part 3D section view fail.
		/// </summary>
		public const int PART_3D_SECTION_VIEW_FAIL = -1;
	}
}
