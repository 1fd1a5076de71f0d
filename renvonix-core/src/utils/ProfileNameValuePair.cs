/*
 * Extends a name/value pair with an integer code that only the constructor sets, without any
 * check, and that ModifiedProperties then exposes read-only; the constants below name the values 0
 * to 3.
 */
using com.renvonix.utils;


namespace com.renvonix.utils
{
	public class ProfileNameValuePair : NameValuePair
	{
		public const int UNDEFINED = 0;

		public const int SKETCH_NODE_SIZE_PROPERTY = 1;

		public const int CONSTRAINT_SYMBOL_SIZE_PROPERTY = 2;

		public const int SKETCH_SNAP_THRESHOLD_PROPERTY = 3;

		private int modifiedProperties;




		public ProfileNameValuePair(string name,
		                     object value,
		                     int modifiedProperties)
			: base(name, value)
		{
			this.modifiedProperties = modifiedProperties;
		}



		
		public int ModifiedProperties
		{
			get
			{
				return modifiedProperties;
			}
		}
	}
}
