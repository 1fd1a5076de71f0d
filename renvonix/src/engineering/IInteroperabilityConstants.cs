/*
 * Holds localized import and export messages, each resolved once by resource key through
 * LString.getLocalizedString when the struct's static fields are initialized.
 */
using System;
using com.renvonix.executive.locale;


namespace com.renvonix.engineering
{
	/// <summary>
	/// Constants used in Import/Export processing.
	/// </summary>
	public struct IInteroperabilityConstants
	{
		/// <summary>
		/// ERROR MESSSAGE: UNSUPPORTED_SOLID_BODY_TYPE 
		/// </summary>
		public static readonly String MSG_UNSUPPORTED_SOLID_BODY_TYPE = LString.getLocalizedString("DOM_MSG_UNSUPP");
		public static readonly String MSG_ERROR_FAILED_LOADING_FROM_REPOSITORY = LString.getLocalizedString("DOM_ERROR__FAILED");
		public static readonly String MSG_WARNING_PROBLEMS_LOADING_FROM_REPOSITORY = LString.getLocalizedString("DOM_WARNING__PROBLEMS");
		/// <summary>
		/// Its key is the unsupported solid body key with a _1 suffix, so the two messages need
		/// distinct resource entries.
		/// </summary>
		public static readonly String MSG_UNSUPPORTED_VERSION = LString.getLocalizedString("DOM_MSG_UNSUPP_1");
	}
}
