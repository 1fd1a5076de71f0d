/*
 * Shared base for counterdrilled holes: a shaft topped by a flat bore of diameter CBoreDiam and
 * depth CBoreDepth, with a cone of angle CDrillAngle between the bore and the shaft. The shaft
 * start depth adds the cone's axial length below the bore. Validity needs an angle under 180
 * degrees and a bore no narrower than the shaft. The steps run shaft, bore, then cone tip. The
 * callout appends the bore diameter, depth and cone angle after a carriage return.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using ITransformableVisitor = com.renvonix.engineering.ITransformableVisitor;
	
	abstract public class CommonCounterDrilledHole:SteppedHole
	{
		override public double ShaftStartDepth
		{
			get
			{
				// Half the diameter difference is the radial width the cone closes. Equal
				// diameters give 0, so the start depth is just minus the bore depth.
				double radius = (base.getDoubleTraitValue(DoubleTrait.CBoreDiam) - Diameter) / 2.0;
				
				// The cone's axial length, radius / tan(half the angle), is subtracted from the
				// negative bore depth. For example a depth of 5, a radius of 2 and an angle of 90
				// degrees give -7.
				return - base.getDoubleTraitValue(DoubleTrait.CBoreDepth) - radius / System.Math.Tan(base.getAngleTraitValue(AngleTrait.CDrillAngle).Radians / 2.0);
			}
			
		}
		override public bool Valid
		{
			get
			{
				// Tan of half the angle grows without bound as the angle nears 180 degrees and
				// turns negative beyond it, so the ShaftStartDepth formula needs an angle below
				// that.
				return ((getAngleTraitValue(AngleTrait.CDrillAngle).Degrees < 180.0) && (getDoubleTraitValue(DoubleTrait.CBoreDiam) >= Diameter));
			}
			
		}

		public CommonCounterDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition):base(doubleParams, angleParams, boundaryCondition)
		{
		}
		public CommonCounterDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition):base(doubleValues, angleValues, boundaryCondition)
		{

		}

		public override com.objectspace.jgl.Sequence getDefaultCalloutStructure(int numberOfHoles, 
								com.renvonix.engineering.AnnotationOptions annotationOptions)
		{
			com.objectspace.jgl.Sequence structureArray = base.getDefaultCalloutStructure(numberOfHoles, annotationOptions);

			base.addCarriageReturnToStructure(structureArray);
			this.addCDrillDataToStructure(structureArray);

			return structureArray;
		}

		/// <summary>
		/// The cone tip step receives the bore depth and bore diameter, the same values given to
		/// the bore step, so the three steps share one set of scaled values.
		/// </summary>
		public override com.objectspace.jgl.Sequence
		getHoleSteps(double assmToPartUnitsScale, 
					TransformXYZ assmToPartTransf, 
					System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, 
					System.Collections.Generic.Dictionary<AngleTrait , object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Array retVal = new com.objectspace.jgl.Array();
			retVal.add(base.getShaftHoleStep(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap));
			
			double cboreDiam = getDoubleTraitValueForCompute(DoubleTrait.CBoreDiam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			double cboreDepth = getDoubleTraitValueForCompute(DoubleTrait.CBoreDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			HoleStep baseBlind = base.getBaseBlindHoleStep(cboreDiam, cboreDepth);
			
			retVal.add(baseBlind);

			// The angle is read from the angle map only; no units scale is passed for angles.
			AngleUV cDrillAngle = getAngleTraitValueForCompute(AngleTrait.CDrillAngle, angleTraitToAssmFeatureParamValueMap);

			HoleStep drillTip = base.getDrillTipHoleStep(cboreDepth, 
										cboreDiam, 
										cDrillAngle,
										assmToPartUnitsScale, 
										assmToPartTransf, 
										doubleTraitToAssmFeatureParamValueMap, 
										angleTraitToAssmFeatureParamValueMap);
			retVal.add(drillTip);
			
			return retVal;
		}

		/// <summary>
		/// Unlike the counterbore callout, the values here are the CDRILL_DIAMETER, CDRILL_DEPTH
		/// and CDRILL_ANGLE transform types rather than trait keys. The countersink text comes just
		/// before the angle.
		/// </summary>
		private void addCDrillDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(ITransformableVisitor.TransformType.TEXT_COUNTERBORE);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_DIAMETER);
			structureArray.add(ITransformableVisitor.TransformType.CDRILL_DIAMETER);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_DEPTH);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(ITransformableVisitor.TransformType.CDRILL_DEPTH);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_SYMBOL);
			structureArray.add(ITransformableVisitor.TransformType.TEXT_COUNTERSINK);
			structureArray.add(ITransformableVisitor.TransformType.CDRILL_ANGLE);
		}
	}
}
