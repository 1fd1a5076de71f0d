using  com.renvonix.utils;

namespace com.renvonix.design
{
	/// <summary>
	/// Defines a read-only Mating that represents a DesignPatternOp, which contains 1-to-M mappings between Inclusions and PatternElements.
	/// </summary>
	public interface IPatternMating:IMating,IRemoteNameProducer
	{
		/// <summary>
		/// Inclusions map one to many onto PatternElements.
		/// </summary>
		com.objectspace.jgl.Sequence Inclusions
		{
			get;
		}
		
		com.objectspace.jgl.Sequence PatternElements
		{
			get;
		}
	}
}
