namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for SolidEngineeringConstants.
	/// </summary>
	public struct IEngineeringProfileKeys
	{
		//---------------------------------------------------------------
		// SOLID Engineering
		//---------------------------------------------------------------

		public const string ENGINEERING_KEY="Engineering";
		/// <summary>
		/// Profile paths are built by joining this prefix to a key name, for example giving the
		/// ENGINEERING_PROTOTYPE_PRESENT path.
		/// </summary>
		public const string ENGINEERING_PREFIX="Engineering\\";
	
	    /// <summary>
	    /// A full path already, so do not add ENGINEERING_PREFIX to it again.
	    /// </summary>
	    public const string ENGINEERING_PROTOTYPE_PRESENT="Engineering\\Prototype Present";
	

		public const string ENABLE_ADVANCED_RENDERING = "EnableAdvancedRendering";
		
		/// <summary>
		/// This key goes under ENGINEERING_PREFIX, and it holds TOOLBAR_IDS and TOOLBAR_BUTTONS_KEY
		/// for each custom toolbar.
		/// </summary>
		public const string CUSTOM_TOOLBAR_DEFINITIONS_KEY = "Custom Toolbar Definitions";
		//value for ENGINEERING_PREFIX + CUSTOM_TOOLBAR_DEFINITIONS
		
		public const string TOOLBAR_IDS = "Toolbar IDS"; //toolbar id's used to create custom toolbars
		/// <summary>
		/// The value is split on commas, so button names must not contain commas.
		/// </summary>
		public const string TOOLBAR_BUTTONS_KEY = "buttons";  //a comma delimited list of toolbar buttons to create on a custom toolbar
	}
}
