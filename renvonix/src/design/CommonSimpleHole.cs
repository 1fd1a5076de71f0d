/*
 * Shared base for plain holes derived directly from Hole. Its steps come only from
 * getShaftHoleStep, with no bore or cone. It reports the bore diameter, bore depth and
 * counterdrill angle traits as unused, on top of the base list.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	
	abstract public class CommonSimpleHole:Hole
	{
		public CommonSimpleHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, 
							System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, 
							IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CommonSimpleHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, 
							System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, 
							IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		/// <summary>
		/// Returns a one-element sequence built from the shaft alone, passing through the same
		/// scale, transform and override maps.
		/// </summary>
		public override com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, 
					TransformXYZ assmToPartTransf, 
					System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
					System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Array retVal = new com.objectspace.jgl.Array();
			HoleStep holeStep = base.getShaftHoleStep(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
			retVal.add(holeStep);

			return retVal;
		}

	    public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
	    {
	        // All three stepped-hole traits are added after the base call fills both lists, so the
	        // base entries come first.
	        base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
	        unusedDoubleTraits.Add(DoubleTrait.CBoreDepth);
	        unusedDoubleTraits.Add(DoubleTrait.CBoreDiam);
	        unusedAngleTraits.Add(AngleTrait.CDrillAngle);
	    }
	}
}
