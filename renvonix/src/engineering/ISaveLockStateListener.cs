namespace com.renvonix.engineering
{
	/// <summary>
	/// Contract that defines how to listen for changes in our state.</summary>
	public interface ISaveLockStateListener
	{
		/// <summary>
		/// Called when the save lock state changes; Unknown (-1) can arrive before any state is
		/// known.
		/// </summary>
		void saveLockStateUpdated(SaveLockStateProperty state);

		/// <summary>
		/// Returns whether saving can be locked, and through the out arrays the reasons it cannot,
		/// as enum values with matching display strings.
		/// </summary>
		bool canLockSave(out LockSaveRestriction[] restrictions, out string[] restrictionStrings);
		bool lockSaveSupported();
	} // ISaveLockStateListener

	/// <summary>
	/// Unknown is -1 so that zero stays the Normal state.
	/// </summary>
	public enum SaveLockStateProperty
	{
		Unknown = -1,
		Normal = 0,
		Notify = 1,
		Locked = 2
	}
} // com.renvonix.engineering
