/*
 * Keeps process-wide server state behind a static instance: the PDM context of the latest request
 * and a cached copy of the JSON manifest listing each safe's GUID, name and active state. Manifest
 * changes follow one pattern: read the cached object, modify it in memory, then call
 * writeManifest, which serializes it to the path resolved from the context. Creating a safe
 * registers it and builds its repository folders and SQLite metadata database from scripts under
 * the content root. Creation can also replace that database with a seed file after a
 * schema-version check. Schema upkeep runs a one-shot upgrade script, switches databases to WAL
 * journaling and delegates migrations.
 */
using ZensaNor;
using WelviZa.Database;
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.Json;

namespace WelviZa.Data
{
    public class PDMServerContext 
    {

        /// <summary>
        /// Set only by initializeClass; because it is static, one instance and one manifest cache
        /// serve the whole process.
        /// </summary>
        private static PDMServerContext singleton;
        private PDMContext pdmContext;
        /// <summary>
        /// Loaded lazily from the file by Manifest or updateVersionsInManifest and never reloaded
        /// afterwards, so this instance does not pick up changes made to the file elsewhere.
        /// </summary>
        private PdmServerManifest manifest;

        public static PDMServerContext Singleton
        {
            get
            {                
                return singleton;
            }
        }

        /// <summary>
        /// The first call creates the singleton; later calls hand it the current request's context.
        /// Singleton stays null until this has run.
        /// </summary>
        public static void initializeClass(PDMContext context)
        {
            if (singleton == null)
            {
                singleton = new PDMServerContext(context);
            }
            else
            {
                // Each request brings its own context; the one of an earlier request is disposed.
                singleton.pdmContext = context;
            }
        }

        /// <summary>
        /// Does not set the static instance; only initializeClass does, so a context built here has
        /// its own manifest cache.
        /// </summary>
        public PDMServerContext(PDMContext context)
        {
            this.pdmContext = context;
        }

        public string ManifestFilePath
        {
            get {
                // A relative path is resolved against the content root, so "data/manifest.json"
                // under root "/srv/app" becomes "/srv/app/data/manifest.json". A rooted path is
                // returned unchanged.
                string path = pdmContext.ManifestFilePath;
                if (!Path.IsPathRooted(path))
                {                                        
                    path = Path.GetFullPath(Path.Combine(pdmContext.Environment.ContentRootPath, path));
                }
                return path;
            }
        }

        public void updateVersionsInManifest()
        {
            // Reads the file on first use, as Manifest does; if the file does not exist,
            // ReadAllText throws here.
            if (manifest == null)
            {
                string manifestJson = System.IO.File.ReadAllText(ManifestFilePath);
                manifest = JsonSerializer.Deserialize<PdmServerManifest>(manifestJson);
            }

            if(manifest != null)
            {
                // The file is rewritten only when the server version or the minimum client version
                // in the context differs from the stored one, so repeated calls with unchanged
                // versions leave it untouched.
                bool changed = false;

                if (!pdmContext.ServerVersion.Equals(manifest.ServerVersion))
                {
                    manifest.ServerVersion = pdmContext.ServerVersion;
                    changed = true;
                }

                if (!pdmContext.LeastClientVersion.Equals(manifest.LeastClientVersion))
                {
                    manifest.LeastClientVersion = pdmContext.LeastClientVersion;
                    changed = true;
                }

                if (changed)
                {
                    writeManifest(manifest);
                }
            }            
        }

        public PdmServerManifest Manifest
         {
            get {
                if (manifest == null)
                {
                    string manifestJson = System.IO.File.ReadAllText(ManifestFilePath);
                    manifest = JsonSerializer.Deserialize<PdmServerManifest>(manifestJson);

                }
                return manifest;
            }
        }

        public PDMSafe getSafe(string safeId)
        {
            PdmSafeInfo foundSafeInfo = null;

            // Matching ignores the case of the GUID and skips inactive safes, so a deactivated
            // safe is reported as absent. If GUIDs repeat, the first active match wins.
            foreach(PdmSafeInfo safeInfo in this.Manifest.Safes)
            {
                if (safeInfo.Guid.Equals(safeId, StringComparison.OrdinalIgnoreCase) && (safeInfo.State == SafeState.Active))
                {
                    foundSafeInfo = safeInfo;
                    break;
                }
            }

            if(foundSafeInfo != null)
            {
                // A new PDMSafe is built on every call, bound to the current request's context.
                return new PDMSafe(this.pdmContext, foundSafeInfo.Name, foundSafeInfo.Guid);
            }
            else
            {
                return null;
            }
        }

        public void createDefaultSafe()
        {            
            // When no manifest file exists, this creates its folder and writes a manifest with a
            // new upper-case GUID, a fixed localhost host and an empty safe list. Manifest below
            // then loads that file, unless a manifest is already cached.
            FileInfo fileInfo = new FileInfo(ManifestFilePath);
            if (!fileInfo.Exists)
            {
                if (!fileInfo.Directory.Exists)
                {
                    System.IO.Directory.CreateDirectory(fileInfo.Directory.FullName);
                }
                PdmServerManifest newManifest = new PdmServerManifest()
                {
                    Guid = System.Guid.NewGuid().ToString().ToUpper(),
                    Host = "https://localhost:5000/",
                    Safes = new PdmSafeInfo[]
                    {

                    },
                    ServerVersion = pdmContext.ServerVersion,
                    LeastClientVersion = pdmContext.LeastClientVersion
                };               

                writeManifest(newManifest);
            }

            if (this.Manifest != null)
            {
                if (this.Manifest.Safes != null)
                {
                    // A default safe is added only when the list is empty, so this adds nothing
                    // once any safe exists, even an inactive one.
                    if (this.Manifest.Safes.Length == 0)
                    {
                        string safeGuid = Guid.NewGuid().ToString().ToUpper();
                        PdmSafeInfo defaultSafeInfo = new PdmSafeInfo()
                        {
                            Name = "Renvonix Safe",
                            Guid = safeGuid,
                            State = SafeState.Active
                        };

                        List<PdmSafeInfo> newSafes = new List<PdmSafeInfo>();
                        newSafes.Add(defaultSafeInfo);
                        if (this.Manifest.Safes != null)
                        {
                            newSafes.AddRange(this.Manifest.Safes);
                        }                        

                        // The default safe goes first in the list. The cached object is changed in
                        // place, and the manifest field passed to writeManifest below is that same
                        // object.
                        this.Manifest.Safes = newSafes.ToArray();

                        PDMSafe defSafe = new PDMSafe(pdmContext, defaultSafeInfo.Name, defaultSafeInfo.Guid);

                        // Storage and the metadata database are created before the manifest is
                        // written, so a failure in initializeSafe leaves the file without the new
                        // safe.
                        initializeSafe(defSafe);

                        writeManifest(manifest);
                    }
                }
            }
        }

        public void createSafe(string safeName, bool importMetadata, string seedMetadataFilePath)
        {
            PdmServerManifest manifest = this.Manifest;
            //make sure that the safe Name does not already exist.
            foreach (PdmSafeInfo safe in manifest.Safes)
            {
                // Names are compared without case against every listed safe, inactive ones
                // included, so a deactivated safe's name cannot be reused.
                if (safe.Name.Equals(safeName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ITHit.WebDAV.Server.DavException("Safe name already exists.", DavStatus.CONFLICT);
                }
            }

                     

            //safe does not exist create safe
            List<PdmSafeInfo> newSafes = new List<PdmSafeInfo>();
            newSafes.AddRange(manifest.Safes);
            string safeGuidString = System.Guid.NewGuid().ToString().ToUpper();
            PdmSafeInfo newSafeInfo = new PdmSafeInfo()
            {
                Name = safeName,
                Guid = safeGuidString,
                State = SafeState.Active
            };

            PDMSafe newSafe = new PDMSafe(pdmContext, newSafeInfo.Name, newSafeInfo.Guid);
            // The safe's folders and database are created before it is added to the manifest, so
            // if initializeSafe throws, the manifest stays unchanged.
            initializeSafe(newSafe);           


            newSafes.Add(newSafeInfo);
            // Manifest returns the same cached object as the local variable, so the write below
            // stores the new list.
            Manifest.Safes = newSafes.ToArray();
            writeManifest(manifest);

            // Seeding runs only after the safe is registered. Any failure below is wrapped in a
            // DavException with status CREATED, and the safe stays in the manifest.
            if (importMetadata)
            {


                try
                {
                    FileInfo seedMetaDataFile = new FileInfo(seedMetadataFilePath);

                    if (seedMetaDataFile.Exists)
                    {
                       
                        
                        // Backslashes become forward slashes in the data source, so
                        // C:\seed\meta.db becomes C:/seed/meta.db.
                        string connectionString = "Data Source=" + seedMetaDataFile.FullName.Replace("\\", "/");
                        using (var connection = new SqliteConnection(connectionString))
                        {
                            connection.Open();

                            try
                            {                                                                
                                string sqlSchemaVersion = "PRAGMA user_version";

                                using (var command = new SqliteCommand(sqlSchemaVersion, connection))
                                {
                                    try
                                    {                                        
                                        object result = command.ExecuteScalar();
                                        if (result is long)
                                        {
                                            long sourceSchemaVersion = (long)result;
                                            if (sourceSchemaVersion > this.pdmContext.SchemaVersion)
                                            {
                                                throw new System.Exception("The seed metadata file version is higher than the current schema version the server supports.");
                                            }
                                        }
                                        else
                                        {
                                            throw new System.Exception("Unable to read the version data from the seed metadata file.");
                                        }                                        
                                    }
                                    finally
                                    {
                                        command.Dispose();
                                    }
                                }
                                connection.Dispose();
                            }
                            finally
                            {
                                // Clearing the pool closes any pooled connection to the seed file
                                // before the file is copied.
                                SqliteConnection.ClearPool(connection);
                            }
                        }
                    }

                    // The lookup succeeds only because the safe was written to the manifest as
                    // Active above. Its connection string points to the database that
                    // initializeSafe created.
                    PDMSafe newestSafe = this.getSafe(newSafeInfo.Guid);

                    if (newestSafe != null)
                    {
                        SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(newestSafe.ConnectionString);
                        FileInfo newSafeFile = new FileInfo(builder.DataSource);
                        // Copying with overwrite replaces the freshly created database with the
                        // seed file.
                        System.IO.File.Copy(seedMetaDataFile.FullName, newSafeFile.FullName, true);
                    }

                }
                catch(System.Exception e)
                {
                    throw new DavException("Unable to seed metadata.", e, DavStatus.CREATED);
                }
            }
        }

        public void deactivateSafe(string safeGuidIn)
        {
            PdmServerManifest manifest = this.Manifest;
            
            // Only the first GUID match, ignoring case, is changed, and the manifest is written
            // even when nothing matched.
            foreach (PdmSafeInfo safeInfo in manifest.Safes)
            {
                if (safeInfo.Guid.Equals(safeGuidIn, StringComparison.OrdinalIgnoreCase))
                {
                    // The entry stays in the list, so createSafe still treats its name as taken
                    // while getSafe no longer returns it.
                    safeInfo.State = SafeState.InActive;
                    break;
                }
            }
            //write the manifest.
            writeManifest(manifest);
        }

        public void writeManifest(PdmServerManifest manifest)
        {
            // The whole manifest is rewritten each time from the argument as given; the cached
            // field is not replaced by this call.
            string manifestContent = JsonSerializer.Serialize(manifest);
            System.IO.File.WriteAllText(ManifestFilePath, manifestContent);
        }

        private void initializeSafe(PDMSafe safe)
        {
            try
            {
                DirectoryInfo physicalDirectory = new DirectoryInfo(safe.RepositoryPath);

                // An existing repository folder is taken to mean the safe is already set up, so
                // neither the database nor the folder tree is touched in that case.
                if (physicalDirectory.Exists)
                {
                    return;
                }
                else
                {
                    System.IO.Directory.CreateDirectory(safe.RepositoryPath);
                }
                
                bool fileExists = false;
                SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(safe.ConnectionString);
                if (System.IO.File.Exists(builder.DataSource))
                {
                    fileExists = true;
                }

                // On a new database file, the schema script runs first and the sample-data script
                // second, both taken from the Database folder under the content root. A script
                // that is absent is skipped.
                if (!fileExists)
                {
                    FileInfo metaFileInfo = new FileInfo(builder.DataSource);
                    if (!Directory.Exists(metaFileInfo.DirectoryName))
                    {
                        System.IO.Directory.CreateDirectory(metaFileInfo.DirectoryName);
                    }                    

                    using (var sqlconn = new SqliteConnection(builder.ConnectionString))
                    {
                        sqlconn.Open();
                        string path = Path.Combine("Database", "ZensaNor.sql");
                        if (!Path.IsPathRooted(path))
                        {                            
                            path = System.IO.Path.GetFullPath(System.IO.Path.Combine(pdmContext.Environment.ContentRootPath, path));
                        }
                        FileInfo scriptFileInfo = new FileInfo(path);
                        if (scriptFileInfo.Exists)
                        {
                            runScript(sqlconn, File.ReadAllText(scriptFileInfo.FullName));
                        }

                        path = Path.Combine("Database", "ZensaNor_SampleData.sql");
                        if (!Path.IsPathRooted(path))
                        {
                            path = System.IO.Path.GetFullPath(System.IO.Path.Combine(pdmContext.Environment.ContentRootPath, path));
                        }
                        scriptFileInfo = new FileInfo(path);
                        if (scriptFileInfo.Exists)
                        {
                            runScript(sqlconn, File.ReadAllText(scriptFileInfo.FullName));
                        }
                    }
                }
                // Runs whether or not the database was just created.
                initializePhysicalStorage(safe);
            }
            catch (System.Exception e)
            {
                // Any failure from folders, database or scripts surfaces as a DavException whose
                // message is the not-found error code.
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_FOUND.ToString(), e);
            }
        }


        public void updateSchemaIfNeeded(PDMSafe safe)
        {
            if (safe == null)
            {
                return;
            }

            bool fileExists = false;
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(safe.ConnectionString);
            if (System.IO.File.Exists(builder.DataSource))
            {
                fileExists = true;
            }

            // The upgrade script runs only against an existing database and is deleted after a
            // successful run. So only the first safe that calls this gets it, and later calls find
            // no script.
            if (fileExists)
            {
                string path = Path.Combine("Database", "UpgradeDatabase.sql");
                path = Path.GetFullPath(Path.Combine(pdmContext.Environment.ContentRootPath, path));
                if (File.Exists(path))
                {
                    using (var sqlconn = new SqliteConnection(builder.ConnectionString))
                    {
                        sqlconn.Open();                        
                        FileInfo scriptFileInfo = new FileInfo(path);
                        runScript(sqlconn, File.ReadAllText(scriptFileInfo.FullName));                        
                    }
                    File.Delete(path);
                }
            }
        }

        public void UpgradeDBSchema(PDMContext context)
        {
            // WAL mode is switched on before migrations run. A context without a safe skips that
            // step but still migrates.
            this.enableWALMode(context);
            WelviZa.Database.PdmSchemaVersionManager manager = new Database.PdmSchemaVersionManager(context);
            manager.MigrateSQLiteSchema();
        }



        private void enableWALMode(PDMContext context)
        {
            string getJournalModeQuery = "PRAGMA journal_mode";
            string queryText = "PRAGMA journal_mode = WAL"; //enable the WAL mode              
            if (context.PDMSafe != null)
            {
                using (SqliteConnection cnn = new SqliteConnection(context.PDMSafe.ConnectionString))
                {
                    cnn.Open();                    
                    string journalMode = null;
                    using (SqliteCommand command = new SqliteCommand(getJournalModeQuery, cnn))
                    {
                        using(SqliteDataReader reader = command.ExecuteReader())
                        {
                            reader.Read();
                            journalMode = reader.GetString(reader.GetOrdinal("journal_mode"));
                        }
                    }

                    if (String.IsNullOrEmpty(journalMode) || !journalMode.ToLower().Equals("wal"))
                    {
                        using (SqliteCommand command = new SqliteCommand(queryText, cnn))
                        {
                            int result = command.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        private void runScript(SqliteConnection connection, string sqlScript)
        {
            // Statements are split on every semicolon, so a script must not have semicolons inside
            // string literals or trigger bodies. Empty or whitespace-only pieces, such as the text
            // after the last semicolon, are skipped. Each statement runs as its own command with
            // no enclosing transaction, so a failure leaves earlier statements applied.
            string[] scriptCommands = sqlScript.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string s in scriptCommands)
            {
                if (!String.IsNullOrWhiteSpace(s))
                {
                    using (var command = new SqliteCommand(s, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private void initializePhysicalStorage(PDMSafe safe)
        {
            string rootPath = safe.RepositoryPath;            
            try
            {
                string current = Path.Combine(rootPath, "Current");
                if (!System.IO.Directory.Exists(current))
                {
                    System.IO.Directory.CreateDirectory(current);
                }

                //root of server staging area
                string statging = Path.Combine(rootPath, PDMCommands.UPLOADS_PATH.Replace('/', Path.DirectorySeparatorChar));
                if (!System.IO.Directory.Exists(statging))
                {
                    System.IO.Directory.CreateDirectory(statging);
                }                              

                // Recycle Bin, Libraries and Projects live under Current, while the staging area
                // sits directly under the repository root. Each folder is created only if absent,
                // so repeat calls change nothing.
                string recycleBin = Path.Combine(current, "Recycle Bin");
                if (!System.IO.Directory.Exists(recycleBin))
                {
                    System.IO.Directory.CreateDirectory(recycleBin);
                }

                string libraries = Path.Combine(current, "Libraries");
                if (!System.IO.Directory.Exists(libraries))
                {
                    System.IO.Directory.CreateDirectory(libraries);
                }

                string projects = Path.Combine(current, "Projects");
                if (!System.IO.Directory.Exists(projects))
                {
                    System.IO.Directory.CreateDirectory(projects);
                }
            }
            catch (System.Exception e)
            {
                // The error is written to the console before being wrapped with the
                // read-content-failed code. When called from initializeSafe, that exception is
                // wrapped again with the not-found code.
                System.Console.WriteLine(e);
                throw new DavException(PDMErrors.ZENSANOR_E_READ_CONTENT_FAILED.ToString(), e);
            }
        }
    }
}
