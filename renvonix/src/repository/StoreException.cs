using System;

namespace com.renvonix.repository
{
	/// <summary>
	/// Carries an optional numeric error code alongside the localized message, so callers can
	/// branch on the code without parsing text.
	/// </summary>
	public class StoreException : com.renvonix.executive.locale.LException
	{
		/// <summary>
		/// Every constructor except the error-code one sets the code to this value.
		/// </summary>
		private const int NOT_SET = 0;
		/// <summary>
		/// A check for ITEM_NAME_ALREADY_EXISTS needs to be done prior to loading any storage
		/// but within a try / catch for every aws Provider. To implemnet this, an exception
		/// needs to be thrown that can be generically converted to a string at the UI level but 
		/// at the same time provide enough information to pass this up to the UI level in the form
		/// of an enumeration. This class has been designed with this purpose in mind
		/// </summary>
		public const int ITEM_NAME_ALREADY_EXISTS = 1;

        private int errorCode;

		public virtual int ErrorCode
		{
			get
			{
				return errorCode;
			}
			
		}
		public StoreException(System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
			errorCode = NOT_SET;
		}
		public StoreException(System.String resourceID, System.Object positionalArgument):base(resourceID, positionalArgument)
		{
			errorCode = NOT_SET;
		}
		/// <summary>
		/// This constructor gives a fixed literal message, not a resource ID. Callers are expected
		/// to switch on ErrorCode, for example ITEM_NAME_ALREADY_EXISTS.
		/// </summary>
		public StoreException(int errorCode):base("Store Exception", false)
		{
			this.errorCode = errorCode;
		}
		public StoreException(System.Exception exception):base(exception)
		{
			errorCode = NOT_SET;
		}
	}
}
