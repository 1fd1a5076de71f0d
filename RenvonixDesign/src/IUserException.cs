namespace com.renvonix.executive
{
	/// <summary>
	/// Marks an exception caused by something the user did or asked for; the exception dialog
	/// shows it without the "internal error" wording.
	/// </summary>
	public interface IUserException
	{
	}

	/// <summary>
	/// Marks an exception caused by the system or program rather than by the user.
	/// </summary>
	public interface ISystemException
	{
	}
}

namespace com.renvonix.util
{
	/// <summary>
	/// Marks an exception that says the user cancelled; the launcher then ends quietly.
	/// </summary>
	public interface IUserCancelled
	{
	}

	/// <summary>
	/// Cleans up before the application ends unexpectedly.
	/// </summary>
	public interface IUnexpectedApplicationTerminateHandler
	{
		void cleanUp();
	}
}
