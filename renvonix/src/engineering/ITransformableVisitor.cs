namespace com.renvonix.engineering
{
	/// <summary>
	/// Visitor of transformable callout pieces. TransformType names the tokens a hole lists in its
	/// callout structure: the fixed texts and symbols, and the values taken from the hole.
	/// </summary>
	public interface ITransformableVisitor
	{
		public enum TransformType
		{
			TEXT_X,
			TEXT_SYMBOL,
			TEXT_DIAMETER,
			TEXT_DEPTH,
			TEXT_COUNTERBORE,
			TEXT_COUNTERSINK,
			CDRILL_DIAMETER,
			CDRILL_DEPTH,
			CDRILL_ANGLE
		}
	}
}
