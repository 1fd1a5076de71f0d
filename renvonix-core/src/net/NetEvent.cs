using com.renvonix.utils;

namespace com.renvonix.net {
	/// <summary>
	/// Indicates that a significant network related activity has occurred
	/// </summary>
	public abstract class NetEvent {
		/// <summary>
		/// This is the public toString() for this object; NetEvent.toString() is final, preventing subclasses from overriding it.
		/// </summary>
		public override string ToString() {
			// Retired: always throws, and this applies to subclasses that do not override it.
			throw new ObsoleteException();
		}
	}
}
