using System;

namespace com.renvonix.engineering
{
    /// <summary>
    /// Root node of a library tree (a material library, for example). It is a folder whose Parent
    /// is the repository; folders and items below it reach it by climbing their Parent links, and
    /// its "Name" entry is the library name.
    /// </summary>
    public class RenvonixLibraryDefinition : RenvonixLibraryFolder
    {
        public RenvonixLibraryDefinition()
            : base()
        {
        }

        /// <summary>
        /// Deep copy that stays a library definition, keeping the Tag, the read-only flag and the
        /// parent repository; with generateUniqueIds the copy gets a new Guid.
        /// </summary>
        public override RenvonixLibraryFolder Clone(bool generateUniqueIds = true)
        {
            RenvonixLibraryDefinition clone = new RenvonixLibraryDefinition();
            clone.Tag = this.Tag;
            clone.ReadOnly = this.ReadOnly;
            clone.Parent = this.Parent;
            traverseChildNodes(this, clone, generateUniqueIds);
            clone.Guid = generateUniqueIds ? getUniqueIdentifier() : this.Guid;
            return clone;
        }
    }
}
