using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a named approval role.
	/// 
	/// </summary>
	[Serializable]
	public sealed class ApprovalRole:Role, System.ICloneable
	{
		
		public ApprovalRole(System.String roleName):base(roleName)
		{
		}
		
		public override System.Object Clone()
		{
			// Only the role name's copying comes from Role; this class adds no fields.
			return (ApprovalRole) base.Clone();
		}
	}
}
