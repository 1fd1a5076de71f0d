/*
 * Describes one item's reference, version and lock details, with two RepositoryVersionReference
 * slots that the constructor leaves null.
 */
using com.renvonix.repository;
using System.Text.Json.Serialization;

namespace com.renvonix.pdm
{
    public class PdmItemInfo
    {
        public string Reference { get; set; }

        public int Version { get; set; }

        public string LockToken { get; set; }

        public string LockUser { get; set; }
        public string LockedFrom { get; set; }

        /// <summary>
        /// Excluded from System.Text.Json serialization, while ResolvedRvr below is still
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public RepositoryVersionReference Rvr { get; set; }
        public PdmItemInfo(string reference, int version, string lockToken, string lockUser, string lockedFrom)
        {
            Reference = reference;
            Version = version;
            LockToken = lockToken;
            LockUser = lockUser;
            LockedFrom = lockedFrom;
        }

        public RepositoryVersionReference ResolvedRvr { get; set; }
    }
}
