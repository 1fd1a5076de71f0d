/*
 * Exposes wrapped entity data as bytes or a string, tagged by type.
 */
namespace com.renvonix.topology
{
	public interface IEntityStringWrapper
	{
		byte[] EntityUbyteData {get;}
		string SABDataAsString {get;}
		EntityStringWrapperDataType DataType {get;}

	}
}
