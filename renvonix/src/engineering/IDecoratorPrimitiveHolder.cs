using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// This defines the method required for a class to contain a set of
	/// decorator primitives.
	/// </summary>
	public interface IDecoratorPrimitiveHolder
	{
		/// <summary>
		/// The decorators held by this owner.
		/// </summary>
		Sequence DecoratorPrimitives { get; }
	}
}
