/*
 * Keeps a shared list of custom property names, one per line, in "Custom Properties.txt" under a
 * Repository folder of the common application data directory. It also reads and writes a per-user
 * overwrite-on-save flag stored in a Profile. The getter creates the file if it is missing, then
 * loads the distinct non-empty lines. The setter requires the file to exist and be writable, then
 * rewrites it with the distinct non-empty entries.
 */
using System;
using System.IO;
using com.renvonix.utils;
using com.renvonix.executive;
using System.Text;
using com.objectspace.jgl;


namespace com.renvonix.repository
{
    public class RepositoryOptions
    {
        public const String CUSTOM_PROPERTY_TAG = "Custom_Property_";

        public static Sequence RepositoryCustomProperties
        {
            get
            {
                // Stays null when the path is empty or the file cannot be opened. Otherwise it
                // becomes an Array, which can be empty.
                Sequence ret = null;
                string customPropertyPath = null;

                customPropertyPath = GlobalCustomPropertiesFile;

                if (customPropertyPath != null && customPropertyPath.Length > 0)
                {
                    if (!File.Exists(customPropertyPath))
                    {
                        createCustomPropertiesFile();
                    }

                    StreamReader fr = null;
                    try
                    {
                        fr = new StreamReader(customPropertyPath, Encoding.Default);
                    }
                    catch (Exception)
                    {
                        // A failure to open the file is swallowed here; it turns into a null
                        // result rather than an exception.
                        fr = null;
                    }

                    String inputString = null;

                    try
                    {
                        if (fr != null)
                        {
                            ret = new com.objectspace.jgl.Array();
                            while ((inputString = fr.ReadLine()) != null)
                            {
                                // Blank lines and repeats are skipped, keeping first-occurrence
                                // order. A read error partway through returns what was read so
                                // far, because the catch below is empty.
                                if (inputString != null && inputString.Length > 0 && !ret.contains(inputString)) // prevent duplicates
                                {
                                    ret.pushBack(inputString);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        inputString = null;

                        if (fr != null)
                        {
                            fr.Close();
                            fr = null;
                        }
                    }
                }
                return ret;
            }
            set
            {
                // Unlike the getter, the setter never creates the file. A missing file throws
                // FileNotFoundException and a non-writable one throws IOException, both to the
                // caller.
                StreamWriter fw = null;

                try
                {
                    string customPropertyPath = null;

                    customPropertyPath = GlobalCustomPropertiesFile;

                    if (customPropertyPath != null && customPropertyPath.Length > 0)
                    {
                        if (!File.Exists(customPropertyPath))
                        {
                            throw new FileNotFoundException();
                        }
                        else
                        {
                            if (!SupportClass.FileCanWrite(new FileInfo(customPropertyPath)))
                            {
                                throw new IOException("Custom property file is not writable");
                            }
                        }

                        // The append flag is false, so the whole file is replaced by the new list.
                        fw = new StreamWriter(customPropertyPath, false, Encoding.Default);
                        if (fw != null)
                        {
                            if (value != null && value.size() > 0)
                            {
                                //eliminate duplicates
                                Sequence all = new com.objectspace.jgl.Array();

                                ForwardIterator fi = value.start();

                                while (!fi.atEnd())
                                {
                                    String thisProperty = (String)fi.nextElement();

                                    // Example: an input of "a", "", "a", "b" writes "a\nb\n"; the
                                    // empty entry and the second "a" are dropped.
                                    if (thisProperty != null && thisProperty.Length > 0 && !all.contains(thisProperty))
                                    {
                                        all.pushBack(thisProperty);
                                        fw.Write(thisProperty);
                                        fw.Write("\n");
                                    }
                                }
                            }
                            else
                            {
                                // A null or empty list leaves the file truncated to zero length.
                                fw.Write("");
                            }
                        }
                    }
                }
                finally
                {
                    if (fw != null)
                    {
                        fw.Close();
                        fw = null;
                    }
                }
            }
        }

        public static Boolean getOverwriteOnSave(Profile userProfile)
        {
            // An unset (null) value reads as false.
            return ((bool?)userProfile.getValue(OVERWRITE_VERSION_ON_SAVE)).GetValueOrDefault();
        }

        public static void setOverwriteOnSave(Profile userProfile, Boolean overwriteOnSave)
        {
            userProfile.setValue(OVERWRITE_VERSION_ON_SAVE, overwriteOnSave);
        }

        private const String OVERWRITE_VERSION_ON_SAVE = "Overwrite Version on Save";

        private const String REPOSITORY_CUSTOM_PROPERTIES = "Repository Custom Properties";

        private const String CUSTOM_PROPERTIES_FILE_NAME = "Custom Properties.txt";

        private const String REPOSITORY_DIRECTORY = "Repository";

        private static String GlobalCustomPropertiesFile
        {
            get
            {
                String repositoryDirectory = ApplicationContext.CommonAppDataDirectoryPath + Path.DirectorySeparatorChar + REPOSITORY_DIRECTORY;
                // The path is recomputed on every access, and CreateDirectory makes the folder if
                // needed; it does nothing when the folder already exists.
                Directory.CreateDirectory(repositoryDirectory);
                return repositoryDirectory + Path.DirectorySeparatorChar + CUSTOM_PROPERTIES_FILE_NAME;
            }
        }

        private static void createCustomPropertiesFile()
        {
            // File.Create returns an open stream; closing it at once leaves an empty file for the
            // getter to read.
            File.Create(GlobalCustomPropertiesFile).Close();
        }
    }
}
