/*
 * A PdmException that offers only the message-or-resource-id constructor and passes it straight
 * through.
 */
namespace com.renvonix.pdm
{
    public class UserNotLoggedInException : PdmException
    {
        public UserNotLoggedInException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
        {
        }
    }
}
