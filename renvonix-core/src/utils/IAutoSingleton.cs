namespace com.renvonix.utils
{
	/// <summary>
	/// Simple Marker interface for Singleton Classes that
	/// self-initialize. Singleton classes that self initialize
	/// are those that typically maintain a private constructor AND
	/// a private static Instance member.
	/// </summary>
	public interface IAutoSingleton
	{
		/// <summary>
		/// Signals the Singleton to initiate the shutdown process.
		/// </summary>
		void selfDestruct();
	}
}
