/*
 * Tags the kind of payload an entity string wrapper holds.
 */
namespace com.renvonix.topology
{
	public enum EntityStringWrapperDataType
	{
		Unknown,
		SAB,
		SourceIGESFile
	}
}
