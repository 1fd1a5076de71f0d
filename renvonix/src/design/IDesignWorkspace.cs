using com.renvonix.constraint;
using com.renvonix.design.StepPDM;
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;
using System.Text;

namespace com.renvonix.design
{
    /// <summary>
    /// An IDesignWorkspace is a session with the Design component of Renvonix Design.
    /// </summary>
    public interface IDesignWorkspace : IEngineeringWorkspace, IDimensionStylesProvider
    {
        /// <summary>
        /// Get the IDesignSession for this IDesignWorkspace.
        /// </summary>
        IDesignSession DesignSession { get; }

        /// <summary>
        /// A buffer the conversion log is written into.
        /// </summary>
        StringBuilder ConversionLogBuffer { get; }

        IDesign OwnedDesign { get; }

        /// <summary>
        /// Get a unique integer ID for this IDesignWorkspace.
        /// </summary>
        int WorkspaceID { get; }

        /// <summary>
        /// An int time stamp for this workspace.
        /// </summary>
        int TimeStamp { get; }

        RenvonixMaterialLibrary InternalMaterialLibrary { get; set; }

        #region Action Methods
        //---------------------     

        bool exportBOMData(string filename);

        /// <summary>
        /// Exports a part or assembly as a Unisurf file.
        /// </summary>
        /// <param name="filename"> The Unisurf file name to export. </param>
        /// <param name="units"> The units. </param>
        void exportToParasolid(string filename, int units);

        /// <summary>
        /// Both JT exports take a file name and units, like the STEP AP exports below.
        /// </summary>
        void exportToJT81(string filename, int units);

        void exportToJT95(string filename, int units);

        void exportToAP203(string filename, int units);

        void exportToAP214(string filename, bool saveMassOnExport, int units);

        void exportToAP242(string filename, int units);

        /// <summary>
        /// Returns the IGES data as bytes rather than writing a file.
        /// </summary>
        sbyte[] exportToIGESByteArray(IgesOptions igesOptions);

        void exportToIGESFile(string tempName, IgesOptions igesOptions, bool includeSurfaces);

        /// <summary>
        /// Exports a part or assembly as a SAT file.
        /// </summary>
        /// <param name="version"> The SAT file version -- has no effect. </param>
        /// <returns> SAT file data. </returns>
        sbyte[] exportToSATByteArray(int version);

        /// <summary>
        /// Exports a part or assembly as a SAT file.
        /// </summary>
        /// <param name="version"> The SAT file version -- has no effect. </param>
        /// <param name="saveColorAttribute"> If true, include color information in the file. </param>
        /// <returns> SAT file data. </returns>
        sbyte[] exportToSATByteArray(int version, bool saveColorAttribute, bool includeSurfaces);

        /// <summary>
        /// Exports a part or assembly as a SAT file.
        /// </summary>
        /// <param name="version"> The SAT file version -- has no effect. </param>
        /// <param name="saveColorAttribute"> If true, include color information in the file. </param>
        void exportToSATFile(string tempName, int version, bool saveColorAttribute, bool includeSurfaces);

        /// <summary>
        /// <code>
        /// Exports a part or assembly as a STEP file.
        /// The STEP AP 203 translator must be activated before using this method.
        /// An IllegalStateException is thrown otherwise.
        /// </code>
        /// </summary>
        void saveToSTEP(string filename, nint meshProviderHandle);

        /// <summary>
        /// The mesh is controlled by cell size and by normal and surface deviation; the transform
        /// is used only when transformToLocalCoord is true.
        /// </summary>
        void exportToSTLFile(string filename, double maxCellSize, double normalDeviation, double surfaceDeviation, int units, bool binaryFormat, TransformXYZ tMatToLocalCoord, bool transformToLocalCoord);



        void exportToZPRFile(string filename, double maxCellSize, double normalDeviation, double surfaceDeviation, int units, TransformXYZ tMatToLocalCoord, bool transformToLocalCoord);


        void exportToObj(string filename, int units);

        Guid findGuidForRemote(IRemote remoteObject, bool createNew);

        IRemote findRemoteObject(Guid inputGuid);

        /// <summary>
        /// A null configID is allowed by the nullable type; algorithmVersion picks how the
        /// signature is read.
        /// </summary>
        ITopologyObject findTopologyObjectFromString(string signature, int? configID, int algorithmVersion);

        string translateProxyString(string signature); 

        /// <summary>
        /// Gets a ITopologyObject if the current geometry matches the topology object defined by the specified signature.
        /// </summary>
        /// <remarks> The surrogate body (<code>findInBody</code>) is optional; if null, the body proxy guid from the given signature</remarks>
        /// <remarks> will be used to identify the body to which the face belongs.  If the surrogateBody is non-null, it will be used.</remarks>
        /// <param name="signature"> a proxy string. </param>
        /// <param name="orientingFace"> the face to which the proxy is sensitive, if any. </param>
        /// <param name="findInBody"> the body to look in for the topology object. </param>
        /// <returns> the ITopologyObject defined by the specified signature.  IF the returned object is a Face and the useOrient parameter is true, the face normal is as defined by the orientingFace parameter if any. </returns>
        ITopologyObject findTopologyObject(string signature, ISolidBody findInBody, out IFace orientingFace, int algorithmVersion);

        ITopologyObject findTopologyObject(string signature, int? configurationId, ISolidBody findInBody, out IFace orientingFace, int algorithmVersion);

        /// <summary>
        /// Gets the display string for the material in the current localization.
        /// </summary>
        string getMaterialDisplayValue();

        /// <summary>
        /// Gets the material for the given key.
        /// </summary>
        RenvonixMaterial getMaterialItem(object itemKey);

        /// <summary>
        /// Handles material data carried in from older imports.
        /// </summary>
        void handleLegacyImportMaterial();

        // this may not be needed, was only being called in support strats class but there is no need to have them cache the material
        bool loadCachedMaterialLibrary();

        /// <summary>
        /// Cache a provided material
        /// </summary>
        /// <param name="material"></param>
        void cacheMaterial(RenvonixMaterial material); //To be used to cache a new material added on the active part or assembly

        /// <summary>
        /// Caches all the materials in the design's material library
        /// </summary>
        void cacheAllMaterials(); 

        /// <summary>
        /// Checks whether the part's material is stored as a GUID; resultMaterial is passed by ref
        /// so the found material can come back to the caller.
        /// </summary>
        bool isPartDataMaterialIsGUID(int? configId, ref object resultMaterial);

        /// <summary>
        /// Converts a density from source mass and distance units to target mass and distance
        /// units.
        /// </summary>
        double getDensityValue(double density, int SourceMassUnitIndex, int SourceDistanceUnitIndex, int targetMassUnitIndex, int targetDistanceUnitIndex);

        string getMaterialName(object materialKey);

        object determineStandardProperty(int? configID, string propertyID);

        /// <summary>
        /// defaultDensity is the value to use when the material gives none.
        /// </summary>
        double getDensityValue(RenvonixMaterial materialItem, double defaultDensity);

        double getDensity();

        RenvonixMaterial getCachedMaterial(object itemKey);
        RenvonixMaterial getRenvonixMaterial();
        SpreadsheetAnchor SpreadsheetAnchor { get; }

        void convertSpreadsheetParamsToRenvonixParams();

        #endregion Action Methods
    }

    /// <summary>
    /// The colour property flags 1, 2 and 4 are separate bits, while the SECTION_PROJECT values 1
    /// to 3 are plain choices.
    /// </summary>
    public struct IDesign_Fields
    {
        /// <summary>
        /// Colors the surfaces of solid bodies.
        /// </summary>
        public const int FACE_COLOR_PROPERTY = 1;

        /// <summary>
        /// Colors the edges of solid bodies.
        /// </summary>
        public const int EDGE_COLOR_PROPERTY = 2;

        /// <summary>
        /// The third colour bit, which can be joined with face and edge: 1|2|4 = 7.
        /// </summary>
        public const int REFLECTIVITY_COLOR_PROPERTY = 4;

        /// <summary>
        /// The section projection modes are separate values, not bits.
        /// </summary>
        public const int SECTION_PROJECT_BODIES_ONLY = 1;
        public const int SECTION_PROJECT_FHL_VIEW = 2;
        public const int SECTION_PROJECT_PHL_VIEW = 3;


        /// <summary>
        /// A default size given in model units.
        /// </summary>
        public const double DEFAULT_SIZE_IN_MODEL_UNITS = 17.78;
        /// <summary>
        /// Length of DesignAxes is a ratio of the BBox's diagonal length.
        /// </summary>   
        public const double AXIS_EXTENT_RATIO = 0.81;  //3/2 * 0.54... so the BBoxes's max R is 3/2 expanded.

        /// <summary>
        /// Extent is a ratio of the BBox's diagonal length.
        /// </summary>
        public const double PLANE_EXTENT_RATIO = 0.673;	// (0.3 * 2) / 0.892 == 0.673 
        /// <summary>
        /// Expansion factors for planes and axes; 1.057 makes an extent 5.7% larger.
        /// </summary>
        public const double PLANE_EXPAND_RATIO = 1.057;

        public const double AXIS_EXPAND_RATIO = 1.15;
    }
}
