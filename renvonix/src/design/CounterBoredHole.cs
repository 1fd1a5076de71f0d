using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>
	/// This class is a concrete representation of a CounterBoredHole - which is a HoleType or Kind.
	/// This class extends the behavior defined for a HoleType by the base framework class Hole
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CounterBoredHole : CommonCounterBoredHole
	{

		/// <summary>
		/// The constructor to create a hole object that uses parameters for its properties
		/// </summary>
		public CounterBoredHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, IDoubleParameter>> doubleParams, IBoundaryCondition boundaryCondition)
			: base(doubleParams, null, boundaryCondition)
		{
		}

		/// <summary>
		/// The constructor to create a hole object that uses parameters for its properties
		/// </summary>
		public CounterBoredHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, IDoubleParameter>> doubleParams, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
			: base(doubleParams, angleParams, boundaryCondition)
		{
		}

		/// <summary>
		/// The constructor to create a hole object that uses hard values for its properties
		/// </summary>
		public CounterBoredHole(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, double>> doubleValues, IBoundaryCondition boundaryCondition)
			: base(doubleValues, null, boundaryCondition)
		{
		}

		/// <summary>
		/// Builds a new hole of the same type for the target workspace, copying the boundary
		/// condition, the size traits (scaled by fromOldToNewScaleFactor) and any tapped thread.
		/// </summary>
		public override Hole copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool isGeometryPatternInstance, ScaleFactor fromOldToNewScaleFactor, HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
		{
			// With no target workspace given, the copy stays in the workspace that owns the
			// current boundary condition, or null if there is none.
			if (targetWorkspace == null)
			{
				targetWorkspace = BoundaryCondition == null ? null : BoundaryCondition.Owner;
			}
			IBoundaryCondition bc = null;
			// A part-level copy of an assembly feature is built from the given sketch rather than
			// by transforming the existing boundary condition.
			if (sketchForPartAssmFeature != null && BoundaryCondition is IAssemblyFeatureBoundaryCondition)
			{
				bc = ((IAssemblyFeatureBoundaryCondition)BoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			}
			else if (BoundaryCondition != null)
			{
				// The third argument is passed as false on every path here.
				bc = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			}

			CounterBoredHole hole = null;

			// A hole defined by hard values is copied as values; otherwise its parameters are
			// copied through parameterMap.
			if (this.IsDefinedByValues)
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, double>> doubleValues;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, AngleUV>> angleValues;

				getCopyTransformedValues(fromOldToNewScaleFactor, out doubleValues, out angleValues);

				// Only double values are passed on, as this constructor takes no angles; drill
				// angle is reported as unused for this hole type.
				hole = new CounterBoredHole(doubleValues, bc);
			}
			else
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<DoubleTrait, IDoubleParameter>> doubleParams;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<AngleTrait, IAngleParameter>> angleParams;

				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out doubleParams, out angleParams);

				hole = new CounterBoredHole(doubleParams, angleParams, bc);
			}

			// The thread is scaled with the same factor so it keeps matching the copied diameters.
			hole.TappedThread = this.TappedThread == null ? null : this.TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
			hole.ThreadDiameterSource = this.ThreadDiameterSource;

			return hole;
		}

        public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits)
		{
			// Extends the base list so callers know the drill angle does not apply to this hole
			// type.
			base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);

			unusedAngleTraits.Add(AngleTrait.DrillAngle);

		}
	}
}
