/*
 * Describes a topology pattern of features with flags for its state and for what it patterns; the
 * struct gives type codes, with -1 for undefined.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	public interface IPatternOperation:ITopologyOperation
	{
		com.objectspace.jgl.Sequence Features
		{
			get;
		}

		bool NotExecuted
		{
			get;
		}

		bool PatternGeometry
		{
			get;
		}

		bool PatternPart
		{
			get;
		}
	}

	public struct IPatternOperationConstants
	{
		public const int UNDEFINED = -1;
		public const int CIRCULAR_PATTERN_OPERATION = 0;
		public const int LINEAR_PATTERN_OPERATION = 1;
	}
}
