/*
 * Repository exception with the fixed message "RepositoryNotActiveException"; the base is passed
 * false as its resource-ID flag.
 */
using com.renvonix.utils;
using com.renvonix.repository;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.repository
{
    public class RepositoryNotActiveException : RepositoryException
    {
        public RepositoryNotActiveException() : base("RepositoryNotActiveException", false)
        {
        }
    }
}
