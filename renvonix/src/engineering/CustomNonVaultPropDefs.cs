/*
 * Keeps the user's custom property definitions in one lazily created shared instance, loaded from
 * an XML file in the common application data folder on first access. Definitions live in
 * propertyDefs keyed by ID. Every read hands out clones with DisplayName copied across, and
 * addDefinition and setPropertyDefs store clones, so the stored entries are separate objects from
 * those callers pass in or receive. Each change rewrites the whole file, which keeps only the name
 * and data type per definition; on reading, each ID is rebuilt from the name. File and parsing
 * errors are caught and surface only as false results.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;

namespace com.renvonix.engineering
{
    // -----------------------------------------------------------------------
    // define CustomNonVaultPropDefs class
    // -----------------------------------------------------------------------
    public class CustomNonVaultPropDefs
    {
        /// <summary>
        /// Win32 shell call that writes a folder path into lpszPath and returns 0 on success; only
        /// CSIDL_COMMON_APPDATA is requested here.
        /// </summary>
        [DllImport("ShFolder", CharSet = CharSet.Unicode)]
        private static extern int SHGetFolderPath(int hwndOwner,
            int nFolder, int hToken, int dwFlags, System.Text.StringBuilder lpszPath);

        private const int CSIDL_COMMON_APPDATA = 35;
        /// <summary>
        /// Ids of the user's non-vault custom properties start with this prefix.
        /// </summary>
        public const string NON_VAULT_PROP_ID_PREFIX = IEngineeringProperties.CUSTOM_NON_VAULT_PROP_ID_PREFIX;
        private const string PRODUCT_NAME = "Renvonix Design";

        private static CustomNonVaultPropDefs singleton;
        /// <summary>
        /// Creates the instance on first access, which also reads the file; later calls return the
        /// same object.
        /// </summary>
        public static CustomNonVaultPropDefs Singleton
        {
            get
            {
                singleton = (singleton == null) ? new CustomNonVaultPropDefs() : singleton;
                return singleton;
            }
        }

        // the available Custom PropertyDefs
        public com.objectspace.jgl.HashMap propertyDefs = new com.objectspace.jgl.HashMap();   // of PropertyDef

        // -----------------------------------------------------------------------
        // constructor
        // -----------------------------------------------------------------------
        // singleton, use get
        private CustomNonVaultPropDefs()
        {
            // read the PropertyDefs from the associated file
            readDefinitions();
        }

        // -----------------------------------------------------------------------
        // add A CustomPropertyDef
        // -----------------------------------------------------------------------
        public bool addDefinition(EngineeringProperty propDef)
        {
            // Returns false for null, for an ID already present, or when the file cannot be
            // written.
            if (propDef != null)
            {
                // copy due to possible externally held reference
                EngineeringProperty newPropertyDef = (EngineeringProperty)propDef.Clone();
                // DisplayName is set on the copy explicitly after Clone, as at each clone in this
                // class.
                newPropertyDef.DisplayName = propDef.DisplayName;
                // A non-null result means the ID was already present; false is returned and the
                // file is not written.
                if (propertyDefs.add(propDef.ID, newPropertyDef) != null)  // id is unique
                    return false;   // already there
                // store the file
                return writeDefinitions();
            }
            return false;
        }
        // -----------------------------------------------------------------------
        // get A CustomPropertyDef
        // -----------------------------------------------------------------------
        public EngineeringProperty getPropertyDef(string uniqueID)
        {
            // Returns a clone, or null for an unknown ID.
            EngineeringProperty propertyDef = (EngineeringProperty)propertyDefs.get(uniqueID);
            if (propertyDef != null)
            {
                EngineeringProperty newPropertyDef = (EngineeringProperty)propertyDef.Clone();
                newPropertyDef.DisplayName = propertyDef.DisplayName;
                return newPropertyDef;
            }
            return null;
        }
        // -----------------------------------------------------------------------
        // get the enumeration of all the CustomPropertyDefs
        // -----------------------------------------------------------------------
        public IEnumerator getPropertyDefs()
        {
            // Builds a snapshot of clones, so later changes to the map do not show in the returned
            // enumerator.
            com.objectspace.jgl.Array propertyDefArray = new com.objectspace.jgl.Array();
            IEnumerator values = propertyDefs.elements();
            while (values.MoveNext())
            {
                EngineeringProperty propertyDef = (EngineeringProperty)values.Current;
                EngineeringProperty newPropertyDef = (EngineeringProperty)propertyDef.Clone();
                newPropertyDef.DisplayName = propertyDef.DisplayName;
                propertyDefArray.add(newPropertyDef);
            }
            return propertyDefArray.elements();
        }
        // -----------------------------------------------------------------------
        // set all the Custom PropertyDefs
        // -----------------------------------------------------------------------
        public void setPropertyDefs(IEnumerator propDefsEnum)
        {
            // Clears first, so afterwards the map and file hold only the enumerated definitions;
            // the result of the write is ignored.
            propertyDefs.clear();
            while (propDefsEnum.MoveNext())
            {
                EngineeringProperty propertyDef = (EngineeringProperty)propDefsEnum.Current;
                EngineeringProperty newPropertyDef = (EngineeringProperty)propertyDef.Clone();
                newPropertyDef.DisplayName = propertyDef.DisplayName;
                propertyDefs.add(newPropertyDef.ID, newPropertyDef);
            }
            // store the file
            writeDefinitions();
        }

        // -----------------------------------------------------------------------
        // get A the CustomPropertyDefs File Path
        // -----------------------------------------------------------------------
        private string getFilePath()
        {
            // Returns the file path under the common application data folder, or null when the
            // folder cannot be obtained or any exception occurs.
            try
            {
                String appDataPath = null;
                // Buffer with capacity 260 that SHGetFolderPath fills with the folder path.
                System.Text.StringBuilder builder = new System.Text.StringBuilder(260);
                if (SHGetFolderPath(0, CSIDL_COMMON_APPDATA, 0, 0, builder) == 0)
                {
                    appDataPath = builder.ToString();
                }

                // get the local user application data path
                if (appDataPath != null)
                {
                    appDataPath = appDataPath + Path.DirectorySeparatorChar + PRODUCT_NAME + Path.DirectorySeparatorChar + "CustomPropDef.xml";
                    return appDataPath;
                }
            }
            catch (System.Exception)
            {
            }
            return null;
        }
        // -----------------------------------------------------------------------
        // read the PropertyDefs from the associated file
        // -----------------------------------------------------------------------
        private bool readDefinitions()
        {
            // Returns false without reading when there is no path or no file, and also when the
            // root element has the wrong name.
            try
            {
                // get the file path
                string filePath = getFilePath();
                // check to see if the file exists
                if ((filePath == null) || (!File.Exists(filePath)))
                    return false;
                // create the document
                XmlDocument document = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                document.XmlResolver = null;
                // load the file
                document.Load(filePath);
                // retrieve the root element
                XmlElement rootElement = document.DocumentElement;
                if (!rootElement.Name.Equals("CustomPropertyDefs"))
                    return false;
                // loop through the nodes
                XmlNodeList nodeList = rootElement.ChildNodes;
                // A child that is not a PropertyDef element ends reading with false, and
                // definitions added before it stay in the map.
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // get the element
                    XmlElement element = (XmlElement)nodeList.Item(i);
                    // is the a propertydef
                    if (element.Name != "PropertyDef")
                        return false;
                    // retrieve the name and datatype
                    XmlElement nameElem = (XmlElement)element.GetElementsByTagName("Name").Item(0);
                    // A missing Name or DataType element, or a DataType that is not an integer,
                    // throws and is caught, giving false.
                    XmlElement dataTypeElem = (XmlElement)element.GetElementsByTagName("DataType").Item(0);
                    string name = nameElem.InnerText;
                    // the previously generated PropertyDef
                    EngineeringProperty propertyDef = new EngineeringProperty("IDNV_" + name, int.Parse(dataTypeElem.InnerText), EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE);
                    propertyDef.DisplayName = name;
                    // the ID is already unique
                    propertyDefs.add(propertyDef.ID, propertyDef);
                }
                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        // -----------------------------------------------------------------------
        // write the PropertyDefs to the associated file
        // -----------------------------------------------------------------------
        private bool writeDefinitions()
        {
            try
            {
                // get the file path
                string filePath = getFilePath();
                // Without a path nothing is written and false is returned.
                if (filePath == null)
                    return false;
                // create the document
                XmlDocument document = new XmlDocument();
                // create and add the root element
                XmlElement rootElement = document.CreateElement("CustomPropertyDefs");
                document.AppendChild(rootElement);
                // loop through the propertydefs
                foreach(EngineeringProperty propertyDef in propertyDefs)
                {
                    // add the element for the property def
                    XmlElement element = document.CreateElement("PropertyDef");
                    // add the name
                    XmlElement nameElem = document.CreateElement("Name");
                    nameElem.InnerText = propertyDef.DisplayName;
                    element.AppendChild(nameElem);
                    // add the datatype
                    XmlElement dataTypeElem = document.CreateElement("DataType");
                    // DataType is written with ToString and read back with int.Parse in
                    // readDefinitions; ID and other fields are not stored.
                    dataTypeElem.InnerText = propertyDef.DataType.ToString();
                    element.AppendChild(dataTypeElem);
                    // add the element to the root
                    rootElement.AppendChild(element);
                }
                // save the document
                document.Save(filePath);
                // Save replaces any existing file; errors such as a missing folder are caught and
                // give false.
                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }
    }
}
