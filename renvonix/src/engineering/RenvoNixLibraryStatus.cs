/*
 * Library operation outcome codes; Success has implicit value 2, not 0.
 */
namespace com.renvonix.engineering
{
	public enum RenvoNixLibraryStatus
	{
		InvalidFileType,

		AlreadyExist,

		Success,

		DuplicateItemExist,

		MultipleDuplicatesExist
	}
}
