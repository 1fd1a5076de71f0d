/*
 * Describes a block dimension that can copy itself, write debug dumps under a prefix, and expose
 * its definition, a settable preview definition and a projected-design flag, beyond the interfaces
 * it extends.
 */
using com.renvonix.design;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IBlockDimension.
	/// </summary>
	public interface IBlockDimension : IDimensionProducer, IHeaderPropertiesOwner, com.renvonix.net.IRemote, IAssociativeEntityHolder, IAlignmentTarget
	{
		IBlockDimension copy();
		void debugDump( string prefix );
		void debugDumpDependents( string prefix );

		IBlockDefinition Definition { get; }
		IBlockDefinition PreviewDefinition { get; set; }
		bool ProjectedDesignDimension { get; }
	}
}
