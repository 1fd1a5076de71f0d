namespace com.renvonix.executive.license
{
    public sealed partial class LicenseAgent
    {
        /// <summary>
        /// Licence status codes (licStatus) the licence library answers. All are negative: the
        /// start-up loop treats a positive status as licensed.
        /// </summary>
        public enum LicensingAPIError
        {
            INVALID_LICENSE = -2,
            LIBRARY_CORRUPTED = -3,
            NO_LICENSE = -4,
            TRIAL_AVAILABLE = -5,
            TRIAL_NOT_AVAIL = -6,
            IN_TRIAL = -7,
            TRIAL_EXPIRED = -8,
            MAX_CLIENTS_LICENSED = -9,
            LICENSE_DOES_NOT_MATCH_FPC = -10,
            LICENSE_NO_LONGER_VALID = -11,
            SUBSCRIPTION_EXPIRED = -12,
            TRIAL_PROVISION_FAILED_LOCKED = -13,
            NO_LIC_CORE_FILE = -14,
            LICENSE_MANAGER_REQUEST_INVALID_TIME_NOT_SET = -15,
            LICENSE_MANAGER_REQUEST_INVALID_TIME_BAD_BORN_ON_DATE = -16,
            LICENSE_MANAGER_INVALID_PROMOTION_CODE = -17,
            LICENSE_MANAGER_REQUEST_INVALID_INFO_MISSING = -18,
            PASSIVE_LIBRARY_INVALID_NIAG_HASH_OR_OFFLINE_CA_SIG = -19,
            PASSIVE_LIBRARY_CORRUPT_OR_INTERNAL_ERROR = -20,
            PASSIVE_AGENT_FPC_HASH_NOT_LOADED = -21
        }

        /// <summary>
        /// Attachment status codes CheckLicense returns; negative codes are failures.
        /// </summary>
        public enum LicenseAttachmentStatusCode
        {
            LICENSE_ATTACH_STATUS_UNINITIALIZED = -1
        }
    }
}
