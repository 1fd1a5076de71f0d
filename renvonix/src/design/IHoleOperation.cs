/*
 * Describes a hole operation that exposes its Hole and the start center rays of its thread.
 */
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public interface IHoleOperation:ITopologyOperation,IBooleanProducer,IDesignSketchProducer,ISpreadsheetThreadConsumer
	{
		Hole Hole
		{
			get;
		}

		Sequence getThreadStartCenterRays();
	}
}
