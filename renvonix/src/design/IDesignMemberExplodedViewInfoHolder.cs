/*
 * Remote record for one member in an exploded view: its trail definition, initial transform and
 * owning step.
 */
using com.renvonix.net;
using com.renvonix.geometry;
namespace com.renvonix.design
{
	public interface IDesignMemberExplodedViewInfoHolder:IRemote
	{
		ITrailDefinition TrailDefinition
		{
			get;
		}
		TransformXYZ InitialPositionTransform
		{
			get;
		}
		IDesignMember Member
		{
			get;
		}
		IExplodedStepInfoHolder OwnerStepLocal
		{
			get;
			
		}
	}
}
