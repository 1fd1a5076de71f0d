/*
 * A ResponseMessage built from a TerminatePeerRequest, with a bool result. The constructors and
 * toStream throw ObsoleteException.
 */
using com.renvonix.net.core;

namespace com.renvonix.net.transport
{
	public
	sealed
	class	TerminatePeerResponse	: ResponseMessage,
				ITransportMessage
	{
		public
		TerminatePeerResponse(
			TerminatePeerRequest		request,
			bool						result)
			: base(request)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		TerminatePeerResponse(
			NetDataInputStream	stream)
			: base(stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		public
		override
		void
		toStream(
			NetDataOutputStream	stream)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}


		/// <summary>
		/// Internal and left at false, since neither constructor assigns it before throwing.
		/// </summary>
		internal	bool	result;
	}
}
