using com.renvonix.geometry;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Workspace for block contents copied to the clipboard, pasted relative to BasePoint.
	/// </summary>
	public interface IBlockClipboardWorkspace : IBlockWorkspace
	{
		/// <summary>
		/// If the clipboard is representing a single sketch from a given design member
		/// this will be the index of the sketch in the member stream.
		/// </summary>
		int ModelUnitsIndex { get; }
		int BaseObjectIndex { get; }
		PointUV BasePoint { get; }
		IBlockWorkspace SourceWorkspace { get; }
		/// <summary>
		/// Check this before pasting; the clipboard may hold no entities.
		/// </summary>
		bool hasEntitiesToPaste();
	}
}
