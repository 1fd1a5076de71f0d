/*
 * Sealed response to a ConnectTypeRequest carrying a suggested connection type as a signed byte.
 * Its constructors run the ResponseMessage constructor and then throw ObsoleteException, and
 * toStream throws too, so the suggested type is never set or written.
 */
using NetDataInputStream = com.renvonix.net.core.NetDataInputStream;
using NetDataOutputStream = com.renvonix.net.core.NetDataOutputStream;
using Message = com.renvonix.net.core.Message;
using ResponseMessage = com.renvonix.net.core.ResponseMessage;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net.transport
{
	public sealed class ConnectTypeResponse:ResponseMessage, ITransportMessage
	{
		internal readonly sbyte suggestedConnectType;
		
		public ConnectTypeResponse(ConnectTypeRequest request, sbyte suggestedConnectType):base(request)
		{
			throw new ObsoleteException();
		}
		
		public ConnectTypeResponse(NetDataInputStream stream):base(stream)
		{
			throw new ObsoleteException();
		}
		
		public override void  toStream(NetDataOutputStream stream)
		{
			throw new ObsoleteException();
		}
	}
}
