/*
 * Declares performance statistics for one process: connection and peer queries keyed by
 * ProcessEndPoint, report methods named for the events that would feed them, and twelve set-only
 * Counter properties that match twelve private Counter fields by name. Every constructor, accessor
 * and method shown throws ObsoleteException. Because the single constructor throws, no code shown
 * hands out an instance, and Clone offers no other route.
 */
namespace com.renvonix.net
{
	using System;
	using Sequence = com.objectspace.jgl.Sequence;
	using HashMap = com.objectspace.jgl.HashMap;
	using Counter = com.renvonix.utils.Counter;
	using TravelLog = com.renvonix.net.core.TravelLog;

  /// <summary>Performance statistics for an ORB.</summary>
  public sealed class PerformanceCounter : System.ICloneable
  {
    /// <summary>
    /// The getter is typed as a jgl Sequence but throws ObsoleteException on every read, so no
    /// connection listing can be obtained from it.
    /// </summary>
    public Sequence Connections
    {
		get
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
      
    }
    /// <summary>
    /// Like Connections, this getter throws ObsoleteException, so code that enumerates peers cannot
    /// rely on a Sequence coming back.
    /// </summary>
    public Sequence Peers
    {
		get
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
      
    }
    /// <summary>The dual counter for client-client bytes received.</summary>
    public Counter ClientClientReceivedByteCounter
    {
      // This property and the eleven Counter properties after it have only a set accessor, so
      // reading any of them is a compile-time error; assigning to one compiles but throws
      // ObsoleteException at run time.
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
    
		/// <summary>The dual counter for client-client messages received.</summary>
		public Counter ClientClientReceivedMessageCounter
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
    /// <summary>The dual counter for client-client bytes sent.</summary>
    public Counter ClientClientSentByteCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
    
    /// <summary>The dual counter for client-client messages sent.</summary>
    public Counter ClientClientSentMessageCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
    /// <summary>The dual counter for client-server bytes received.</summary>
    public Counter ClientServerReceivedByteCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
  
    /// <summary>The dual counter for client-server messages received.</summary>
    public Counter ClientServerReceivedMessageCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
  
    /// <summary>The dual counter for client-server bytes sent.</summary>
    public Counter ClientServerSentByteCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
  
    /// <summary>The dual counter for client-server messages sent.</summary>
    public Counter ClientServerSentMessageCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
    /// <summary>The dual counter for bytes received on the wire.</summary>
    public Counter RawReceivedByteCounter
    {
      // The Raw counters come only as a byte pair, with no message counterpart; the matching
      // report methods below take a plain byte count with no endpoint.
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
  
    /// <summary>The dual counter for bytes sent over the wire.</summary>
    public Counter RawSentByteCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
    }
    
    /// <summary>The dual counter for the number of bytes routed.</summary>
    public Counter RoutedByteCounter
    {
      set
      {
        throw new com.renvonix.utils.ObsoleteException();
      }
      
		}
		/// <summary>The dual counter for the number of messages routed.</summary>
		public Counter RoutedMessageCounter
		{
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
      
    /// <summary>
    /// This field and localProcessEndPoint have the same names and types as the constructor's
    /// parameters, but the constructor throws before storing either one, so both keep their
    /// defaults of false and null.
    /// </summary>
    private bool isDomainServer;
    /// <summary>
    /// Field initializers such as this one and the twelve Counter fields below run before the
    /// constructor body, so two HashMaps and twelve Counters are allocated on every constructor
    /// call even though the body then throws.
    /// </summary>
    private HashMap peerMap = new HashMap();
    private HashMap connectionMap = new HashMap();
    /// <summary>
    /// Each of the twelve Counter fields pairs by name with one set-only property above, for
    /// example rawReceivedByteCounter with RawReceivedByteCounter; those setters throw, so within
    /// this class none of these references is ever replaced.
    /// </summary>
    private Counter rawReceivedByteCounter = new Counter();
    private Counter rawSentByteCounter = new Counter();
    private Counter routedMessageCounter = new Counter();
    private Counter routedByteCounter = new Counter();
    private Counter clientClientReceivedMessageCounter = new Counter();
    private Counter clientClientReceivedByteCounter = new Counter();
    private Counter clientClientSentMessageCounter = new Counter();
    private Counter clientClientSentByteCounter = new Counter();
    private Counter clientServerReceivedMessageCounter = new Counter();
    private Counter clientServerReceivedByteCounter = new Counter();
    private Counter clientServerSentMessageCounter = new Counter();
    private Counter clientServerSentByteCounter = new Counter();
    private ProcessEndPoint localProcessEndPoint;

    /// <summary>
    /// The order is field initializers, then the implicit object constructor, then this body, which
    /// throws; since no other constructor is declared, new PerformanceCounter(...) never yields an
    /// instance.
    /// </summary>
    public PerformanceCounter(bool isDomainServer, ProcessEndPoint localProcessEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    /// <summary>
    /// Satisfies ICloneable, so a call made through an ICloneable reference also reaches this body
    /// and gets ObsoleteException instead of a copy.
    /// </summary>
    public System.Object Clone()
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    /// <summary>
    /// The getConnection queries all take a ProcessEndPoint and all return long except
    /// getConnectionRequestCount, which returns int; each throws ObsoleteException for any
    /// argument, null included, because the throw is its first statement.
    /// </summary>
    public long getConnectionEffectiveTransferRate(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionCreationTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public int getConnectionRequestCount(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTerminationTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalBytesReceived(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalBytesSent(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalInvokeTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalRequestBytes(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalResponseBytes(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getConnectionTotalTravelTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    /// <summary>
    /// The getPeer queries take the same ProcessEndPoint key; getPeerHttpTransactionCount returns
    /// int, getPeerProtocol returns a String and the rest return long, and all of them throw
    /// ObsoleteException.
    /// </summary>
    public long getPeerCreationTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public int getPeerHttpTransactionCount(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public System.String getPeerProtocol(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTerminationTime(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalBytesReceived(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalBytesSent(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalHttpRequestMessagesCount(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalHttpRequestMessagesLength(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalHttpResponseMessagesCount(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public long getPeerTotalHttpResponseMessagesLength(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    /// <summary>
    /// This method and reportConnectionTerminated take the same key as the connection queries; both
    /// throw, so no creation or termination time is ever recorded.
    /// </summary>
    public void  reportConnectionCreated(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    public void  reportConnectionTerminated(ProcessEndPoint processEndPoint)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
    /// <summary>
    /// Times are passed as long while message counts and lengths are passed as int, so a caller
    /// holding a length above int.MaxValue has to narrow it before calling; the body throws
    /// whatever values arrive.
    /// </summary>
    public void  reportHttpTransaction(ProcessEndPoint processEndPoint, long requestTime, int requestMessageCount, int requestLength, long responseTime, int responseMessageCount, int responseLength)
    {
		throw new com.renvonix.utils.ObsoleteException();
    }
    
		/// <summary>
		/// Among the report methods that take an endpoint, only reportMessageReceived and
		/// reportMessageSent name the other side with a PeerEndPoint instead of a ProcessEndPoint;
		/// both throw ObsoleteException.
		/// </summary>
		public void  reportMessageReceived(PeerEndPoint sourcePeerEndPoint, int length)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void  reportMessageSent(PeerEndPoint destinationPeerEndPoint, int length)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
	    /// <summary>
	    /// The raw and routed report methods take only an int count or length and no endpoint, in
	    /// line with the endpoint-free Raw and Routed counters; each one throws ObsoleteException.
	    /// </summary>
	    public void reportRawBytesReceived(int count)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void reportRawBytesSent(int count)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void reportRoutedMessage(int length)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// This is the only report method with a String argument, which matches the String that
		/// getPeerProtocol returns; it throws before peerMap is touched.
		/// </summary>
		public void  reportPeerCreated(ProcessEndPoint processEndPoint, System.String protocol)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void  reportPeerTerminated(ProcessEndPoint processEndPoint)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Takes a TravelLog from com.renvonix.net.core, which is a different type from the jgl
		/// HashSet that OrbEvent keeps as its travel log; like the rest, this method throws
		/// ObsoleteException.
		/// </summary>
		public void reportRequestResponse(ProcessEndPoint destinationProcessEndPoint, int requestLength, int responseLength, TravelLog travelLog)
		{
			throw new com.renvonix.utils.ObsoleteException();
	    }
    }
}
