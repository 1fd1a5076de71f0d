namespace com.renvonix.utils
{
	/// <summary>
	/// Rethreading/Rerouting, Plumbing/Wiring Interface.
	/// </summary>
	public interface IRouteConnector
	{
        /// <summary>
        /// Execute with the given objects.
        /// </summary>
		void execute(object obj, object argument);
	}
}
