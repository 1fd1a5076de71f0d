/*
 * Pairs a block dimension with its block definition owner so both can travel as one object. The
 * two references are set once in the constructor and exposed only through getters.
 */
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    public class BlockDimensionWrapper
    {

        IBlockDimension blockDimension;
        IBlockDefinitionOwner owner;

        public BlockDimensionWrapper(IBlockDimension blockDimension, IBlockDefinitionOwner owner)
        {
            this.blockDimension = blockDimension;
            this.owner = owner;
        }

        public IBlockDimension BlockDimension
        {
            get { return blockDimension; }
        }

        public IBlockDefinitionOwner Owner
        {
            get { return owner; }
        }

    }
}
