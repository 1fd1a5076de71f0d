namespace com.renvonix.executive.locale
{
	/// <summary>
	/// Summary description for LStringToken.
	/// </summary>
	public enum LStringToken {
		/// <summary>
		/// Each member selects which text of an interface item is wanted, so adding one adds a new
		/// kind of text.
		/// </summary>
		MenuText,
		PopupMenuText,
		ToolbarHint,
		StatusBarHint,
		RibbonButtonText,
		RibbonHintCaption,
		RibbonHintDescription
	}
}
