/*
 * Mutable XML-serializable carrier for a RepositoryIdentifier's guid, name and v3Name. The type
 * field is not carried. toWrappedObject rebuilds the identifier through the three-argument
 * constructor, which assigns the store type.
 */
using System;
using com.renvonix.xml;
using com.renvonix.utils;

namespace com.renvonix.repository
{
    public class RepositoryIdentifierXmlWrapper : XmlWrapperBase
    {
        public RepositoryIdentifierXmlWrapper(RepositoryIdentifier repositoryIdentifier)
        {
            this.identifier = repositoryIdentifier.guid;
            this.name = repositoryIdentifier.name;
            this.v3Name = repositoryIdentifier.v3Name;
        }

        public RepositoryIdentifierXmlWrapper()
        {
        }

        /// <summary>
        /// The getter wraps the stored guid in a new GuidXmlWrapper on every call; the setter
        /// unwraps the value back into a Guid.
        /// </summary>
        public virtual GuidXmlWrapper Identifier
        {
            get
            {
                return new GuidXmlWrapper(identifier);
            }
            set
            {
                identifier = value.toWrappedObject();
            }
        }

        public virtual String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public virtual String V3Name
        {
            get
            {
                return v3Name;
            }
            set
            {
                v3Name = value;
            }
        }

        /// <summary>
        /// If any of the three fields is still null, for example after the parameterless
        /// constructor with no setters called, the target constructor throws SystemException.
        /// </summary>
        public virtual RepositoryIdentifier toWrappedObject()
        {
            return new RepositoryIdentifier(identifier, name, v3Name);
        }

        private com.renvonix.utils.Guid identifier;

        private String name;

        private String v3Name;
    }
}
