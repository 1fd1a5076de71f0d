/*
 * Shared base for tapered holes: a single step built by getTaperedHoleStep from the CBoreDiam
 * value, the hole diameter and the boundary-condition depth. No separate shaft or bore step is
 * produced. CBoreDepth is reported as unused because the taper's length is read from
 * BoundaryConditionDepth instead.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	
	abstract public class CommonTaperedHole:SteppedHole
	{

		public CommonTaperedHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, 
								 System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, 
								 IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CommonTaperedHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, 
								 System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, 
								 IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		public override com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, 
					TransformXYZ assmToPartTransf, 
					System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
					System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Array retVal = new com.objectspace.jgl.Array();

			// All three values go through getDoubleTraitValueForCompute with the same scale and
			// map. The step is passed a start depth of 0.0 with cBoreDiam, then depth with
			// holeDiam.
			double cBoreDiam = getDoubleTraitValueForCompute(DoubleTrait.CBoreDiam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			double depth = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			double holeDiam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			
			HoleStep cBoreStep = base.getTaperedHoleStep(0.0, cBoreDiam, depth, holeDiam, assmToPartUnitsScale, assmToPartTransf);
			retVal.add(cBoreStep);
			
			return retVal;
		}

		public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
	    {
	        base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
	        // CBoreDepth is added after the base call fills both lists.
	        unusedDoubleTraits.Add(DoubleTrait.CBoreDepth);
	    }
	}
}
