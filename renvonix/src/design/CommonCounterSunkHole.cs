/*
 * Shared base for countersunk holes: a cone of angle CDrillAngle opening to diameter CBoreDiam and
 * narrowing to the shaft. The shaft starts at the cone's negative axial length. Validity needs an
 * angle under 180 degrees and a cone mouth no narrower than the shaft. The steps are cone, then
 * shaft, and the callout adds the countersink diameter and angle. CBoreDepth is reported as
 * unused, and no member here reads it.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using ITransformableVisitor = com.renvonix.engineering.ITransformableVisitor;
	
	abstract public class CommonCounterSunkHole:SteppedHole
	{
		override public double ShaftStartDepth
		{
			get
			{
				double radius = (base.getDoubleTraitValue(DoubleTrait.CBoreDiam) - Diameter) / 2.0;

				// The start depth is the radius over tan(half the angle), taken negative. For
				// example a radius of 2 and an angle of 90 degrees give -2.
				double shaftStartDepth = -radius / System.Math.Tan(base.getAngleTraitValue(AngleTrait.CDrillAngle).Radians / 2.0);

				return shaftStartDepth;
			}
			
		}
		override public bool Valid
		{
			get
			{
				// The same bounds as the counterdrilled case: the angle must stay below 180
				// degrees for the tangent in ShaftStartDepth to stay positive and finite, and
				// equal diameters are allowed.
				return ((getAngleTraitValue(AngleTrait.CDrillAngle).Degrees < 180.0) && (getDoubleTraitValue(DoubleTrait.CBoreDiam) >= Diameter));
			}
			
		}

		public CommonCounterSunkHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CommonCounterSunkHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		/// <summary>
		/// The order differs from the other stepped holes: the cone step comes first and the shaft
		/// step follows. The cone is passed a depth of 0.0 where the counterdrilled hole passes its
		/// bore depth. Only CBoreDiam and CDrillAngle are read, and no flat bore step is produced.
		/// </summary>
		public override com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, 
																  TransformXYZ assmToPartTransf, 
																  System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
																  System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Array retVal = new com.objectspace.jgl.Array();

			double cboreDiam = getDoubleTraitValueForCompute(DoubleTrait.CBoreDiam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			AngleUV cDrillAngle = getAngleTraitValueForCompute(AngleTrait.CDrillAngle, angleTraitToAssmFeatureParamValueMap);

			HoleStep drillTip = base.getDrillTipHoleStep(0.0, cboreDiam, cDrillAngle, 
														assmToPartUnitsScale, 
														assmToPartTransf, 
														doubleTraitToAssmFeatureParamValueMap, 
														angleTraitToAssmFeatureParamValueMap);
			retVal.add(drillTip);
			
			HoleStep holeStep = base.getShaftHoleStep(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
			retVal.add(holeStep);

			return retVal;
		}
		
		public override com.objectspace.jgl.Sequence getDefaultCalloutStructure(int numberOfHoles, com.renvonix.engineering.AnnotationOptions annotationOptions)
		{
			com.objectspace.jgl.Sequence structureArray = base.getDefaultCalloutStructure(numberOfHoles, annotationOptions);

			base.addCarriageReturnToStructure(structureArray);
			this.addCSinkDataToStructure(structureArray);

			return structureArray;
		}

		/// <summary>
		/// The values go in as the trait keys CBoreDiam and CDrillAngle, with TEXT_X and
		/// TEXT_SYMBOL entries between them.
		/// </summary>
		private void addCSinkDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(ITransformableVisitor.TransformType.TEXT_COUNTERSINK);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_DIAMETER);
			structureArray.add(Hole.DoubleTrait.CBoreDiam);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_X);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(Hole.AngleTrait.CDrillAngle);
		}
	    public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
	    {
	        base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
	        // CBoreDepth is added because no step or depth calculation in this class uses it.
	        unusedDoubleTraits.Add(DoubleTrait.CBoreDepth);
	    }
	}
}
