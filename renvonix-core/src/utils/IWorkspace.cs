using System;

using com.renvonix.net;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IWorkspace.
	/// </summary>
	public interface IWorkspace : IRemote
	{
		/// <summary>
		/// The overload without arguments dumps all properties. The other dumps only targetNames.
		/// </summary>
		void dumpProperties ();
		void dumpProperties (com.objectspace.jgl.Array targetNames);
		object getProperty (string key);
		/// <summary>
		/// Compares two workspaces for equivalence rather than identity.
		/// </summary>
		bool isEquivalent (IWorkspace workspace);

		/// <summary>
		/// Retrieves the Profile for this Workspace.
		/// </summary>
		/// <returns>The Profile for this Workspace.</returns>
		Profile Properties { get; set; }
		System.Collections.IEnumerator PropertyKeys { get; }

		/// <summary>
		/// Writes the workspace to absoluteFilePath, with mesh data taken from the native mesh
		/// provider handle.
		/// </summary>
		void persist (string absoluteFilePath, IntPtr meshProviderHandle);

		void setProperty (string key, object value);
	}
}
