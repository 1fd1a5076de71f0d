using System;

namespace com.renvonix.engineering
{
    [Serializable]
    public sealed class ImportFileOperationOptions
    {
        public const int UNKNOWN_FILE_TYPE = 0;
        public const int SAT_FILE_TYPE = 1;
        public const int IGES_FILE_TYPE = 2;
        public const int STEP_FILE_TYPE = 3;
        public const int DWG_FILE_TYPE = 4;
        public const int DXF_FILE_TYPE = 5;
        /// <summary>
        /// CGM takes the next free code after AP242, so it is told apart from DXF.
        /// </summary>
        public const int CGM_FILE_TYPE = 11;
        public const int NATIVE_RENVONIX_STEP_FILE_TYPE = 6;
        public const int IMAGE_FILE_TYPE = 7;
        public const int OPEN_NURBS_FILE_TYPE = 8;
        public const int MESH_FILE_TYPE = 9;
        /// <summary>
        /// AP242 takes the next free code after MESH instead of a slot next to the other STEP
        /// types.
        /// </summary>
        public const int AP242_STEP_FILE_TYPE = 10;

        private bool healOnImport = false;
        private bool makeTolerantOnImport = false;
        private bool discardNonSolidFaces = false;
        /// <summary>
        /// Stitching is the only geometry option turned on by default.
        /// </summary>
        private bool stitchOnImport = true;
        private bool unstitchOnImport = false;
        private bool overrideUnits = false;
        /// <summary>
        /// Units codes default to 2; their meaning is decided by the code that reads them.
        /// </summary>
        private int overrideUnitsCode = 2;
        private int meshUnitsCode = 2;
        private bool createCheckBodyReport = false;
        private bool createHealingReport = false;
        private bool createConversionLog = false;
        /// <summary>
        /// 10 is the highest check level on the 0 to 10 scale.
        /// </summary>
        private int checkBodyLevel = 10;//default
        private int unit = 3;//default
        /// <summary>
        /// Both AutoCAD layer and viewport options default to true.
        /// </summary>
        private bool acadMaintainViewportProjection = true;
        private bool acadImportOnlyVisibleLayers = true;
        private bool showImportAdvisor = false;
        private int fileType = ImportFileOperationOptions.UNKNOWN_FILE_TYPE;
        private bool autoBrepImporting = false;
        private bool ignoreAutoBrepImportMessageDlg = false;
        private double autoBrepScalingFactor = 1.0;
        private double entityScale = 1.0;

        //Properties
        /// <summary>
        /// To summarize the result of checking a body for validity, create an output report. This works the same way as 'Check Part' command - the report is also accesible via MessageDlg after import operation
        /// </summary>
        public Boolean CreateCheckBodyReport
        {
            get { return createCheckBodyReport; }
            set { createCheckBodyReport = value; }
        }

        /// <summary>
        /// To summarize the result of healing a body, create an output report. This the same way as 'Heal Part' command - this report is also accesible via MessageDlg after import operation.
        /// </summary>
        public Boolean CreateHealingReport
        {
            get { return createHealingReport; }
            set { createHealingReport = value; }
        }

        /// <summary>
        /// To summarize the conversion operation of entities to features, create an output report.
        /// </summary>
        public Boolean CreateConversionLog
        {
            get { return createConversionLog; }
            set { createConversionLog = value; }
        }

       

        /// <summary>
        /// Defaults to 3; the code sets no range on this value.
        /// </summary>
        public int Unit
        {
            get { return unit; }
            set { unit = value; }
        }

       

        /// <summary>
        /// When true, imports AutoCAD viewports as 3D projections. When false, imports AutoCAD viewports as 2D projections parallel to the viewport plane.
        /// </summary>
        public bool AcadMaintainViewportProjection
        {
            get { return acadMaintainViewportProjection; }
            set { acadMaintainViewportProjection = value; }
        }

        /// <summary>
        /// When true, imports only visible layers from AutoCAD file. When false, also imports layers that are off. Layers that are frozen are not imported, regardless of this setting.
        /// </summary>
        public bool AcadImportOnlyVisibleLayers
        {
            get { return acadImportOnlyVisibleLayers; }
            set { acadImportOnlyVisibleLayers = value; }
        }


        /// <summary>
        /// When true, the import advisor will automatically show up after the file import is complete
        /// </summary>
        public bool ShowImportAdvisor
        {
            get { return showImportAdvisor; }
            set { showImportAdvisor = value; }
        }

        /// <summary>
        /// 0=Very Low, 10=Very High
        /// </summary>
        public Int32 CheckBodyLevel
        {
            get
            {
                return checkBodyLevel;
            }
            set
            {
                // The setter does not clamp, so values outside 0 to 10 pass through unchanged.
                checkBodyLevel = value;
            }
        }

        public int FileType
        {
            get
            {
                return fileType;
            }
            set
            {
                // Expected to hold one of the *_FILE_TYPE constants, but any int is accepted.
                fileType = value;
            }
        }

        /// <summary>
        /// Indicates whether a SAT file will be converted in Brep auto mode.
        /// </summary>
        public bool AutoBrepImporting
        {
            get
            {
                return autoBrepImporting;
            }
            set
            {
                autoBrepImporting = value;
            }
        }

        /// <summary>
        /// Indicates whether the message dialog appears when import the file in Brep auto mode.
        /// </summary>
        public bool IgnoreAutoBrepImportMessageDlg
        {
            get
            {
                return ignoreAutoBrepImportMessageDlg;
            }
            set
            {
                ignoreAutoBrepImportMessageDlg = value;
            }
        }

        public double AutoBrepScalingFactor
        {
            get
            {
                return autoBrepScalingFactor;
            }
            set
            {
                // No check is made on the value; zero or a negative factor is stored as given.
                autoBrepScalingFactor = value;
            }
        }

        public double EntityScale
        {
            get
            {
                return entityScale;
            }
            set
            {
                entityScale = value;
            }
        }

        /// <summary>
        /// No args constructor
        /// </summary>
        public ImportFileOperationOptions()
        {
        }

        //Copy constructor
        public ImportFileOperationOptions(ImportFileOperationOptions target)
        {
            // A null target throws NullReferenceException.
            this.healOnImport = target.healOnImport;
            this.makeTolerantOnImport = target.makeTolerantOnImport;
            this.discardNonSolidFaces = target.discardNonSolidFaces;
            this.stitchOnImport = target.stitchOnImport;
            this.unstitchOnImport = target.unstitchOnImport;
            this.overrideUnits = target.overrideUnits;
            this.overrideUnitsCode = target.overrideUnitsCode;
            this.meshUnitsCode = target.meshUnitsCode;
            this.createCheckBodyReport = target.createCheckBodyReport;
            this.checkBodyLevel = target.checkBodyLevel;
            this.createHealingReport = target.createHealingReport;
            this.createConversionLog = target.createConversionLog;
            this.showImportAdvisor = target.showImportAdvisor;
            this.fileType = target.fileType;
            this.autoBrepImporting = target.autoBrepImporting;
            this.ignoreAutoBrepImportMessageDlg = target.ignoreAutoBrepImportMessageDlg;
            this.autoBrepScalingFactor = target.autoBrepScalingFactor;
            this.entityScale = target.entityScale;
            this.unit = target.unit;
            this.acadMaintainViewportProjection = target.acadMaintainViewportProjection;
            this.acadImportOnlyVisibleLayers = target.acadImportOnlyVisibleLayers;
        }

        public Boolean HealOnImport
        {
            get { return healOnImport; }
            set { healOnImport = value; }
        }

        /// <summary>
        /// if true the bodies with faces requiring tolerance T>B will be checked and made available for recheck in the form of optional body
        /// </summary>
        public Boolean MakeTolerantOnImport
        {
            get { return makeTolerantOnImport; }
            set { makeTolerantOnImport = value; }
        }

        public Boolean DiscardNonSolidFaces
        {
            get { return discardNonSolidFaces; }
            set { discardNonSolidFaces = value; }
        }

        /// <summary>
        /// Applies only to surfaces imported from Solid Edge
        /// </summary>
        public Boolean StitchOnImport
        {
            get { return stitchOnImport; }
            set { stitchOnImport = value; }
        }

        /// <summary>
        /// Can be set together with StitchOnImport; nothing here keeps the two exclusive.
        /// </summary>
        public Boolean UnStitchOnImport
        {
            get { return unstitchOnImport; }
            set { unstitchOnImport = value; }
        }

        public Boolean OverrideUnits
        {
            get { return overrideUnits; }
            set { overrideUnits = value; }
        }

        public int OverrideUnitsCode
        {
            get { return overrideUnitsCode; }
            set { overrideUnitsCode = value; }
        }

        public int MeshUnitsCode
        {
            get { return meshUnitsCode; }
            set { meshUnitsCode = value; }
        }

    }
}
