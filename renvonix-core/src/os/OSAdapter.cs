using System;
using System.IO;
using System.Runtime.InteropServices;

using com.renvonix.utils;

namespace com.renvonix.os
{
	/// <summary>
	/// Answers questions about the operating system the client runs on: version text,
	/// the logged-on user, GUI resource use, and the product's own temporary folder.
	/// </summary>
	public class OSAdapter
	{
		private const String TEMP_FOLDER = "Renvonix Design";
		private const int GR_GDIOBJECTS = 0;
		private const int GR_USEROBJECTS = 1;

		private static readonly OSAdapter singleton = new OSAdapter();
		private static int tempFileNumber;

		[DllImport("user32")]
		private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

		private OSAdapter()
		{
		}

		public static OSAdapter Singleton
		{
			get
			{
				return singleton;
			}
		}

		/// <summary>
		/// Operating system name and version, e.g. "Microsoft Windows NT 10.0.19045.0" or "Unix 6.8.0.0".
		/// </summary>
		public virtual String VersionText
		{
			get
			{
				return Environment.OSVersion.VersionString;
			}
		}

		/// <summary>
		/// The user this process runs as; the domain is the machine name for a local account.
		/// </summary>
		public virtual User LocalUser
		{
			get
			{
				return new User(Environment.UserDomainName, Environment.UserName);
			}
		}

		public virtual bool windowsNTOrLater()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT;
		}

		/// <summary>
		/// Fills counts[0] with the GDI objects and counts[1] with the USER objects this
		/// process holds. Throws where the system has no such counters.
		/// </summary>
		public virtual void getGuiResourceInUseCounts(long[] counts)
		{
			IntPtr process = System.Diagnostics.Process.GetCurrentProcess().Handle;
			counts[0] = GetGuiResources(process, GR_GDIOBJECTS);
			counts[1] = GetGuiResources(process, GR_USEROBJECTS);
		}

		/// <summary>
		/// The folder for this product's temporary files, ending in a separator. It holds
		/// nothing else: the launcher deletes every file in it when it starts.
		/// </summary>
		public static String TempPath
		{
			get
			{
				String path = Path.Combine(Path.GetTempPath(), TEMP_FOLDER) + Path.DirectorySeparatorChar;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Creates a new empty file named prefix + number + extension in directory
		/// (TempPath when null) and returns its full path.
		/// </summary>
		public static String getTempFileName(String directory, String prefix, String extension)
		{
			if (directory == null)
				directory = TempPath;
			lock (typeof(OSAdapter))
			{
				while (true)
				{
					String fileName = Path.Combine(directory, prefix + System.Diagnostics.Process.GetCurrentProcess().Id + "_" + (++tempFileNumber) + extension);
					try
					{
						new FileStream(fileName, FileMode.CreateNew).Close();
						return fileName;
					}
					catch (IOException)
					{
						if (!Directory.Exists(directory))
							throw;
					}
				}
			}
		}
	}
}
