using System;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// The Organiztion object represents an organization in a databased sense as
	/// oppposed to an "unstructured" sense. It has an identification, name, and 
	/// description associated with it. 
	/// 
	/// See PersonOrganization for more detail. 
	/// </summary>
	[Serializable]
	public class Organization : System.ICloneable 
	{
		//maps to "identification" in an organization entity ("non-informal user types") OR a
		//"table_record_identifier" in an organization_contact_info entity ("user groups") 
		private string id;
		//maps to a name in either type of entity
		private string name;
		//maps to a description in either type of entity
		private string description;

		//! Blank constructor
		public Organization():this(null, "orgName", "OrgDescription")
		{
		}

		//! full constructor
		public Organization(string id, string name, string description) 
		{
			this.id = id;
			this.name = name;
			this.description = description;
		}
		//! Accessor for the Description
		public virtual string Description
		{
			set
			{
				description = value;
			}

			get
			{
				return description;
			}
		}

		//! Accessor for the ID
		public virtual string ID
		{
			set
			{
				id = value;
			}

			get
			{
				return id;
			}
		}

		//! Accessor for the Name
		public virtual string Name
		{
			set
			{
				name = value;
			}

			get
			{
				return name;
			}
		}

		//! returns a clone of this Organization
		/// <returns>Object</returns>
		/// <stereotype>creates</stereotype>
		public virtual object Clone()
		{
			try 
			{
				// MemberwiseClone already copies every field, and strings are immutable, so the
				// clone shares nothing that either copy can change.
				Organization org = (Organization)this.MemberwiseClone();
				org.name = name;
				org.description = description;
				return org;
			} 
			catch(Exception e) 
			{
				// Any failure is rethrown as ApplicationException carrying only the text of the
				// original exception.
				throw new ApplicationException(e.ToString());
			}
		}

		//! tests Organization's for equality
		/// <param name="obj">Object</param>
		/// <returns>boolean</returns>
		public override bool Equals( Object obj)
		{
			if (Object.ReferenceEquals(this, obj))
				return true;
			if (obj is Organization) 
			{
				Organization organization = (Organization)obj;
				// Equality rests on ID alone, so organizations with different names but the same
				// ID are equal, and an organization with a null ID equals no other organization.
				if (organization.ID != null && organization.ID.Equals(this.id)) 
					return true;
			}
			return false;
		}

		//! overloads the GetHashCode method to adhere to the equals method
		/// <returns>int - the hashcode</returns>
		public override int GetHashCode()
		{
			// With a null ID the object hash is used, which keeps equal objects hashing alike,
			// because an object with a null ID is never equal to another.
			if (id == null)
				return base.GetHashCode();
			return id.GetHashCode();
		}
	} //Organization
} //com.renvonix.design.StepPDM
