/*
 * Adds material-specific navigation to a library. It collects every Materials folder, whether
 * directly under the root or one level down inside a category folder, and moves materials into a
 * root-level Materials folder. This matches the layout migrateOldLibFiletoXML builds, where
 * uncategorized materials sit in a root Materials folder and each category folder holds its own.
 */
using System.Collections;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class RenvonixMaterialLibrary : RenvonixLibrary
    {
        public RenvonixMaterialLibrary(RenvonixLibraryDefinition libraryDefinition) : base(libraryDefinition)
        {
            
        }

        public override Sequence getMaterialSubFolders()
        {
            Sequence materialSubFolders = new Array();
            IEnumerator libraryItemKeys = getItemKeys();
            if (libraryItemKeys != null)
            {
                while (libraryItemKeys.MoveNext())
                {
                    string libraryItemKey = (string)libraryItemKeys.Current;
                    object libraryItem = getItemValue(libraryItemKey);

                    if (libraryItem is RenvonixLibraryFolder)
                    {
                        RenvonixLibraryFolder materialsSubFolder = (RenvonixLibraryFolder)libraryItem;
                        object materialsFolder = materialsSubFolder.getValue("Materials");

                        // A root entry tagged Materials is taken as it is; otherwise its Materials
                        // child is taken when present, and deeper levels are not searched.
                        if (materialsSubFolder.Tag.Equals("Materials"))
                        {
                            materialSubFolders.add(materialsSubFolder);
                        }
                        else if (materialsFolder != null)
                        {
                            materialSubFolders.add(materialsFolder);
                        }
                    }
                }
            }
            return materialSubFolders;
        }

        /// <summary>
        /// A material whose name already exists in the target folder is skipped, leaving the
        /// existing entry in place; the others are made writable and reparented into that folder.
        /// </summary>
        public void moveMaterials(Sequence materials)
        {
            object rootFolder = getItemValue("Materials");
            if (rootFolder == null)
            {
                rootFolder = newRenvonixLibraryFolder("Materials");
            }

            RenvonixLibraryFolder parentFolder = (RenvonixLibraryFolder)rootFolder;
            foreach (RenvonixMaterial material in materials)
            {
                string materialName = material.Name;

                if (parentFolder.getValue(materialName) == null)
                {
                    material.ReadOnly = false;
                    material.Parent = parentFolder;
                    parentFolder.setValue(materialName, material);
                }

            }
        }

        /// <summary>
        /// Unlike RenvonixMaterial.Clone, the default here keeps the existing IDs, because
        /// generateUniqueIds defaults to false.
        /// </summary>
        public override RenvonixLibrary Clone(bool generateUniqueIds = false)
        {
            return new RenvonixMaterialLibrary(this.getLibraryData().Clone(generateUniqueIds) as RenvonixLibraryDefinition);
        }
    }
}
