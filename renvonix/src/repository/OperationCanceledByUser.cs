using System;
namespace com.renvonix.repository
{
	
	/// <summary> Exception to indicate that the user has canceled an operation via a DOMObserver
	/// </summary>
	/// <seealso cref="DOMObserver">
	/// </seealso>
	public class OperationCanceledByUser:RepositoryException
	{
		/// <summary>
		/// Built with the fixed key DOM_OPERATION_WAS_CANCELED, so callers can tell a cancellation
		/// apart from other repository errors.
		/// </summary>
		public OperationCanceledByUser():base("DOM_OPERATION_WAS_CANCELED", true)
		{
		}
	}
}
