/*
 * Concrete counterbored hole with a drilled end: it reuses the counterbore steps and, for a blind
 * end condition, adds a drill tip. copyTransform builds a copy for another workspace or placement.
 * It chooses how to copy the boundary condition and whether the new hole is defined by plain
 * values or by parameters, then carries over the tapped thread and the thread diameter source.
 */
namespace com.renvonix.design{
	using Angle = com.renvonix.geometry.AngleUV;
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using RayXYZ = com.renvonix.geometry.RayXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using ScaleFactor = com.renvonix.geometry.ScaleFactor;
	using Stack = com.objectspace.jgl.Stack;
	using HashMap = com.objectspace.jgl.HashMap;
	using IAngleParameter = com.renvonix.parametrics.IAngleParameter;
	using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;
	
	public class CounterBoredDrilledHole:CommonCounterBoredHole
	{
		
		public CounterBoredDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams, 
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CounterBoredDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, 
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		public override Hole copyTransform(IDesignWorkspace targetWorkspace, 
							TransformXYZ transform, 
							bool isGeometryPatternInstance, 
							com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, 
							HashMap parameterMap, 
							IDesignSketch sketchForPartAssmFeature = null)
		{
			// When no target workspace is given, the boundary condition's owner is used, or null
			// when there is no boundary condition.
			if (targetWorkspace == null)
				targetWorkspace = (BoundaryCondition == null ? null : BoundaryCondition.Owner);
			
			IBoundaryCondition geSrc = null;
			// An assembly-feature boundary condition copied for a part-level sketch goes through
			// copyForPartAssmFeature. Any other boundary condition is transformed into the target.
			// With no boundary condition, the copy gets null.
			if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
			{
				geSrc = ((IAssemblyFeatureBoundaryCondition) BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			}
			else if (BoundaryCondition != null)
			{
				geSrc = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			}
			
			CounterBoredDrilledHole retVal = null;
			// The copy keeps the source's definition kind. Value-defined holes get values adjusted
			// by fromOldToNewScaleFactor, and parameter-defined holes get parameters through
			// parameterMap.
			if (IsDefinedByValues)
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValuePairList;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValuePairList;
				
				getCopyTransformedValues(fromOldToNewScaleFactor, out doubleValuePairList, out angleValuePairList);
				retVal = new CounterBoredDrilledHole(doubleValuePairList, angleValuePairList, geSrc);
			}
			else
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParamPairList;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParamPairList;
				
				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParamPairList, out angleParamPairList);
				retVal = new CounterBoredDrilledHole(doubleParamPairList, angleParamPairList, geSrc);
			}
			
			// The thread is copied with the same scale factor and parameter map, or left null. The
			// diameter source is assigned as is.
			retVal.TappedThread = (TappedThread == null ? null : TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap));
			retVal.ThreadDiameterSource = ThreadDiameterSource;
			return retVal;
		}
		
		public override com.objectspace.jgl.Sequence
		getHoleSteps(double assmToPartUnitsScale, 
					TransformXYZ assmToPartTransf, 
					System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
					System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Sequence retVal = base.getHoleSteps(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);

			// Only a blind end condition gets a tip; for other conditions the sequence stays
			// shaft, then bore. The tip is given BoundaryConditionDepth, the shaft diameter and
			// DrillAngle, not the CDrillAngle used for counterdrilled cones.
			if (BoundaryCondition is IBlindEndCondition)
			{
				AngleUV drillAngle = getAngleTraitValueForCompute(AngleTrait.DrillAngle, angleTraitToAssmFeatureParamValueMap);
				double boundaryConditionDepth = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
				double holeDiam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
				HoleStep drillTip = base.getDrillTipHoleStep(boundaryConditionDepth, 
											holeDiam, 
											drillAngle, 
											assmToPartUnitsScale, 
											assmToPartTransf, 
											doubleTraitToAssmFeatureParamValueMap, 
											angleTraitToAssmFeatureParamValueMap);
				
				retVal.add(drillTip);
			}

			return retVal;
		}
	}
}
