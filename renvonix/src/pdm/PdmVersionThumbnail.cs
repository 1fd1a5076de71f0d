/*
 * Extends a version thumbnail with a cached flag and a revision number read from its getetag
 * property.
 */
using System;
using com.renvonix.admin;
using com.renvonix.repository;
using com.renvonix.utils;


namespace com.renvonix.pdm {
    public class PdmVersionThumbnail : VersionThumbnail {
        public PdmVersionThumbnail( int versionID, DateTime timestamp, BoundUser user, string comment, Profile properties, long totalSizeInBytes, long transferSizeInBytes )
            : base( versionID, timestamp, user, comment, properties, totalSizeInBytes, transferSizeInBytes ) {
        }

        public int getRvrVersion() {
            int version = -1;
            // Quotes are trimmed from the tag before it is split on hyphens; only exactly three
            // parts yield a number, so "x-y-7" gives 7, any other shape gives -1, and a
            // non-numeric third part gives 0.
            string[] tags = ( getProperty( "getetag" ) as string )?.Trim( new char[] { '"' } ).Split( '-' );
            if( tags != null && tags.Length == 3 ) {
                int.TryParse( tags[2], out version );
                return version;
            }
            return version;
        }

        public bool Cached {
            get;
            set;
        }
    }
}
