/*
 * Holds printability-check settings and a build volume size, and keeps the base plane in the
 * session workspace so every reader of that workspace property sees the same plane.
 */
using com.renvonix.design;
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    public class PrintabilityOptions
    {
        public bool IsBasePlaneInitialized;
        public bool CheckPrintability { get; set; }

        public bool AutoDirection { get; set; }

        /// <summary>
        /// Returns the plane stored in the workspace when there is one, otherwise a new plane at
        /// the origin with normal +Z and axis +X.
        /// </summary>
        public PlaneXYZ BasePlane
        {
            get {
                PlaneXYZ bpl = new PlaneXYZ(new PointXYZ(0, 0, 0), new VectorXYZ(0, 0, 1), new VectorXYZ(1, 0, 0));

                object VolBox = session.Workspace.getProperty("Volume_box_baseplane");
                if (VolBox != null && VolBox is PlaneXYZ)
                {
                    bpl = (PlaneXYZ)VolBox;
                }
                return bpl;
            }
            // Only this setter sets IsBasePlaneInitialized; a plane already in the workspace
            // leaves it false.
            set { 
                IsBasePlaneInitialized = true; 
                session.Workspace.setProperty("Volume_box_baseplane", value); 
            }
        }
        public PointXYZ volumeBoxSize;

        private IDesignSession session;

        public PrintabilityOptions(IDesignSession Session)
        {
            CheckPrintability = false;
            AutoDirection = false;
            // Default volume box of 7 along each axis.
            volumeBoxSize = new PointXYZ(7, 7, 7);
            IsBasePlaneInitialized = false;
            session = Session;
        }
    }
}
