/*
 * A NetException whose text is "The Http request was redirected to " plus newUrl; the constructor
 * then throws ObsoleteException.
 */
using System;

namespace com.renvonix.net.transport
{
	public
	class	RedirectedException	: NetException
	{
		private	String	newUrl;


		public
		RedirectedException(
			String	newUrl)
			: base("The Http request was redirected to " + newUrl, false)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
