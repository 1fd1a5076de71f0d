using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Aggregates a named date time role.
	/// 
	/// </summary>
	[Serializable]
	public sealed class DateTimeRole:Role, System.ICloneable
	{
		
		public DateTimeRole(System.String roleName):base(roleName)
		{
		}
		
		public override System.Object Clone()
		{
			// The cast relies on the Role clone returning this same runtime type.
			return (DateTimeRole) base.Clone();
		}
	}
}
