/*
 * Revolve boundary condition with forward and reverse angles, each given both as an
 * IAngleParameter and as a resolved AngleUV value. It can report problems through an int ErrorCode
 * and isValid, and it can copy itself into another workspace under a transform.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.geometry;


namespace com.renvonix.design
{
    public interface IRevolveBoundaryCondition : IDesignComponent
    {
                    IRevolveBoundaryCondition copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, Boolean keepProducers);
                    /// <summary>
                    /// Same as the previous overload, with an added isGeometryPatternInstance flag.
                    /// </summary>
                    IRevolveBoundaryCondition copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, Boolean keepProducers, Boolean isGeometryPatternInstance);
                    IAngleParameter Angle { get; }
                    AngleUV ActualAngle { get; }
                    IAngleParameter ReverseAngle { get; }
                    AngleUV ActualReverseAngle { get; }
                    int ErrorCode { get; }
                    Boolean IsAngleNegative { get; set; }
                    Boolean isValid();
    }
}
