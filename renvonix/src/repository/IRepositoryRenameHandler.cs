/*
 * Callback contract that receives the owning user and a repository's current and new identifiers.
 */
using com.renvonix.admin;

namespace com.renvonix.repository
{
    public interface IRepositoryRenameHandler
    {
        void execute(BoundUser owner, RepositoryIdentifier currentIdentifier, RepositoryIdentifier newIdentifier);
    }
}
