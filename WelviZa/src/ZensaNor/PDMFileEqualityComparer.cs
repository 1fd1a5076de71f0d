/*
 * Treats PDMFile objects as equal when their ItemId values match, ignoring other state.
 */
using ITHit.WebDAV.Server;
using System.Collections.Generic;

namespace ZensaNor
{
    public class PDMFileEqualityComparer : IEqualityComparer<PDMFile>
    {
        public bool Equals(PDMFile f1, PDMFile f2)
        {
            return (f1.ItemId == f2.ItemId);
        }

        public int GetHashCode(PDMFile f)
        {
            // Equal ids yield equal hashes, matching Equals.
            return ((int)f.ItemId);
        }
    }
}
