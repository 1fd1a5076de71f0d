/*
 * Declares producer contracts that expose the inputs behind derived geometry: points along or at
 * an edge, edge centers and coordinate points, axes from cylinder faces or planes, and planes from
 * an axis angle or catalog feature, plus profile, boolean and boundary-condition producers. Most
 * extend IGeometryProducer and IRemote, and two also implement the plane-producer interfaces, so
 * they can stand wherever a plane source is expected.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface IAlongEdgePointProducer : IGeometryProducer, IRemote
    {
        /// <summary>
        /// Same three members as IAtEdgeParameterPointProducer: the edge, its member and a double
        /// ratio.
        /// </summary>
        IEdge SourceEdge { get; }
        IMember EdgeMember { get; }
        double Ratio { get; }
    }

    public interface IAssociatedPlaneProducer : IRemote
    {
        IDoubleParameter Offset { get; }
        IAngleParameter Angle { get; }
        /// <summary>
        /// Offset and Angle are parameters; calculatePlane derives a plane from this producer, as
        /// calculateAxis does in IAxisProducer.
        /// </summary>
        PlaneXYZ calculatePlane();
    }

    public interface IAtEdgeParameterPointProducer : IGeometryProducer, IRemote
    {
        IEdge SourceEdge { get; }
        IMember EdgeMember { get; }
        double Ratio { get; }
    }

    public interface IAxisAnglePlaneProducer : IGeometryProducer, IRemote, IRemotePlaneProducerXYZ, IPlaneProducerXYZ
    {
        IRemotePlaneProducerXYZ SourcePlane { get; }
        IRemoteAxisProducerXYZ SourceAxis { get; }
        IMember BasePlaneMember { get; }
        IDirectedAxisXYZGenerator AxisGenerator { get; }
        bool AlignOption { get; }
    }

    public interface IAxisDirectionProducer
    {
        IDesignAxis Axis { get; }
    }

    public interface IAxisPlaneAxisProducer : IGeometryProducer, IRemote
    {
        IRemotePlaneProducerXYZ SourcePlane { get; }
        IMember PlaneMember { get; }
        IDirectedAxisXYZGenerator AxisGenerator { get; }
    }

    public interface IAxisProducer : IRemote
    {
        IDoubleParameter Offset { get; }
        IAngleParameter Angle { get; }
        AxisXYZ calculateAxis();
    }

    public interface IBooleanProducer
    {
        BooleanOperator Operator { get; }
    }

    public interface IBoundaryConditionProducer
    {
        IBoundaryCondition BoundaryCondition { get; }
    }

    public interface ICatalogFeaturePlaneProducer : IGeometryProducer, IRemote, IRemotePlaneProducerXYZ, IPlaneProducerXYZ
    {
        IRemotePlaneProducerXYZ SourcePlane { get; }
        IMember BasePlaneMember { get; }
        IAngleParameter AngleOffset { get; }
        /// <summary>
        /// OriginOffset is the only settable member here, while the angle offset stays a parameter.
        /// </summary>
        VectorXYZ OriginOffset { get; set; }
        bool OnLocalFace { get; }
        bool OnLayerFace { get; }
        IDirectedAxisXYZGenerator AxisGenerator { get; }
    }

    public interface ICenterPointProducer : IGeometryProducer, IRemote
    {
        IEdge SourceEdge { get; }
        IMember EdgeMember { get; }
    }

    public interface ICircleProfileProducer : IOffsetAngleProfileProducer, ILoftedFlangeProfileProducer
    {
        /// <summary>
        /// Uses get and set methods rather than properties, and only seam width has a setter.
        /// </summary>
        IDoubleParameter getDiameter();
        IDoubleParameter getSeamWidth();
        void setSeamWidth(IDoubleParameter seamWidth);
    }

    public interface ICoordinatesPointProducer : IGeometryProducer, IRemote
    {
        /// <summary>
        /// One parameter per coordinate; the array type does not fix its length.
        /// </summary>
        IDoubleParameter[] Coordinates { get; }
    }

    public interface ICylinderFaceAxisProducer : IGeometryProducer, IRemote
    {
        IFace SourceFace { get; }
        IMember FaceMember { get; }
    }
}
