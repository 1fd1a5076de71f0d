/*
 * Shared base for counterbored holes: a shaft with a wider, flat-bottomed bore of diameter
 * CBoreDiam and depth CBoreDepth at its top. The shaft starts at the negative bore depth, and the
 * hole is valid only when the bore is at least as wide as the shaft. Its steps are built as shaft,
 * then bore, and the bore callout is appended after the base callout. The counterdrill angle is
 * reported as unused.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using ITransformableVisitor = com.renvonix.engineering.ITransformableVisitor;
	
	abstract public class CommonCounterBoredHole:SteppedHole
	{
		
		override public double ShaftStartDepth
		{
			get
			{
				// Negative because the shaft begins below the bore; a CBoreDepth of 5 puts the
				// shaft start at -5.
				return - base.getDoubleTraitValue(DoubleTrait.CBoreDepth);
			}
			
		}
		override public bool Valid
		{
			get
			{
				// Equal diameters still count as valid.
				return (base.getDoubleTraitValue(DoubleTrait.CBoreDiam) >= Diameter);
			}
			
		}

		public CommonCounterBoredHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, 
										System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, 
										IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CommonCounterBoredHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, 
										System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, 
										IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		/// <summary>
		/// The shaft step comes first and the bore step second, and subclasses may add to the
		/// sequence returned here. The bore diameter and depth are read through
		/// getDoubleTraitValueForCompute with the same scale and override map as the shaft.
		/// </summary>
		public override com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, 
																  TransformXYZ assmToPartTransf, 
																  System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
																  System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Array retVal = new com.objectspace.jgl.Array();
			HoleStep holeStep = base.getShaftHoleStep(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
			retVal.add(holeStep);
			double cboreDiam = base.getDoubleTraitValueForCompute(DoubleTrait.CBoreDiam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			double cboreDepth = base.getDoubleTraitValueForCompute(DoubleTrait.CBoreDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			HoleStep baseBlind = base.getBaseBlindHoleStep(cboreDiam, cboreDepth);
			retVal.add(baseBlind);

			return retVal;
		}

		public override com.objectspace.jgl.Sequence getDefaultCalloutStructure(int numberOfHoles, 
								com.renvonix.engineering.AnnotationOptions annotationOptions)
		{
			com.objectspace.jgl.Sequence structureArray = base.getDefaultCalloutStructure(numberOfHoles, annotationOptions);

			// The carriage return puts the bore data on a new callout line after the base callout.
			base.addCarriageReturnToStructure(structureArray);
			this.addCBoreDataToStructure(structureArray);

			return structureArray;
		}

		/// <summary>
		/// The order forms the callout: counterbore text, diameter text, the CBoreDiam value, then
		/// depth text and the CBoreDepth value, with TEXT_SYMBOL entries between them.
		/// </summary>
		private void addCBoreDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(ITransformableVisitor.TransformType.TEXT_COUNTERBORE);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_DIAMETER);
			structureArray.add(Hole.DoubleTrait.CBoreDiam);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_DEPTH);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(Hole.DoubleTrait.CBoreDepth);
		}
	    public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
	    {
	        // CDrillAngle is added after the base call fills both lists, marking the angle as
	        // unused for this hole type.
	        base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
	        unusedAngleTraits.Add(AngleTrait.CDrillAngle);
	    }
	}
}
