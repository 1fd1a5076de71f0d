/*
 * Turns a RemoteFile into an IEngineeringSession by choosing a factory from the file name's
 * extension. Design-type extensions go to the design factory. Cgm, dwg and dxf go to the drawing
 * factory when one was supplied. A further list of extensions, plus numbered native names, goes to
 * either factory after a look inside stp files. After a session is built, its version lists are
 * refreshed from the sub-sessions up, constituents that failed to load are logged, and the loading
 * status is reset. Failures surface as UnsupportedFormatException for unknown extensions and as
 * ImportException for anything else. Separate static helpers load images by file name.
 */
using System;
using System.IO;

using com.objectspace.jgl;

using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.executive;
using com.renvonix.admin;
using com.renvonix.repository;
using com.renvonix.utils;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{

    /// <summary>
    /// Holds the root session, user context and factories that importFile forwards to whichever
    /// factory it picks; importFile keeps no per-call state in fields, so one instance can serve
    /// repeated imports.
    /// </summary>
    public class ImportFileMediator
    {
        /// <summary>
        /// Thrown for an extension that no branch accepts and for unreadable images; importFile
        /// rethrows it unwrapped so callers can tell it apart from other failures.
        /// </summary>
        public class UnsupportedFormatException : LException, IUserException
        {
            public UnsupportedFormatException(String messageOrResourceID, Boolean isResourceID) : base(messageOrResourceID, isResourceID){}
            public UnsupportedFormatException(String resourceID, String positionalArgument) : base(resourceID, positionalArgument) {}
        }

        public class ImportException : LException
        {
            /// <summary>
            /// The internal constructor lets only this assembly create it; importFile uses it to
            /// wrap every failure other than UnsupportedFormatException.
            /// </summary>
            internal ImportException(Exception exception) : base(exception) { }
        }

        /// <summary>
        /// Null when the shorter constructor is used; it is passed only to the design factory,
        /// never to the drawing factory.
        /// </summary>
        private IDesignSession rootSession;
        private UserContext userContext;
        private Profile userProfile;
        private IDesignSessionFactory designFactory;
        /// <summary>
        /// May be null; then cgm, dwg and dxf names fall through to UnsupportedFormatException.
        /// </summary>
        private IDrawingSessionFactory drawingFactory;
        private IBusyBodyContextObject busyBodyKey;
        

        HashMap map = new HashMap();

        public ImportFileMediator(UserContext userContext, Profile userProfile, IDesignSessionFactory designFactory, IDrawingSessionFactory drawingFactory, IBusyBodyContextObject busyBodyKey)
            : this(null, userContext, userProfile, designFactory, drawingFactory, busyBodyKey)
        {
        }

        public ImportFileMediator(IDesignSession rootSession, UserContext userContext, Profile userProfile, IDesignSessionFactory designFactory, IDrawingSessionFactory drawingFactory, IBusyBodyContextObject busyBodyKey)
        {
            this.rootSession = rootSession;
            this.userContext = userContext;
            this.userProfile = userProfile;
            this.designFactory = designFactory;
            this.drawingFactory = drawingFactory;
            this.busyBodyKey = busyBodyKey;
        }

        /// <summary>
        /// The backing session should held the RemoteFile until all information is loaded out.
        /// </summary>
        /// <returns></returns>
        public virtual IEngineeringSession importFile(RemoteFile remoteFile, ImportFileOperationOptions importFileOptions, Out outArg)
        {
            // A throwaway one-slot array lets the four-argument overload write its warning text,
            // which this overload then drops.
            string[] warningMessage = new string[1];
            return importFile(remoteFile, importFileOptions, outArg, warningMessage);            
        }

        /// <param name="warningMessage">a warning message to send back to the user if importing went poorly</param>
        public virtual IEngineeringSession importFile(RemoteFile remoteFile, ImportFileOperationOptions importFileOptions, Out outArg, String[] warningMessage)
        {
            // getFileExtension runs before the try, so a null remoteFile throws unwrapped. A null
            // sourceName yields a null extension, which throws at the first ToUpper inside the try
            // and becomes an ImportException.
            String fileExtension = getFileExtension(remoteFile.sourceName);            
            // One-slot out parameter that the design factory can fill with a non-fatal error; such
            // an error is logged and printed but does not stop the import.
            Exception[] outException = new Exception[1];
            // Only this default is written to the slot; nothing later in the method changes it.
            if(warningMessage != null) warningMessage[0] = "Messages"; // default is Messages

            try
            {
                int codeSource;
                IEngineeringSession importedSession = null;                                         

                // Import supported 3rd-party CAD files
                if ((fileExtension.ToUpper().Equals(("sat").ToUpper())) || (fileExtension.ToUpper().Equals(("igs").ToUpper())) || (fileExtension.ToUpper().Equals(("3dm").ToUpper())))// UPPER CASE:  EQUALS IGNORE CASE
                {
                    // Cleared before the call so that only an error from this call is logged.
                    outException[0] = null;
                    importedSession = designFactory.newImportedSession(userContext, userProfile, remoteFile, rootSession, importFileOptions, outArg, outException, busyBodyKey);
                    if (outException[0] != null)
                    {
                        ApplicationContext.logException(outException[0]);
                        Console.Error.WriteLine(outException[0].StackTrace);
                    }

                    // Sat and igs get distinct SessionType codes; 3dm is not assigned one here. A
                    // null session from the factory makes the assignment throw, which surfaces as
                    // ImportException.
                    if (fileExtension.ToUpper().Equals(("sat").ToUpper()))
                    {
                        importedSession.SessionType = 64;
                    }
                    else if (fileExtension.ToUpper().Equals(("igs").ToUpper()))
                    {
                        importedSession.SessionType = 8;
                    }
                }
                else if ((drawingFactory != null) && fileExtension.ToUpper().Equals(("cgm").ToUpper()))// UPPER CASE:  EQUALS IGNORE CASE
                {
                    importedSession = drawingFactory.newImportedSession(userContext, userProfile, remoteFile, outArg, busyBodyKey);

                    //There is no cgm file type currently defined for id, but we need an id to make repo send us back the right datatype
                    if (fileExtension.ToUpper().Equals(("cgm").ToUpper()))// UPPER CASE:  EQUALS IGNORE CASE
                    {
                        importedSession.SessionType = 16;
                    }
                }
                else if (drawingFactory != null &&
                    ((fileExtension.ToUpper().Equals(("dwg").ToUpper())) || (fileExtension.ToUpper().Equals(("dxf").ToUpper()))))// UPPER CASE:  EQUALS IGNORE CASE
                {
                    // Unlike cgm, dwg and dxf pass the import options to the drawing factory.
                    importedSession = drawingFactory.newImportedSession(userContext, userProfile, remoteFile, outArg, importFileOptions, busyBodyKey);

                    if (fileExtension.ToUpper().Equals(("dwg").ToUpper()))// UPPER CASE:  EQUALS IGNORE CASE
                    {
                        importedSession.SessionType = 11;
                    }
                    else if (fileExtension.ToUpper().Equals(("dxf").ToUpper()))// UPPER CASE:  EQUALS IGNORE CASE
                    {
                        importedSession.SessionType = 12;
                    }
                }
                else if ((fileExtension.ToUpper().Equals(("stp").ToUpper())) || (fileExtension.ToUpper().Equals(("step").ToUpper())) || (fileExtension.ToUpper().Equals(("stpz").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("sldprt").ToUpper())) ||(fileExtension.ToUpper().Equals(("sldasm").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("ipt").ToUpper())) || (fileExtension.ToUpper().Equals(("iam").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("prt").ToUpper())) || (fileExtension.ToUpper().Equals(("asm").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("xpr").ToUpper())) || (fileExtension.ToUpper().Equals(("xas").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("CATPart").ToUpper())) || (fileExtension.ToUpper().Equals(("CATProduct").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("x_t").ToUpper())) || (fileExtension.ToUpper().Equals(("x_b").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("xmt_txt").ToUpper())) || (fileExtension.ToUpper().Equals(("par").ToUpper())) ||
                        (fileExtension.ToUpper().Equals(("psm").ToUpper())) || ((remoteFile.sourceName.ToUpper().Contains(("prt").ToUpper())) || (remoteFile.sourceName.ToUpper().Contains(("asm").ToUpper())) ||
                        (remoteFile.sourceName.ToUpper().Contains(("xpr").ToUpper())) || (remoteFile.sourceName.ToUpper().Contains(("xas").ToUpper())))
                        && (int.TryParse(fileExtension, out codeSource )))// UPPER CASE:  EQUALS IGNORE CASE
                {
                    // This branch takes the fixed list of extensions, or any name whose extension
                    // parses as an int and whose full name contains PRT, ASM, XPR or XAS, because
                    // && binds tighter than ||. Example: bracket.asm.12 gives extension 12, which
                    // parses, and the name contains ASM, so it lands here; bracket.12 contains
                    // none of those and is rejected.
                    try
                    {
                        //Set the busy body
                        if (busyBodyKey != null)
                        {
                            // setup BusyBody
                            BusyBodyManager.start(busyBodyKey, new int[] {2, 73, 25});
                            // One step is consumed before the import and one after it; stop runs
                            // in finally so the indicator closes even when the factory throws.
                            BusyBodyManager.consume(busyBodyKey);
                        }

                        // Only an stp extension is inspected; step, stpz and the other names in
                        // this branch always go to the design factory.
                        if (isRenvonixNativeDrawing(remoteFile, fileExtension))
                        {
                            importedSession = drawingFactory.newImportedSession(userContext, userProfile, remoteFile, outArg, busyBodyKey);
                        }
                        else
                        {
                            outException[0] = null;
                            importedSession = designFactory.newImportedSession(userContext, userProfile, remoteFile, rootSession, importFileOptions, outArg, outException, busyBodyKey);
                            if (outException[0] != null)
                            {
                                ApplicationContext.logException(outException[0]);
                                Console.Error.WriteLine(outException[0].StackTrace);
                            }
                        }

                        //Consume all the busy body
                        if (busyBodyKey != null)
                        {
                            BusyBodyManager.consume(busyBodyKey);
                        }
                    }
                    finally
                    {
                        //Stop and close the busy body
                        if (busyBodyKey != null)
                        {
                            BusyBodyManager.stop(busyBodyKey);
                        }
                    }
                }
                else
                {
                    // Passes a resource ID, with isResourceID set to true; the catch below
                    // rethrows this same object.
                    throw new UnsupportedFormatException("DOM_UNSUPPORTE_FILE_FORMAT", true);
                }

                // This is the first time the AllVersions on the session are gonna be initialized
                refreshAllVersions(importedSession);

                // refreshAllVersions above ignores null, and a null session can arrive from the
                // 3dm or native paths, which assign no SessionType; the method then returns null.
                if (importedSession != null)
                {
                    // Each entry is a Pair whose second value is logged only when it is an
                    // Exception; the loop relies on nextElement moving the iterator forward.
                    ForwardIterator iteratorImport = importedSession.ConstituentsFailedLoading.start();
                    while (!iteratorImport.atEnd())
                    {
                        Object refPair = ((Pair)iteratorImport.nextElement()).second;
                        if (refPair is Exception)
                        {
                            ApplicationContext.logException((Exception)refPair);                            
                        }
                    }                    
                    // so the error window won't show up at the end of the session
                    importedSession.resetLoadingStatus();
                }
                return importedSession;
            }
            catch (Exception e)
            {
                // Every failure, including an unsupported format, prints its stack trace before it
                // is rethrown.
                Console.Error.WriteLine(e.StackTrace);
                // UnsupportedFormatException passes through as is; anything else, such as a null
                // extension or a throwing factory, is wrapped in ImportException.
                if (e is UnsupportedFormatException)
                {
                    throw e;
                }
                else
                {
                    throw new ImportException(e);
                }
            }
        }


        /// <summary>
        /// Wraps one name in an array for importImages and returns the single image, or null when
        /// nothing comes back; a load failure throws rather than returning null.
        /// </summary>
        public static SerializableImage importImage(String imageFileName)
        {
            String[] idArray = new String[1];
            idArray[0] = imageFileName;
            SerializableImage[] images = importImages(idArray);
            if ((images != null) && (images.Length > 0))
                return images[0];
            return null;
        }

        /// <summary>
        /// Loads each name into a SerializableImage in order. Because failOnFirstError is false,
        /// the check below is true, so the first failing name throws ERR_INVALID_IMAGE with that
        /// name and discards the images already loaded. The stack trace prints only at LogLevel 3
        /// or above. A null array throws at Length.
        /// </summary>
        public static SerializableImage[] importImages(String[] imageFileNames)
        {
            com.objectspace.jgl.Array images = new com.objectspace.jgl.Array();
            Boolean failOnFirstError = false;
            for (int i = 0; i < imageFileNames.Length; i++)
            {
                String imageFileName = imageFileNames[i];
                try
                {
                    SerializableImage serializableImage = new SerializableImage(imageFileName);
                    images.add(serializableImage);
                }
                catch (Exception e)
                {
                    if (ApplicationContext.Singleton.LogLevel >= 3)
                    {
                        Console.Error.WriteLine(e.StackTrace);
                    }
                    if (!failOnFirstError)
                    {
                        throw new UnsupportedFormatException("ERR_INVALID_IMAGE", imageFileName);
                    }
                }
            }

            // Results are copied into an array sized to the number loaded, so three good names
            // give a three-element array in input order.
            if (images.size() > 0)
            {
                SerializableImage[] retVal = new SerializableImage[images.size()];
                images.copyTo(retVal);
                return retVal;
            }

            // With nothing loaded, more than one name throws ERR_ALL_IMAGES_INVALID, while zero or
            // one name returns null.
            if (imageFileNames.Length > 1)
            {
                throw new UnsupportedFormatException("ERR_ALL_IMAGES_INVALID", true);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Helper method for calculating the file extension from a filename.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private String getFileExtension(String filename)
        {
            // Returns the text after the last dot, or null. Traces: part.sldprt gives sldprt; a
            // name with no dot, such as part, gives the whole name, since -1 becomes 0; part. and
            // an empty name give null, because the incremented index equals the length.
            String extension = null;
            if (filename != null)
            {
                int dot_index = filename.LastIndexOf(".");
                if (++dot_index != filename.Length)
                {
                    extension = filename.Substring(dot_index, filename.Length - dot_index);
                }
            }
            return extension;
        }

        private bool isRenvonixNativeDrawing(RemoteFile remoteFile, String fileExtension)
        {
            //for Submit(Get) STP file testing
            using (StreamReader inTest = new StreamReader(remoteFile.getFile().FullName))
            {
                String strLine = "";
                int testCount = 0;
                bool isFlagFileSchema = false;
                bool isDrawingWorkSpace = false;
                if (fileExtension.ToUpper().Equals(("stp").ToUpper()))// UPPER CASE:  EQUALS IGNORE CASE
                {
                    while (inTest.Peek() != -1)
                    {
                        testCount++;
                        strLine = inTest.ReadLine();
                        if (testCount < 50)
                        {
                            if (strLine.IndexOf("FILE_SCHEMA") != -1 && strLine.IndexOf("RENVONIX_SCHEMA") != -1)
                            {
                                isFlagFileSchema = true;
                            }
                            if (isFlagFileSchema)
                            {
                                // A DRAWINGWORKSPACE line seen before the schema line is not
                                // remembered, while one on the schema line itself counts, because
                                // the flag is set first.
                                if (strLine.IndexOf("DRAWINGWORKSPACE") != -1 && strLine.IndexOf("\\") == -1)
                                {
                                    isDrawingWorkSpace = true;
                                }
                            }
                        }
                        else
                        {
                            if (isFlagFileSchema == false)
                            {
                                break;
                            }
                            else
                            {
                                if (strLine.IndexOf("DRAWINGWORKSPACE") != -1 && strLine.IndexOf("\\") == -1)
                                {
                                    isDrawingWorkSpace = true;
                                }
                            }
                        }
                        if (isDrawingWorkSpace == true)
                        {
                            break;
                        }
                    }
                }
                return isDrawingWorkSpace;
            }
        }

        /// <summary>
        /// Walks sub-sessions depth first and calls updateAllVersions on each child before its
        /// parent, so a parent refreshes after its whole subtree; a null session is ignored.
        /// </summary>
        private void refreshAllVersions(IEngineeringSession session)
        {
            if (session != null)
            {
                ForwardIterator iVersions = session.AllVersions.start();
                while (!iVersions.atEnd())
                {
                    RepositoryVersionReference versionRef = ((RepositoryVersionReference)iVersions.get());
                    IEngineeringSession subSession = session.getSubSessionForVersion(versionRef);

                    if (subSession != null)
                    {
                        refreshAllVersions(subSession);
                    }

                    // advance is needed because get only reads the current element; without it the
                    // loop would not end.
                    iVersions.advance();
                }

                session.updateAllVersions();

            }
        }
    }
}
