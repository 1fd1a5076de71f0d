/*
 * A fixed set of four boolean-operation codes; the private constructor keeps other codes out of
 * reach, and equality depends only on the code.
 */
using System;

namespace com.renvonix.topology
{
	[Serializable]
	public sealed class BooleanOperator
	{
		public static BooleanOperator INTERSECTION_OPERATOR = new BooleanOperator(2);
		public static BooleanOperator SUBTRACTION_OPERATOR = new BooleanOperator(1);
		public static BooleanOperator UNION_OPERATOR = new BooleanOperator(0);
		public static BooleanOperator NULL_OPERATOR = new BooleanOperator(- 1);

		public readonly int operationCode;

		private BooleanOperator(int operationCode)
		{
			this.operationCode = operationCode;
		}

		public  override bool Equals(System.Object obj)
		{
			// The == operator is not overloaded and compares references, so a copy rebuilt by
			// serialization must be compared with Equals, which compares codes.
			return (obj is BooleanOperator) && operationCode == ((BooleanOperator) obj).operationCode;
		}

		public override int GetHashCode()
		{
			return operationCode;
		}
	}
}
