/*
 * Item definitions are folders holding one item's data. The Profile constructor converts a plain
 * tree and keeps any IDs in it, and Clone mirrors the base clone while keeping this subtype.
 */
using com.renvonix.engineering;
using System;

namespace com.renvonix.engineering
{
    public class RenvonixLibraryItemDefinition : RenvonixLibraryFolder
    {
        public RenvonixLibraryItemDefinition()
            : base()
        {
        }
        public RenvonixLibraryItemDefinition(com.renvonix.utils.Profile profile)
            : base()
        {
            traverseChildNodes(profile, this, false);
        }
        public override RenvonixLibraryFolder Clone(bool generateUniqueIds = true)
        {
            RenvonixLibraryItemDefinition clone = new RenvonixLibraryItemDefinition();
            clone.Tag = this.Tag;
            this.traverseChildNodes(this, clone, generateUniqueIds);
            clone.Guid = generateUniqueIds ? RenvonixLibraryFolder.getUniqueIdentifier() : this.Guid;
            return clone;
        }
    }
}
