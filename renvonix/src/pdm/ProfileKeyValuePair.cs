/*
 * A pair of a name and an object value; neither type parameter, T1 or T2, is used by any member.
 */
using System.Text.Json;

namespace com.renvonix.pdm
{
    public class ProfileKeyValuePair<T1, T2>
    {
        public ProfileKeyValuePair()
        {
        }

        /// <summary>
        /// The constructor assigns the value field directly, so any object type is stored here,
        /// unlike through the Value setter.
        /// </summary>
        public ProfileKeyValuePair(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        private string name;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        private object value;
        public object Value
        {
            get { return this.value; }
            // Only a JsonElement is stored, converted with GetString; any other value, including
            // null or a plain string, leaves the old value in place. GetString throws
            // InvalidOperationException when the element is neither a string nor null.
            set
            {
                if (value is JsonElement)
                {
                    JsonElement element = (JsonElement)value;
                    string temp = element.GetString();
                    this.value = temp;
                }                
            }
        }
    }
}
