/*
 * Carries a command identifier plus three untyped inputs, for page, listener and mediator, which
 * the constructor stores unchanged in public fields that callers may later overwrite.
 */
namespace com.renvonix.design
{
	/// <summary>Class to hold launch info for modal commands.</summary>
	public class CommandLaunchInfo
	{
		public CommandLaunchInfo(string targetCommandID, object targetPageInput, object targetListenerInput, object targetMediatorInput)
		{
			commandID = targetCommandID;
			pageInput = targetPageInput;
			listenerInput = targetListenerInput;
			mediatorInput = targetMediatorInput;
		}
		public string commandID;
		public object pageInput;
		public object listenerInput;
		public object mediatorInput;
	}
}
