/*
 * A name-value pair whose ToString yields the name, so displaying it shows the name rather than
 * the value.
 */
namespace com.renvonix.utils
{
    public class ComboBoxHelper : NameValuePair
    {
        public ComboBoxHelper(string name, object value)
            : base(name, value)
        {
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
