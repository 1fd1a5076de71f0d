/*
 * Response message that carries a System.Exception for a request; its constructors and toStream
 * throw ObsoleteException when called.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	public sealed class ExceptionResponse:ResponseMessage
	{
		public System.Exception exception;


		/// <summary>
		/// Chaining to ResponseMessage(request) takes the endpoints from the request before this
		/// body runs.
		/// </summary>
		public ExceptionResponse(RequestMessage request, System.Exception exception):base(request)
		{
            throw new ObsoleteException();
        }

		public ExceptionResponse(NetDataInputStream stream):base(stream)
		{
            throw new ObsoleteException();
        }


		public override void toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}
	}
}
