/*
 * Defines the plain tapered hole, which shares construction, copying and trait handling with the
 * drilled variant but has no drill tip. Its two constructors accept either parameter objects or
 * fixed values. copyTransform rebuilds a hole of this same type in whichever form the source was
 * defined. getUnusedTraits extends the inherited list so the drill angle is reported as not in
 * use.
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
	/// The object describing the tapered hole feature
	/// </summary>
	public class TaperedHole: CommonTaperedHole {
		
		public TaperedHole(
			List<KeyValuePair> doubleParams,
			List<AngleKeyValuePair> angleParams,
			IBoundaryCondition boundaryCondition) : base(doubleParams, angleParams, boundaryCondition) {
		}

		public TaperedHole(
			List<DoubleKeyValuePair> doubleValues,
			List<AngleUVKeyValuePair> angleValues,
			IBoundaryCondition boundaryCondition) : base(doubleValues, angleValues, boundaryCondition) {
		}
		
		/// <summary>
		/// Copies the boundary condition before the traits so the new hole can be built around it;
		/// when no workspace is passed, it falls back to the boundary condition's owner. Traits are
		/// scaled by fromOldToNewScaleFactor and, when parameter-defined, remapped through
		/// parameterMap. The thread is copied only when present, and ThreadDiameterSource is copied
		/// as is.
		/// </summary>
		public override Hole copyTransform(IDesignWorkspace targetWorkspace, com.renvonix.geometry.TransformXYZ transform, bool isGeometryPatternInstance, com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, com.objectspace.jgl.HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null)
		{
			if (targetWorkspace == null)
				targetWorkspace = ((BoundaryCondition == null) ? null : (BoundaryCondition as IDesignComponent).Owner);
			
			IBoundaryCondition newBoundaryCondition = null;
			// The sketch path applies only when the boundary condition is an assembly feature
			// condition; otherwise a non-null condition is transformed.
			if (sketchForPartAssmFeature != null && 
				BoundaryCondition is IAssemblyFeatureBoundaryCondition)
				newBoundaryCondition = (BoundaryCondition as IAssemblyFeatureBoundaryCondition).copyForPartAssmFeature(targetWorkspace, sketchForPartAssmFeature);
			else if (BoundaryCondition != null)
			    newBoundaryCondition = BoundaryCondition.copyTransform(targetWorkspace, transform, false, isGeometryPatternInstance);
			
			TaperedHole copiedHole = null;
			// The copy keeps the source's definition style: scaled plain values in one branch, and
			// scaled, remapped parameters in the other.
			if (IsDefinedByValues) 
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, double>> transformedValues;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, com.renvonix.geometry.AngleUV>> transformedAngleValues;
				getCopyTransformedValues(fromOldToNewScaleFactor, out transformedValues, out transformedAngleValues);
			    copiedHole = new TaperedHole(transformedValues, transformedAngleValues, newBoundaryCondition);
			} 
			else 
			{
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> transformedParams;
				System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Hole.AngleTrait, com.renvonix.parametrics.IAngleParameter>> transformedAngleParams;
				getCopyTransformedParameters(fromOldToNewScaleFactor, parameterMap, out transformedParams, out transformedAngleParams);
				copiedHole = new TaperedHole(transformedParams, transformedAngleParams, newBoundaryCondition);
			}
			copiedHole.TappedThread = (TappedThread == null) ? null : TappedThread.copyTransform(fromOldToNewScaleFactor, parameterMap);
			copiedHole.ThreadDiameterSource = this.ThreadDiameterSource;
			
			return copiedHole;
		}
		
		/// <summary>
		/// Starts from the inherited unused lists and adds DrillAngle, because this class does not
		/// append the drill-tip step that reads it in the drilled variant.
		/// </summary>
		public override void getUnusedTraits(out System.Collections.Generic.List<DoubleTrait> unusedDoubleTraits, out System.Collections.Generic.List<AngleTrait> unusedAngleTraits) {
			base.getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
			unusedAngleTraits.Add(AngleTrait.DrillAngle);
		}
		
	}
}
