/*
 * Defines a counter-drilled hole kind that copies itself into another workspace or scale and
 * reports the drill angle as a trait it does not use. copyTransform copies the boundary condition
 * first, then rebuilds the hole from values or from parameters, matching how this hole was made,
 * and then carries over the thread settings.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>
	/// This class is a concrete representation of a CounterDrilledHole - which is a HoleType or Kind.
	/// This class extends the behavior defined for a HoleType by the base framework class Hole.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CounterDrilledHole : CommonCounterDrilledHole
	{

		/// <summary>
		/// The constructor to create a hole that uses parameters for its properties.
		/// </summary>
		public CounterDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
			: base(doubleParams, angleParams, boundaryCondition)
		{
		}

		/// <summary>
		/// The constructor to create a hole that uses hard values for its properties.
		/// </summary>
		public CounterDrilledHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues, IBoundaryCondition boundaryCondition)
			: base(doubleValues, angleValues, boundaryCondition)
		{
		}

		public override Hole copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool isGeometryPatternInstance, ScaleFactor fromOldToNewScaleFactor, HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
		{
			// A null target workspace falls back to the owner of the boundary condition, or stays
			// null when there is no condition.
			if (targetWorkspace == null)
			{
				targetWorkspace = BoundaryCondition == null ? null : BoundaryCondition.Owner;
			}
			IBoundaryCondition bc = null;
			// A sketch is used only if the condition is an assembly feature condition; otherwise
			// the regular transform copy runs. A null condition leaves bc null.
			if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
			{
				bc = ((IAssemblyFeatureBoundaryCondition)BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			}
			else if (BoundaryCondition != null)
			{
				bc = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			}
			CounterDrilledHole hole = null;

			// parameterMap is used only in the parameter branch; hard values are converted with
			// the scale factor alone.
			if (this.IsDefinedByValues)
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues;

				getCopyTransformedValues(fromOldToNewScaleFactor, out doubleValues, out angleValues);

				hole = new CounterDrilledHole(doubleValues, angleValues, bc);
			}
			else
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams;

				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParams, out angleParams);

				hole = new CounterDrilledHole(doubleParams, angleParams, bc);
			}

			// Only the thread is transformed; ThreadDiameterSource is copied unchanged.
			hole.TappedThread = this.TappedThread == null ? null : this.TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
			hole.ThreadDiameterSource = this.ThreadDiameterSource;

			return hole;
		}

        public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
		{
			// The base must assign a non-null angle list before DrillAngle is added to it.
			// List.Add does not check for duplicates, so DrillAngle appears twice if the base
			// already lists it.
			base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);

			unusedAngleTraits.Add(AngleTrait.DrillAngle);

		}
	}
}
