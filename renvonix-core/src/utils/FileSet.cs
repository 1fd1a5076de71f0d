using System;
using System.Collections;
using System.IO;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class FileSet
	{
		public virtual bool contains(System.IO.FileInfo file)
		{
			// Keys match put's lowercased full path, so case never affects the result.
			return fileSet.get( file.FullName.ToLower() ) != null;
		}

		public virtual bool contains(System.IO.DirectoryInfo file)
		{
			return fileSet.get( file.FullName.ToLower() ) != null;
		}

		public virtual IEnumerator elements()
		{
			// Copies into a new list, so later put calls do not change the returned enumeration.
			com.objectspace.jgl.Array temp = new com.objectspace.jgl.Array();
			IEnumerator e = fileSet.elements();
			while( e.MoveNext() == true ) 
            {
				string abs = ( string ) e.Current;
				// The kind is read from disk at enumeration time, so a path that is not currently
				// a directory, including one deleted since it was added, comes back as a FileInfo.
				if( Directory.Exists( abs ) ) 
				{
					temp.add( new DirectoryInfo( abs ) );
				} 
				else 
				{
					temp.add( new FileInfo( abs ) );
				}
			}
			return temp.elements();
		}

        public virtual void put( System.IO.FileInfo file )
        {
            fileSet.put( file.FullName.ToLower() );
        }

        public virtual void put( System.IO.DirectoryInfo dir )
        {
            fileSet.put( dir.FullName.ToLower() );
        }

		/// <summary>
		/// This is a set that holds all lower case file paths.  
		/// Each string will be the absolute path to a file or directory.
		/// </summary>
		/// <remarks>
		/// Your client should never modify this
		/// Different OS's have different rules for case-sensitivity.  
		/// We adhere to Windows rules and make ALL extensions match.
		/// This means that "Project.Part" is equivalent to "project.pART"
		/// </remarks>
		private readonly HashSet fileSet = new HashSet();
	}
}
