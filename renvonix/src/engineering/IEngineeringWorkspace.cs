/*
 * Declares the engineering workspace surface on top of IWorkspace and IDimensionStylesProvider. It
 * covers current and original repository versions, unit, annotation and hatch options, measurement
 * factories per quantity, dimension style merging, PDF publishing and editing, and a visitor hook.
 * Every PDF call except onPDFWizardClosed takes an automation hook object and a session identifier
 * first, then file paths and page geometry. They all return void, so publishToPDF and mergePDFs
 * take arrays such as fileIOError and error that the implementation can fill.
 */
using com.renvonix.net;
using System;

using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.admin;
using com.renvonix.repository;
using com.renvonix.design;

using com.renvonix.design.dimension;
using com.renvonix.geometry;




namespace com.renvonix.engineering {
/**
 * A IEngineeringWorkspace is a browsable, updatable user interface component that shows engineering data 
 * for a range of IElementalSymbols and allows update of the data.
 *
 * @version   V1.0 October 01, 1999
 */
public interface IEngineeringWorkspace : IWorkspace, IRemote, IDimensionStylesProvider

	
{
	/// <summary>
	/// Read-write, unlike OriginalVersion, which only has a getter.
	/// </summary>
	RepositoryVersionReference CurrentVersion{get; set;}
	HatchOptions HatchOptions {get;}

	/// <summary>
	/// One MeasurementFactory per quantity, with a separate one for dual distances.
	/// </summary>
	MeasurementFactory AngleFactory{get;}
	MeasurementFactory DistanceFactory{get;}
	MeasurementFactory DualDistanceFactory{get;}
	MeasurementFactory MassFactory{get;}
	MeasurementFactory VolumeFactory{get;}
	/// <summary>
	/// Returns a bool and also fills two out arrays, which C# requires the implementation to assign
	/// before returning, even when it returns true.
	/// </summary>
	bool canLockSave(out LockSaveRestriction[] restrictions, out string[] restrictionStrings);
	
	
	object VaultMetaObject{get;}
	AnnotationOptions AnnotationOptions {get;}
	UnitOptions UnitOptions {get;}
	double DefaultUnitConversionFactor {get;}
	int DefaultUnits {get;}
	string DefaultUnitString {get;}
	double DefaultTextSize {get;}
	int DistanceUnit {get;}
	/// <summary>
	/// Converts an equation string for the given parameter type and returns the converted text.
	/// </summary>
	string convertEquationFromV6ToPostV6(int paramType,string inputString);
	string Name {get;}
	RepositoryVersionReference OriginalVersion {get;}
	bool ShowReferenceNodes {get;}
	Sequence IncludedWorkspaces {get;}
	IBlockDefinition getBlockDefinitionForVersion(RepositoryVersionReference version,UserContext userContext);
	HashMap addDimensionStyles(OrderedMap addedDimensionStyles);
	void updateAllFormats();
	/// <summary>
	/// Returns nothing, so results come back through the maps the caller passes in.
	/// </summary>
	void separateConflictingDimStyles(OrderedMap candidateDimStyles, OrderedMap uniqueNameDimStyles, OrderedMap conflictingNameDimStyles, HashMap confilictingOldToNewDimStyleIds);
	void updateConstituentMap(ConstituentMap constituentMap);
/// <summary>
/// Camera setup is passed as position, target and up vector, plus clipping distances, field of
/// view, orthographic scale and screen ratio; the logo is placed by both its size and a left, top,
/// right, bottom box.
/// </summary>
void publishToPDF(object pAutomationHook,
		  String sessionIdentifier,
		  bool preview,
		  String PDFFilePath, 
		  bool overwrite,
		  com.objectspace.jgl.Array constituentFilePaths,
		  com.objectspace.jgl.Array additionalAttachFilePaths,
		  int[] physicalPropertiesIDs,
		  int[] designPropertiesIDs,
		  String logoImagePath,
		  int logoWidth,
		  int logoHeight,
		  int logoLeft,
		  int logoTop,
		  int logoRight,
		  int logoBottom,
		  bool publishLogoOnAllPages,
		  PDFPublishItem itemToBePublished,
		  bool isPerspective,
		  int backgroundTopColor,
		  int backgroundBottomColor,
		  PointXYZ cameraPosition,
		  PointXYZ targetPosition,
		  PointXYZ upVector,
		  double nearClippingPlaneDistanceFromCamera,
		  double farClippingPlaneDistanceFromCamera,
		  double fieldOfView,
		  double orthoScaleFactor,
		  double screenRatio,
		  Sequence savedViewNamesToBePublished,
		  Sequence savedViewNamesWithButtonsToBePublished,
		  bool isXpressUser, 
		  int[] fileIOError,
		  String[] publishingError,
		  com.objectspace.jgl.Array defectivePartList,
		  bool launchPDF,
		  bool sendForReview,
		  bool isLegacyDisplay );
void mergePDFs(
	object pAutomationHook,
	String sessionIdentifier,
	String[] pdfFilePaths,
	String outputFilePath,
	String[] error
	);

/// <summary>
/// Placement is a left, top, right, bottom box together with the page width and height; font and
/// color use System.Drawing types.
/// </summary>
void addTextFieldToPDF(
	object pAutomationHook,
  	String sessionIdentifier,
	String pdfFileName,
	int pageNumber, 
	int left,
	int top, 
	int right, 
	int bottom,
	int pageWidth, 
	int pageHeight,
	String text, 
	String textFieldName,
	String fieldToolTip,
	System.Drawing.Font textFont, 
	System.Drawing.Color textColor
	);

void addTitleAndFooterToPDFPage(
	object pAutomationHook,
  	String sessionIdentifier,
	String pdfFileName,
	int	pageNumber,
	int pageWidth,
	int pageHeight,
	String title,
	System.Drawing.Font titleFont, 
	System.Drawing.Color titleColor,
	int spaceForTitle,
	String footer,
	System.Drawing.Font footerFont, 
	System.Drawing.Color footerColor
	);

/// <summary>
/// The trailing image box defaults to zeros; C# copies such defaults into each call site when it is
/// compiled.
/// </summary>
void addNonScrollableText(
	object pAutomationHook,
  	String sessionIdentifier,
	String pdfFileName, 
	String logoImagePath,
	int logoWidth,
	int logoHeight,
	int logoLeft,
	int logoTop,
	int logoRight,
	int logoBottom, 
	String PDFPageTitle, 
	System.Drawing.Font PDFPageTitleFont, 
	System.Drawing.Color PDFPageTitleColor,
	String PDFFooter,
	System.Drawing.Font PDFFooterFont,
	System.Drawing.Color PDFFooterColor,
	int pageNumber,
	int left, 
	int top, 
	int pageWidth,
	int pageHeight,
	String text, 
	System.Drawing.Font textFont, 
	System.Drawing.Color textColor,
	int imageLeft = 0,
	int imageTop = 0,
	int imageRight = 0,
	int imageBottom = 0
);

/// <summary>
/// useAspect defaults to true when callers omit it.
/// </summary>
void publishImageToPDF(
	object pAutomationHook,
	String sessionIdentifier,
	String imageToBePublished, 
	String pdfPath,
	int pageWidth,
	int pageHeight,
	int imageWidth,
	int imageHeight,
	int left,
	int top,
	int right, 
	int bottom,
	int pageNumber,
	bool useAspect = true
);

void onPDFWizardClosed();
/// <summary>
/// Entry point for IFileCompatabilityVisitor; which visit overload runs depends on the static type
/// the implementation passes.
/// </summary>
void accept(IFileCompatabilityVisitor visitor);

void updatePropertiesIStream(Profile propertiesToUpdate,UserContext userContext, bool overwriteExisting);

}

}
