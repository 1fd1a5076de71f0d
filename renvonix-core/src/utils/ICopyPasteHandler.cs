using com.objectspace.jgl;

namespace com.renvonix.utils {

	/// <summary>
	/// Represents something that is aware of copy and paste behaviors.
	/// This is the smallest atom that should get Copy/Cut/Paste that then
	/// passes things up the hierarchy.
	/// </summary>
	public interface ICopyPasteHandler {

		/// <summary>
		/// Ask if casting this to <see cref="ICutCopyPasteProvider"/> is appropriate
		/// and able to return what is currently Copy-able.
		/// </summary>
		/// <returns>true if can cast to <see cref="ICutCopyPasteProvider"/></returns>
		bool canCut();

		/// <summary>
		/// Ask if casting this to <see cref="ICutCopyPasteProvider"/> is appropriate
		/// and able to return what is currently Cut-able.
		/// </summary>
		/// <returns>true if can cast to <see cref="ICutCopyPasteProvider"/></returns>
		bool canCopy();

		/// <summary>
		/// Ask if casting this to <see cref="ICutCopyPasteProvider"/> is appropriate
		/// and able to accept something Paste-able from the clipboard.
		/// </summary>
		/// <returns>true if can cast to <see cref="ICutCopyPasteProvider"/></returns>
		bool canPaste();

		/// <summary>
		/// Asks whether or not this instance would prefer the application's default behavior on Cut and Copy over its
		/// own (adapter) functionality.  This is useful in cases when the desired behavior is the exact behavior of the
		/// "stream mode" format which is pushed to the clipboard by default on all Cut and Copy operations.  If this is
		/// <b>true</b> it implies that the isntance does not have the ability to handle its own Cut and Copy operations
		/// in an acceptable manner, and then a checking of formats must occur in the
		/// <see cref="ICutCopyPasteProvider#pasteObjects">pasteObjects</see>
		/// method to eliminate the application's default format and advertise its own formats in order to be paste-able
		/// from itself.
		/// </summary>
		/// <returns><b>true</b> if the instance prefers default behavior for Cuts and Copies.</returns>
		bool canUseDefaultCutOrCopy();

		/// <summary>
		/// Asks whether or not this instance would prefer the application's default paste behavior over its
		/// own (adapter) functionality.  This is useful in cases when the desired behavior is the exact behavior of the
		/// "stream mode" format which is pushed to the clipboard by default on all Cut and Copy operations.  If this is
		/// <b>true</b> it implies that the isntance does not have the ability to handle its own Paste operations
		/// in an acceptable manner, and then a checking of formats must occur in the
		/// <see cref="ICutCopyPasteProvider#pasteObjects">pasteObjects</see>
		/// method to eliminate the application's default format and advertise its own formats.
		/// </summary>
		/// <returns><b>true</b> if the instance prefers default behavior for Pastes.</returns>
		bool canUseDefaultPaste();

		/// <summary>
		/// Get the clipboard data for this <see cref="ICopyPasteHandler"/>.  This
		/// method, when called on the appropriate object can be used with a
		/// <see cref="ClipboardExtender"/> to easily handle the copy or cut of
		/// a possibly large collection of objects.
		/// </summary>
		/// <param name="cutExisting">Whether or not to remove what is available to be Cut from existing context.</param>
		/// <returns>A <see cref="Pair"/> of <see cref="Boxed"/> clipboard data
		/// associated with a direct name-value mapping that can be called back.</returns>
		Pair getCopyData(bool cutExisting);

		/// <summary>
		/// Returns the clipboard format this handler produces or expects. It should be one of the
		/// formats that pasteObjects accepts, so data copied here can be pasted back. Where
		/// canUseDefaultCutOrCopy or canUseDefaultPaste is true, the format check in pasteObjects
		/// decides whether the application's default stream format is accepted or replaced by this
		/// handler's own. getCopyData, getPasteFormat and pasteObjects are only meaningful when the
		/// matching canCut, canCopy or canPaste query is true.
		/// </summary>
		string getPasteFormat();


		/// <summary>
		/// Paste objects from a clipboard into this instance.  In the case when the application clipboard is provided
		/// it is possible to eliminate unwanted formats if the instance prefers its own form of paste without having to
		/// touch the actual clipboard.  This is handled by assigning <b>null</b> as the actual Clipboard
		/// </summary>
		/// <param name="format">The format of the data in the object passed.</param>
		/// <param name="clipboardObject">The object, an Instance of <see cref="ClipboardDataObjectWrapper"/></param>
		void pasteObjects(string format, object clipboardObject);
	}
}
