/*
 * Holds a property definition's id, display name, encoded name and display-name flag on top of a
 * named metadata thumbnail. The two-argument constructor passes the name to the base and stores
 * the id, and the other fields are set only through their setters. Equality widens the base test
 * with a case-insensitive match on encoded names.
 */
using System;

namespace com.renvonix.pdm {
    public class PropertyDefinitionThumbnail : MetadataThumbnail {
        private int propertyDefinitionId;
        private string displayName;
        private string encodedDefinitionName;
        private bool isDisplayName;

        public PropertyDefinitionThumbnail() : base() { }

        /// <summary>
        /// displayName, encodedDefinitionName and isDisplayName keep their defaults of null, null
        /// and false until their setters are called.
        /// </summary>
        public PropertyDefinitionThumbnail( string propertyDefinitionName, int propertyDefinitionId )
            : base( propertyDefinitionName ) {
            this.propertyDefinitionId = propertyDefinitionId;
        }

        /// <summary>
        /// Two definitions are equal when the base says so or their encoded names match ignoring
        /// case. A null encoded name on this instance matches no other encoded name.
        /// </summary>
        public override bool Equals( object obj ) {
            bool sameEncodedName = obj is PropertyDefinitionThumbnail && encodedDefinitionName != null
                && encodedDefinitionName.Equals( ((PropertyDefinitionThumbnail) obj).EncodedDefinitionName, StringComparison.OrdinalIgnoreCase );

            // The non-short-circuit | evaluates base.Equals even when the encoded names already
            // match; either test being true makes the two equal.
            return base.Equals( obj ) | sameEncodedName;
        }

        public int PropertyDefinitionId {
            get {
                return propertyDefinitionId;
            }
            set {
                propertyDefinitionId = value;
            }
        }

        public string DisplayName {
            get {
                return displayName;
            }
            set {
                displayName = value;
            }
        }

        public string EncodedDefinitionName {
            get {
                return encodedDefinitionName;
            }
            set {
                encodedDefinitionName = value;
            }
        }

        public bool IsDisplayName {
            get {
                return isDisplayName;
            }
            set {
                isDisplayName = value;
            }
        }
    }
}
