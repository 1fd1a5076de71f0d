/*
 * Each constructor resolves the path once through processPath. FullName therefore keeps the result
 * from construction and does not follow later changes of the preferred locale. processPath strips
 * any other known locale suffix, then prefers the localized file, then the generic one, then the
 * path as given.
 */
using System;
using System.IO;

namespace com.renvonix.executive.locale
{
	/// <summary> 
	/// Resolves file and folder references to their locale-specific versions.
	/// A localized file carries the preferred locale's three-letter code as a
	/// "_xxx" suffix before its extension; a localized folder carries it at the
	/// end of its name. When no localized version exists, the generic one is used.
	/// </summary>
	[Serializable]
	public class LocalizableFile
	{
		
		private FileInfo fLocal;
		
		
		public LocalizableFile(System.IO.DirectoryInfo dir, System.String fileName)
		{
			this.fLocal = new FileInfo(processPath(dir.FullName + "\\" + fileName));
		}

        public LocalizableFile(System.String filePath)
		{
			this.fLocal = new FileInfo(processPath(filePath));
		}

        public LocalizableFile(System.String dirPath, System.String fileName)
		{
			this.fLocal = new FileInfo(processPath(dirPath + "\\" + fileName));
		}
		
		public static bool isLocalizableFile(System.String filePath)
		{
			if (filePath == null)
				return false;
			System.String fileName = extractFileName(filePath);
			int dot = fileName.LastIndexOf("_");
			// For example, "notes_fra.txt" counts as localizable, but "my_file.txt" does not,
			// because "file" has four letters.
			return dot != - 1 && LocaleCode.lookupThreeLetterCode(fileName.Substring(dot + 1)) != null;
		}
		
		public System.String FullName
		{
			get
			{
				return fLocal.FullName;
			}
			
		}

        private static System.String extractFileName(System.String filePath)
		{
			bool hasExtension = Path.HasExtension(filePath);
			System.String name = Path.GetFileName(filePath);
			int pos = hasExtension ? name.LastIndexOf(".") : name.Length;
			// For example, "C:\d\help_fra.txt" gives "help_fra".
			return name.Substring(0, (pos) - (0));
		}
		
        private static System.String processPath(System.String filePath)
		{
			System.String local = "_" + Localizer.getPreferredLocale();
			
			if (Directory.Exists(filePath))
			{
				// The suffix is appended with no separator: with locale "deu", "C:\res" becomes
				// "C:\res_deu" if that folder exists.
				return Directory.Exists(filePath + local)?filePath + local:filePath;
			}
			
			System.String extension = Path.HasExtension(filePath)?Path.GetExtension(filePath):"";
			System.String fileName = extractFileName(filePath);
			
			if (!fileName.EndsWith(local))
			{
                int i = fileName.LastIndexOf("_");
                // With locale "deu", "help_fra" becomes "help" here, so "help_deu.txt" is tried
                // first, then "help.txt".
                if (i != -1 && LocaleCode.lookupThreeLetterCode(fileName.Substring(i + 1)) != null)
				{
					fileName = fileName.Substring(0, (i) - (0));
				}
			}
			
			System.String dirName = new FileInfo(filePath).DirectoryName;
			
			FileInfo local2 = new FileInfo(dirName + "\\" + fileName + local + extension);
			FileInfo global = new FileInfo(dirName + "\\" + fileName + extension);
			
			if (local2.Exists)
			{
				return local2.FullName;
			}
			else if (global.Exists)
			{
				return global.FullName;
			}
			else
			{
				// If neither file exists, the input path is returned unchanged, even if it names a
				// missing file.
				return filePath;
			}
		}
	}
}
