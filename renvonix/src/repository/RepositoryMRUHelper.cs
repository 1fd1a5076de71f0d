using System;
using com.renvonix.utils;

namespace com.renvonix.repository
{
    /// <summary>
    /// Compares recent-item entries by the repository reference they hold, ignoring any prefix
    /// before the delimiter.
    /// </summary>
    public class RepositoryMRUHelper : MRUHelper
    {
        public RepositoryMRUHelper(User user) : base(user) {}


        protected override bool compare(String thisName, String thatName)
        {
            if (thisName == null || thatName == null)
                return false;

            //rip off the timestamp if any exists
            String thisReference = ((thisName.IndexOf(MRUHelper.DELIMITOR ) == -1) ? thisName : thisName.Substring(thisName.IndexOf(MRUHelper.DELIMITOR ) + 1));
            String thatReference = ((thatName.IndexOf(MRUHelper.DELIMITOR ) == -1) ? thatName : thatName.Substring(thatName.IndexOf(MRUHelper.DELIMITOR) + 1));

            try
            {
                RepositoryReference thisRepoRef = new RepositoryReference(thisReference);
                RepositoryReference thatRepoRef = new RepositoryReference(thatReference);

                

                // Two file references match when the item name, guid and relative path all match,
                // so different drive names or identifier text do not matter.
                if(thisRepoRef.FileReference && thatRepoRef.FileReference)
                {
                    //in the case of a file, we start with the idea that they are the same if the filenames are the same and if the guid is the same
                    //and if the relative reference is the same (i.e. excluding the root) is the same
                    String thisName2 =  thisRepoRef.ItemName;
                    String thatName2 = thatRepoRef.ItemName;

                    com.renvonix.utils.Guid thisGuid = thisRepoRef.Guid;
                    com.renvonix.utils.Guid thatGuid = thatRepoRef.Guid;

                    String thisRelative = thisRepoRef.RelativeItemReference;
                    String thatRelative = thatRepoRef.RelativeItemReference;

                    return ((thisName2.Equals(thatName2)) && (thisGuid.Equals(thatGuid)) && (thisRelative.Equals(thatRelative)));
                }
                else
                {
                    return thisReference.Equals(thatReference);
                }
            }
            catch(Exception)
            {
                // If either entry cannot be parsed, the full original strings are compared,
                // including their prefixes.
                return thisName.Equals(thatName);
            }
        }
    }
}
