/*
 * Defines the tapered hole variant that ends in a drill tip when it stops at a blind depth. It can
 * be built from parameter objects or from plain values, and copyTransform keeps whichever form the
 * source uses. getHoleSteps takes the steps produced by the shared tapered-hole logic and, for a
 * blind-ended hole, appends one extra step for the tip, computed from the depth, diameter and
 * drill angle.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.renvonix.parametrics;
using com.renvonix.executive;
using com.renvonix.executive.locale;
using com.renvonix.topology;
using NetRemote = com.renvonix.net.IRemote;

using System.Collections.Generic;
using KeyValuePair=System.Collections.Generic.KeyValuePair<com.renvonix.design.Hole.DoubleTrait, com.renvonix.parametrics.IDoubleParameter>;
using AngleKeyValuePair=System.Collections.Generic.KeyValuePair<com.renvonix.design.Hole.AngleTrait, com.renvonix.parametrics.IAngleParameter>;
using DoubleKeyValuePair=System.Collections.Generic.KeyValuePair<com.renvonix.design.Hole.DoubleTrait, double>;
using AngleUVKeyValuePair=System.Collections.Generic.KeyValuePair<com.renvonix.design.Hole.AngleTrait, com.renvonix.geometry.AngleUV>;

namespace com.renvonix.design {
	/// <summary>
	/// The object describing the tapered drilled hole feature
	/// </summary>
	public class TaperedDrilledHole: CommonTaperedHole {
		
		public TaperedDrilledHole(
			List<KeyValuePair> doubleParams,
			List<AngleKeyValuePair> angleParams,
			IBoundaryCondition boundaryCondition) : base(doubleParams, angleParams, boundaryCondition) {
		}

		public TaperedDrilledHole(
			List<DoubleKeyValuePair> doubleValues,
			List<AngleUVKeyValuePair> angleValues,
			IBoundaryCondition boundaryCondition) : base(doubleValues, angleValues, boundaryCondition) {
		}
		
		/// <summary>
		/// Produces a copy for another workspace or transform. The boundary condition is copied
		/// first, then the traits are scaled into the new units and wrapped in a new hole, and
		/// finally the tapped thread and thread diameter source are carried across. When no target
		/// workspace is given, the owner of the current boundary condition is used; with no
		/// boundary condition the workspace stays null.
		/// </summary>
		public override Hole copyTransform(IDesignWorkspace targetWorkspace, com.renvonix.geometry.TransformXYZ transform, bool isGeometryPatternInstance, com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, com.objectspace.jgl.HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
		{
			if (targetWorkspace == null)
				targetWorkspace = ((BoundaryCondition == null) ? null : (BoundaryCondition as IDesignComponent).Owner);
			
			IBoundaryCondition newBoundaryCondition = null;
			// A part-level copy of an assembly feature goes through copyForPartAssmFeature, which
			// takes the sketch instead of the transform. Every other non-null boundary condition
			// is transformed, and a null one leaves the copy without a boundary condition.
			if (sketchForPartAssmFeature != null && 
				BoundaryCondition is IAssemblyFeatureBoundaryCondition)
				newBoundaryCondition = (BoundaryCondition as IAssemblyFeatureBoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			else if (BoundaryCondition != null)
			    newBoundaryCondition = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			
			TaperedDrilledHole copiedHole = null;
			// Value-defined holes copy scaled numbers, while parameter-defined holes copy
			// parameters resolved through parameterMap, so the copy keeps the same kind of
			// definition as the source.
			if (IsDefinedByValues) 
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, double>> transformedValues;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, com.renvonix.geometry.AngleUV>> transformedAngleValues;
				getCopyTransformedValues(fromOldToNewScaleFactor, out transformedValues, out transformedAngleValues);
			    copiedHole = new TaperedDrilledHole(transformedValues, transformedAngleValues, newBoundaryCondition);
			} 
			else 
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> transformedParams;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, com.renvonix.parametrics.IAngleParameter>> transformedAngleParams;
				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out transformedParams, out transformedAngleParams);
				copiedHole = new TaperedDrilledHole(transformedParams, transformedAngleParams, newBoundaryCondition);
			}
			copiedHole.TappedThread = (TappedThread == null) ? null : TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
			copiedHole.ThreadDiameterSource = this.ThreadDiameterSource;
			
			return copiedHole;
		}
		
		public override com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, com.renvonix.geometry.TransformXYZ assmToPartTransf, Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.objectspace.jgl.Sequence holeSteps = base.getHoleSteps(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
			
			// Only a blind end condition gets a drill-tip step; any other end condition returns
			// the base steps unchanged.
			if (BoundaryCondition is IBlindEndCondition) // if it is indeed a drilled hole
			{
				AngleUV drillAngle = getAngleTraitValueForCompute(AngleTrait.DrillAngle, angleTraitToAssmFeatureParamValueMap);
				// Depth and diameter are read through the assembly-to-part scale and the override
				// maps, so the tip uses the same units as the other steps.
				double length = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
				double diam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
				
				HoleStep drillTipStep = getDrillTipHoleStep(length, diam, drillAngle, assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
				holeSteps.add(drillTipStep);
			}
			
			return holeSteps;
		}
	}
}
