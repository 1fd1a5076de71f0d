namespace com.renvonix.engineering
{
	//**************************************************************
	//Interface: IDataParser
	//Add additional methods for Additonal SubType specific Logic
	//**************************************************************

	public interface IDataParser
	{
		//Build the tree structure
		RenvoNixLibraryStatus buildTreeStructure(object xmlNode, object parentNode, bool readOnly, out object importedItem);
		/// <summary>
		/// The out argument receives the imported item; addToRepository defaults to true.
		/// </summary>
		RenvoNixLibraryStatus buildTreeStructure(object xmlNode, bool readOnly, out object importedItem, bool addToRepository=true);
	}
}
