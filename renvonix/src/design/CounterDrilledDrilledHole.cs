/*
 * Defines a counter-drilled hole kind that adds a drill-tip step at a blind end, and copies itself
 * into another workspace or scale. getHoleSteps extends the steps from the
 * CommonCounterDrilledHole base. copyTransform copies the boundary condition first, then rebuilds
 * the hole the same way the original was made (from values or from parameters), then carries over
 * its thread settings.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>
	/// This class is a concrete representation of a CounterDrilledDrilledHole - which is a HoleType or Kind.
	/// This class extends the behavior defined for a HoleType by the base framework class Hole.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CounterDrilledDrilledHole : CommonCounterDrilledHole
	{

		/// <summary>
		/// The constructor to create a hole that uses parameters for its properties.
		/// </summary>
		public CounterDrilledDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
			: base(doubleParams, angleParams, boundaryCondition)
		{
		}

		/// <summary>
		/// The constructor to create a hole that uses hard values for its properties.
		/// </summary>
		public CounterDrilledDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition)
			: base(doubleValues, angleValues, boundaryCondition)
		{
		}

		public override Sequence getHoleSteps(double assmToPartUnitsScale, TransformXYZ assmToPartTransf, System.Collections.Generic.Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, System.Collections.Generic.Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			// The base steps come first, so the drill-tip step is always the last entry. For a
			// through hole, the base sequence is returned with nothing added.
			Sequence steps = base.getHoleSteps(assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);

			//Make sure the Boundary Condition is a blind end and not just a thru hole.
			if (BoundaryCondition is IBlindEndCondition)
			{
				AngleUV drillAngle = getAngleTraitValueForCompute(AngleTrait.DrillAngle, angleTraitToAssmFeatureParamValueMap);
				// Depth and tip diameter are read with the same scale and trait maps that were
				// passed to the base call. The drill angle read above takes no scale.
				double depth = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
				double tipDiam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);

				HoleStep drillTipHoleStep = getDrillTipHoleStep(depth, tipDiam, drillAngle, assmToPartUnitsScale, assmToPartTransf, doubleTraitToAssmFeatureParamValueMap, angleTraitToAssmFeatureParamValueMap);
				steps.add(drillTipHoleStep);
			}

			return steps;
		}

		public override Hole copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool isGeometryPatternInstance, ScaleFactor fromOldToNewScaleFactor, HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
		{
			// With no target workspace given, the copy goes to the owner of the current boundary
			// condition. If there is no boundary condition either, null is passed on.
			if (targetWorkspace == null)
			{
				targetWorkspace = BoundaryCondition == null ? null : BoundaryCondition.Owner;
			}
			IBoundaryCondition bc = null;
			// The sketch path runs only when the boundary condition is an assembly feature
			// condition. A sketch passed with any other kind is ignored, and the ordinary
			// transform copy runs instead. With no boundary condition, bc stays null and the new
			// hole has none.
			if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
			{
				bc = ((IAssemblyFeatureBoundaryCondition)BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			}
			else if (BoundaryCondition != null)
			{
				bc = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			}

			CounterDrilledDrilledHole hole = null;

			// Hard values are converted with the scale factor alone. Parameters also go through
			// parameterMap.
			if (this.IsDefinedByValues)
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues;

				getCopyTransformedValues(fromOldToNewScaleFactor, out doubleValues, out angleValues);

				hole = new CounterDrilledDrilledHole(doubleValues, angleValues, bc);
			}
			else
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams;

				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParams, out angleParams);

				hole = new CounterDrilledDrilledHole(doubleParams, angleParams, bc);
			}

			// The thread is copied with the same scale factor and parameter map.
			// ThreadDiameterSource is assigned as is.
			hole.TappedThread = this.TappedThread == null ? null : this.TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
			hole.ThreadDiameterSource = this.ThreadDiameterSource;

			return hole;
		}


	}
}
