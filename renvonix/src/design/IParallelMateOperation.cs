/*
 * Describes a parallel mate with Aligned and Oriented flags.
 */
namespace com.renvonix.design
{
	public interface IParallelMateOperation:IMateOperation
	{
		bool Aligned
		{
			get;
		}
		bool Oriented
		{
			get;
		}
	}
}
