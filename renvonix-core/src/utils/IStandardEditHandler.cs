using System;

using com.renvonix.geometry;

using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IStandardEditHandler.
	/// </summary>
    public interface IStandardEditHandler
    {
        /// <summary>
        /// Copy objects from a collection. This should be the main construction method that will
        /// create all <see cref="Clipboard"/> objects.
        /// </summary>
        /// <param name="format">The <code>String</code> that will hold the assigned clipboard format.</param>
        /// <param name="collection">THe <code>Container</code> holding the objects to be copied.</param>
        /// <param name="basePoint">The <code>Point3D</code> target (if applicable), or <b>null</b> (i.e.- See <code>StandardEditHandler</code>).</param>
        /// <param name="baseObjectIndex">An <code>int</code> argument (typically an index into the passed collection parameter)
        ///	which signifies the base object to provide to the construction method of the <code>Clipboard</code>.</param>
        /// <returns>A <code>Container</code> of <code>Clipboards</code> (i.e.- typed
        /// <code>ClipboardObjectWrapper</code>s or <code>GraphicalClipboardObjectWrappers</code></returns>
        /// <returns>A <code>ClipboardObjectWrapper</code> to be used as the return value of <code>
        /// getCopyData</code>.</returns>
        object copyObjects(ref string format, Container collection, PointUV basePoint, int baseObjectIndex = 0);

        /// <summary>
        /// This should provide a list of types being copied and cut by this instance.
        /// </summary>
        /// <returns>An array of <code>Classes</code>.</returns>
        Type[] CutCopyTypes { get; }

        /// <summary>
        /// Cut objects from a collection. This should be the main construction method that will
        /// create all <see cref="Clipboard"/> objects.
        /// </summary>
        /// <param name="format">The <code>String</code> that will hold the assigned clipboard format.</param>
        /// <param name="collection">THe <code>Container</code> holding the objects to be copied.</param>
        /// <returns>A <code>Container</code> of <code>Clipboards</code> (i.e.- typed
        /// <code>ClipboardObjectWrapper</code>s or <code>GraphicalClipboardObjectWrappers</code></returns>
        /// <returns>A <code>ClipboardObjectWrapper</code> to be used as the return value of <code>
        /// getCopyData</code>.</returns>
        object cutObjects(string format, Container collection);

        /// <summary>
        /// Delete passed objects from <code>Container</code>.
        /// </summary>
        /// <param name="collection">The <code>Container</code> of objects.</param>
        void deleteObjects(Container collection);
        /// <summary>
        /// Same as deleteObjects(Container), but reports progress and cancellation through
        /// busyBodyContextObj. Callers that show a progress display during long deletions should
        /// use this overload. If the user cancels, objects already deleted may stay deleted,
        /// because the busy body only signals cancellation.
        /// </summary>
        void deleteObjects(Container collection, IBusyBodyContextObject busyBodyContextObj);

        /// <summary>
        /// This should provide a list of types that would be considered deletable by this instance.
        /// </summary>
        /// <returns>An array of <code>Classes</code>.</returns>
        System.Type[] DeleteTypes { get; }

        /// <summary>
        /// Ask if a given object is eligible for deletion.
        /// </summary>
        /// <param name="obj">The <code>Object</code> to assess.</param>
        /// <returns><b>true</b> if the object is eligible for deletion, else <b>false</b>.</returns>
        bool isDeletionValid(object obj);

        /// <summary>
        /// This should provide a list of Clipboard formats that are recognized by this instance.
        /// This list is what is provided to the <code>ClipboardExtender</code> class upon
        /// determination of what the current clipboard state is to find out what the user
        /// may be able to "paste".
        /// </summary>
        /// <returns>An array of <code>Strings</code> that contain clipboard format names.</returns>
        string[] PasteFormats { get; }

        /// <summary>
        /// Paste an arbitrary object to this instance.
        /// </summary>
        /// <param name="obj">The <code>Object</code> to paste, of a known type (what the
        /// collection returned by the method <code>getPasteFormats</code>). This
        /// <code>Object</code> is typically a kind of <code>ClipboardObjectWrapper</code></param>
        void pasteObject(object obj);

        /// <summary>
        /// Ask if an object of the given clipboard format can be pasted to this instance.
        /// </summary>
        /// <param name="format">The clipboard format of the object.</param>
        /// <param name="clipboardObject">The <code>Object</code> to assess.</param>
        /// <returns><b>true</b> if the object can be pasted, else <b>false</b>.</returns>
        bool canPasteObject(string format, object clipboardObject);
    }
}
