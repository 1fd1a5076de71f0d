using System;
using System.Windows.Forms;

namespace com.renvonix.executive.locale {
	/// <summary>
	/// The contract for objects that serve as GUI editors for the ResourceLookup of an ExecutiveLibrary.
	/// </summary>
	public interface IResourceEditor {
		/// <summary>
		/// This method is used by the executive to display the resource editor object in its resource browser
		/// window.
		/// </summary>
		Control ResourceEditorControl { get; }
		/// <param name="resourceID">The 'name' of the object for which this editor is generating resources.</param>
		object getResourceObject(String resourceID);
	}
}
