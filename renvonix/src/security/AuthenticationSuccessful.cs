/*
 * A response message meant to carry a user context and a crypto key after authentication. Every
 * constructor throws ObsoleteException, the one-argument form by chaining to the three-argument
 * one. toStream throws as well, so neither field is ever set.
 */
using System;

namespace com.renvonix.security
{

	using CryptoKey = com.renvonix.crypt.CryptoKey;
	using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
	using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
	using RequestMessage = com.renvonix.net.core.RequestMessage;
	using ResponseMessage = com.renvonix.net.core.ResponseMessage;
	using UserContext = com.renvonix.admin.UserContext;
	using ObsoleteException = com.renvonix.utils.ObsoleteException;

	
	public class AuthenticationSuccessful:ResponseMessage,ISecurityMessage
	{
		private const long serialVersionUID = 92L;
		public readonly UserContext userContext;
		public readonly CryptoKey cryptoKey;
		
		[Obsolete]
		public AuthenticationSuccessful(RequestMessage request, UserContext userContext, CryptoKey cryptoKey):base(request)
		{
			{
				throw new ObsoleteException();
			}
		}
		
		/// <summary>
		/// Passes null for both context and key, then reaches the throwing constructor.
		/// </summary>
		public AuthenticationSuccessful(RequestMessage request):this(request, null, null)
		{
		}

		[Obsolete]
		public AuthenticationSuccessful(NetDataInputStream input):base(input)
		{
			{
				throw new ObsoleteException();
			}
		}

		[Obsolete]
		public override void  toStream(NetDataOutputStream output)
		{
			{
				throw new ObsoleteException();
			}
		}
	}
}
