using System;
namespace com.renvonix.design
{
	
	/// <summary> Interface of objects that wrap a lump id.  
	/// 
	/// </summary>
	public interface IDesignLumpIdentifier
	{
		
		/// <summary> Serializes the state of the object to this.debug
		/// 
		/// </summary>
		/// <param name="prefix">- prefixes all the output
		/// 
		/// </param>
		void  debugDump(System.String prefix);
	}
}
