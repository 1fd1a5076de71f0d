/*
 * Numbers the product features a license can grant, each at a fixed value, and gives some of them
 * a second upper-case name that maps to the same number.
 */
namespace com.renvonix.executive.license
{
	/// <summary>
	/// Summary description for LicensedFeature.
	/// </summary>
	public enum LicensedFeature
	{
		/// <summary>
		/// Every value is written out, so reordering members does not change any number; they run 0
		/// through 34 without a gap.
		/// </summary>
		PhotoRender_Foundation = 0,
		PhotoRender_Industrial = 1,
		Drawings = 2,
		SheetMetal = 3,
		RepositoryView = 4,
		RepositoryCreate = 5,
		RenvonixElements = 6,
		PartLibrary_CADalog = 7,
		ALGORDesignCheck = 8,
		FreeMill = 9,
		SprutCAM = 10,
		VNMotion = 11,
		ModelPressPublisher = 12,
		RenvonixMotion = 13,
		AdvDrawings = 14,
		AdvPartModeling = 15,
		RenvonixDesignServer = 16,
		AllowWorkingOffline = 17,
		AdvImportExport = 18,
		NoAds = 19,
		DesignConfigs = 20,
		FullPublishing = 21,
		DataKitReader = 22,
		RenvonixCAM = 23,
		DirectEdit = 24,
		RenvonixVault = 25,
		RenvonixTranslate = 26,
		AdvancedSheetMetal1 = 27,
		AdvancedSheetMetal2 = 28,
		Native64Bit = 29,
		SurfacingBasic = 30,
		SurfacingAdvanced = 31,
		RenvonixDynamics = 32,
		AssemblyFeature = 33,
		GlobalParameters = 34,
		/// <summary>
		/// No member takes 35; ZensaNor is 36.
		/// </summary>
		ZensaNor = 36,

		// The same features under the names the admin code (LicenseFeatureAdapter) uses.
		PHOTORENDER_FOUNDATION = PhotoRender_Foundation,
		/// <summary>
		/// Each alias equals its target, so comparisons, casts and switches treat both names as one
		/// value, and a switch listing both names is rejected as a duplicate case; Enum.ToString on
		/// a shared value may return either name.
		/// </summary>
		PHOTORENDER_IND = PhotoRender_Industrial,
		DRAWINGS = Drawings,
		SHEET_METAL_OPTION = SheetMetal,
		DOM_REPOSITORY_VIEW_OPTION = RepositoryView,
		DOM_REPOSITORY_CREATION_OPTION = RepositoryCreate,
		ADVANCED_DRAWINGS = AdvDrawings,
		ADVANCED_PART_MODELING = AdvPartModeling,
		RENVONIX_SERVER_OPTION = RenvonixDesignServer,
		ADVANCED_IMPORTEXPORT_OPTION = AdvImportExport,
		STANDARD_ADVERTISEMENTS = NoAds,
		DESIGN_CONFIGURATION_OPTION = DesignConfigs,
		FULL_PUBLISHING_OPTION = FullPublishing,
		ADVANCED_DATASHARING_OPTION = DataKitReader,
		DIRECT_EDIT_OPTION = DirectEdit,
		ADVANCED_VAULT_OPTION = RenvonixVault,
		ADVANCED_TRANSLATION_OPTION = RenvonixTranslate,
		ADVANCED_SHEETMETAL_OPTION_1 = AdvancedSheetMetal1,
		ADVANCED_SHEETMETAL_OPTION_2 = AdvancedSheetMetal2,
		/// <summary>
		/// The leading underscore is needed because a C# identifier cannot start with a digit.
		/// </summary>
		_64_BIT_OPTION = Native64Bit,
		SURFACING_OPTION_1 = SurfacingBasic,
		SURFACING_OPTION_2 = SurfacingAdvanced,
		LARGE_ASSEMBLY_OPTION = AssemblyFeature,
		GLOBAL_PARAMETERS_OPTION = GlobalParameters
	}
}
