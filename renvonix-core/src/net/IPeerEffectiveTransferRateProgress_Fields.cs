
/*
 * Static integer codes for the state and outcome of an effective transfer rate test. Because they
 * are static readonly rather than const, they cannot be used as switch case labels.
 */
namespace com.renvonix.net
{
    public struct IPeerEffectiveTransferRateProgress_Fields
    {
        // States
        public static readonly int STATE_GETTING_PEER = 1;
        public static readonly int STATE_TESTING = 2;
        public static readonly int STATE_COMPLETE = 3;

        // Status
        public static readonly int STATUS_SUCCESS = 1;
        public static readonly int STATUS_ERROR_OFFLINE = 2;
        public static readonly int STATUS_ERROR_UNKNOWN = 3;
    }	
}
