using System;

namespace com.renvonix.design.StepPDM
{
	/// <summary>
	/// Represents a person in a database sense as opposed to a more "unstructured" sense. It has an
	/// identification (which is unique over the set of people for the relevant organization,
	/// not any other organization), a last name, a first name, set of middle names,
	/// set of prefixes, and set of suffixes. resulting in the person's name being constructed
	/// as prefixes + first names + middle names + last names + suffixes.
	/// 
	/// <para>
	/// See also PersonOrganization 
	/// </para>
	/// </summary>
	[Serializable]
	public class Person : System.ICloneable
	{
		//Works with all DBMSs
		/// <summary>
		///  EXPRESS: personal_identification or table_record_identifier
		/// </summary>
		private string id;
		//Works with all DMBSs
		/// <summary>
		/// EXPRESS: last_name
		/// </summary>
		private string lastName;
		//Works with all DMBSs
		/// <summary>
		/// EXPRESS: first_name
		/// </summary>
		private string firstName;
		//Works with all DMBSs
		/// <summary>
		/// EXPRESS: middle_names
		/// </summary>
		private string[] middleNames;
		//Works with all DMBSs
		/// <summary>
		/// EXPRESS: prefix_titles
		/// </summary>
		private string[] prefixTitles;
		//Works with all DMBSs
		/// <summary>
		/// EXPRESS suffix_titles
		/// </summary>
		private string[] suffixTitles;

		//! accessor for the first names
		/// <stereotype>constant</stereotype>
		public virtual string FirstName
		{
			set
			{
				firstName = value;
			}

			get
			{
				return firstName;
			}
		}

		//! accessor for ID
		/// <stereotype>constant</stereotype>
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

		//! accessor for lastName
		/// <stereotype>constant</stereotype>
		public virtual string LastName
		{
			set
			{
				lastName = value;
			}

			get
			{
				return lastName;
			}
		}

		//! accessor for the middle names
		/// <stereotype>constant</stereotype>
		public virtual string[] MiddleNames
		{
			set
			{
				middleNames = value;
			}

			get
			{
				return middleNames;
			}
		}

		//! accessor for the prefix titles
		/// <stereotype>constant</stereotype>
		public virtual string[] PrefixTitles
		{
			set
			{
				prefixTitles = value;
			}

			get
			{
				return prefixTitles;
			}
		}

		//! accessor for the suffix titles
		/// <stereotype>constant</stereotype>
		public virtual string[] SuffixTitles
		{
			set
			{
				suffixTitles = value;
			}

			get
			{
				return suffixTitles;
			}
		}

		//! full constructor
		/// <param name="id">ID</param>
		/// <param name="lastName">Last Name</param>
		/// <param name="firstName">First Name</param>
		/// <param name="middleNames">String[]</param>
		/// <param name="prefixTitles">String[]</param>
		/// <param name="suffixTitles">String[]</param>
		/// <stereotype>constructor</stereotype>
		public Person(string id, string lastName, string firstName,
			string[] middleNames, string[] prefixTitles, string[] suffixTitles)
		{
			this.id = id;

			this.lastName = lastName;
			this.firstName = firstName; 
			this.middleNames = middleNames;

			this.prefixTitles = prefixTitles;
			this.suffixTitles = suffixTitles;
		}

		//! blank constructor
		/// <stereotype>constructor</stereotype>
		public Person()
			:this("personID", null, null, null, null, null)
		{
		}
		//! returns a clone of this Person 
		/// <returns>Object - Person</returns>
		/// <stereotype>creates</stereotype>
		public virtual object Clone()
		{
			try 
			{
				// MemberwiseClone shares the three arrays with the source, so each non-null array
				// is then copied to make the clone independent of later element writes.
				Person person = (Person)this.MemberwiseClone();
				person.id = id;
				// Strings are immutable, so reassigning ID and last name does not change the
				// clone; only the array copies matter.
				if (lastName != null)
					person.lastName = lastName;
				if (middleNames != null) 
				{
					person.middleNames = new string[middleNames.Length];
					middleNames.CopyTo(person.middleNames, 0);
				}
				if (prefixTitles != null) 
				{
					person.prefixTitles = new string[prefixTitles.Length];
					prefixTitles.CopyTo(person.prefixTitles, 0);
				}
				if (suffixTitles != null) 
				{
					person.suffixTitles = new string[suffixTitles.Length];
					suffixTitles.CopyTo(person.suffixTitles, 0);
				}
				return person;
			} 
			catch (Exception e) 
			{
				throw new ApplicationException(e.ToString());
			}
		}

		//! determines if one Person is equal to another.
		/// 
		/// <param name="obj">Object</param> 
		/// <returns>boolean</returns> 
		/// <stereotype>inspects</stereotype>
		public override bool Equals(Object obj)
		{
			if (obj is Person) 
			{
				Person person = (Person)obj;
				// Only the ID is compared, so two people with the same ID but different names
				// count as equal.
				if (person.ID != null && person.ID.Equals(id)) 
					return true;
			}
			return false;

		}

		//! overloads the hashcode method to adhere to the equals method
		/// <returns>int - the hashcode</returns>
		/// <stereotype>property</stereotype>
		public override int GetHashCode()
		{
			// A null ID falls back to the object hash, in line with Equals, which never matches on
			// a null ID.
			if (id == null)
				return base.GetHashCode();
			return id.GetHashCode();
		}
	} //Person
} //com.renvonix.design.StepPDM
