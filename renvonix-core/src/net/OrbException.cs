/*
 * Declares an LException subtype whose three internal constructors first run the matching base
 * constructor and then throw ObsoleteException, so none of them returns an instance.
 */
namespace com.renvonix.net
{
	using LException = com.renvonix.executive.locale.LException;

	public class OrbException:LException
	{
		internal OrbException(System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		internal OrbException(System.String resourceID, System.Object positionalArgument):base(resourceID, positionalArgument)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		internal OrbException(System.Exception innerException):base(innerException)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
