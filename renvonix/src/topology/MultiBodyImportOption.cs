/*
 * Choices for importing several bodies: no option, or keep the largest extent.
 */
namespace com.renvonix.topology
{
	public enum MultiBodyImportOption
	{
		NONE, 
		RETAIN_LARGEST_EXTENT
	}
}
