/*
 * Describes a parallel distance mate with an Aligned flag.
 */
namespace com.renvonix.design
{
	public interface IParallelDistanceMateOperation:IMateOperation
	{
		bool Aligned
		{
			get;
		}
	}
}
