using System;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// The PersonOrganizationRole represents an expression of a logical collection of 
	/// responsibilities in a traditional sense, an authoritative entity in a data sense, 
	/// or a valid logical value discrimination upon a boolean in a more quantitative 
	/// sense. At this time we are just using PersonOrganizationRole as two roles, design 
	/// and secuirty responsibilities respectively. However, the design to extend beyond 
	/// this, if necessary is working/running code base. 
	/// </summary>
	/// <stereotype>entity</stereotype>
	/// 
	[Serializable]
	public sealed class PersonOrganizationRole : Role, System.ICloneable
	{
		/// <summary>
		/// Creates a role with the given name.
		/// </summary>
		public PersonOrganizationRole(String roleName) : base(roleName) 
		{}

		//! returns a clone of the PersonOrganizationRole
		/// <returns>Object</returns>
		/// <stereotype>creates</stereotype>
		public override Object Clone()
		{
			// The cast is valid because the Role base clone copies the object itself and keeps its
			// runtime type, which is this sealed class.
			return (PersonOrganizationRole)base.Clone();
		}
	}
}
