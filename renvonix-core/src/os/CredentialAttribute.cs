/*
 * Holds the keyword copied from a native credential attribute structure, read back through the
 * Keyword property.
 */
using com.renvonix.utils.windows;
namespace com.renvonix.os
	{
	public class CredentialAttribute
		{
		public string keyword;
		public virtual string Keyword
			{
			get
				{
				return keyword;
				}
			}
		public CredentialAttribute(_CREDENTIAL_ATTRIBUTE attribute)
			{
			keyword = attribute.Keyword;
			}
		}
	}
