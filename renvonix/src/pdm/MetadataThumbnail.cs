/*
 * Holds a named metadata record with a temporary flag and two property profiles that are created
 * lazily and kept apart from each other. Profile and ProfileWithNamespace each build an empty
 * Profile on first read and reuse it afterwards, so their getters never return null. RawProfile
 * converts Profile to and from a list of ProfileKeyValuePair entries. Reading it copies every key
 * and value out; writing it builds a new Profile from the list and swaps it in.
 */
using com.renvonix.utils;
using System.Collections.Generic;
using System.Linq;

namespace com.renvonix.pdm
{
    public class MetadataThumbnail
    {
        private string name;
        private bool isTemporary;
        /// <summary>
        /// Null until the Profile getter creates one or a setter assigns one; RawProfile reads this
        /// field directly.
        /// </summary>
        private Profile properties;
        private Profile profileWithNamespace;

        public MetadataThumbnail()
        {
        }

        public MetadataThumbnail(string name)
        {
            this.name = name;
        }

        public virtual string Name
        {
            set
            {
                this.name = value;
            }
            get
            {
                return this.name;
            }
        }

        public virtual Profile Profile
        {
            get
            {
                if (this.properties == null)
                {
                    this.properties = new Profile();
                }
                return this.properties;
            }

            // Assigning null is allowed and makes the next read create a fresh, empty Profile.
            set
            {
                this.properties = value;
            }
        }

        public virtual List<ProfileKeyValuePair<string, object>> RawProfile
        {
            get
            {
                List<ProfileKeyValuePair<string, object>> keysWithValues = new List<ProfileKeyValuePair<string, object>>();
                // Reads the field and not the Profile property, so an empty list is returned if no
                // profile has been created or assigned yet.
                if (this.properties == null)
                    return keysWithValues;
                // Each key is looked up again with getValue, and the entries appear in the order
                // that getKeys yields them.
                System.Collections.IEnumerator keys = this.properties.getKeys();
                while (keys.MoveNext())
                {
                    string key = (string)keys.Current;
                    object value = properties.getValue(key);
                    keysWithValues.Add(new ProfileKeyValuePair<string, object>(key, value));
                }
                return keysWithValues;
            }
            set
            {
                // A null list leaves the current profile as it is rather than clearing it.
                if (value == null)
                    return;

                Profile newProfile = new Profile();

                List<ProfileKeyValuePair<string, object>> list = value;
                    
                for (int i = 0; i < list.Count; i++)
                {
                    ProfileKeyValuePair<string, object> temp = list.ElementAt(i);
                    newProfile.setValue(temp.Name, temp.Value);
                }

                // Replaces the whole profile, so any key missing from the list is gone afterwards;
                // ProfileWithNamespace is not touched.
                this.Profile = newProfile;
            }
        }

        public bool IsTemporary
        {
            get
            {
                return this.isTemporary;
            }

            set
            {
                this.isTemporary = value;
            }
        }

        public virtual Profile ProfileWithNamespace
        {
            get
            {
                if (this.profileWithNamespace == null)
                {
                    this.profileWithNamespace = new Profile();
                }
                return this.profileWithNamespace;
            }

            set
            {
                this.profileWithNamespace = value;
            }
        }
    }

}
