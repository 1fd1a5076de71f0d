/*
 * Abstract base for holes with more than one diameter. It adds nothing to Hole but two
 * constructors.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.parametrics;
using com.renvonix.engineering;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    /// <summary>
    /// This is a hole with more than one diameter, such as a counterbore.
    /// </summary>
    public abstract class SteppedHole : Hole
    {
        /// <summary>
        /// Forwards parameter-driven trait lists and the boundary condition to Hole; the second
        /// constructor does the same for values.
        /// </summary>
        public SteppedHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, IDoubleParameter>> doubleParams,
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
            : base(doubleParams, angleParams, boundaryCondition) { }

        public SteppedHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, double>> doubleValues,
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition)
            : base(doubleValues, angleValues, boundaryCondition) { }
    }
}
