using System;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// The PersonOrganization represents a relationship between person P and
	/// organization O in a data sense. For P and O to have a PersonOrganization relationship
	/// there must be a logical association between them that exists through a shared ownership
	/// nexus. The shared ownership nexus is: P belongs to O.
	/// 
	/// <para> 
	/// The primary internal product data model is STEP, or STandard for the Exchange of Product model data, specifically
	/// STEP Data Management, AP 203 and AP 214 for CAD design data.
	/// </para> 
	/// 
	/// <para>
	/// Related STEP entities:
	/// person
	/// organization 
	/// person_and_organization
	/// person_and_organization_assignment 
	/// </para>
	/// </summary>
	[Serializable]
	public class PersonOrganization : System.ICloneable
	{
		/// <summary>
		/// maps to a person in a data model sense
		/// </summary>
		private Person person;
		/// <summary>
		///  maps to an organization in a data model sense
		/// </summary>
		private Organization organization;

		//! accessor for person
		/// <stereotype>constant</stereotype>
		public virtual Person Person
		{
			get
			{
				return person;
			}
		}

		//! accessor for organization
		/// <stereotype>constant</stereotype>
		public virtual Organization Organization
		{
			get
			{
				return organization;
			}
		}

		//! full constructor
		public PersonOrganization(Person person, Organization organization)
		{
			this.person = person;
			this.organization = organization;
		}

		//! factory method
		/// <returns>PersonOrganization</returns>
		/// <stereotype>constructor</stereotype>
		public static PersonOrganization newPersonOrganization()
		{
			// Builds a default pair: a person with ID "personID" and an organization with a null
			// ID, so the organization part equals no other organization.
			return new PersonOrganization(new Person(), new Organization());
		}
		//! returns a clone of this PersonOrganization
		/// <returns>Object</returns>
		/// <stereotype>creates</stereotype>
		public virtual object Clone()
		{
			try 
			{
				PersonOrganization po = (PersonOrganization)this.MemberwiseClone();
				// Person and organization are cloned deeply; a null person or organization raises
				// here, and that error is rethrown as ApplicationException.
				po.person = (Person)this.person.Clone();
				po.organization = (Organization)this.organization.Clone();
				return po;
			} 
			catch (Exception e) 
			{
				throw new ApplicationException(e.ToString());
			}
		}
	}
}
