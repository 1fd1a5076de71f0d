using System;

namespace com.renvonix.executive
{
    /// <summary>
    /// Part of Renvonix Advisor.
    /// Renvonix installation is corrupt.
    /// </summary>
    [Serializable]
    public class RegistryEntriesNotFoundException : Exception
    {
        /// <summary>
        /// Default ctor--sets the message to a "busted install" message.
        /// </summary>
        public RegistryEntriesNotFoundException() : base(ExecutiveStrings.getLocalizedString("EXECUTIVE_REGISTRY_ENTRIES_NOT_FOUND"))
        {}

        /// <summary>
        /// Full ctor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public RegistryEntriesNotFoundException(string message):base(message)
        {}
    }
}
