/*
 * Read-only view of a sketch. It keeps its primitives in separate sequences: degenerate, normal,
 * construction, reference points and supporting 2D sketches. It also gives dimensions, extents and
 * a combined figure, and finds one primitive near a given point.
 */
namespace com.renvonix.design.sketchXYZ
{
    public interface ISketchXYZ :
        com.renvonix.utils.IRemoteNameProducer
    {
        /// <summary>
        /// The degenerate and normal groups are separate sequences, and each has its own bool check
        /// below.
        /// </summary>
        com.objectspace.jgl.Sequence DegeneratePrimitives { get; }
        com.objectspace.jgl.Sequence NormalPrimitives { get; }

        com.objectspace.jgl.Sequence Supporting2DSketches { get; }

        com.objectspace.jgl.Sequence ConstructionPrimitives { get; }

        com.objectspace.jgl.Sequence ReferencePoints { get; }
        com.renvonix.constraint.IReferencePointXYZ SnapReferencePoint { get; }
        int countNormalPrimitives();
        com.objectspace.jgl.Sequence getDimensions();
        /// <summary>
        /// This overload takes a clipper set and a paper space scale; the parameterless form takes
        /// neither.
        /// </summary>
        com.objectspace.jgl.Sequence getDimensions(com.objectspace.jgl.Sequence clipperSet, double paperSpaceScale);
        com.renvonix.geometry.ExtentXYZ getExtents();
        /// <summary>
        /// The four flags choose which groups count toward the extent. The parameterless overload
        /// takes no such choice.
        /// </summary>
        com.renvonix.geometry.ExtentXYZ getExtents(bool includeReferenceGeometry, bool includeDimensions, bool includeInstances, bool includeNormalPrimitives);
        com.renvonix.geometry.FigureXYZ getFigure();
        /// <summary>
        /// This overload adds an updateSignature flag and an int sketch id; the parameterless form
        /// takes neither.
        /// </summary>
        com.renvonix.geometry.FigureXYZ getFigure(bool updateSignature, int sketchID);
        bool hasDegeneratePrimitives();
        bool hasBSplineNormalPrimitives();
        /// <summary>
        /// The search point comes with a tolerance, and the result is the primitive itself rather
        /// than its figure.
        /// </summary>
        IPrimitiveXYZ locate(com.renvonix.geometry.PointXYZ locatePoint, double tolerance);
    }
}
