namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.engineering;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.repository;	
	using System.Collections.Generic;

	/// <summary>
	/// Import and export settings. FILETYPE values are exclusive codes, while BIT_ values are flags
	/// that get OR-ed together. For example, text mode plus heal is 0x11.
	/// </summary>
	public struct IHelperXYZ_Fields
	{
		public const int FILETYPE_SAT = 0; // Acis SAT
		public const int FILETYPE_IGES = 1; // IGES
		public const int FILETYPE_STEP = 2; // step

		public const int BIT_ISTEXTMODE = 0x1;
		public const int BIT_RESTOREATTRIBUTES = 0x2;
		public const int BIT_STITCHSURFACES = 0x4; // Aka isHealModeOn
		public const int BIT_UNSTITCHSOLIDS = 0x8;
		public const int BIT_HEAL = 0x10; // bit-multi bodies combining
		public const int BIT_MAKETOLERANT = 0x20;
		public const int BIT_RETURNCONVERSIONLOG = 0x40; // Only for fileImport so far           
	}

	/// <summary>
	/// Geometry and file helper built on the kernel. Distances come back through one-element
	/// arrays.
	/// </summary>
	public interface IHelperXYZ
	{
		double Tolerance {get;}
		double getDistance(FigureUV figure1, FigureUV figure2, PointUV[] point1, PointUV[] point2);
		/// <summary>
		/// The closest points on each entity are written to pos1[0] and pos2[0].
		/// </summary>
		double getDistance(ITopologyObject entity1, TransformXYZ transform1, ITopologyObject entity2, TransformXYZ transform2, PointXYZ[] pos1, PointXYZ[] pos2);
		double getFigurePointDistance(FigureUV figure, PointUV point, PointUV[] point1);
		double getLength(FigureUV figure);
		/// <summary>
		/// gapType decides how gaps between offset segments are closed.
		/// </summary>
		Sequence offset(FigureUV figure, double offset, int gapType);
		Sequence offset(Sequence figures, double offset, int gapType);

		PolyLineXYZ getHelixFigureData(PointXYZ axisPoint, VectorXYZ axisVector, PointXYZ startPoint, bool handedness, bool reversed, int inputType, double height, double revolutions, int pitchType, double startPitch, double endPitch, double pitchRatio, double taperAngle, int startConditionType, double startTransitionAngle, double startFlatAngle, int endConditionType, double endTransitionAngle, double endFlatAngle);

		Sequence getEntityStringWrappersFromFile(string fileName, InsertSurfaceOperationOptions insertSurfaceOptions, IgesOptions igesOptions, double conversionFactor, int unitCode, MultiBodyImportOption multiBodyOption);

		// Create an IEntityStringWrapper object from a SAB structure that will be cleaned up
		// after the client invoking this method has dereferenced the returned object
		IEntityStringWrapper createWrapperForSolidbody(ISolidBody body, int units);
		void exportFacesToFile(List<IFace> targetTopology, string fileNameAndPath, int unitsCode);
		// This is used by CatiaHelper.c
		int getNormalsAtVertices(ITopologyObject topologyObject, int options, PointXYZ[][] ppPoints, VectorXYZ[][] ppVectors);
		string formatFullAutographString(string fullAutographString, string prefix, bool verbose);

		/// <summary>
		/// Autograph tables are kept per workspaceID; restore, reset, check and clean all act on
		/// the same workspace.
		/// </summary>
		void restoreAutographTablesFromFile(string fileName, int workspaceID);
		void resetAutographTablesFromFile(string fileName, int workspaceID);
		bool autographTablesLoaded(int workspaceID);

		void cleanAutographTables(int workspaceID);

		/// <summary>
		/// cadFilePaths and scalingFactors are matched by index, so they need the same length.
		/// isCombined reports whether an output was written.
		/// </summary>
		void combineBodiesFromFile(Sequence cadFilePaths, Sequence scalingFactors, string combinedFilePath, bool textMode, out bool isCombined);
		// implemented to provide arc start point to sheet metal API
		PointXYZ getCurveStartPointForEllipse(PlaneXYZ plane, EllipticalArcUV arc);


		// Locations where collocated members are to be placed at the last point of
		// the path.
		//
		// This was originally implemented to do two things:
		//  1. return the transforms and associated members found at the path end (the default)
		//  2. return the transform and associated members at and outside the path end
		bool getTransformsAlongPath(CompositeFigureXYZ pathCompositeFigure, List<int> featureStateIDs, 
			ISolidBody sourceBody, int numReqestedTransforms, bool bDistributeOverFullPath, double distanceBetweenLocations, bool bReverseDirection, PathPatternStartPointStrategy eStartPointStrategy,
			ref PathReferenceOrientation ePathReferenceOrientation,
			PointXYZ startPoint, out double computedSpacing, out double totalPathLength,
			out int numComputedTransforms, out List<TransformXYZ> pathTransforms);

    }
}
