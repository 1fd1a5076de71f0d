/*
 * Calls that change a sketch: creating line, arc, B-spline, polyline, node and dimension
 * primitives over reference points, plus fillets, relations, B-spline edits, copies, transforms,
 * pastes and removals. Several members share a subject and come in groups: openChangeTransaction
 * with closeChangeTransaction and cancelChangeTransaction, startReferenceFigureTransform with
 * update, stop and cancel, and start and stop for recording a definition snapshot. Every figure
 * factory except newNodePrimitive takes header properties.
 */
#region

using com.renvonix.net.collaboration;
using com.renvonix.design;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.parametrics;

#endregion



namespace com.renvonix.design.sketchXYZ
{
    public interface ISketchXYZSessionReplicated :
        IReplicatedMethods
    {
        /// <summary>
        /// Write-only; this interface gives no getter for the annotation owner.
        /// </summary>
        object AnnotationOwner { set;}
        bool addSketchRelations(int type, Sequence items, bool checkFirst);
        /// <summary>
        /// The longer overload adds help points and a fixHelpParam flag; both forms end with
        /// checkFirst and return a bool.
        /// </summary>
        bool addSketchRelations(int type, Sequence items, Sequence helpPoints, bool fixHelpParam, bool checkFirst);
        /// <summary>
        /// Takes both primitives, their intersections, an indicator point for each, and also a
        /// radius parameter and a measurement annotation.
        /// </summary>
        IFigurePrimitiveXYZ addFirstFillet(IFigurePrimitiveXYZ primitive1, IFigurePrimitiveXYZ primitive2, Sequence intersections, PointXYZ indicator1,
            PointXYZ indicator2, IDoubleParameter radius, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties);
        /// <summary>
        /// Unlike addFirstFillet, takes no radius or measurement annotation but a previousCircle
        /// reference circle instead.
        /// </summary>
        IFigurePrimitiveXYZ addNextFillet(IFigurePrimitiveXYZ primitive1, IFigurePrimitiveXYZ primitive2, Sequence intersections, PointXYZ indicator1,
            PointXYZ indicator2, IReferenceCircleXYZ previousCircle, EntityHeaderProperties headerProperties);
        void cancelChangeTransaction();
        void cancelReferenceFigureTransform();
        /// <summary>
        /// Takes no arguments; it works on whatever temporary node primitives the session holds.
        /// </summary>
        void clearTemporaryNodePrimitives();
        void closeChangeTransaction();
        void connectDisjointEnds(Sequence primitives);
        /// <summary>
        /// The target kind is chosen by a FigureConversionTarget value.
        /// </summary>
        void convertPrimitiveXYZs(Sequence selectedElements, FigureConversionTarget eConversionTarget);
        void fixReferenceFigure(IReferenceFigureXYZ refFigure);
        /// <summary>
        /// The three modify calls reach a B-spline in different ways: a control point by index, a
        /// curve point by parameter, or a slope by parameter with a vector. Each returns a bool.
        /// </summary>
        bool modifyBSplineControlPoint(IFigurePrimitiveXYZ bsplinePrimitive, int controlPointIndex, PointXYZ newPoint);
        bool modifyBSplineCurvePoint(IFigurePrimitiveXYZ bsplinePrimitive, double curveParameter, PointXYZ newPoint);
        bool modifyBSplineSlope(IFigurePrimitiveXYZ bsplinePrimitive, double curveParameter, VectorXYZ slopeVector);
        /// <summary>
        /// Knot values and their multiplicities are passed as two separate arrays.
        /// </summary>
        bool insertBSplineKnots(IFigurePrimitiveXYZ bsplinePrimitive, double[] knots, int[] multiplicities);
        /// <summary>
        /// Returns an int, unlike the bool returned by the other B-spline edits.
        /// </summary>
        int removeBSplineRedundantKnots(IFigurePrimitiveXYZ bsplinePrimitive);
        /// <summary>
        /// Takes a Container of entities and a delta of header properties rather than a full set.
        /// </summary>
        void modifyHeaderProperties(Container collection, EntityHeaderPropertiesDelta headerPropertiesDelta);
        /// <summary>
        /// Both the old and the new text point are passed.
        /// </summary>
        void modifyDimensionTextPoint(IDimensionPrimitiveXYZ dimension, PointXYZ oldTextPoint, PointXYZ newTextPoint);
        /// <summary>
        /// The value is an untyped object, and the result is an int rather than a bool.
        /// </summary>
        int modifyDimensionValue(IDimensionPrimitiveXYZ dimension, object value);
        /// <summary>
        /// One overload inserts a reference point at a curve parameter; the other replaces the
        /// curve.
        /// </summary>
        bool modifyInterpolatedBSpline(IPrimitiveXYZ bSplinePrimitive, IReferencePointXYZ insertedRefPoint, double insertedParameter);
        /// <summary>
        /// Both end magnitudes are nullable doubles, so either may be passed as null.
        /// </summary>
        bool modifyInterpolatedBSpline(IPrimitiveXYZ bSplinePrimitive, BSplineCurveXYZ newBSplineCurveXYZ, double? magnitudeAtStart, double? magnitudeAtEnd);
        /// <summary>
        /// Every dimension factory here ends with a makeDriving flag.
        /// </summary>
        IDimensionPrimitiveXYZ newAngularDimension(AngularDimensionXYZ dimension, IReferenceAxisXYZ refStartAxis, IReferenceAxisXYZ refEndAxis,
            IReferencePointXYZ refStartPoint, IReferencePointXYZ refEndPoint, bool makeDriving);
        /// <summary>
        /// Like the other figure factories apart from newNodePrimitive, ends with normal, isFixed
        /// and headerProperties.
        /// </summary>
        IFigurePrimitiveXYZ newBSplinePrimitive(BSplineCurveXYZ curve, Sequence interpolatedRefPnts, bool normal, bool isFixed,
            EntityHeaderProperties headerProperties);
        /// <summary>
        /// Takes a center, a start and an end point, a base plane and a rightHandRule flag.
        /// </summary>
        IFigurePrimitiveXYZ newCircularArcPrimitive(IReferencePointXYZ refCenter, IReferencePointXYZ refStart, IReferencePointXYZ refEnd, PlaneXYZ basePlane,
            bool rightHandRule, bool normal, bool isFixed, EntityHeaderProperties headerProperties);
        /// <summary>
        /// Same parameters as newCircularArcPrimitive with a leading tangentPrimitive.
        /// </summary>
        IFigurePrimitiveXYZ newTangentCircularArcPrimitive(IFigurePrimitiveXYZ tangentPrimitive, IReferencePointXYZ refCenter, IReferencePointXYZ refStart,
            IReferencePointXYZ refEnd, PlaneXYZ basePlane, bool rightHandRule, bool normal, bool isFixed, EntityHeaderProperties headerProperties);
        IDimensionPrimitiveXYZ newCircularDimension(CircularDimensionXYZ dimension, IReferenceCircleXYZ refCircle, IReferencePointXYZ refCenter,
            bool makeDriving);
        IReferencePointXYZ newCoincidentPoint(IReferenceFigureXYZ refFigure1, IReferenceFigureXYZ refFigure2, PointXYZ point, bool leaveConstrained);
        /// <summary>
        /// The two flags choose whether horizontal, vertical and fixed constraints are kept on the
        /// copies; the result is a Sequence.
        /// </summary>
        Sequence newCopyPrimitives(Sequence originalPrimitives, bool maintainHorizontalAndVerticalConstraints, bool maintainFixedConstraints);
        IFigurePrimitiveXYZ newLinePrimitive(IReferencePointXYZ refStart, IReferencePointXYZ refEnd, bool normal, bool isFixed, EntityHeaderProperties headerProperties);
        IDimensionPrimitiveXYZ newCartesianDimension(LinearDimensionXYZ dimension, IReferenceFigureXYZ refStartFigure, IReferenceFigureXYZ refEndFigure,
            IReferencePointXYZ refStartPoint, IReferencePointXYZ refEndPoint, bool makeDriving);
        /// <summary>
        /// Same as the overload above, with an IDoubleParameter inserted after the dimension.
        /// </summary>
        IDimensionPrimitiveXYZ newCartesianDimension(LinearDimensionXYZ dimension, IDoubleParameter parameter, IReferenceFigureXYZ refStartFigure,
            IReferenceFigureXYZ refEndFigure, IReferencePointXYZ refStartPoint, IReferencePointXYZ refEndPoint, bool makeDriving);
        /// <summary>
        /// Takes no header properties; forceInSolution takes their place at the end.
        /// </summary>
        IFigurePrimitiveXYZ newNodePrimitive(IReferencePointXYZ refNode, bool normal, bool isFixed, bool forceInSolution);
        IFigurePrimitiveXYZ newPolyLinePrimitive(IReferenceFigureXYZ primaryReferenceFigure, Sequence refPoints, bool normal, bool isFixed,
            EntityHeaderProperties headerProperties);
        IFigurePrimitiveXYZ newPrimitive(FigureXYZ figure, bool normal, bool isFixed, EntityHeaderProperties headerProperties);
        /// <summary>
        /// Returns a Sequence, so one call can yield several primitives; creationType is a plain
        /// int code.
        /// </summary>
        Sequence newFigurePrimitivesFromPoints(Sequence filePoints, int creationType, bool normal, bool isFixed, EntityHeaderProperties headerProperties);
        IReferencePointXYZ newReferencePoint(PointXYZ point);
        void openChangeTransaction();
        /// <summary>
        /// The object is untyped, and a flag says whether the paste stays within the same
        /// workspace.
        /// </summary>
        void pasteObject(object obj, bool pasteWithinSameWorkspace);
        void removeConstraint(IConstraintXYZ constraint);
        void removeUnusedHelperPrimitives();
        /// <summary>
        /// Takes a Container rather than a Sequence, with flags for removing dimensions and for
        /// notifying observers.
        /// </summary>
        void removePrimitives(Container primitives, bool removeDimensions, bool notifyObservers);
        void setPrimitiveSource(IFigurePrimitiveXYZ primitive, object source, bool rememberAssociation, bool isHelper);
        void startRecordingDefinitionSnapshot();
        void stopRecordingDefinitionSnapshot();
        /// <summary>
        /// The start call takes the figure and a start point, and the update call takes a stop
        /// point. The stop and cancel calls take no arguments.
        /// </summary>
        void startReferenceFigureTransform(IReferenceFigureXYZ refFigure, PointXYZ startPoint);
        void stopReferenceFigureTransform();
        /// <summary>
        /// Returns a bool for the whole set of primitives.
        /// </summary>
        bool transformPrimitivesGeneral(Sequence primitives, TransformXYZ transform);
        /// <summary>
        /// The undo mode is a plain int code.
        /// </summary>
        void undoEvaluation(int undoMode);
        void unfixReferenceFigure(IReferenceFigureXYZ refFigure);
        void updateReferenceFigureTransform(PointXYZ stopPoint);
    }
}
