/*
 * Creates material libraries and material items for the generic library code. It also supplies the
 * tag names, file extensions and resource keys that code uses to read and write material
 * libraries. newLibrary and newItem build objects only when handed a Profile and return null
 * otherwise. getDefaultLibraryItemDefinition produces a new material definition with a complete
 * but mostly blank property tree.
 */
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    public class MaterialFactory : IRenvonixLibraryFactory
    {
        private RenvonixMaterialLibrary library;
        public const  string LIBRARY_KEY = "MaterialLibrary";
        public const string LIBRARY_ITEM_KEY = "Material";
        public const string LIBRARY_FOLDER_KEY = "Materials";
        public const string EXPORT_FILE_EXTENSION = ".AD_MTL";
        public const string EXPORT_TEMP_FILE_EXTENSION = ".MTL";
        public const string RESOURCE_FOLDER_NAME = "Materials";

        public const string DEFAULT_MATERIAL_NAME = "Aluminum - cast-hammered";


        public MaterialFactory()
        {

        }

        /// <summary>
        /// Returns null for anything that is not a Profile; otherwise the node is cast to a
        /// RenvonixLibraryDefinition and wrapped in a RenvonixMaterialLibrary.
        /// </summary>
        public RenvonixLibrary newLibrary(object node)
        {
            RenvonixMaterialLibrary newLibFolder = null;
            if (node is Profile)
            {
                newLibFolder = new RenvonixMaterialLibrary((RenvonixLibraryDefinition)node);
            }
            return newLibFolder;
        }

        /// <summary>
        /// Follows the same rule as newLibrary, wrapping a RenvonixLibraryItemDefinition in a
        /// RenvonixMaterial.
        /// </summary>
        public RenvonixLibraryItem newItem(object node)
        {

            RenvonixMaterial newItem = null;

            if (node is Profile)
            {
                newItem = new RenvonixMaterial((RenvonixLibraryItemDefinition)node);
            }
            return newItem;
        }

        public string LibraryKey => LIBRARY_KEY;

        public string LibraryItemKey => LIBRARY_ITEM_KEY;

        public string LibraryFolderKey => LIBRARY_FOLDER_KEY;

        public string ExportFileExtension => EXPORT_FILE_EXTENSION;

        public string ExportTempFileExtension => EXPORT_TEMP_FILE_EXTENSION;
        public string ResourceFolderName => RESOURCE_FOLDER_NAME;


        /// <summary>
        /// Builds a new sequence of the ten favorite resource keys on every read, so a caller can
        /// change the returned sequence without affecting later reads.
        /// </summary>
        public Sequence FavoritesResourceKeys  {
            get {
                Array resources = new Array();
                resources.add("DE_MAT_FAV_1");
                resources.add("DE_MAT_FAV_2");
                resources.add("DE_MAT_FAV_3");
                resources.add("DE_MAT_FAV_4");
                resources.add("DE_MAT_FAV_5");
                resources.add("DE_MAT_FAV_6");
                resources.add("DE_MAT_FAV_7");
                resources.add("DE_MAT_FAV_8");
                resources.add("DE_MAT_FAV_9");
                resources.add("DE_MAT_FAV_10");

                return resources;
            }
        }

        /// <summary>
        /// Density starts at "1.00" and Favorite at "False". Other fields hold " " placeholders
        /// except Hardness-Brinell, which is empty, matching what migration writes for the same
        /// physical keys.
        /// </summary>
        public static  RenvonixLibraryItemDefinition getDefaultLibraryItemDefinition(string defaultName)
        {
            RenvonixLibraryItemDefinition materialDefJgl = new RenvonixLibraryItemDefinition { Tag = LIBRARY_ITEM_KEY };
            materialDefJgl.setValue("Name", defaultName);
            materialDefJgl.setValue("Favorite", "False");
            materialDefJgl.setValue("Description", " ");
            materialDefJgl.setValue("Source", " ");
            RenvonixLibraryFolder propertiesJgl = new RenvonixLibraryFolder();
            propertiesJgl.Tag = "Properties";
            RenvonixLibraryFolder physicalJgl = new RenvonixLibraryFolder();
            physicalJgl.Tag = "Physical";
            physicalJgl.setValue("Density", "1.00");
            physicalJgl.setValue("Hardness-Brinell", "");
            physicalJgl.setValue("Tensile-Strength-Ultimate", " ");
            physicalJgl.setValue("Tensile-Strength-Yield", " ");
            physicalJgl.setValue("Modulus-of-Elasticity", " ");
            physicalJgl.setValue("Poissons", " ");
            physicalJgl.setValue("ShearModulus", " ");
            physicalJgl.setValue("ShearStrength", " ");
            RenvonixLibraryFolder electricalJgl = new RenvonixLibraryFolder();
            electricalJgl.Tag = "Electrical";
            electricalJgl.setValue("Resistivity", " ");
            RenvonixLibraryFolder thermalJgl = new RenvonixLibraryFolder();
            thermalJgl.Tag = "Thermal";
            thermalJgl.setValue("CTE", " ");
            thermalJgl.setValue("SpecificHeat", " ");
            thermalJgl.setValue("ThermalConductivity", " ");
            propertiesJgl.setValue("Physical", physicalJgl);
            propertiesJgl.setValue("Electrical", electricalJgl);
            propertiesJgl.setValue("Thermal", thermalJgl);
            materialDefJgl.setValue("Properties", propertiesJgl);
            return materialDefJgl;
        }
    }
}
