/*
 * Holds the values set for one import result: a failure reason, a mesh component count, a healed
 * flag, fallback details and four stage timings. The class has no logic of its own, and each
 * property reads or writes one backing field.
 */
using com.objectspace.jgl;
using com.renvonix.utils;
using com.renvonix.drawing;
using com.renvonix.executive;
using com.renvonix.constraint;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
    public class AutoBrepImportSummary
    {
        string failReason = null;
        /// <summary>
        /// Starts at 0, and the healed flag below starts false. Every string field stays null until
        /// it is set.
        /// </summary>
        int num_MeshComponent = 0;
        bool isMeshHealed = false;
        string plannarFallbackReason = null;
        /// <summary>
        /// This is stored as a string rather than a bool, so the class puts no rule on its content.
        /// </summary>
        string isCreatedByFallback = null;
        /// <summary>
        /// All four timings are plain strings, and the class enforces no unit or format on them.
        /// </summary>
        string segmentationTime = null;
        string gMCADCreationTime = null;
        string cADCreationFromGMCADTime = null;
        string cADExportTime = null;

        public AutoBrepImportSummary()
        {

        }

        public string FailReason
        {
            get { return failReason; }
            set { failReason = value; }
        }

        public int Num_MeshComponent
        {
            get {return num_MeshComponent; }
            set {num_MeshComponent = value; }
        }

        public bool IsMeshHealed
        {
            get { return isMeshHealed; }
            set { isMeshHealed = value; }
        }

        public string PlannarFallbackReason
        {
            get { return plannarFallbackReason; }
            set { plannarFallbackReason = value; }
        }

        public string IsCreatedByFallback
        {
            get { return isCreatedByFallback; }
            set { isCreatedByFallback = value; }
        }

        public string SegmentationTime
        {
            get { return segmentationTime; }
            set{segmentationTime = value;}
        }

        public string GMCADCreationTime
        {
            get { return gMCADCreationTime; }
            set { gMCADCreationTime = value; }
        }

        public string CADCreationFromGMCADTime
        {
            get { return cADCreationFromGMCADTime; }
            set { cADCreationFromGMCADTime = value; }
        }

        public string CADExportTime
        {
            get { return cADExportTime; }
            set { cADExportTime = value; }
        }
    }
}
