/*
 * Unsigned message type codes offset from 0x400, with MSG_START and MSG_END as the first and last
 * values.
 */
namespace com.renvonix.utils
{
    public enum eRemoteServerMessageType : uint
    {
        /// <summary>
        /// The values run consecutively from 0x400 + 0 = 1024 to 0x400 + 5 = 1029.
        /// </summary>
        MSG_START                        = 0x400 + 0,
        MSG_PROCESS_ATTACH_PARENT        = 0x400 + 1,
        MSG_PROCESS_DESTROY_HANDLE       = 0x400 + 2,
        MSG_PROCESS_DESTROY_FILEMAPPING  = 0x400 + 3,
        MSG_ACIS_TESSELLATE_BODY         = 0x400 + 4,
        MSG_END                          = 0x400 + 5,
    }
}
