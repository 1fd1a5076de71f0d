namespace com.renvonix.net.dom
{
	/// <summary>
	/// Holds one argument that a called method hands back to its caller (an out parameter that
	/// travels with the invocation).
	/// </summary>
	public abstract class ArgumentHolder
	{
		private object argument;

		public virtual object Argument
		{
			get
			{
				return argument;
			}
			set
			{
				argument = value;
			}
		}
	}
}
