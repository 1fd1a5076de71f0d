/*
 * Per-tool state for a boolean operation: dedicated assembly, parent part, operator code and
 * operation, plus settable editing, workspace, commit and return-to-root flags.
 */
namespace com.renvonix.design
{
	public interface IDesignBooleanInfoHolder
	{
		IDesignAssembly DedicatedAssembly
		{
			get;
		}
		IDesignPart ParentPart
		{
			get;
		}
		bool IsEditing
		{
			get;
			set;
		}
		IDesignOperation Operation
		{
			get;
			set;
		}
		string Name
		{
			get;
		}
		int BooleanOperator
		{
			get;
		}
		bool IsInDesignBooleanWorkspace
		{
			get;
			set;
		}
		bool IsCommited
		{
			get;
			set;
		}
		bool IsReturnToRoot
		{
			get;
			set;
		}
	}
}
