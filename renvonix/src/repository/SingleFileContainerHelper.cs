using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using com.renvonix.executive.locale;
using com.renvonix.utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using Package = System.IO.Packaging.Package;

namespace com.renvonix.repository
{
    public class SingleFileContainerHelper
    {

        /// <summary>
        /// Public entry point for packing. The source folder is deleted afterwards when
        /// deleteSourceFolder is set and packing succeeded.
        /// </summary>
        public static SFC_HELPER_RESULT CreateAD_PKG(DirectoryInfo sourceDirectory, FileInfo targetArchiveFile, String rootFileSaveLocation, Boolean deleteSourceFolder)
        {
            return CompressFolderContentsWithSFCManifest (sourceDirectory, targetArchiveFile, rootFileSaveLocation, deleteSourceFolder);
        }

        /// <summary>
        /// Packs every file under sourceDirectory into targetArchiveFile, then writes the manifest
        /// and adds it as the last entry. The return value holds the last failure seen. An error
        /// while closing the archive or deleting the source folder replaces an earlier result,
        /// including a successful one. The source folder is deleted only when packing succeeded.
        /// </summary>
        private static SFC_HELPER_RESULT CompressFolderContentsWithSFCManifest(DirectoryInfo sourceDirectory, FileInfo targetArchiveFile, String rootFileSaveLocation, Boolean deleteSourceFolder)
        {
            SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_UNKNOWN_ERROR;
            ZipOutputStream zipOutputStream = null;

            try
            {
                // Restore sets this same code page before reading. Entry names must be encoded the
                // same way on both sides, or names will not match the manifest keys.
                ZipStrings.CodePage = 1200;
                // File.Create truncates any existing archive at this path. The archive must sit
                // outside sourceDirectory, or the folder walk below would try to pack the archive
                // while it is being written.
                zipOutputStream = new ZipOutputStream (File.Create (targetArchiveFile.FullName));
                zipOutputStream.SetLevel (9);
                String rootPath = sourceDirectory.FullName;

                /////// Zip the content of the files in the souce folder
                List<KeyValuePair<String, long>> relativePathDateTimeList;
                // The enumeration runs lazily during compression. The manifest does not exist yet,
                // so it cannot end up in the recorded list.
                IEnumerable<String> enumerator = Directory.EnumerateFiles (rootPath, "*", SearchOption.AllDirectories);

                // relativePathDateTimeList gets one entry per packed file. The manifest writes
                // these entries, and restore checks each archive entry against them.
                result = CompressFilesWithZSharpLib (zipOutputStream, enumerator, rootPath, out relativePathDateTimeList);

                if (result == SFC_HELPER_RESULT.SFC_OK)
                {
                    /////// Create the manifest file and then add its content too
                    SingleFileContainerManifest manifest = new SingleFileContainerManifest (sourceDirectory, relativePathDateTimeList, rootFileSaveLocation);
                    // The manifest is written into sourceDirectory itself. That lets the second
                    // compression call derive the entry name "AD_SFC.manifest" by stripping
                    // rootPath, the same way it does for data files.
                    result = manifest.writeToFile ();
                    if (result == SFC_HELPER_RESULT.SFC_OK)
                    {
                        String manifestFile = manifest.FullManifestFileNameWithPath;
                        List<String> filesEnum1 = new List<string> ();
                        filesEnum1.Add (manifestFile);
                        // This reuses the out list, which now holds only the manifest entry. That
                        // is harmless because the manifest has already been written from the
                        // earlier list. The manifest is never listed inside itself, so
                        // verifySFCContetns expects exactly one more archive entry than the
                        // manifest lists.
                        result = CompressFilesWithZSharpLib (zipOutputStream, filesEnum1, rootPath, out relativePathDateTimeList);
                    }
                }
            }
            catch (Exception)
            {
                Console.WriteLine ("Excpetion trying to compress contents of temp folder for Package command!");
                result = SFC_HELPER_RESULT.SFC_COMPRESSING_ERROR;
            }
            finally
            {
                try
                {
                    if (zipOutputStream != null)
                    {
                        // Finish writes the zip central directory. Without it the archive cannot
                        // be read by ZipFile during restore verification.
                        zipOutputStream.Finish ();
                        zipOutputStream.Close ();
                    }
                }
                catch (Exception)
                {
                    result = SFC_HELPER_RESULT.SFC_UNKNOWN_ERROR;
                }

                // Deletion runs only when compression succeeded, so a failed package does not
                // lose the source files.
                if (deleteSourceFolder && result == SFC_HELPER_RESULT.SFC_OK)
                {
                    // delete the source directory and everything in it (except the target archive file)
                    try
                    {
                        sourceDirectory.Delete (true);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine ("Excpetion trying to delete temp folder for Package command!");
                        result = SFC_HELPER_RESULT.SFC_DELETE_SOURCE_FILES_ERROR;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Restore basically walks each file in the package file and creates it at the
        /// package restore relative location under the resore location specified.
        /// it first expands the manifest file to the temp folder so it can be used to validate the package
        /// file against the requestion to restore.
        /// It also verifies the complete package is valid before restoring a single file!
        /// </summary>
        /// <param name="targetPackageFileInfo"></param>
        /// <param name="restoreLocationDirectoryInfo"></param>
        /// <param name="overwriteExistingFiles"></param>
        /// <param name="rootFileName"></param>
        /// <param name="restoreErrorInfo"></param>
        /// <returns></returns>
        public static SFC_HELPER_RESULT RestoreAD_PKG(FileInfo targetPackageFileInfo, DirectoryInfo restoreLocationDirectoryInfo, Boolean overwriteExistingFiles, out String rootFileName, out RestoreErrorInfo restoreErrorInfo)
        {
            SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_OK;
            restoreErrorInfo = null;

            rootFileName = "";
            DirectoryInfo tempFolder = null;
            ZipInputStream zipInputStream = null;

            try
            {
                ZipStrings.CodePage = 1200;
                string restoreLocation = restoreLocationDirectoryInfo.FullName;
                // Entry names are appended by plain concatenation, so the location must end in a
                // separator. For example, "C:\R" plus "a/b.x" becomes "C:\R\a/b.x".
                if (!restoreLocation.EndsWith ("\\"))
                {
                    restoreLocation += "\\";
                }

                /////// Extract the manifest file into temp folder
                tempFolder = createTempFolder("PackageTempFolder");
                String tempFolderPath = tempFolder.FullName;
                if (!tempFolderPath.EndsWith ("\\"))
                {
                    tempFolderPath += "\\";
                }
                // Overwrite is true because the temp folder is new. Any failure here is reported
                // as a missing manifest, even if the cause was something else.
                result = extractItemFromFile (targetPackageFileInfo.FullName, SingleFileContainerManifest.StandardManifestFileName, tempFolderPath, true);
                if (result == SFC_HELPER_RESULT.SFC_OK)
                {
                    SingleFileContainerManifest manifest = new SingleFileContainerManifest (tempFolder);
                    result = manifest.readFromFile ();
                    if (result == SFC_HELPER_RESULT.SFC_OK)
                    {
                        // This runs before verification, so an over-long restore location is
                        // reported with the allowed length rather than as a later IO failure.
                        result = manifest.checkMaxPath (restoreLocation, out restoreErrorInfo);

                        if (result != SFC_HELPER_RESULT.SFC_OK)
                        {
                            Console.WriteLine ("!!! --> MAX_PATH exceeded <-- !!!");
                        }
                        else
                        {
                            // The stored root path is relative with backslashes removed from its
                            // front, so joining it to restoreLocation gives an absolute path.
                            rootFileName = restoreLocation + manifest.RootFileSaveRelativeLocation;

                            /////// Verify the package file contents before we do anything!  Done!
                            result = manifest.verifySFCContetns (targetPackageFileInfo.FullName, overwriteExistingFiles, restoreLocation);
                        }
                    }
                }
                else
                {
                    result = SFC_HELPER_RESULT.SFC_MISSING_MANIFEST_ERROR;
                }


                /////// Walk the package AD_PKG contents and restore it
                if (result == SFC_HELPER_RESULT.SFC_OK)
                {
                    try
                    {
                        zipInputStream = new ZipInputStream (File.OpenRead (targetPackageFileInfo.FullName));
                        ZipEntry theEntry;
                        while ((theEntry = zipInputStream.GetNextEntry ()) != null)
                        {
                            string entryFileName = "";
                            entryFileName = theEntry.Name;
                            // The manifest is only for validation and is never restored into the
                            // target folder.
                            if (entryFileName != SingleFileContainerManifest.StandardManifestFileName)
                            {
                                // This rejects entry names that resolve outside restoreLocation,
                                // such as "../x" or a rooted path. Verification already checks
                                // this, but the check is repeated because the stream read here is
                                // a separate pass over the archive.
                                if (!IsWithinFolder (restoreLocation, entryFileName))
                                {
                                    result = SFC_HELPER_RESULT.SFC_CORRUPT_ARCHIVE_ERROR;
                                    break;
                                }

                                string directoryName = "";
                                // For a top-level entry, GetDirectoryName returns "", so this
                                // yields "\". The result is a double separator after
                                // restoreLocation, which Windows accepts.
                                directoryName = (Path.GetDirectoryName (entryFileName)) + "\\";
                                string fileName = Path.GetFileName (entryFileName);
                                Directory.CreateDirectory (restoreLocation + directoryName);

                                // create the file only if we don't overwrite or if we overwrite the file does not exist
                                if (fileName != "")
                                {
                                    if ((overwriteExistingFiles) || (!File.Exists (restoreLocation + directoryName + fileName)))
                                    {
                                        FileStream streamWriter = null;
                                        try
                                        {
                                            // A failure while writing one file is logged and sets
                                            // the result. The loop moves on to the next entry.
                                            streamWriter = File.Create (restoreLocation + directoryName + fileName);
                                            int size = 2048;
                                            byte[] data = new byte[2048];
                                            while (true)
                                            {
                                                size = zipInputStream.Read (data, 0, data.Length);
                                                if (size > 0)
                                                {
                                                    streamWriter.Write (data, 0, size);
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            Console.WriteLine ("!!! --- Exception restoring file in Single File Container!");
                                            result = SFC_HELPER_RESULT.SFC_RESTORE_ITEM_ERROR;
                                        }
                                        finally
                                        {
                                            if (streamWriter != null)
                                            {
                                                streamWriter.Close ();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The result is set but the loop does not break, so later
                                        // entries are still restored.
                                        result = SFC_HELPER_RESULT.SFC_RESTORE_OVERWRITE_ERROR;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        result = SFC_HELPER_RESULT.SFC_CORRUPT_ARCHIVE_ERROR;
                    }
                }
            }
            catch (Exception)
            {
                result = SFC_HELPER_RESULT.SFC_UNKNOWN_ERROR;
            }
            finally
            {
                if (zipInputStream != null)
                {
                    zipInputStream.Close ();
                }

                try
                {
                    if (tempFolder != null)
                    {
                        // The temp folder holds only the extracted manifest. If deleting it fails,
                        // that replaces any earlier result.
                        tempFolder.Delete (true);
                    }
                }
                catch (Exception)
                {
                    Console.WriteLine ("Excpetion trying to delete temp folder for manifest file created by Package Restore command. !");
                    result = SFC_HELPER_RESULT.SFC_MANIFEST_DELETE_ERROR;
                }
            }

            return result;
        }



        /// <summary>
        /// Maps a result code to a localized message. SFC_OK and any unlisted code yield "".
        /// restoreErrorInfo is dereferenced only for the max-path case, so it may be null for every
        /// other code.
        /// </summary>
        public static string GetErrorMessage (SFC_HELPER_RESULT resultVal, ref RestoreErrorInfo restoreErrorInfo)
        {
            string errMsg = "";

            switch (resultVal)
            {
                case SFC_HELPER_RESULT.SFC_UNKNOWN_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_UNKNOWN");
                    break;
                case SFC_HELPER_RESULT.SFC_COMPRESSING_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_COMPRESSING");
                    break;
                case SFC_HELPER_RESULT.SFC_DELETE_SOURCE_FILES_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_DELETE_SOURCE_FILES");
                    break;
                case SFC_HELPER_RESULT.SFC_WRITE_MANIFEST_ERROR:
                case SFC_HELPER_RESULT.SFC_CREATE_MANIFEST_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_WRITE_MANIFEST");
                    break;
                case SFC_HELPER_RESULT.SFC_READ_MANIFEST_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_READ_MANIFEST");
                    break;
                case SFC_HELPER_RESULT.SFC_MISSING_MANIFEST_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_MISSING_MANIFEST");
                    break;
                case SFC_HELPER_RESULT.SFC_MISSING_FILE_ERROR:
                case SFC_HELPER_RESULT.SFC_MISSING_ITEM_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_MISSING_FILE");
                    break;
                case SFC_HELPER_RESULT.SFC_RESTORE_ITEM_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_RESTORE_ITEM");
                    break;
                case SFC_HELPER_RESULT.SFC_RESTORE_OVERWRITE_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_RESTORE_OVERWRITE");
                    break;
                case SFC_HELPER_RESULT.SFC_CORRUPT_ARCHIVE_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_CORRUPT_ARCHIVE");
                    break;
                case SFC_HELPER_RESULT.SFC_ARCHIVE_OPEN_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_ARCHIVE_OPEN");
                    break;
                case SFC_HELPER_RESULT.SFC_FILE_DATE_TIME_MATCH_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_FILE_DATE_TIME_MATCH");
                    break;
                case SFC_HELPER_RESULT.SFC_MANIFEST_DELETE_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_MANIFEST_DELETE");
                    break;
                case SFC_HELPER_RESULT.SFC_RESTORE_LOCKED_ERROR:
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_RESTORE_LOCKED");
                    break;
                case SFC_HELPER_RESULT.SFC_RESTORE_MAX_PATH_EXCEEDED:
                    // The limit passed in is the longest restore-location length that fits both
                    // path limits. It can be zero or negative when the stored paths alone are too
                    // long.
                    errMsg = LString.getLocalizedString ("ERROR_SINGLE_FILE_CONTAINER_RESTORE_MAX_PATH", restoreErrorInfo.maxAllowedRestoreLocationPathLength.ToString ());
                    break;
            }

            return errMsg;
        }

        /// <summary>
        /// Compress the full contents of a folder, including sub folders, into a Single File Container with the specified opath and filename
        /// Also deletes the source folder after it completes successfully if requested!
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <param name="targetArchiveFile"></param>
        /// <param name="deleteSourceFolder"></param>
        public static void CompressFolderContents(DirectoryInfo sourceDirectory, FileInfo targetArchiveFile, Boolean deleteSourceFolder)
        {
            Boolean packed = false;
            try
            {
                Package package = Package.Open (targetArchiveFile.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                String rootPath = sourceDirectory.FullName;

                IEnumerable<String> enumerator = Directory.EnumerateFiles (rootPath, "*", SearchOption.AllDirectories);
                foreach (String filePath in enumerator)
                {
                    // rootPath has no trailing separator, so the remainder starts with "\". After
                    // the next line it becomes "/a/b.x", the leading-slash form that CreatePartUri
                    // expects.
                    String zippedFileName = filePath.Remove (0, rootPath.Length);
                    zippedFileName = zippedFileName.Replace ('\\', '/');
                    Uri uri = PackUriHelper.CreatePartUri (new Uri (zippedFileName, UriKind.Relative));
                    String sType = "application/zip";
                    PackagePart pp = package.CreatePart (uri, sType, CompressionOption.Normal);
                    using (FileStream streamReader = new FileStream (filePath, FileMode.Open, FileAccess.Read))
                    {
                        CopyStream (streamReader, pp.GetStream ());
                    }
                }
                package.Close ();
                packed = true;
            }
            catch (Exception) { }
            finally
            {
                if (deleteSourceFolder && packed)
                {
                    // delete the source directory and everything in it (except the target archive file)
                    try
                    {
                        sourceDirectory.Delete (true);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine ("Excpetion trying to delete temp folder for Package command!");
                    }
                }
            }
        }

        /// <summary>
        /// Copies the full contents of a sourceStream to a destinatonStream.  USed to Compress/Restore the contents of
        /// a Single File Container.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private static Boolean IsWithinFolder(String baseFolder, String relativeName)
        {
            String basePath = Path.GetFullPath (baseFolder);
            // GetFullPath may end the path with the platform's own separator ('/' off Windows).
            if (!basePath.EndsWith ("\\") && !basePath.EndsWith (Path.DirectorySeparatorChar.ToString ()))
            {
                // The trailing separator stops a sibling folder from passing the prefix test. For
                // example, "C:\R2\x" does not start with "C:\R\".
                basePath += "\\";
            }
            String fullPath = Path.GetFullPath (Path.Combine (basePath, relativeName));
            return fullPath.StartsWith (basePath, StringComparison.OrdinalIgnoreCase);
        }

        private static void CopyStream(Stream source, Stream target)
        {
            byte[] buf = new byte[4096];
            int bytesRead = 0;
            while ((bytesRead = source.Read (buf, 0, 4096)) > 0)
            {
                target.Write (buf, 0, bytesRead);
            }
        }


        /// <summary>
        /// Adds each file to the open stream under its path relative to rootPath, using forward
        /// slashes. It records each relative name together with the time stored in the entry. If
        /// any file fails, the list is cleared and SFC_COMPRESSING_ERROR is returned. Entries
        /// already written remain in the stream.
        /// </summary>
        private static SFC_HELPER_RESULT CompressFilesWithZSharpLib(ZipOutputStream zipOutputStream, IEnumerable<String> filePathsEnum, String rootPath, out List<KeyValuePair<String, long>> relativePathDateTimeList)
        {
            SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_OK;
            relativePathDateTimeList = new List<KeyValuePair<String, long>> ();

            try
            {
                byte[] buf = new byte[4096];

                foreach (String filePath in filePathsEnum)
                {
                    // If copying throws, this stream is not closed before control reaches the
                    // catch.
                    FileStream streamReader = File.OpenRead (filePath);
                    String relativeZippedFileName = filePath.Remove (0, rootPath.Length);
                    relativeZippedFileName = relativeZippedFileName.Replace ('\\', '/');
                    // This assumes rootPath has no trailing separator. With "C:\src" and
                    // "C:\src\a\b.x", the name becomes "a/b.x".
                    relativeZippedFileName = relativeZippedFileName.Remove (0, 1);         // remove leading '/' from the remaining path

                    ZipEntry entry = new ZipEntry (relativeZippedFileName);
                    // Every entry gets the packing time, not the file's own time. The ticks
                    // therefore act as a stamp for the archive, not as file metadata.
                    entry.DateTime = DateTime.Now;
                    // SharpZipLib 1.4 keeps the full DateTime; this reduces it to the DOS time the
                    // entry header stores and that a reader of the archive gets back.
                    entry.DosTime = entry.DosTime;
                    // The time is read back from the entry rather than kept as DateTime.Now. Zip
                    // stores times in DOS format with two-second resolution, and verification
                    // compares ticks exactly against what the entry reports.
                    DateTime storedTime = entry.DateTime;

                    // Setting the size in advance lets the entry header carry the length before
                    // the data is written.
                    entry.Size = streamReader.Length;
                    zipOutputStream.PutNextEntry (entry);

                    StreamUtils.Copy (streamReader, zipOutputStream, buf);
                    streamReader.Close ();

                    // Now save the name and the stored date ticks into our list
                    KeyValuePair<String, long> dataCrc = new KeyValuePair<String, long> (relativeZippedFileName, storedTime.Ticks);
                    relativePathDateTimeList.Add (dataCrc);
                }
            }
            catch (Exception)
            {
                Console.WriteLine ("Exception within SingleFileContainerHelper.CompressfilesWithZSharpLib ()");
                relativePathDateTimeList.Clear ();
                result = SFC_HELPER_RESULT.SFC_COMPRESSING_ERROR;
            }

            return result;
        }


        /// <summary>
        /// Extracts a single file from a Single File Container, whether it is a file pkg, pkgx or a folder.
        /// Pkg and pkgx container files are zip archives with our Manifest file and data elements, while a
        /// folder is just address in the File system for instantated containers.  This restores a single
        /// item only.
        /// 
        /// This is similar to ArchiveHelper.ExtractItemFromFile () but handles the SFC type container, not
        /// just zip archives.
        /// </summary>
        /// <param name="archiveFileName"></param>
        /// <param name="fileToExtract"></param>
        /// <param name="extractLocation"></param>
        /// <returns></returns>
        private static SFC_HELPER_RESULT extractItemFromFile(String archiveFileName, String fileToExtract, String extractLocation, Boolean overWrite)
        {
            SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_OK;

            String extractLocationFileAdded = extractLocation;
            if (!extractLocationFileAdded.EndsWith ("\\"))
            {
                extractLocationFileAdded = extractLocationFileAdded + "\\";
            }

            ZipInputStream zipInputStream = null;
            try
            {
                zipInputStream = new ZipInputStream (File.OpenRead (archiveFileName));
                ZipEntry theEntry;
                Boolean foundIt = false;
                while ((theEntry = zipInputStream.GetNextEntry ()) != null)
                {
                    String compareName = theEntry.Name;
                    // Zip names use "/". They are converted only when the requested name uses "\",
                    // so a plain top-level name like the manifest compares unchanged.
                    if (fileToExtract.IndexOf ("\\") != -1)
                    {
                        compareName = compareName.Replace ("/", "\\");
                    }

                    if (compareName == fileToExtract)
                    {
                        foundIt = true;
                        break;
                    }
                }

                if (foundIt)
                {
                    String directoryName = "";
                    // The entry name, not fileToExtract, sets the output path. With the stream
                    // positioned on the found entry, the following Read calls return that entry's
                    // data.
                    directoryName = (Path.GetDirectoryName (theEntry.Name)) + "\\";
                    String fileName = Path.GetFileName (theEntry.Name);

                    if ((overWrite) || (!File.Exists (extractLocationFileAdded + directoryName + fileName)))
                    {

                        Directory.CreateDirectory (extractLocationFileAdded + directoryName);

                        FileStream streamWriter = File.Create (extractLocationFileAdded + directoryName + fileName);
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = zipInputStream.Read (data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write (data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close ();

                        // The finally block still runs and closes the archive. If Close throws,
                        // the result is lost because this return value is already fixed.
                        return SFC_HELPER_RESULT.SFC_OK;
                    }
                    else
                    {
                        result = SFC_HELPER_RESULT.SFC_RESTORE_OVERWRITE_ERROR;
                    }
                }
                else
                {
                    result = SFC_HELPER_RESULT.SFC_MISSING_ITEM_ERROR;
                }
            }
            finally
            {
                try
                {
                    if (zipInputStream != null)
                    {
                        zipInputStream.Close ();
                    }
                }
                catch (Exception)
                {
                    result = SFC_HELPER_RESULT.SFC_RESTORE_ITEM_ERROR;
                }
            }

            return result;
        }


        /// <summary>
        /// Create a temp folder we can use to compress or restore the files to. Caller should synchronize to
        /// avoid getting same temp folder name in two different threads!
        /// Use String as the name of the returned folder sitting under c:\users\<user>\appdata\local\temp
        /// </summary>
        /// <param name="folderNamePrefix"></param>
        /// <returns></returns>
        public static DirectoryInfo createTempFolder(String folderNamePrefix)
        {
            DirectoryInfo folderInfo = null;
            try
            {
                String tempFolderFullPath = Path.GetTempPath ();
                int index = 0;
                while (true)
                {
                    String path = tempFolderFullPath + folderNamePrefix + index.ToString ();
                    if (!Directory.Exists (path))
                    {
                        folderInfo = Directory.CreateDirectory (path);
                        break;
                    }
                    else
                    {
                        index++;
                        continue;
                    }
                }
            }
            catch
            {
            }
            return folderInfo;
        }


        /// <summary>
        /// This class represents the manifest file we add to the file package contents and the logic to read and write this file.
        /// 
        /// The manifestFileName file contains the following Data elements used to check the archive to restore and validate it:
        /// 
        ///   Int:  schemaVersion of manifest file itself
        ///      this number needs to increment for each change to the version of the Single File Container code to allow us to
        ///      properly check the contents
        ///   String:  version string of Renvonix Design build of the pkg or pkgx file
        ///      Renvonix Design version/build that created the file.
        ///   String:  RootFile Save Location Relative Path
        ///      This is the relative path from the stored, zipped file restore location of the default restore location
        ///   Int:  Number of stored elements in the relativePathDateTimeList
        ///   String and Long: Relative path/name of file and the DateTime ticks stored for the file
        ///      Repeated once for each element to validate that the exact elements are in the archive
        ///     
        /// The manifest is verified before any file is restored to ensure the entire package would restore properly.
        /// 
        /// </summary>
        private class SingleFileContainerManifest
        {

            private DirectoryInfo manifestLocation;         // the folder where we are writing the manifest
            private DirectoryInfo sourceDirectory;          // the parent folder associated with the pkg/pkgx or folder
            private String rootFileSaveLocation;            // might be useful to have the full absolute path for reference if used standalone as a report
            private String rootFileSaveRelativeLocation;    // how to find the root file from 'sourceDirectory'
            private com.renvonix.utils.ProductVersion productVersion;

            /// <summary>
            /// Used on restore. Only the location is set; the other fields are filled by
            /// readFromFile.
            /// </summary>
            public SingleFileContainerManifest(DirectoryInfo targetManifestLocation)
            {
                manifestLocation = targetManifestLocation;
            }

            /// <summary>
            /// Used when creating the single file container itself
            /// </summary>
            /// <param name="sourceDirectory"></param>
            /// <param name="relativePathCRCList"></param>
            /// <param name="rootFileSaveLocation"></param>
            public SingleFileContainerManifest(DirectoryInfo sourceDirectory, List<KeyValuePair<String, long>> relativePathCRCList, String rootFileSaveLocation)
            {
                this.sourceDirectory = sourceDirectory;
                this.relativePathDateTimeList = relativePathCRCList;
                this.rootFileSaveLocation = rootFileSaveLocation;

                manifestLocation = sourceDirectory;     // create the manifest in the same folder as the package that's being zipped

                this.productVersion = new ProductVersion ();
            }

            public SFC_HELPER_RESULT readFromFile()
            {
                SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_READ_MANIFEST_ERROR;
                FileStream fileStream = null;
                BinaryReader reader = null;

                try
                {
                    fileStream = System.IO.File.Open (FullManifestFileNameWithPath, FileMode.Open, FileAccess.Read);
                    if (fileStream != null)
                    {
                        reader = new BinaryReader (fileStream);
                        if (reader != null)
                        {
                            this.schemaVersion = reader.ReadInt32 ();
                            // A manifest from a newer schema is rejected as a read error. Older or
                            // equal schemas are read with the current layout.
                            if (this.schemaVersion <= CURRENT_AD_PKG_SCHEMA_VERSION)
                            {
                                String productVersionString = reader.ReadString ();
                                this.productVersion = new ProductVersion (productVersionString);
                                rootFileSaveRelativeLocation = reader.ReadString ();

                                int numStoredFiles = reader.ReadInt32 ();
                                for (int numTicksIndex = 0; numTicksIndex < numStoredFiles; numTicksIndex++)
                                {
                                    String name = reader.ReadString ();
                                    long storedTicks = reader.ReadInt64 ();
                                    KeyValuePair<String, long> fileStored = new KeyValuePair<string, long> (name, storedTicks);
                                    // Entries are appended, so calling readFromFile twice on the
                                    // same object would duplicate them.
                                    relativePathDateTimeList.Add (fileStored);
                                }

                                result = SFC_HELPER_RESULT.SFC_OK;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    try
                    {
                        if (reader != null)
                        {
                            reader.Close ();
                        }
                    }
                    catch (Exception)
                    {
                        // The reader closes the file stream. If no reader was created, the stream
                        // is left open.
                        result = SFC_HELPER_RESULT.SFC_READ_MANIFEST_ERROR;
                    }
                }

                return result;
            }


            /// <summary>
            /// Writes the content of the Single File Container manifest file that identifies the schema version, Renvonix Design version
            /// Root File location and path of the package, and a list of the elements stored in the zip archive/folder and the DateTime
            /// ticks stored at store time.
            /// 
            /// This file later read back by Restore to compare with the restore location to be sure there is no overwrite collision.
            /// </summary>
            /// <returns></returns>
            public SFC_HELPER_RESULT writeToFile()
            {
                SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_OK;
                BinaryWriter writer = null;
                FileStream fileStream = null;

                try
                {
                    fileStream = System.IO.File.Create (FullManifestFileNameWithPath);
                    if (fileStream != null)
                    {
                        writer = new BinaryWriter (fileStream);
                        writer.Write (CURRENT_AD_PKG_SCHEMA_VERSION);
                        writer.Write (productVersion.getProductVersion ());

                        // rootFileSaveLocation must start with sourceDirectory's full path. If the
                        // two are equal, Substring throws and the catch reports
                        // SFC_WRITE_MANIFEST_ERROR.
                        rootFileSaveRelativeLocation = rootFileSaveLocation.Remove (0, sourceDirectory.FullName.Length);
                        if (rootFileSaveRelativeLocation.Substring (0, 1).Equals ("\\"))
                        {
                            rootFileSaveRelativeLocation = rootFileSaveRelativeLocation.Remove (0, 1);
                        }
                        writer.Write (rootFileSaveRelativeLocation);

                        // The count is written before the pairs so that readFromFile knows how
                        // many pairs follow.
                        writer.Write (relativePathDateTimeList.Count);
                        foreach (KeyValuePair<String, long> item in relativePathDateTimeList)
                        {
                            writer.Write (item.Key);
                            writer.Write (item.Value);
                        }
                    }
                    else
                    {
                        result = SFC_HELPER_RESULT.SFC_CREATE_MANIFEST_ERROR;
                    }
                }
                catch (Exception)
                {
                    result = SFC_HELPER_RESULT.SFC_WRITE_MANIFEST_ERROR;
                }
                finally
                {
                    try
                    {
                        if (writer != null)
                        {
                            writer.Flush ();
                            writer.Close ();
                        }
                    }
                    catch (Exception)
                    {
                        result = SFC_HELPER_RESULT.SFC_WRITE_MANIFEST_ERROR;
                    }
                }

                return result;
            }


            /// <summary>
            /// Checks that the stored files, restored into restoreLocation, stay within the Windows file and folder path limits.
            /// </summary>
            /// <param name="restoreLocation"></param>
            /// <param name="restoreErrorInfo"></param>
            /// <returns></returns>
            public SFC_HELPER_RESULT checkMaxPath(String restoreLocation, out RestoreErrorInfo restoreErrorInfo)
            {
                restoreErrorInfo = new RestoreErrorInfo ();

                /////// Get the max lengths for both the files themselves and the folders in their relative path

                restoreErrorInfo.maxStoredRelative_File_PathLength = 0;
                restoreErrorInfo.maxStoredRelative_Folder_PathLength = 0;
                restoreErrorInfo.maxAllowedRestoreLocationPathLength = 0;

                foreach (KeyValuePair<String, long> item in this.relativePathDateTimeList)
                {
                    String relativeFileNameWithPath = item.Key;
                    // For a top-level file, LastIndexOf returns -1, so the folder length is 0. For
                    // "a/b/c.x" it is 4.
                    int folderOnlyLength = relativeFileNameWithPath.LastIndexOf ('/') + 1;  // include the forward slash

                    restoreErrorInfo.maxStoredRelative_Folder_PathLength = Math.Max (restoreErrorInfo.maxStoredRelative_Folder_PathLength, folderOnlyLength);
                    restoreErrorInfo.maxStoredRelative_File_PathLength = Math.Max (relativeFileNameWithPath.Length, restoreErrorInfo.maxStoredRelative_File_PathLength);
                }

                int restoreLocationPathLength = restoreLocation.Length;
                int maxAllowedFilePathLength = 259 - restoreErrorInfo.maxStoredRelative_File_PathLength;
                int maxAllowedFolderPathLength = 248 - restoreErrorInfo.maxStoredRelative_Folder_PathLength;
                restoreErrorInfo.maxAllowedRestoreLocationPathLength = Math.Min (maxAllowedFilePathLength, maxAllowedFolderPathLength);

                // These lengths include restoreLocation's trailing separator, which the caller has
                // already added.
                if ((restoreLocationPathLength + restoreErrorInfo.maxStoredRelative_File_PathLength > 259) ||    // constants are the windows limit for file (259) and folder names (248)
                    (restoreLocationPathLength + restoreErrorInfo.maxStoredRelative_Folder_PathLength) > 248)
                {
                    return SFC_HELPER_RESULT.SFC_RESTORE_MAX_PATH_EXCEEDED;
                }

                return SFC_HELPER_RESULT.SFC_OK;
            }

            /// <summary>
            /// Checks the whole archive before anything is written. There must be exactly one entry
            /// more than the manifest lists. Each non-manifest entry must stay inside
            /// restoreLocation, appear in the manifest with identical ticks, and, when it already
            /// exists at the target, be allowed to overwrite and not be locked. Any exception
            /// leaves the current result code in place.
            /// </summary>
            public SFC_HELPER_RESULT verifySFCContetns(String sfcFileName, Boolean allowOverwrite, String restoreLocation)
            {
                SFC_HELPER_RESULT result = SFC_HELPER_RESULT.SFC_CORRUPT_ARCHIVE_ERROR;
                FileStream fileStream = null;
                ZipFile zipFile = null;

                try
                {
                    fileStream = File.OpenRead (sfcFileName);
                    if (fileStream != null)
                    {
                        zipFile = new ZipFile (fileStream);
                        if (zipFile != null)
                        {
                            result = SFC_HELPER_RESULT.SFC_MISSING_FILE_ERROR;
                            // The extra one is the manifest entry, which is not listed inside
                            // itself.
                            if (zipFile.Count == (this.relativePathDateTimeList.Count + 1))
                            {
                                Dictionary<String, long> storedFilesDictionary = new Dictionary<String, long> ();
                                foreach (KeyValuePair<String, long> item in this.relativePathDateTimeList)
                                {
                                    // Duplicate names in the manifest make Add throw, and the
                                    // archive is reported with the result code current at that
                                    // point.
                                    storedFilesDictionary.Add (item.Key, item.Value);
                                }

                                System.Collections.IEnumerator enumerator = zipFile.GetEnumerator ();
                                Boolean foundBad = false;
                                while (enumerator.MoveNext () && !foundBad)
                                {
                                    ZipEntry uItems = (ZipEntry)enumerator.Current;
                                    DateTime uStored = uItems.DateTime;
                                    long uStoredTicks = uStored.Ticks;
                                    String name = uItems.Name;
                                    if (name != SingleFileContainerManifest.StandardManifestFileName)
                                    {
                                        if (!IsWithinFolder (restoreLocation, name))
                                        {
                                            result = SFC_HELPER_RESULT.SFC_CORRUPT_ARCHIVE_ERROR;
                                            foundBad = true;
                                            break;
                                        }

                                        long zippedStoredTicks;
                                        if (storedFilesDictionary.TryGetValue (name, out zippedStoredTicks))
                                        {
                                            if (uStoredTicks != zippedStoredTicks)
                                            {
                                                result = SFC_HELPER_RESULT.SFC_FILE_DATE_TIME_MATCH_ERROR;
                                                foundBad = true;
                                                break;
                                            }
                                            else    // check for valid restore file, restore file location is available and overwrite if we don't allow it
                                            {
                                                String fullRestoreFileName = restoreLocation + name;

                                                if (File.Exists (fullRestoreFileName))
                                                {
                                                    if (!allowOverwrite)
                                                    {
                                                        result = SFC_HELPER_RESULT.SFC_RESTORE_OVERWRITE_ERROR;
                                                        foundBad = true;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        FileStream restoreFileStream = null;
                                                        try
                                                        {
                                                            // An exclusive open fails with IOException when
                                                            // another process holds the file. This is the lock
                                                            // check. No data is changed.
                                                            restoreFileStream = File.Open (fullRestoreFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                                                        }
                                                        catch (IOException)
                                                        {
                                                            result = SFC_HELPER_RESULT.SFC_RESTORE_LOCKED_ERROR;
                                                            foundBad = true;
                                                            break;
                                                        }
                                                        finally
                                                        {
                                                            if (restoreFileStream != null)
                                                            {
                                                                restoreFileStream.Close ();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // An entry missing from the manifest leaves the result
                                            // as SFC_MISSING_FILE_ERROR.
                                            foundBad = true;
                                            break;
                                        }
                                    }
                                }

                                if (!foundBad)
                                {
                                    result = SFC_HELPER_RESULT.SFC_OK;
                                }
                            }
                            else
                            {
                                result = SFC_HELPER_RESULT.SFC_MISSING_FILE_ERROR;
                            }
                        }
                    }
                    else
                    {
                        result = SFC_HELPER_RESULT.SFC_ARCHIVE_OPEN_ERROR;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Closing ZipFile also closes the stream it was built on, so the stream is
                    // closed directly only when ZipFile was never created.
                    if (zipFile != null)
                    {
                        zipFile.Close ();
                    }
                    else if (fileStream != null)
                    {
                        fileStream.Close ();
                    }
                }

                return result;
            }

            // -------------------------------------------
            // Static variables
            private static int CURRENT_AD_PKG_SCHEMA_VERSION = 1;
            /// <summary>
            /// Both packing and restore locate the manifest entry by this exact name.
            /// </summary>
            private static String manifestFileName = "AD_SFC.manifest";

            public String FullManifestFileNameWithPath
            {
                get
                {
                    String manifestPathFull = manifestLocation.FullName;
                    if (!manifestPathFull.EndsWith ("\\"))
                    {
                        manifestPathFull += "\\";
                    }
                    manifestPathFull += StandardManifestFileName;
                    return manifestPathFull;
                }
            }

            public static String StandardManifestFileName
            {
                get
                {
                    return manifestFileName;
                }
            }

            public void debugDump(String prefix)
            {
                if (prefix == null)
                {
                    prefix = "";
                }
                Console.WriteLine (prefix + "SingleFlieContainerManifest.debugDump () ... ");
                prefix += "   ";

                Console.WriteLine (prefix + "schemaVersion = " + schemaVersion.ToString ());
                Console.WriteLine (prefix + "rootFileSaveRelativeLocation = " + rootFileSaveRelativeLocation);
                Console.WriteLine (prefix + "productVersion = " + productVersion.getProductVersion ());
                Console.WriteLine (prefix + "FullManifestFileNameWithPath = " + FullManifestFileNameWithPath);

                Console.WriteLine (prefix + "number stored files = " + relativePathDateTimeList.Count.ToString ());
                prefix += "   ";
                int storedFileIndex = 0;
                foreach (KeyValuePair<String, long> item in relativePathDateTimeList)
                {
                    storedFileIndex++;
                    Console.WriteLine (prefix + "[" + storedFileIndex.ToString () + "] = " + item.Key + ", DateTime.Ticks = " + item.Value.ToString ());
                }
            }

            // Accessors
            public String RootFileSaveRelativeLocation
            {
                get
                {
                    return rootFileSaveRelativeLocation;
                }
            }

            private List<KeyValuePair<String, long>> relativePathDateTimeList = new List<KeyValuePair<String, long>> ();
            /// <summary>
            /// Preset to the current schema so a manifest built for writing needs no read;
            /// readFromFile overwrites it.
            /// </summary>
            private int schemaVersion = CURRENT_AD_PKG_SCHEMA_VERSION;

        }


        /// <summary>
        /// Path-length figures from checkMaxPath, used to build the max-path error message.
        /// </summary>
        public class RestoreErrorInfo
        {
            public int maxStoredRelative_File_PathLength;
            public int maxStoredRelative_Folder_PathLength;
            public int maxAllowedRestoreLocationPathLength;
        }
    }
}
