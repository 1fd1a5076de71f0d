using com.renvonix.net;

namespace com.renvonix.repository
{
    /// <summary>
    /// Interface to prompt the client application to get user input for a message and an accompanying caption text.
    /// This is generally a Y/N response from the user.
    /// </summary>
    public interface IPromptClient : IRemote
    {
        /// <summary>
        /// Returns true when the user answers yes.
        /// </summary>
        bool askUserYesNo(string message, string caption);
    }
}
