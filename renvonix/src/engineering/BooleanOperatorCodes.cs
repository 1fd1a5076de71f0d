namespace com.renvonix.engineering
{
	/// <summary>
	/// Codes of topology.BooleanOperator.operationCode: union 0, subtraction 1, intersection 2.
	/// </summary>
	public static class BooleanOperatorCodes
	{
		public const int ADD = 0;
		public const int SUBTRACT = 1;
		public const int INTERSECT = 2;
	}
}
