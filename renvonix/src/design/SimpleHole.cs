/*
 * A simple hole type with no drill angle. Its constructors that take no angle list pass null for
 * the angles. copyTransform follows the same copy steps as the drilled hole, and getUnusedTraits
 * adds DrillAngle to the traits the base class reports as unused.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.parametrics;
using com.renvonix.engineering;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public class SimpleHole : CommonSimpleHole
    {
        #region constructors
        /// <summary>
        /// Delegates with a null angle list.
        /// </summary>
        public SimpleHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleHole.DoubleTrait, IDoubleParameter>> doubleParams, 
            IBoundaryCondition boundaryCondition)
            : this(doubleParams, null, boundaryCondition) { }

        public SimpleHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleHole.DoubleTrait, IDoubleParameter>> doubleParams,
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleHole.AngleTrait, IAngleParameter>> angleParams,
            IBoundaryCondition boundaryCondition)
            : base(doubleParams, angleParams, boundaryCondition) { }

        public SimpleHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleHole.DoubleTrait, double>> doubleValues, IBoundaryCondition boundaryCondition)
            : base(doubleValues, null, boundaryCondition) { }
        #endregion


        /// <summary>
        /// required to implement
        /// </summary>
        /// <param name="targetWorkspace">At assembly level only, the workspace of the target part component.</param>
        /// <param name="transform"></param>
        /// <param name="isGeometryPatternInstance"></param>
        /// <param name="fromOldToNewScaleFactor"></param>
        /// <param name="parameterMap"></param>
        /// <param name="sketchForPartAssmFeature"></param>
        /// <returns></returns>
        public override Hole copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool isGeometryPatternInstance,
            ScaleFactor fromOldToNewScaleFactor, HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
        {
            if (targetWorkspace == null)
                targetWorkspace = this.BoundaryCondition == null ? null : this.BoundaryCondition.Owner;
            IBoundaryCondition boundaryConditionCopy = null;
            if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
                boundaryConditionCopy = ((IAssemblyFeatureBoundaryCondition)BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
            else if (this.BoundaryCondition != null)
                boundaryConditionCopy = this.BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);

            SimpleHole newObject=null;
            
            if (this.IsDefinedByValues)
            {
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doublevalues;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> anglevalues;
                getCopyTransformedValues(fromOldToNewScaleFactor, out doublevalues, out anglevalues);
                // Only the double values reach the new hole, so a value-defined copy is built with
                // null angles even though anglevalues was filled.
                newObject = new SimpleHole(doublevalues, boundaryConditionCopy);
            }
            else
            {
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams;
                getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParams, out angleParams);
                // Unlike the value case, a parameter-defined copy keeps its angle parameters.
                newObject = new SimpleHole(doubleParams, angleParams, boundaryConditionCopy);
            }

            newObject.TappedThread = this.TappedThread == null ? null : this.TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
            newObject.ThreadDiameterSource = this.ThreadDiameterSource;
            return newObject;
        }



        public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
        {
            base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
            // Relies on the base call having created the list before DrillAngle is appended.
            unusedAngleTraits.Add(AngleTrait.DrillAngle);
        }

    }
}
