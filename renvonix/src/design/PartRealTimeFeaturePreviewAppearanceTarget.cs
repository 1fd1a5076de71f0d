/*
 * Selects the faces a real-time feature preview applies to by asking a state-ID provider about
 * each face's state ID. Two such targets are equal only when they hold the very same provider
 * object, and the target reports itself as not conditional.
 */
using System;
using com.renvonix.topology;
namespace com.renvonix.design
{
	
	public class PartRealTimeFeaturePreviewAppearanceTarget:RenvonixAppearanceTarget
	{
		public PartRealTimeFeaturePreviewAppearanceTarget(ITargetStateIDsProvider targetStateIDsProvider)
		{
			this.targetStateIDsProvider = targetStateIDsProvider;
		}
		
		private ITargetStateIDsProvider targetStateIDsProvider;
		
		/// <summary>
		/// A face is included exactly when the provider claims its state ID; the face's appearance
		/// ID plays no part here.
		/// </summary>
		public override bool includesFace(com.renvonix.topology.IFace face)
		{
			int stateID = face.getStateID();
			if (targetStateIDsProvider.targetsStateID(stateID))
			{
				return true;
			}
			return false;
		}
		
		public override bool Equals(System.Object obj)
		{
			PartRealTimeFeaturePreviewAppearanceTarget partRealTimeFeaturePreviewAppearanceTarget = obj as PartRealTimeFeaturePreviewAppearanceTarget;
			if (partRealTimeFeaturePreviewAppearanceTarget != null)
			{
				if (targetStateIDsProvider == partRealTimeFeaturePreviewAppearanceTarget.targetStateIDsProvider)
				{
					return true;
				}
			}
			return false;
		}
		
		public override bool IsConditional
		{
			get
			{
				return false;
			}
		}
	}
}
