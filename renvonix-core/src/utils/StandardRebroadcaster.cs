using System;
namespace com.renvonix.utils
{
	
	/// <summary> A simple self filtering rebroadcaster keyed on a type.
	/// 
	/// </summary>
	public class StandardRebroadcaster:SelectionRebroadcaster
	{
		private Type candidateClass;
		public StandardRebroadcaster(Notable rebroadcastingHost, Type candidateClass):base(rebroadcastingHost, false)
		{
			this.candidateClass = candidateClass;
		}
		
		public override bool canRebroadcast(object candidate)
		{
			// Only instances of the given type, or of types derived from it, are rebroadcast.
			return candidateClass.IsInstanceOfType(candidate);
		}
	}
}
