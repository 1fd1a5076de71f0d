namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IStandardStatusHandler.
	/// </summary>
	public interface IStandardStatusHandler
	{
		/// <summary>
		/// One-shot and progress properties are write-only except the OneShotNSet flags, so callers
		/// cannot read back the texts they set.
		/// </summary>
		bool Active { set; }
		/// <summary>
		/// CancelOneShot and DefaultOneShot select which one-shot acts as cancel and which as
		/// default.
		/// </summary>
		int CancelOneShot { set; }
		int DefaultOneShot { set; }
		int Handle { get; }
		bool OneShot1Set { get; }
		bool OneShot2Set { get; }
		bool OneShot3Set { get; }
		string OneShot1Text { set; }
		string OneShot2Text { set; }
		string OneShot3Text { set; }
		/// <summary>
		/// Set Progress1Minimum and Progress1Maximum before Progress1Value so the value falls
		/// within range.
		/// </summary>
		int Progress1Maximum { set; }
		int Progress1Minimum { set; }
		string Progress1Text { set; }
		int Progress1Value { set; }
		string Status1Text { set; }

		/// <summary>
		/// Registers token text that is replaced by substitute in the status texts.
		/// </summary>
		void addSubstitution (string token, string substitute);
		void clearAll();
		/// <summary>
		/// Guards the Status Manager.
		/// Signals whether or not the Application
		/// or a Thread on it's behalf is in a state of changing
		/// state.
		/// The following code excerpt shows how this method should
		/// be used:
		/// <code>
		///  try
		///  {
		///  	//signal sign is changing
		///  	noteStateChanging(true);
		///
		///  	//...code body
		///  }
		///  finally
		///  {
		///  	//signal that we are finished changing
		///  	noteStateChanging(false);
		///  }
		/// </code>
		/// </summary>
		/// <param name="isChanging"><b>true</b> if a state is changing, else <b>false</b>.</param>
		void noteStateChanging(bool isChanging);
		/// <summary>
		/// Clears the one-shots so the OneShotNSet flags read false.
		/// </summary>
		void resetOneShots();
		/// <summary>
		/// Wait condition implementation, affecting all behaviour in the Application.
		/// Holds all processing until the isDone() callback
		/// by the implementing caller returns <code>true</code>.
		/// </summary>
		/// <param name="waitUntilProvider">The <code>IWaitUntilProvider</code></param>
		void wait(IWaitUntilProvider waitUntilProvider);
	}
}
