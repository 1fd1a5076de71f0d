/*
 * Holds a library ID and a symbol ID as a read-only pair. Both values are set only through the
 * two-argument constructor. The parameterless one leaves both null.
 */
namespace com.renvonix.engineering
{
    public class LibrarySymbolPair
    {
        private string libraryID;
        private string symbolID;

        /// <summary>
        /// Both IDs stay null, and no setters exist to fill them later.
        /// </summary>
        public LibrarySymbolPair()
            : base()
        {
        }

        public LibrarySymbolPair(string libraryID, string symbolID)
        {
            this.libraryID = libraryID;
            this.symbolID = symbolID;
        }

        public virtual string LibraryID
        {
            get
            {
                return libraryID;
            }
        }

        public virtual string SymbolID
        {
            get
            {
                return symbolID;
            }
        }
    }
}
