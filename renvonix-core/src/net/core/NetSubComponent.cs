/*
 * NetComponent base for parts that share a NetContext and take their thread pool from that
 * context.
 */
using com.renvonix.utils;

namespace com.renvonix.net.core
{
	/// <summary>Encapsulates reusable behavior for sub components. </summary>
	public abstract class NetSubComponent : NetComponent
	{
		protected internal NetContext context;


		/// <summary>
		/// context.threadPool is read before any constructor body runs, so a null context fails
		/// with NullReferenceException.
		/// </summary>
		protected internal NetSubComponent(NetContext context, int observableExtensions):base(context.threadPool, observableExtensions)
		{
            throw new ObsoleteException();
        }


		protected internal NetSubComponent(NetContext context):base(context.threadPool, 0)
        {
            throw new ObsoleteException();
        }
	}
}
