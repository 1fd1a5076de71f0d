/*
 * Editing session over one sketch. It joins edit, change and replicated-method contracts, and the
 * calls that change the sketch come from the replicated interface it extends. It adds checks on
 * whether an angle, distance or radius constraint can be made, and lookups of constraints and of
 * primitives tied to source objects. It also gives parameter sessions and the sketch transform,
 * with commit and cancel taking no sketch data.
 */
#region

using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.net.collaboration;
using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.parametrics;

#endregion



namespace com.renvonix.design.sketchXYZ
{
    public interface ISketchXYZSession :
        IStandardEditHandler,
        IStandardChangeHandler,
        ISketchXYZSessionReplicated,
        IReplicatedMethods
    {
        /// <summary>
        /// The three canConstrain checks each take the reference types that the constraint needs:
        /// two axes for an angle, two figures for a distance, one circle for a radius.
        /// </summary>
        bool canConstrainAngle(IReferenceAxisXYZ refStart, IReferenceAxisXYZ refEnd);
        bool canConstrainDistance(IReferenceFigureXYZ refStart, IReferenceFigureXYZ refEnd);
        bool canConstrainRadius(IReferenceCircleXYZ refCircle);
        void cancel();
        /// <summary>
        /// The type code is a plain int, and items come as a jgl Sequence.
        /// </summary>
        bool checkSketchRelations(int type, Sequence items);
        /// <summary>
        /// Takes the same type code, items and help points as addSketchRelations on the replicated
        /// interface, but without its fixHelpParam and checkFirst flags.
        /// </summary>
        bool checkSketchRelations(int type, Sequence items, Sequence helpPoints);
        void commit();
        /// <summary>
        /// This overload adds an allowEmpty flag; the other commit takes no arguments.
        /// </summary>
        void commit(bool allowEmpty);
        Sequence Constraints { get; }
        int ConstraintBalance { get; }
        /// <summary>
        /// One overload takes a single figure and the other a pair; both return a Sequence.
        /// </summary>
        Sequence findConstraints(IReferenceFigureXYZ figureA);
        Sequence findConstraints(IReferenceFigureXYZ refA, IReferenceFigureXYZ refB);
        /// <summary>
        /// Takes either a primitive or a reference figure.
        /// </summary>
        Sequence findExternalConstraints(IPrimitiveXYZ primitive);
        Sequence findExternalConstraints(IReferenceFigureXYZ figure);
        IFigurePrimitiveXYZ findNodePrimitive(IReferencePointXYZ refPoint);
        IPrimitiveXYZ findPrimitiveForObject(IRemote context, IRemote source, bool display, bool rememberAssociation, bool isHelper);
        /// <summary>
        /// Same as the overload above, with an int primitiveID inserted after the source.
        /// </summary>
        IPrimitiveXYZ findPrimitiveForObject(IRemote context, IRemote source, int primitiveID, bool display, bool rememberAssociation, bool isHelper);
        IFigurePrimitiveXYZ findPrimitiveForPrimaryReferenceGeometry(IReferenceFigureXYZ primaryRefGeom);
        /// <summary>
        /// Like findPrimitiveForObject, but takes a pick point where that call takes a primitive
        /// ID.
        /// </summary>
        IPrimitiveXYZ findPrimitiveWithEdgeEndAxisProducer(IRemote context, IRemote source, PointXYZ pickPoint, bool display,
            bool rememberAssociation, bool isHelper);
        Sequence findPrimitivesRelatedTo(IReferenceFigureXYZ referenceFigure);
        string getGeometryStatus(IReferenceFigureXYZ figure);
        IEngineeringSession getParameterSession();
        /// <summary>
        /// This overload takes a dimension primitive; the other form takes nothing.
        /// </summary>
        IEngineeringSession getParameterSession(IDimensionPrimitiveXYZ dimension);
        bool hasNormalPrimitiveXYZChanged(int index);
        bool hasEqualSizeConstraint(IFigurePrimitiveXYZ blockPrimitive);
        bool hasMidPointConstraint(IFigurePrimitiveXYZ blockPrimitive);
        /// <summary>
        /// Takes a member, a source and a hit point rather than the context and source of the find
        /// calls, and also takes a UV design sketch.
        /// </summary>
        IFigurePrimitiveXYZ newPrimitiveForObject(IMember member, IRemote source, PointXYZ hitPoint, bool display, bool rememberAssociation, bool isHelper,
            IDesignSketch sketchUV);
        /// <summary>
        /// Same parameters as newPrimitiveForObject plus a trailing forceInSolution flag, the same
        /// flag that newNodePrimitive takes on the replicated interface.
        /// </summary>
        IFigurePrimitiveXYZ newPrimitiveNodeForObject(IMember member, IRemote source, PointXYZ hitPoint, bool display, bool rememberAssociation, bool isHelper,
            IDesignSketch sketchUV, bool forceInSolution);
        /// <summary>
        /// A reference axis can be built from two points or from an existing AxisXYZ.
        /// </summary>
        IReferenceAxisXYZ newReferenceAxis(PointXYZ start, PointXYZ end);
        IReferenceAxisXYZ newReferenceAxis(AxisXYZ axis);
        ISketchXYZ Sketch { get; }
        IDesignSketchXYZ DesignSketch { get; }
        Sequence ReferencePoints { get; }
        TransformXYZ Transform { get; }
        void printTransactionCount();
    }
}
