/*
 * Reads and writes material libraries as XML and converts the older material list into the library
 * tree. Import loads a document, wraps its root element in a RenvonixNode and hands it to the
 * injected IDataParser, which builds the library objects. Export clones the given library or item
 * and can drop the Legacy and Favorite keys. It then walks the keyed values recursively, writing
 * folders and items as elements named by their Tag and plain values as text elements named by
 * their key. migrateOldLibFiletoXML reads PhysicalMaterialManager's materials, groups them by
 * category into folders under a new root definition, gives each material a property skeleton and
 * creates the library through MaterialFactory.
 */
using com.renvonix.utils;
using com.renvonix.executive.locale;
using com.objectspace.jgl;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

namespace com.renvonix.engineering
{
    public class LibraryXMLDataParser : FileParser
    {
        /// <summary>
        /// Builds the library object tree from a parsed XML root; every parseXML and importXML call
        /// goes through it, so it must be supplied at construction.
        /// </summary>
        private IDataParser parser;
        public const string FOLDER_TAG_NAME = "Folder";
        public const string ITEM_NAME_TAG = "Name";
        public const string RENVONIX_DEFAULT_LIBRARY_NAME = "Renvonix Library";
        public const string RENVONIX_CUSTOM_LIBRARY_NAME = "Renvonix Custom Library";

        public LibraryXMLDataParser(IDataParser parser)
        {
            this.parser = parser;
        }

        /// <summary>
        /// Imports at the top level; addToRepository is passed straight through to
        /// buildTreeStructure.
        /// </summary>
        public RenvoNixLibraryStatus parseXML(RenvonixNode renvonixXmlNode, bool readOnly, out object importedItem, bool addToRepository = true)
        {
            return this.parser.buildTreeStructure(renvonixXmlNode, readOnly, out importedItem, addToRepository);
        }
        /// <summary>
        /// Imports beneath an existing node of the tree rather than as a new top-level item.
        /// </summary>
        public RenvoNixLibraryStatus parseXML(RenvonixNode renvonixXmlNode, object parentNode, bool readOnly, out object importedItem)
        {
            return this.parser.buildTreeStructure(renvonixXmlNode, parentNode, readOnly, out importedItem);
        }

        /// <summary>
        /// An XmlException or I/O error from loading the file leaves this method before the data
        /// parser is reached.
        /// </summary>
        public override RenvoNixLibraryStatus importXML(string file, bool readOnly, out object importedItem, bool addToRepository = true)
        {
            RenvonixNode renvonixXMLFileRootNode = this.getRootNode(file);
            return this.parseXML(renvonixXMLFileRootNode, readOnly, out importedItem, addToRepository);
        }

        public override RenvoNixLibraryStatus importXML(string importFile, object parentNode, bool readOnly, out object importedItem) 
        {
            RenvonixNode importedFileNodes = this.getRootNode(importFile);
            return this.parseXML(importedFileNodes, parentNode, readOnly, out importedItem);
        }

        public override RenvoNixLibraryStatus importXML(byte[] bytes, bool readOnly, out object importedItem, bool addToRepository = true)
        {
            RenvonixNode renvonixXMLFileRootNode = this.getRootNode(bytes);
            return this.parseXML(renvonixXMLFileRootNode, readOnly, out importedItem, addToRepository);
        }
        

        public override RenvonixNode getRootNode(byte[] bytes)
        {
            
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched while it loads.
            doc.XmlResolver = null;
            // The stream reads the caller's array; the document's root element is what gets
            // wrapped and returned.
            Stream stream = new MemoryStream(bytes);
            doc.Load(stream);
            return new RenvonixNode(doc.DocumentElement);
        }

        public override RenvonixNode getRootNode(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            return new RenvonixNode(doc.DocumentElement);
        }

        /// <summary>
        /// Writes one element per key and recurses into folders and items, so the XML nesting
        /// follows the object tree. Keys are visited in the enumerator's order, and each value is
        /// fetched from itemValues by its key.
        /// </summary>
        private void createXMLNode(System.Xml.XmlTextWriter writer, System.Collections.IEnumerator itemKeys, LinearMap itemValues, bool includeFavorite = true)
        {
            if (itemKeys != null)
            {
                while (itemKeys.MoveNext())
                {
                    string itemKey = (string)itemKeys.Current;
                    object item = itemValues.get(itemKey);

                    // Folders are tested before items, so a value that is both takes this branch;
                    // either way the element name is the object's Tag, not its map key.
                    if (item is RenvonixLibraryFolder)
                    {
                        RenvonixLibraryFolder renvonixLibraryFolder = (RenvonixLibraryFolder)item;
                        writer.WriteStartElement(renvonixLibraryFolder.Tag);
                        this.createXMLNode(writer, renvonixLibraryFolder.getItemKeys(), renvonixLibraryFolder.getValues(), includeFavorite);
                        writer.WriteEndElement();
                    }
                    else if (item is RenvonixLibraryItem)
                    {
                        RenvonixLibraryItem renvonixLibraryItem = (RenvonixLibraryItem)item;
                        // The Favorite key is removed from the item object itself before writing,
                        // not merely left out of the output.
                        if (!includeFavorite)
                        {
                            renvonixLibraryItem.removeKey("Favorite");
                        }
                        writer.WriteStartElement(renvonixLibraryItem.Tag);
                        this.createXMLNode(writer, renvonixLibraryItem.getItemKeys(), renvonixLibraryItem.getValues(), includeFavorite);
                        writer.WriteEndElement();
                    }
                    else
                    {
                        // Any other value becomes a leaf element named after its key. Its ToString
                        // result is trimmed, so a stored " " placeholder is written as an empty
                        // element.
                        writer.WriteStartElement(itemKey);
                        string itemValue = item.ToString().Trim();
                        writer.WriteString(itemValue);
                        writer.WriteEndElement();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a UTF-8 file indented by two spaces and returns true unless an exception escapes.
        /// For a value that is neither a library nor a non-folder item, nothing is written between
        /// the document start and end.
        /// </summary>
        public override bool exportXML(object libraryItem, string tempfilePath, bool generateUniqueIds, bool retainFavorite = false)
        {
            bool exportOutcome = true;
            XmlTextWriter writer = new XmlTextWriter(tempfilePath, Encoding.UTF8);
            // The true argument writes standalone="yes" in the XML declaration.
            writer.WriteStartDocument(true);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 2;

            if (libraryItem is RenvonixLibrary)
            {
                // The library is cloned before the Legacy key is removed from it;
                // generateUniqueIds is passed to the clone and also decides whether Legacy is
                // removed.
                RenvonixLibrary renvonixLibrary = ((RenvonixLibrary)libraryItem).Clone(generateUniqueIds);
                if (generateUniqueIds)
                {
                    renvonixLibrary.removeKey("Legacy");
                }
                //RootNode
                writer.WriteStartElement(renvonixLibrary.Tag);
                // retainFavorite is passed on as includeFavorite, so when it is false every item
                // below the root loses its Favorite key before being written.
                this.createXMLNode(writer, renvonixLibrary.getItemKeys(), renvonixLibrary.getValues(), retainFavorite);
                writer.WriteEndElement();
            }
            else if (!(libraryItem is RenvonixLibraryFolder) && libraryItem is RenvonixLibraryItem)
            {
                // A lone item is exported only when it is not a folder. Unlike the library branch,
                // Legacy is kept, and Favorite is removed from the top item here while
                // createXMLNode handles the items beneath it.
                RenvonixLibraryItem renvonixLibraryItem = ((RenvonixLibraryItem)libraryItem).Clone(generateUniqueIds);
                if (!retainFavorite)
                {
                    renvonixLibraryItem.removeKey("Favorite");
                }
                writer.WriteStartElement(renvonixLibraryItem.Tag);
                this.createXMLNode(writer, renvonixLibraryItem.getItemKeys(), renvonixLibraryItem.getValues(), retainFavorite);
                writer.WriteEndElement();

            }

            // Ending the document closes any elements still open, before the writer is closed and
            // the file written out.
            writer.WriteEndDocument();
            writer.Close();
            
            return exportOutcome;
        }

        /// <summary>
        /// Looks in the resources directory for a locale-prefixed base file: a preferred locale
        /// value L gives the name L_renvonix_unicode.mtl.
        /// </summary>
        public override bool isLocalBaseFileExist()
        {
            var renvonixLibFileName = "renvonix_unicode.mtl";
            var preferredLocale = Localizer.getPreferredLocale();
            var localizedBaseRenvonixLibFilePath = ApplicationContext.ResourcesDirectoryPath + Path.DirectorySeparatorChar + preferredLocale + "_" + renvonixLibFileName;
            return IsFileExist(localizedBaseRenvonixLibFilePath);
        }

        public override bool isCustomFileExist()
        {

            var renvonixCustomLibFileName = "renvonix_unicode_custom.mtl";
            var preferredLocale = Localizer.getPreferredLocale();
            // The custom file sits directly in the system files directory with no locale prefix
            // and is joined with a backslash.
            var localizedCustomRenvonixLibFilePath = ApplicationContext.SystemFilesDirectoryPath + @"\" + renvonixCustomLibFileName;
            return IsFileExist(localizedCustomRenvonixLibFilePath);

        }

        public override bool isLocalDefaultLibraryFileExist()
        {

            // The path is the system files directory, then Materials, then "Renvonix Library.MTL",
            // joined with the platform separator.
            var renvonixLibFileName = ApplicationContext.SystemFilesDirectoryPath + Path.DirectorySeparatorChar + "Materials" + Path.DirectorySeparatorChar + "Renvonix Library.MTL";
            return IsFileExist(renvonixLibFileName);
        }

        public override byte[] getDefaultBuiltInResourceFile()
        {
            // Supplies the built-in material data as a byte array taken from
            // PhysicalMaterialManager.
            return PhysicalMaterialManager.getDefaultRenvonixMaterialFile();
        }

        /// <summary>
        /// File.Exists returns false rather than throwing for null, empty or inaccessible paths, so
        /// this method does the same.
        /// </summary>
        public static bool IsFileExist(string path)
        {
            if (File.Exists(path))
                return true;

            return false;
        }

        /// <summary>
        /// migrarteCustomThdFile picks the library name and, together with migrateCustomDefault,
        /// tells PhysicalMaterialManager which old data to load; readOnly is copied onto every node
        /// created here.
        /// </summary>
        public override RenvonixLibrary migrateOldLibFiletoXML(bool migrarteCustomThdFile, bool migrateCustomDefault, bool readOnly)
        {
            var libraryName = migrarteCustomThdFile ? RENVONIX_CUSTOM_LIBRARY_NAME : RENVONIX_DEFAULT_LIBRARY_NAME;
            var materialManager = new PhysicalMaterialManager(migrateCustomDefault, migrarteCustomThdFile);
            var materials = materialManager.PhysicalMaterials;
            IRenvonixLibraryFactory materialLibFactory = new MaterialFactory();

            //Build new library
            RenvonixLibraryDefinition libraryRootNode = new RenvonixLibraryDefinition();
            libraryRootNode.Tag = materialLibFactory.LibraryKey;
            libraryRootNode.ReadOnly = readOnly;
            libraryRootNode.setValue(ITEM_NAME_TAG, libraryName);
            // Only the default, non-custom migration marks the root as Legacy; exportXML removes
            // that key again when it generates unique IDs.
            libraryRootNode.setValue("ID", RenvonixLibraryFolder.getUniqueIdentifier());
            if (!migrarteCustomThdFile)
                libraryRootNode.setValue("Legacy", true);
    

            materialLibFactory.newLibrary(libraryRootNode);
            // Maps a category name to the folder already created for it, so each category's folder
            // is built once and reused by later materials of that category.
            HashMap subFolders = new HashMap();
            foreach (PhysicalMaterial material in materials)
            {
                object value = subFolders.get(material.Category);
                RenvonixLibraryFolder materialsSubFolderNode = null;
                RenvonixLibraryFolder libraryFolderNode = null;

                // Materials in category "None" go into a Materials folder stored on the root under
                // the factory's folder key, with no Folder node in between.
                if (material.Category.Equals("None"))
                {
                    if (value != null)
                    {
                        libraryFolderNode = (RenvonixLibraryFolder)value;
                    }
                    else {
                        libraryFolderNode = new RenvonixLibraryFolder();
                        libraryFolderNode.Tag = materialLibFactory.LibraryFolderKey;
                        libraryFolderNode.Parent = libraryRootNode;
                        libraryFolderNode.ReadOnly = readOnly;
                        libraryRootNode.setValue(materialLibFactory.LibraryFolderKey, libraryFolderNode);
                        subFolders.put(material.Category, libraryFolderNode);
                    }
                    
                }
                else if (!material.Category.Equals("None"))
                {
                    // Every other category gets a Folder node named after the category and stored
                    // on the root under that name. Its materials go into a Materials folder nested
                    // inside it, for example root, then Steel, then Materials, then each steel
                    // material.
                    if (value != null)
                    {
                        materialsSubFolderNode = (RenvonixLibraryFolder)value;
                    }
                    else {
                        materialsSubFolderNode = new RenvonixLibraryFolder();

                        materialsSubFolderNode.Tag = LibraryXMLDataParser.FOLDER_TAG_NAME;
                        materialsSubFolderNode.Parent = libraryRootNode;
                        materialsSubFolderNode.ReadOnly = readOnly;
                        materialsSubFolderNode.setValue(LibraryXMLDataParser.ITEM_NAME_TAG, material.Category);
                        materialsSubFolderNode.setValue("ID", RenvonixLibraryFolder.getUniqueIdentifier());
                        libraryRootNode.setValue(material.Category, materialsSubFolderNode);
                        subFolders.put(material.Category, materialsSubFolderNode);
                    }
                    
                }
                // Only the categorized branch leaves libraryFolderNode null, so this step finds or
                // creates the nested Materials folder inside the category folder.
                if (libraryFolderNode == null)
                {
                    var libraryMaterialFolder = materialsSubFolderNode.getValue(materialLibFactory.LibraryFolderKey);
                    if(libraryMaterialFolder != null)
                        libraryFolderNode = (RenvonixLibraryFolder) libraryMaterialFolder;
                    else {
                        libraryFolderNode = new RenvonixLibraryFolder();
                        libraryFolderNode.Tag = materialLibFactory.LibraryFolderKey;
                        libraryFolderNode.Parent = materialsSubFolderNode;
                        libraryFolderNode.ReadOnly = readOnly;
                        materialsSubFolderNode.setValue(materialLibFactory.LibraryFolderKey, libraryFolderNode);
                    }
                }
                // Each material becomes an item definition with a fresh ID and its own name,
                // parented to the Materials folder chosen above.
                RenvonixLibraryItemDefinition itemDef = new RenvonixLibraryItemDefinition();
                itemDef.Tag = materialLibFactory.LibraryItemKey;
                itemDef.ReadOnly = readOnly;
                itemDef.Parent = libraryFolderNode;
                itemDef.setValue("ID", RenvonixLibraryFolder.getUniqueIdentifier());
                itemDef.setValue(ITEM_NAME_TAG, material.Name);

                // Builds the same Properties layout that
                // MaterialFactory.getDefaultLibraryItemDefinition does: Physical, Electrical and
                // Thermal folders, with every value except density left as a blank placeholder.
                RenvonixLibraryFolder propertiesFolder = new RenvonixLibraryFolder();
                propertiesFolder.Tag = "Properties";
                propertiesFolder.ReadOnly = readOnly;
                propertiesFolder.Parent = itemDef;
                RenvonixLibraryFolder physicalPropertiesFolder = new RenvonixLibraryFolder();
                physicalPropertiesFolder.Tag = "Physical";
                physicalPropertiesFolder.ReadOnly = readOnly;
                physicalPropertiesFolder.Parent = propertiesFolder;

                //Patterns
                Sequence hatchPatternIDs = material.HatchPatternIDs;
                // Copies the pattern ID sequence into an array so it can be joined; IDs a, b and c
                // are stored as "a,b,c", and an empty sequence is stored as an empty string.
                string[] hatchPatternIDsArray = new string[hatchPatternIDs.size()];
                var counter = 0;
                foreach (string hatchPatternID in hatchPatternIDs)
                {
                    hatchPatternIDsArray[counter] = hatchPatternID;
                    counter = counter + 1;
                }

                itemDef.setValue("Patterns", string.Join(",", hatchPatternIDsArray));

                // Density is stored after conversion by getDensity, not in the material's own
                // units.
                var density = getDensity(material);
                physicalPropertiesFolder.setValue("Density", density);
                physicalPropertiesFolder.setValue("Hardness-Brinell", "");
                physicalPropertiesFolder.setValue("Tensile-Strength-Ultimate", " ");
                physicalPropertiesFolder.setValue("Tensile-Strength-Yield", " ");
                physicalPropertiesFolder.setValue("Modulus-of-Elasticity", " ");
                physicalPropertiesFolder.setValue("Poissons", " ");
                physicalPropertiesFolder.setValue("ShearModulus", " ");
                physicalPropertiesFolder.setValue("ShearStrength", " ");
                propertiesFolder.setValue("Physical", physicalPropertiesFolder);

                var elecricalFolder = new RenvonixLibraryFolder();
                elecricalFolder.ReadOnly = readOnly;
                elecricalFolder.Parent = propertiesFolder;
                elecricalFolder.Tag = "Electrical";
                elecricalFolder.setValue("Resistivity", " ");
                var thermalFolder = new RenvonixLibraryFolder();
                thermalFolder.ReadOnly = readOnly;
                thermalFolder.Parent = propertiesFolder;
                thermalFolder.Tag = "Thermal";
                thermalFolder.setValue("CTE", " ");
                thermalFolder.setValue("SpecificHeat", " ");
                thermalFolder.setValue("ThermalConductivity", " ");
                propertiesFolder.setValue("Electrical", elecricalFolder);
                propertiesFolder.setValue("Thermal", thermalFolder);

                itemDef.setValue("Properties", propertiesFolder);

                // The factory wraps the definition in a material item, which is stored in its
                // folder under the material's name, so two materials with the same name in one
                // folder share a key.
                RenvonixLibraryItem newMaterial = materialLibFactory.newItem(itemDef);
                libraryFolderNode.setValue(material.Name, newMaterial);
            }


            // The library returned is built from the root definition after all folders and
            // materials have been attached to it.
            return materialLibFactory.newLibrary(libraryRootNode);
        }

        /// <summary>
        /// Scales the stored density by massFactor / distanceFactor³, with the factors taken from
        /// DelimiterSet for the material's mass unit against KILOGRAMS and its distance unit
        /// against METERS. For example, a mass factor of 1 and a distance factor of 0.01 give a
        /// multiplier of 1 / 0.000001 = 1,000,000.
        /// </summary>
        private double getDensity(PhysicalMaterial material)
        {
            var massConvertFactor = DelimiterSet.getConversionFactor(material.MassUnitIndex, DelimiterSet.KILOGRAMS);
            var distanceConvertFactor = DelimiterSet.getConversionFactor(material.DistanceUnitIndex, DelimiterSet.METERS);

            var denominatorConvrsionFactor = (massConvertFactor / Math.Pow(distanceConvertFactor, 3));
            return material.Density * denominatorConvrsionFactor;
        }
    }
}
