/*
 * Names two protocol strings, "Stream" and "HTTP"; isValidProtocol throws ObsoleteException for
 * any input.
 */
using System;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	Protocols
	{
		public Protocols()
		{
		}


		public	static	String	STREAM	= "Stream";
		public	static	String	HTTP	= "HTTP";


		public
		static
		bool
		isValidProtocol(
			String	protocol)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


	}
}
