using System;

namespace com.renvonix.executive.license
{
    /// <summary>
    /// A licence key as the licence library reports it (LICENSE_KEY): product, licence id and
    /// type, application data and the licensed feature bits.
    /// </summary>
    public class LicenseKey
    {
        private readonly LICENSE_KEY key;
        private readonly object source;

        internal LicenseKey(LICENSE_KEY key, object source)
        {
            this.key = key;
            this.source = source;
        }

        public int ProductID
        {
            get { return key.ProductID; }
        }

        public int LicenseID
        {
            get { return key.LicenseID; }
        }

        public int LicenseType
        {
            get { return key.LicenseType; }
        }

        public int LicenseTypeData
        {
            get { return key.LicenseTypeData; }
        }

        public long AppData
        {
            get { return key.AppData; }
        }

        public bool IsTrialKey
        {
            get { return key.IsTrial; }
        }

        public bool IsSubscriptionKey
        {
            get { return key.IsSubscription; }
        }

        /// <summary>True until the key's expiration date has passed.</summary>
        public bool IsLicenseValidNow
        {
            get { return DateTime.Now < key.ExpirationDate; }
        }

        /// <summary>True when the key's bit for the feature is set.</summary>
        public bool IsFeatureEnabled(LicensedFeature feature)
        {
            return (key.Features & (1L << (int)feature)) != 0;
        }

        /// <summary>
        /// Reads a key from its text. Keys are read only by the licence library, so text typed
        /// here is never accepted as a key.
        /// </summary>
        public static LicenseKey fromKeyString(string text)
        {
            throw new InvalidLicenseKeyException();
        }
    }
}
