/*
 * Exception whose message is the localized invalid-license-key text, looked up each time an
 * instance is constructed.
 */
using System;


using com.renvonix.executive.locale;

namespace com.renvonix.executive.license
{
    [Serializable]
    public class InvalidLicenseKeyException : Exception
    {
        public InvalidLicenseKeyException() : base(ExecutiveStrings.getLocalizedString("EXECUTIVE_INVALID_LICENSE_KEY"))  // $NON-NLS-1$
        {
        }
    }
}
