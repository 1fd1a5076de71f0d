/*
 * Serializable notification payload carrying an argument and the local hostname URL, read from the
 * Orb singleton when the event is built. The ServiceAdapter constructor takes that service's
 * pending PropertyTreeChanges. The other constructor accepts any object, such as the PropertyTree
 * clone that ServiceAdapter sends.
 */
using System;

namespace com.renvonix.net
{
	
	[Serializable()]
	public class ServiceEvent
	{
		virtual public System.Object ServiceEventArgument
		{
			get
			{
				return serviceEventArgument;
			}
			
		}
		virtual public System.String ServiceHostnameUrl
		{
			get
			{
				return serviceHostnameUrl;
			}
			
		}
		private System.String serviceHostnameUrl;
		private System.Object serviceEventArgument;
		private void  InitBlock()
		{
		}
		
		protected internal ServiceEvent(ServiceAdapter service):base()
		{
			InitBlock();
			serviceHostnameUrl = Orb.Singleton.LocalHostnameUrl;
			serviceEventArgument = service.PropertyTreeChanges;
		}
		
		internal ServiceEvent(System.Object serviceEventArgument):base()
		{
			InitBlock();
			serviceHostnameUrl = Orb.Singleton.LocalHostnameUrl;
			this.serviceEventArgument = serviceEventArgument;
		}
	}
}
