/*
 * Declares the parsing, import and export operations a library file parser offers, as virtual
 * members whose bodies here do nothing. Root-node lookups return null, imports report Success with
 * a null imported item, export reports true, and the file-existence checks report false. A
 * subclass such as LibraryXMLDataParser overrides the members it supports, and any member it
 * leaves alone keeps these defaults.
 */
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class FileParser
    {

        public FileParser()
        {
            
        }

        virtual 
        public RenvonixNode getRootNode(string file) { return null; }
        virtual 
        public RenvonixNode getRootNode(byte[] bytes) { return null; }
        
        /// <summary>
        /// The out parameter must be assigned on every path, so importedItem is set to null before
        /// success is reported.
        /// </summary>
        virtual 
        public RenvoNixLibraryStatus importXML(string file, bool readOnly, out object importedItem, bool addToRepository = true)
        {
            importedItem = null;
            return RenvoNixLibraryStatus.Success;
        }
    
        virtual 
        public RenvoNixLibraryStatus importXML(string file, object parentNode, bool readOnly, out object  importedItem)
        {
            importedItem = null;
            return RenvoNixLibraryStatus.Success;
        }

        virtual 
        public RenvoNixLibraryStatus importXML(byte[] bytes, bool readOnly, out object importedItem, bool addToRepository = true)
        {
            importedItem = null;
            return RenvoNixLibraryStatus.Success;
        }
        
        virtual 
        public bool exportXML(object libraryItem, string tempfilePath, bool generateUniqueIds = true, bool retainFavorite = false)
        {
            return true;
        }
        
        virtual  public bool isLocalBaseFileExist() { return false; }
        
        virtual 
        public bool isCustomFileExist() { return false; }
        
        virtual 
        public bool isLocalDefaultLibraryFileExist() { return false; }
        
        virtual 
        public byte[] getDefaultBuiltInResourceFile()
        {
            return null;  
        }

        virtual 
        public RenvonixLibrary migrateOldLibFiletoXML(bool migrarteCustomThdFile, bool migrateCustomDefault, bool readOnly)
        {
            return null;
        }
    }
}
