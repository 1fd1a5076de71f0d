/*
 * Extends a history entry with a pinned flag and a Profile of version properties supplied at
 * construction. getProperty reads from that profile, and dump writes the base output followed by
 * one fixed line to the console.
 */
using System;
using com.renvonix.utils;
using com.renvonix.admin;

namespace com.renvonix.repository
{
    public class VersionThumbnail : HistoryThumbnail
    {
        private const long serialVersionUID = 5370699281624982106L;
        private bool isPinnedInternal;
        private Profile properties;
        public virtual bool IsPinned
        {
            set
            {
                isPinnedInternal = value;
            }

            get
            {
                return isPinnedInternal;
            }
        }
        public VersionThumbnail(int versionID, DateTime timestamp, BoundUser user, string comment, Profile properties, long totalSizeInBytes, long transferSizeInBytes) : base(versionID, timestamp, user, comment, totalSizeInBytes, transferSizeInBytes)
        {
            this.properties = properties;
        }
        public virtual object getProperty(string propertyName)
        {
            // The profile is stored exactly as passed to the constructor, so if it was null, every
            // getProperty call throws NullReferenceException.
            return properties.getValue(propertyName);
        }
        public override void dump()
        {
            base.dump();
            Console.WriteLine("Dump properties later...");
        }

    }
}
