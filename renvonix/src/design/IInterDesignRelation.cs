/*
 * Defines a relation from a dependent object to a target member and object, reached through an
 * inclusion guid path, with errors and a debug dump.
 */
namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IInterDesignRelation.
	/// </summary>
	public interface IInterDesignRelation
	{
		com.objectspace.jgl.Sequence Errors
		{
			get;
		}
		bool hasErrors();
		com.objectspace.jgl.Sequence InclusionGuidPathToDependentDesign
		{
			get;
		}
		object DependentObject
		{
			get;
		}

		IMember TargetMember
		{
			get;
		}

		object TargetObject
		{
			get;
		}

		void debugDump(string prefix);
	}
}
