/*
 * A simple hole type that appends a drill-tip step to blind holes and is valid only for drill
 * angles under 180 degrees. copyTransform builds a copy for a target workspace. It copies the
 * boundary condition, uses value-based or parameter-based construction to match the source, then
 * carries over the tapped thread and thread diameter source. getHoleSteps extends the steps
 * produced by the base class.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.parametrics;
using com.renvonix.engineering;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public class SimpleDrilledHole : CommonSimpleHole
    {
           #region constructors
        /// <summary>
        /// Parameter-driven form; the value-driven form follows.
        /// </summary>
        public SimpleDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleDrilledHole.DoubleTrait, IDoubleParameter>> doubleParams, 
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleDrilledHole.AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
            : base(doubleParams, angleParams, boundaryCondition) { }

        public SimpleDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleDrilledHole.DoubleTrait, double>> doubleValues, 
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<SimpleDrilledHole.AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition)
            : base(doubleValues, angleValues, boundaryCondition) { }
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
            // A null target falls back to the boundary condition's owner, and stays null when
            // there is no boundary condition.
            if (targetWorkspace == null)
                targetWorkspace = this.BoundaryCondition == null ? null : this.BoundaryCondition.Owner;
            IBoundaryCondition boundaryConditionCopy = null;
            // An assembly-feature condition with a sketch is copied through
            // copyForPartAssmFeature, which is not given the transform. Any other condition uses
            // copyTransform. With no condition the copy gets null.
            if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
                boundaryConditionCopy = ((IAssemblyFeatureBoundaryCondition)BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
            else if (this.BoundaryCondition != null)
                boundaryConditionCopy = this.BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);

            SimpleDrilledHole newObject = null;

            // The copy is defined the same way as the source: values are scaled by the factor,
            // parameters also pass through parameterMap.
            if (this.IsDefinedByValues)
            {
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doublevalues;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> anglevalues;
                getCopyTransformedValues(fromOldToNewScaleFactor, out doublevalues, out anglevalues);
                newObject = new SimpleDrilledHole(doublevalues, anglevalues, boundaryConditionCopy);
            }
            else
            {
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams;
                getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParams, out angleParams);
                newObject = new SimpleDrilledHole(doubleParams, angleParams, boundaryConditionCopy);
            }

            // The thread is copied with the same scale and map, while ThreadDiameterSource is
            // assigned as it is.
            newObject.TappedThread = this.TappedThread == null ? null : this.TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
            newObject.ThreadDiameterSource = this.ThreadDiameterSource;
            return newObject;
        }



        public override Sequence getHoleSteps(double assmToPartUnitsScale, TransformXYZ assmToPartTransf, 
            System.Collections.Generic.Dictionary<Hole.DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
            System.Collections.Generic.Dictionary<Hole.AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
        {
            Sequence holeSteps = base.getHoleSteps(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
            // Only blind holes get the tip. Its depth, diameter and angle are read with the same
            // scale and maps as the base steps, and the step goes last.
            if (BoundaryCondition is IBlindEndCondition)
            {
                AngleUV drillAngle = getAngleTraitValueForCompute(AngleTrait.DrillAngle, angleTraitToAssmFeatureParamValueMap);
                double depth = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
                double diam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
                HoleStep drillTipHoleStep = getDrillTipHoleStep(depth, diam, drillAngle, assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
                holeSteps.add(drillTipHoleStep);
            }
            return holeSteps;
        }

        public override bool Valid
        {
            // Strictly below 180 degrees: 118 is valid, 180 is not.
            get { return getAngleTraitValue(AngleTrait.DrillAngle).Degrees < 180.0; }
        }
    }
}
