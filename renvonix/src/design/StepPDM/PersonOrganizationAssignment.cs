using System;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// The PersonOrganizationAssignment represents the assignment of a
	/// PersonOrganizationRole instance to a PersonOrganization instance. In the data model
	/// we've chosen for the PDM implementation of person_organization_assignment
	/// the combination of a PersonOrganization and a PersonOrganizationRole.
	/// 
	/// <para>
	/// please refer to the documentation in PersonOrganization for details on
	/// the intent of this model element from a data associations model level
	/// and softwarer data model level.
	/// </para>
	/// </summary>
	/// 
	///<stereotype>entity</stereotype>
	[Serializable]
	public class PersonOrganizationAssignment : System.ICloneable
	{
		private PersonOrganizationRole role;
		/// <summary>
		/// PersonOrg only reads this field and PersonOrganization only writes it, so the two
		/// properties together give read and write access.
		/// </summary>
		private PersonOrganization personOrg;
		/// <summary>
		/// Accessor for "role"
		/// </summary>
		public virtual PersonOrganizationRole Role
		{
			set
			{
				role = value;
			}
			get
			{
				return role;
			}
		}

		/// <summary>
		/// Accessor for PersonOrganization
		/// </summary>
		public virtual PersonOrganization PersonOrg
		{
			get
			{
				return personOrg;
			}
		}

		/// <summary>
		/// Accessor for PersonOrganization
		/// </summary>
		public virtual PersonOrganization PersonOrganization
		{
			set
			{
				personOrg = value;
			}
		}

		//! full constructor
		public PersonOrganizationAssignment(PersonOrganizationRole role, PersonOrganization personOrg)
		{
			this.role = role;
			this.personOrg = personOrg;
		}

		//! factory method
		public static PersonOrganizationAssignment newPersonOrganizationAssignment()
		{
			// The default assignment uses a role with an empty name and the default person and
			// organization pair.
			return new PersonOrganizationAssignment(new PersonOrganizationRole(""), com.renvonix.design.StepPDM.PersonOrganization.newPersonOrganization());
		}
		//! returns a clone of this PersonOrganizationAssignment
		/// <returns>Object</returns>
		/// <stereotype>creates</stereotype>
		public virtual object Clone()
		{
			try 
			{
				PersonOrganizationAssignment poa = (PersonOrganizationAssignment)this.MemberwiseClone();
				// Both parts are cloned, so the copy shares no role or pair with the source; a
				// null role or pair makes this throw, rethrown as ApplicationException.
				poa.role = (PersonOrganizationRole)this.role.Clone();
				poa.personOrg = (PersonOrganization)this.personOrg.Clone();
				return poa;
			} 
			catch (Exception e) 
			{
				throw new ApplicationException(e.ToString());
			}
		}
	}
}
