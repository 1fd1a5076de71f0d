using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using com.objectspace.jgl.serialization;

namespace com.renvonix.utils
{
	public sealed class FileHelper
	{
        /// <summary>
        /// Profiles are read and written through ProfileSerializationSurrogate (their map and
        /// prototype only), so it is registered with the selector the read and write methods use.
        /// </summary>
        static FileHelper()
        {
            ((SurrogateSelector) SerializationContext.getSingleton().getSerializationSurrogateManager().getSurrogateSelector()).AddSurrogate(
                typeof(Profile), new StreamingContext(StreamingContextStates.All), new ProfileSerializationSurrogate());
        }

        /// <summary>
        /// Specifies invalid file name characters. 
        /// </summary>
        public const string invalidFileNameCharacters = "\\ / : * ? \" < > |";

        /// <summary>
        /// Specifies invalid path characters.
        /// </summary>
        public const string invalidPathCharacters = "/ : * ? \" < > |";

        /// <summary>
        /// Specifies the current directory (".").
        /// </summary>
        public const string CURRENT_DIRECTORY = ".";

        /// <summary>
        /// Specifies the parent directory ("..").
        /// </summary>
        public const string PARENT_DIRECTORY = "..";

        /// <summary>
        /// Specifies a wildcard extension for all files ("*.*").
        /// </summary>
        public const string ALL_FILES_WILDCARD = "*.*";

        /// <summary>
        /// Specifies the directory separator string used in paths.
        /// </summary>
        public const string SEPARATOR = "\\";

        private const int BLOCK_SIZE = 10000;

        private const string CODED_OUT_SET = "%/:*?\"\\<>|";
		private const char CODE_CHARACTER = '%';

        static public bool canWriteToDir( DirectoryInfo dir )
        {
            try
            {
                FileInfo tempFile = new FileInfo( dir.FullName + "\\~~Renvonix~~Temp~~.~~~");
                try
                {
                    tempFile.Create().Close();
                    return true;
                }
                finally
                {
                    tempFile.Delete();
                }
            }
            catch( Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Clear the "archive" attribute on the given <code>file</code> or directory 
        /// </summary>
        /// <param name="file">
        /// A <code>File</code> that defines the path to the object whose
        /// archive attribute to clear.
        /// </param>
        static public void clearArchive( FileInfo file )
        {
            int attributes = ( int ) file.Attributes;
            attributes &= ~( int ) FileAttributes.Archive;
            file.Attributes = ( FileAttributes ) attributes;
        }

        static public void closeFile(FileStream file)
        {
            try 
			{
				if( file != null ) file.Close();
			}
			catch( Exception ) 
			{
				; // ignore any exceptions anyway
			}
        }

        /// <summary>
        /// Close a stream
        /// </summary>
        /// <param name="stream">The <code>Stream</code> to close</param>
        static public void closeStream(Stream stream)
        {
            try
            {
                if (stream != null) stream.Close();
            }
            catch( Exception ) 
			{
				; // ignore any exceptions anyway
			}
        }

        static public void closeStream(StreamWriter writer)
        {
            try 
			{
				if( writer != null ) writer.Close();
			}
			catch( Exception ) 
			{
				; // ignore any exceptions anyway
			}
        }

        /// <summary>
        /// Close a file stream.
        /// </summary>
        /// <param name="stream">The <code>FileStream</code> to close</param>
        static public void closeStream(FileStream stream)
        {
            try 
			{
				if( stream != null ) stream.Close();
			}
			catch( Exception ) 
			{
				; // ignore any exceptions anyway
			}
        }

        static public void closeStream(System.Xml.XmlWriter xmlWriter)
        {
            try
            {
                if (xmlWriter != null) xmlWriter.Close();
            }
            catch (Exception)
            {
                ; // ignore any exceptions anyway
            }
        }

        /// <summary>
        /// Close a binary stream.
        /// </summary>
        /// <param name="stream">The <code>BinaryReader</code> to close</param>
        static public void closeStream( BinaryReader stream )
        {
            try
            {
                if( stream != null ) stream.Close();
            }
            catch( Exception )
            {
                ; // ignore any exceptions anyway
            }
        }

        /// <summary>
        /// Close a binary stream.
        /// </summary>
        /// <param name="stream">The <code>BinaryWriter</code> to close</param>
        static public void closeStream( BinaryWriter stream )
        {
            try
            {
                if( stream != null ) stream.Close();
            }
            catch( Exception )
            {
                ; // ignore any exceptions anyway
            }
        }

        /// <summary>
        /// Copy a directory and all files in that directory to a new location.  This is not
        /// a "rename" but actual copy where the source directory remains after copying.
        /// </summary>
		/// <param name="oldPath">The path to copy</param>
        /// <param name="newPath">The path to copy to</param>
        static public void copyDirectoryTree(String oldPath, String newPath)
        {
            foreach (string element in Directory.GetFileSystemEntries(new DirectoryInfo(oldPath).FullName))
			{
				String name = Path.GetFileName(element);
				String oldFileName = oldPath + Path.DirectorySeparatorChar + name;
                String newFileName = newPath + Path.DirectorySeparatorChar + name;

                if (Directory.Exists(oldFileName))
                {
                    Directory.CreateDirectory(newFileName);
                    copyDirectoryTree(oldFileName, newFileName);
                }
                else
                    File.Copy(oldFileName, newFileName);
            }
        }

        static public void copyFile( FileInfo source, FileInfo destination )
        {
            copyFile( source.FullName, destination.FullName );
        }

        static public void copyFile(String sourcePath, String destinationPath)
        {
            if (sourcePath != null && sourcePath.Length > 0 && sourcePath != "" &&
                destinationPath != null && destinationPath.Length > 0 && destinationPath != "")
            File.Copy(sourcePath, destinationPath, true);
        }

        /// <summary>
        /// Copy the entire stream into the file.
        /// </summary>
        /// <param name="stream">The stream to read from</param>
        /// <param name="file">The file to write to</param>
        static public void copyFileFromStream(Stream stream, FileInfo file)
        {
            FileStream output = null;
            try
            {
                output = new FileStream(file.FullName, FileMode.Create);
                byte[] buf = new byte[BLOCK_SIZE];
                for( ; ; )
                {
                    int len = stream.Read( buf, 0, buf.Length );
                    if( len <= 0 ) break;
                    output.Write( buf, 0, len );
                }
            }
            catch (System.IO.EndOfStreamException)
            {
                ; // done
            }
            finally
            {
                closeStream( output );
            }
        }

        /// <summary>
        /// Copy the entire file into the stream.
        /// </summary>
        /// <param name="file">The file to read from</param>
        /// <param name="stream">The stream to write into</param>
        static public void copyFileToStream(FileInfo file, Stream stream)
        {
            FileStream input = null;
            try
            {
                input = new FileStream(file.FullName, FileMode.Open, FileAccess.Read);
                byte[] buf = new byte[BLOCK_SIZE];
                for(; ; )
                {
                    int len = input.Read(buf, 0, buf.Length);
                    if(len <= 0) break;
                    stream.Write(buf, 0, len);
                }
            }
            finally
            {
                closeStream( input );
            }
        }

        /// <summary>
        /// Copies file from C# to VB COM wrapper and commits the COM stream
        /// after copy.
        /// </summary>
        /// <param name="filePath">The file to read from</param>
		/// <param name="comStream">The COM stream to write into</param>
        static public void copyFileToIStream(string filePath, System.Runtime.InteropServices.ComTypes.IStream comStream)
        {
            if (File.Exists(filePath))
            {
                Byte[] binaryBuffer = new byte[BLOCK_SIZE];
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                BufferedStream input = new BufferedStream(fileStream);
                int read = 0;
                int remaining = (int)fileStream.Length;
                while (remaining > 0)
                {
                    read = input.Read(binaryBuffer, 0,
                        remaining < BLOCK_SIZE ? remaining : BLOCK_SIZE);
                    if (read == -1)
                        throw new System.IO.IOException();

                    comStream.Write(binaryBuffer, read, System.IntPtr.Zero);
					remaining -= read;
                }
                input.Close();
                fileStream.Close();
				comStream.Commit(0);
            }
        }

		/// <summary>
        /// Copies file from VB COM wrapper to C#, creating the file first.
        /// </summary>
		/// <param name="comStream">The COM stream to read from</param>
        /// <param name="filePath">The file to write to</param>
        static public void copyIStreamToFile(System.Runtime.InteropServices.ComTypes.IStream comStream, string filePath)
        {
			// Create the file
			System.IO.File.Open(filePath, FileMode.Create, FileAccess.Write, FileShare.None).Close();

			if (File.Exists(filePath))
            {
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                stat = new System.Runtime.InteropServices.ComTypes.STATSTG();
                comStream.Stat(out stat, 1); // Non-zero to avoid FREE for string
				int remaining = (int)stat.cbSize;

                Byte[] binaryBuffer = new byte[BLOCK_SIZE];
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite);
                BufferedStream output = new BufferedStream(fileStream);
                int read = 0;
				int size = Marshal.SizeOf(typeof(UInt64));
				IntPtr sizePointer = System.IntPtr.Zero;
				try
				{
					sizePointer = Marshal.AllocHGlobal(size);
					while (remaining > 0)
					{
						comStream.Read(binaryBuffer, (
							remaining < BLOCK_SIZE ?
							remaining : BLOCK_SIZE), sizePointer);
						read = (int)Marshal.ReadInt64(sizePointer);
						if (read == -1)
							throw new System.IO.IOException();

						output.Write(binaryBuffer, 0, read);
						remaining -= read;
					}
					output.Flush();
					fileStream.Flush();
					output.Close();
					fileStream.Close();
				}
				finally
				{
					if (sizePointer != System.IntPtr.Zero && System.IntPtr.Size > 0)
					{
						Marshal.FreeHGlobal(sizePointer);
						sizePointer = System.IntPtr.Zero;
					}
				}
            }
        }

        /// <summary>
        /// Copies MemoryStream from VB COM IStream wrapper to C#.
        /// </summary>
		/// <param name="comStream">The COM stream to read from</param>
        /// <param name="memoryStream">The memory stream to write into</param>
        static public void copyIStreamToMemoryStream(System.Runtime.InteropServices.ComTypes.IStream comStream, System.IO.MemoryStream memoryStream)
        {
            System.Runtime.InteropServices.ComTypes.STATSTG stat;
            stat = new System.Runtime.InteropServices.ComTypes.STATSTG();
            comStream.Stat(out stat, 1); // Non-zero to avoid FREE for string
            int remaining = (int)stat.cbSize;

            Byte[] binaryBuffer = new byte[BLOCK_SIZE];
            int read = 0;
            int size = Marshal.SizeOf(typeof(UInt64));
            IntPtr sizePointer = System.IntPtr.Zero;
            try
            {
                sizePointer = Marshal.AllocHGlobal(size);
                while (remaining > 0)
                {
                    comStream.Read(binaryBuffer, (
                        remaining < BLOCK_SIZE ?
                        remaining : BLOCK_SIZE), sizePointer);
                    read = (int)Marshal.ReadInt64(sizePointer);
                    if (read == -1)
                        throw new System.IO.IOException();

                    memoryStream.Write(binaryBuffer, 0, read);
                    remaining -= read;
                }
            }
            finally
            {
                if (sizePointer != System.IntPtr.Zero && System.IntPtr.Size > 0)
                {
                    Marshal.FreeHGlobal(sizePointer);
                    sizePointer = System.IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Return the original, unmasked string of a File Name.
        /// </summary>
        /// <param name="safeName">A File Name that was masked with encodeToSafeFileName()</param>
        /// <returns>An original, unsafe File Name</returns>
        static public string decodeFromSafeFileName(string safeName)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int ii = 0; ii < safeName.Length; ii++)
            {
                char c = safeName[ii];
                if (c != CODE_CHARACTER)
                {
                    buf.Append(c);
                    continue;
                }
                char code = (char)Convert.ToInt32(safeName.Substring(ii + 1, (ii + 5) - (ii + 1)), 16);
                buf.Append(code);
                ii += 4;
            }
            return (buf.ToString());
        }

        static public void deleteDirectoryTree( DirectoryInfo directory )
        {
            directory.Delete( true );
        }

        /// <summary>
        /// Return a hashed File Name that is safe to use.
        /// </summary>
        /// <param name="name">A File Name that may or may not have invalid file characters</param>
        /// <returns>a masked Name file name that can be used within Renvonix</returns>
        static public string encodeToSafeFileName(string name)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int ii = 0; ii < name.Length; ii++)
            {
                char c = name[ii];
                if (CODED_OUT_SET.IndexOf(c) == -1)
                {
                    buf.Append(c);
                    continue;
                }
                buf.Append(CODE_CHARACTER);
                string code = Convert.ToString((int)c, 16);
                for (int jj = 0; jj < (4 - code.Length); jj++)
                {
                    buf.Append('0');
                }
                buf.Append(code);
            }
            return (buf.ToString());
        }

        /// <summary>
        /// Is the "archive" attribute set on the given <code>file</code> or directory?
        /// </summary>
        /// <param name="file">
        /// A <code>File</code> that defines the path to the object whose
        /// archive attribute is checked.
        /// </param>
        static public bool isArchiveSet( FileInfo file )
        {
            return ( file.Attributes & FileAttributes.Archive ) != 0;
        }

        /// <summary>
        /// Find out if a file is locked by an external process.
        /// </summary>
        /// <param name="file">The file to check.</param>
        /// <returns>True if locked, false if not</returns>
        static public bool isFileLocked( FileInfo file )
        {
			try 
			{
				if( file.Exists )
				{
					FileAttributes before  = file.Attributes;
					bool readOnly = ( file.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly;
					// intentionally throw away return value
					file.Open( FileMode.Open, readOnly ? FileAccess.Read : FileAccess.ReadWrite ).Close();
				}
			}
			catch( System.IO.IOException )
			{
				return true;
			}
			return false;
        }

        /// <summary>
        /// Get the checksum for a file.
        /// </summary>
        /// <remarks>
        /// This is a "weak" check, suitable for quick checking of changed files in a directory scan. 
        /// </remarks>
        /// <param name="file">The file to check.</param>
        /// <returns>A long that represents the checksum of the file</returns>
        static public long getFileChecksum( FileInfo file )
		{
			FileStream  fs		= null;
			BufferedStream bs	= null;
			BinaryReader br		= null;
			MD5CryptoServiceProvider md5Provider = null;
			try
			{
				fs = file.OpenRead();
				bs = new BufferedStream( fs );
				br = new BinaryReader( bs );
				md5Provider = new MD5CryptoServiceProvider();
				md5Provider.Initialize();
				return BitConverter.ToInt64( md5Provider.ComputeHash( br.BaseStream ), 0 );
			}
			finally
			{
				closeStream( br );
				closeStream( bs );
				closeStream( fs );
				if( md5Provider != null )
				{
					md5Provider.Clear();
					md5Provider = null;
				}
			}
		}

        /// <summary>
		/// Get the checksum for a file.
		/// </summary>
		/// <remarks>
		/// This is a "weak" check, suitable for quick checking of changed files in a directory scan. 
		/// </remarks>
		/// <param name="filePath">The file to check.</param>
		/// <returns>A long that represents the checksum of the file</returns>
		static public long getFileChecksum( String filePath )
		{
			return getFileChecksum( new FileInfo( filePath ) );
		}

		static public void moveDirectoryTree(String oldPath, String newPath)
		{
			copyDirectoryTree( oldPath, newPath );
			removeDirectoryTree( oldPath );
		}

		static public void readFully(Stream fromStream, sbyte[] buffer)
		{
			for(int offset = 0; offset != buffer.Length; ) 
			{
				int read = global::SupportClass.ReadInput(fromStream, buffer, 
					offset, buffer.Length - offset);
				if (read == -1) 
					throw new System.IO.IOException("EOF");

				offset += read;
			}
		}

        static public object readObjectFromFile(FileStream fileStream, long[] checksumOut, SurrogateSelector surrogate)
        {
            BinaryFormatter bf = new BinaryFormatter();
			if (surrogate != null)
				bf.SurrogateSelector = surrogate;
			else
				bf.SurrogateSelector = com.objectspace.jgl.serialization.SerializationContext.getSingleton().getSerializationSurrogateManager().getSurrogateSelector();

            long startPosition = fileStream.Position;
            object retVal = bf.Deserialize(fileStream);
            if (checksumOut != null && checksumOut.Length == 1)
            {
                long endPosition = fileStream.Position;
                fileStream.Position = startPosition;
                MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                md5Provider.Initialize();
                checksumOut[0] = BitConverter.ToInt64(md5Provider.ComputeHash(fileStream), 0);
                fileStream.Position = endPosition;
            }
            return ( retVal );
        }

		/// <summary>
        /// Read a serialized object from a file, returning an MD5 checksum
        /// </summary>
        /// <param name="file">An open, readable FileInfo object</param>
		/// <param name="checksumOut">A 1 element array that will contain the checksum.  Its usage 
        /// is to allow the checksum to be returned in addition to the object</param>
        /// <returns>The object</returns>
        static public object readObjectFromFile(FileInfo file, long[] checksumOut)
        {
            return readObjectFromFile(file, checksumOut, null);
        }

        static public object readObjectFromFile(FileInfo file, long[] checksumOut, SurrogateSelector surrogateSelector)
        {
            FileStream fs = null;
            try
            {
                fs = file.OpenRead();
                return readObjectFromFile(fs, checksumOut, surrogateSelector);
            }
            finally
            {
                closeStream(fs);
            }
        }

        static public object readObjectFromFile( String filePath, long[] checksumOut )
        {
            return readObjectFromFile( new FileInfo( filePath ), checksumOut );
        }

        /// <summary>
        /// Read a serialized object from a file
        /// </summary>
        /// <param name="file">An open, readable FileInfo object</param>
        /// <returns>The object</returns>
        static public object readObjectFromFile(FileInfo file)
        {
            return readObjectFromFile(file, null, null);
        }

        static public object readObjectFromFile(FileInfo file, SurrogateSelector surrogateSelector)
        {
            return readObjectFromFile(file, null, surrogateSelector);
        }

        static public object readObjectFromFile(string filePath)
        {
            return readObjectFromFile(new FileInfo(filePath), null, null);
        }

        /// <summary>
        /// Remove a directory and all files in that directory
        /// </summary>
        /// <param name="directoryPath">The path of the directory to remove</param>
        static public void removeDirectoryTree(String directoryPath)
        {
            Directory.Delete(directoryPath, true);
        }

        static public long writeObjectToFile( Object obj, FileInfo file )
        {
            return writeObjectToFile(obj, file, null);
        }

        static public long writeObjectToFile(Object obj, FileStream fileStream)
        {
            return writeObjectToFile(obj, fileStream, null);
        }

        static public long writeObjectToFile(Object obj, FileStream fileStream, SurrogateSelector surrogateSelector)
        {
            BufferedStream bs = null;
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                if (surrogateSelector != null)
                    bf.SurrogateSelector = surrogateSelector;
                else
                    bf.SurrogateSelector = SerializationContext.getSingleton().getSerializationSurrogateManager().getSurrogateSelector();
                long startPosition = fileStream.Position;
                bf.Serialize(fileStream, obj);
                long endPosition = fileStream.Position;
                fileStream.Position = startPosition;

                MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                md5Provider.Initialize();
                long checksum = BitConverter.ToInt64(md5Provider.ComputeHash(fileStream), 0);
                fileStream.Position = endPosition;
                return checksum;
            }
            finally
            {
                closeStream(bs);
            }
        }

        static public long writeObjectToFile(Object obj, String filePath)
        {
            return writeObjectToFile(obj, filePath, null);
        }

        static public long writeObjectToFile(Object obj, String filePath, SurrogateSelector surrogateSelector)
        {
            return writeObjectToFile(obj, new FileInfo(filePath), surrogateSelector);
        }

        static public long writeObjectToFile(Object obj, FileInfo file, SurrogateSelector surrogateSelector)
        {
            FileStream fs = null;
            try
            {
                fs = file.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite);
                return writeObjectToFile(obj, fs, surrogateSelector);
            }
            finally
            {
                closeStream(fs);
            }
        }

        /// <summary>
        /// Validate a file name.  Throws an InvalidFileNameException if invalid.
        /// </summary>
        /// <param name="fileName">name to validate</param>
        static public void validateFileName( String fileName )
        {
            for( int ii = 0; ii < FileHelper.invalidFileNameCharacters.Length; ii += 2 )
            {
                char testChar = FileHelper.invalidFileNameCharacters[ii];
                if( fileName.IndexOf( testChar ) >= 0 )
                {
                    throw new InvalidFileNameException();
                }
            }
        }

        static public void validatePath( String path )
        {
            if( path.Length <= 0 )
            {
                throw new InvalidFileNameException();
            }
            int start = 0;
            int end = 0;
            int length = path.Length;
            bool first = true;
            while( start >= 0 )
            {
                start = path.IndexOf( SEPARATOR[ 0 ], start );
                if( ( first == true ) && ( start < 0 ) )
                {
                    start = 0;
                }
                first = false;
                if( start >= 0 )
                {
                    end = path.IndexOf( SEPARATOR[ 0 ], ( start + 1 ) );
                    if( end < 0 )
                    {
                        end = path.Length;
                    }
                    FileHelper.validateFileName( path.Substring( start + 1, end - ( start + 1 ) ) );
                    start = end;
                }
            }
        }

        /// <summary>
        /// Find the file extension for a given path
        /// </summary>
        /// <param name="fileName">String representation of full path</param>
        /// <returns>The located extension</returns>
        static public string getFileExtension(string fileName)
        {
            string extension = null;
            if (fileName != null)
            {
                int position = Convert.ToInt32( fileName.LastIndexOf( '.' ) );
                if( position >= 0 && ( ++position ) != fileName.Length )
                {
                    extension = fileName.Substring(position, fileName.Length - position);
                }
            }
            return extension;
        }

		static public void splitPath(String strFileFullName, out String strDir, out String strTitle, out String strExt)
		{
			strDir		= null;
			strTitle	= null;
			strExt		= null;
			if (strFileFullName == null)
				return;

			int nPos = strFileFullName.Length;
			while(nPos > 0)
			{
				char ch = strFileFullName[nPos-1];
				if (ch == '\\' || ch == '/' || ch == ':')
					break;
				nPos--;
			}
			strDir = strFileFullName.Substring(0, nPos);
			strTitle = strFileFullName.Substring(nPos); // Including the ext

			// now strip the ext (if any)
			if (strTitle != null)
			{
				int nLastDot = Convert.ToInt32(strTitle.LastIndexOf('.'));
				if (++nLastDot != strTitle.Length && nLastDot > 0)
				{
					// really ok .. did find dot
					strExt = strTitle.Substring(nLastDot-1, strTitle.Length-(nLastDot-1));
					strTitle = strTitle.Substring(0, nLastDot-1);
				}
			}
		}

        /// <summary>
        /// Open a file and read it all into a byte array
        /// </summary>
        /// <param name="filePath">String representation of full path</param>
        /// <returns>byte array - file read in</returns>
        static public sbyte[] fileToByteArray(String filePath)
        {
            return ubyteToByte(fileToUByteArray(filePath));
        }

        /// <summary>
        /// Open a file and read it all into a unsigned byte array
        /// </summary>
        /// <param name="filePath">String representation of full path</param>
        /// <returns>unsigned byte array - file read in</returns>
        static public byte[] fileToUByteArray(String filePath)
        {
            FileStream file = null;
            MemoryStream output = null;
            try
            {
                file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                byte[] buf = new byte[BLOCK_SIZE];
                int len = 0;
                output = new MemoryStream();
                do
                {
                    len = file.Read(buf, 0, BLOCK_SIZE);
                    if (len > 0)
                    {
                        output.Write(buf, 0, len);
                    }
                }
                while (len > 0);
                return output.ToArray();
            }
            finally
            {
                try
                {
                    if (file != null)
                        file.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Convert a ubyte array to a byte array
        /// </summary>
        /// <param name="ubytes">A ubyte array</param>
        /// <returns>a byte array</returns>
        static public sbyte[] ubyteToByte(byte[] ubytes)
        {
            sbyte[] bytes = new sbyte[ubytes.Length];
            Buffer.BlockCopy(ubytes, 0, bytes, 0, ubytes.Length);
            return bytes;
        }

        /// <summary>
        /// Convert a byte array to a ubyte array
        /// </summary>
        /// <param name="bytes">A byte array</param>
        /// <returns>an unsigned byte array</returns>
        static public byte[] byteToUbyte(sbyte[] bytes)
        {
            byte[] ubytes = new byte[bytes.Length];
            Buffer.BlockCopy(bytes, 0, ubytes, 0, bytes.Length);
            return ubytes;
        }

        /// <summary>
        /// Check an input string to make sure it does not indicate the "All Files" option
        /// </summary>
        /// <remarks>
        /// This simply removes the extra "|" character on the end of the string.  Since Renvonix
        /// always provides an "All Files" option for application settings related to a filter,
        /// removing the trailing OR character is the only thing that needs to be done
        /// </remarks>
        /// <param name="inputFilter">A filter string</param>
        /// <returns>The filter without a trailing "|"</returns>
        static public string ensureCorrectFilter(string inputFilter)
        {
            string retVal = inputFilter;
            if (inputFilter.EndsWith("|"))
            {
                retVal = retVal.Substring(0, retVal.Length - 1);
            }
            return retVal;
        }


        /// <summary>
        /// Delete the file at filepath
        /// </summary>
        /// <param name="filePath">the file to delete</param>
        static public void tryDelete(string filePath)
        {
            try
            {
                if (filePath != null && File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception) { }
        }
        
        static public void tryDelete(FileInfo file)
        {
            try
            {
                if (file != null && file.Exists)
                {
                    file.Delete();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Wait for access to a file until timeout
        /// </summary>
        /// <param name="file">file to wait for</param>
        /// <param name="timeout">timeout in milliseconds</param>
        static public bool waitForFileAccess(FileInfo file, long timeout = 30 * 1000)
        {
            bool isLocked = true;
            DateTime startTime = System.DateTime.Now;
            do
            {
                try
                {
                    file.Refresh();
                    if (file.Exists)
                    {
                        isLocked = isFileLocked(file);
                        if (!isLocked)
                            break;
                    }
                }
                catch( IOException )
                {
                }
                System.Threading.Thread.Sleep(1000);
                System.TimeSpan diffResult = System.DateTime.Now - startTime;
                if (diffResult.TotalMilliseconds > timeout)
                    break;
            }
            while (true);
            return (!isLocked);
        }

        //
        // see:  http://stackoverflow.com/questions/275689/how-to-get-relative-path-from-absolute-path
        //
        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// </summary>
        /// <param name="relativeTo">Contains the directory that defines the start of the relative path.</param>
        /// <param name="path">Contains the path that defines the endpoint of the relative path.</param>
        /// <returns>The relative path from the start directory to the end path.</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static String GetRelativePath( String relativeTo, String path )
        {
            if( !relativeTo.EndsWith( Path.DirectorySeparatorChar.ToString() ) &&
                !relativeTo.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) ) {
                relativeTo += Path.DirectorySeparatorChar;
            }
            var relativeToUri = new Uri( relativeTo );
            var pathUri = new Uri( path );
            string rval = Uri.UnescapeDataString( relativeToUri.MakeRelativeUri( pathUri ).ToString() )
                .Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );
            if( !rval.Contains( Path.DirectorySeparatorChar.ToString() ) ) {
                rval = string.Format( ".{0}{1}", Path.DirectorySeparatorChar, rval );
            }
            return rval;
        }

        public static bool IsSubPathOf( String subPath, String basePath )
        {
            var rval = GetRelativePath( basePath, subPath );
            return (
                rval != CURRENT_DIRECTORY &&
                rval != PARENT_DIRECTORY &&
                !rval.StartsWith( $"{PARENT_DIRECTORY}/" ) &&
                !rval.StartsWith( $"{PARENT_DIRECTORY}{SEPARATOR}" ) &&
                !Path.IsPathRooted( rval )
            );
        }
	}
}
