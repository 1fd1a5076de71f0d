using com.renvonix.geometry;
using com.renvonix.utils;
using com.renvonix.net;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>
	/// Holds the information about a config for a particular exploded view for a design.
	/// </summary>
	public interface IExplodedStepInfoHolder
	{
		/// <summary>
		/// A named step within an exploded view; name and description are the only settable parts,
		/// the member lists are read-only.
		/// </summary>
		string StepName{get;set;}
		string StepDescription{get;set;}
		Sequence DesignMembers{get;}
		Sequence DesignMemberExplodedViewInfoHolders{get;}
		IAssemblyExplodedView OwnerExplodedView{get;}
		IDesignMemberExplodedViewInfoHolder getDesignMemberExplodedViewInfoHolder(int index);
		/// <summary>
		/// Transformations applied to one member in this step; getSegmentCount reports the segment
		/// count for the same member.
		/// </summary>
		Sequence getTransformations(IDesignMember member);
		int getSegmentCount(IDesignMember member);
	}
}
