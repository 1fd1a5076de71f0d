/*
 * Provides a shared helper that turns a picked object into an axis in the design's own
 * coordinates. It applies the requested direction, the owning member's transform and the inverse
 * design transform, in that order.
 */
using com.renvonix.geometry;
using com.renvonix.utils;
using topology=com.renvonix.topology;

namespace com.renvonix.design
{

    public abstract class AxisInfoHolder : GeometryInfoHolder
    {
        /// <summary>
        /// Extracts an Axis based on user orientation request
        /// </summary>
        public static AxisXYZ getDirectedAxisXYZ(object sourceObject, topology.IFace orientingFace, DirectedAxisOrientation orientation,
            IDesignMember sourceMember, TransformXYZ designTransform)
        {
            // Stays null for objects that are neither topology with a symmetry axis nor an
            // IDesignAxis, and null is then returned without any transform being applied.
            AxisXYZ axis = null;
            if (sourceObject is topology.ITopologyObject)
            {
                topology.ITopologyObject topoObject = (topology.ITopologyObject)sourceObject;
                if (topoObject is topology.IGeometrySource &&
                   ((topology.IGeometrySource)topoObject).hasSymmetryAxis())
                {
                    // Only non-substitute objects receive the orienting face; substitutes use the
                    // overload without arguments.
                    if (!(topoObject is topology.ISubstituteTopologyObject))
                    {
                        axis = ((topology.IGeometrySource)topoObject).getSymmetryAxis(false,
                            orientingFace);
                    }
                    else
                    {
                        axis = ((topology.IGeometrySource)topoObject).getSymmetryAxis();
                    }
                }
            }
            else
            {
                if (sourceObject is IDesignAxis)
                {
                    axis = ((IDesignAxis)sourceObject).getAxis();
                }
            }
            if (axis != null)
            {
                // Reversal happens before either transform, in the source's own frame.
                // designTransform is required whenever an axis is found, but sourceMember may be
                // null.
                if (orientation == DirectedAxisOrientation.Reversed)
                {
                    axis = axis.getReverse();
                }
                if (sourceMember != null)
                {
                    axis = sourceMember.getTransform().transform(axis);
                }
                axis = designTransform.invert().transform(axis);
            }
            return axis;
        }
    }
}
