/*
 * Loads a properties file as bytes, picks the text encoding from a leading byte-order mark,
 * decodes the bytes into one string and hands that string to the caller's predicate. Both read
 * methods first look for a locale-specific copy in the resources directory. Failing that,
 * readCustomPropertiesFile reads only the named file from the system files directory, while
 * readPropertiesFile starts from built-in default bytes and appends that file after them. Any
 * exception during loading or decoding goes to the problem reporter and the method returns without
 * calling the predicate, so the caller gets no text instead of an error.
 */
using System;
using System.IO;
using System.Text;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Implementation of IPropertiesDataProvider.
	/// </summary>
	public class PropertiesDataProvider: IPropertiesDataProvider
    {	
		public void readCustomPropertiesFile(String customFileName, com.objectspace.jgl.UnaryFunction predicate, System.String localFileBaseName = null)
		{
			BinaryReader reader = null;
			MemoryStream reader2 = null;

			try
			{
				byte[] localizedDataAsBytes = null;
                // find localized config file, if present
                if (localFileBaseName != null)
                {
                    try
                    {
                        string locale = com.renvonix.executive.locale.Localizer.getPreferredLocale();
                        // The localized file sits in the resources directory under the name
                        // locale, underscore, then localFileBaseName.
                        string path = ApplicationContext.ResourcesDirectoryPath + System.IO.Path.DirectorySeparatorChar
                            + locale + "_" + localFileBaseName;
						if (System.IO.File.Exists(path))
						{
							localizedDataAsBytes = System.IO.File.ReadAllBytes(path);
						}
                    }
                    catch (Exception)
                    {
                        // Any failure while finding or reading the localized copy is swallowed and
                        // treated as if no localized copy existed.
                        localizedDataAsBytes = null;
                    }
                }

                byte[] data = localizedDataAsBytes;
                // A localized copy takes priority, and the custom file is then not read at all. If
                // there is no localized copy and customFileName is null, data stays null.
                if (localizedDataAsBytes == null && customFileName != null)
                {
                    data = getInputStreamAsBytes(customFileName);
                }

				byte[] header = new byte[3];
				// Null data, or fewer than three bytes (including the empty array returned for a
				// missing file), makes BlockCopy throw. The outer catch then reports it and the
				// predicate is never called.
				Buffer.BlockCopy(data, 0, header, 0, 3);

				Encoding typeDetect = null;
				// Recognizes three byte-order marks: FF FE as UTF-16 little-endian, FE FF as
				// UTF-16 big-endian and EF BB BF as UTF-8. Any other start leaves typeDetect null,
				// and the reader then uses BinaryReader's default UTF-8 decoding.
				if (((header[0] == 0xFF) && (header[1] == 0xFE)) || ((header[0] == 0xFE) && (header[1] == 0xFF)) || ((header[0] == 0xEF) && (header[1] == 0xBB) && (header[2] == 0xBF)))
				{
					if ((header[0] == 0xFF) && (header[1] == 0xFE))
					{
						typeDetect = Encoding.Unicode;
					}
					else if ((header[0] == 0xFE) && (header[1] == 0xFF))
					{
						typeDetect = Encoding.BigEndianUnicode;
					}
					else if ((header[0] == 0xEF) && (header[1] == 0xBB) && (header[2] == 0xBF))
					{
						typeDetect = Encoding.UTF8;
					}
				}

				reader2 = new MemoryStream(data);

				if (typeDetect != null)
					reader = new BinaryReader(reader2, typeDetect);
				else
					reader = new BinaryReader(reader2);

				String fileString = null;
				char[] chars = new char[64000];
				reader2.Position = 0; 

				try
				{ 
					// Reads up to 64000 characters per call and appends each chunk. The loop ends
					// when ReadChars returns an empty array at the end of the stream, and if an
					// EndOfStreamException is thrown, the text gathered so far is kept.
					do
					{
						chars = reader.ReadChars(64000);
						if ((chars != null) && (chars.Length > 0))
						{
							if (fileString == null)
								fileString = new String(chars);
							else
								fileString += new String(chars);
						}
					} while ((chars != null) && (chars.Length > 0));
				}
				catch (System.IO.EndOfStreamException)
				{
				}

				// The whole decoded text goes to the predicate in a single call.
				predicate.execute(fileString);
				return;
			}
			catch (Exception ex)
			{
				ApplicationContext.Singleton.ProblemReporter.report(ex);
				return;
			}
			finally
			{
				// Closing the BinaryReader also closes the MemoryStream beneath it. The separate
				// close of reader2 covers the case where the reader was never created, and a
				// failure here is only logged.
				try
				{
					if (reader != null)
						reader.Close();
					if (reader2 != null)
						reader2.Close();
				}
				catch (Exception ex)
				{
					ApplicationContext.logException(ex);
				}
			}
		}

        /// <summary>
        /// Builds the path with a backslash separator and returns the file's bytes in a new array.
        /// A missing or unreadable file, or a null name, yields an empty array rather than null.
        /// </summary>
        public byte[] getInputStreamAsBytes(String customFileName)
        {
            byte[] systemFileAsBinary = null;
            int numBytes = 0;

            String fileName = ApplicationContext.SystemFilesDirectoryPath + "\\" + customFileName;
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    systemFileAsBinary = FileHelper.fileToUByteArray(fileName);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (systemFileAsBinary != null)
                    {
                        numBytes = systemFileAsBinary.Length;
                    }
                }
            }

            byte[] data = new byte[numBytes];

            if (systemFileAsBinary != null)
            {
                Buffer.BlockCopy(systemFileAsBinary, 0, data, 0, systemFileAsBinary.Length);
            }

            return data;
        }

		public void readPropertiesFile(byte[] defaultPropertiesDataAsBytes, String customFileName, com.objectspace.jgl.UnaryFunction predicate, System.String localFileBaseName = null)
		{
			BinaryReader reader = null;
			MemoryStream reader2 = null;

			try
			{
				byte[] localizedDataAsBytes = null;
				// find localized config file, if present
				if (localFileBaseName != null)
				{
					try
					{
						string locale = com.renvonix.executive.locale.Localizer.getPreferredLocale();
						string path = ApplicationContext.ResourcesDirectoryPath + System.IO.Path.DirectorySeparatorChar
							+ locale + "_" + localFileBaseName;
						if (System.IO.File.Exists(path))
						{
							localizedDataAsBytes = System.IO.File.ReadAllBytes(path);
						}
					}
					catch (Exception)
					{
						localizedDataAsBytes = null;
					}
				}

				// Localized bytes, when found, replace the default bytes as the base, and the
				// system-file copy of customFileName is appended after them. For example, a
				// 100-byte base and a 40-byte file give 140 bytes, with the file starting at
				// offset 100.
				byte[] data = getInputStreamAsBytes(localizedDataAsBytes ?? defaultPropertiesDataAsBytes, customFileName); 

				byte[] header = new byte[3];
				// Only the first three bytes of the combined buffer are examined, so the encoding
				// comes from the base data and the appended file is decoded the same way.
				Buffer.BlockCopy(data, 0, header, 0, 3);

				Encoding typeDetect = null;
				if (((header[0] == 0xFF) && (header[1] == 0xFE)) || ((header[0] == 0xFE) && (header[1] == 0xFF)) || ((header[0] == 0xEF) && (header[1] == 0xBB) && (header[2] == 0xBF)))
				{
					if ((header[0] == 0xFF) && (header[1] == 0xFE))
					{
						typeDetect = Encoding.Unicode;
					}
					else if ((header[0] == 0xFE) && (header[1] == 0xFF))
					{
						typeDetect = Encoding.BigEndianUnicode;
					}
					else if ((header[0] == 0xEF) && (header[1] == 0xBB) && (header[2] == 0xBF))
					{
						typeDetect = Encoding.UTF8;
					}
				}

				reader2 = new MemoryStream(data);

				if (typeDetect != null)
					reader = new BinaryReader(reader2, typeDetect);
				else
					reader = new BinaryReader(reader2);

				String fileString = null;
				char[] chars = new char[64000];
				reader2.Position = 0; 

				try
				{ 
					do
					{
						chars = reader.ReadChars(64000);
						if ((chars != null) && (chars.Length > 0))
						{
							if (fileString == null)
								fileString = new String(chars);
							else
								fileString += new String(chars);
						}
					} while ((chars != null) && (chars.Length > 0));
				}
				catch (System.IO.EndOfStreamException)
				{
				}

				predicate.execute(fileString);
				return;
			}
			catch (Exception ex)
			{
				ApplicationContext.Singleton.ProblemReporter.report(ex);
				return;
			}
			finally
			{
				try
				{
					if (reader != null)
						reader.Close();
					if (reader2 != null)
						reader2.Close();
				}
				catch (Exception ex)
				{
					ApplicationContext.logException(ex);
				}
			}
		}

        /// <param name="defaultPropertiesDataAsBytes">Data Buffer.</param>
        public byte[] getInputStreamAsBytes(byte[] defaultPropertiesDataAsBytes, String customFileName)
        {
            byte[] systemFileAsBinary = null;
            int numBytes = 0;
            String fileName = ApplicationContext.SystemFilesDirectoryPath + "\\" + customFileName;

            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    systemFileAsBinary = FileHelper.fileToUByteArray(fileName);
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (systemFileAsBinary != null)
                    {
                        numBytes = systemFileAsBinary.Length;
                    }
                }
            }

            byte[] data = new byte[defaultPropertiesDataAsBytes.Length + numBytes];
            Buffer.BlockCopy(defaultPropertiesDataAsBytes, 0, data, 0, defaultPropertiesDataAsBytes.Length);

            if (systemFileAsBinary != null)
            {
                Buffer.BlockCopy(systemFileAsBinary, 0, data, defaultPropertiesDataAsBytes.Length, systemFileAsBinary.Length);
            }

            return data;
        }
    }
}
