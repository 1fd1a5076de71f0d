/*
 * Integer codes for file formats, with a separate 1000 range for part, assembly and drawing
 * documents. Codes are not in declaration order and have gaps. As C# constants they are copied
 * into calling assemblies at compile time, so a changed value needs those callers rebuilt.
 */
namespace com.renvonix.engineering {


/**
 * IFileFormatConstants.
 *
 * @version   V1.0 October 01, 1999
 */
public struct IFileFormatConstants {
	public const int RENVONIX = 1;
	public const int AP_203 = 2;
	public const int AP_214 = 3;
	/// <summary>
	/// Declared with the other AP codes but numbered 54, after the AutoCAD 2018 codes.
	/// </summary>
	public const int AP_242 = 54;
	public const int ACIS5_0 = 5;
	public const int IGES = 8;
	public const int STL = 9;
	public const int BOM = 10;
	public const int AUTOCAD2000DWG = 11;
	public const int AUTOCAD2000DXF = 12;
	public const int AUTOCAD14DWG = 13;
	public const int AUTOCAD14DXF = 14;
	public const int ACIS7_0 = 15;
	public const int CGM = 16;
	public const int ACISR10 = 17;
	public const int ACISR13 = 20;
	public const int ACISR14 = 21;
	public const int ACISR15 = 22;
	public const int ACISR16 = 23;
	/// <summary>
	/// ACISR17 through ACISR24 use 34 to 41, after ACISR16 at 23, while 24 to 33 belong to codes
	/// further down.
	/// </summary>
	public const int ACISR17 = 34;
	public const int ACISR18 = 35;
	public const int ACISR19 = 36;
	public const int ACISR20 = 37;
	public const int ACISR21 = 38;
	public const int ACISR22 = 39;
	public const int ACISR23 = 40;
	public const int ACISR24 = 41;
	public const int ACISR25 = 48;
	public const int ACISR26 = 49;
	public const int ACISR27 = 50;
	public const int ACISR28 = 51;
	public const int ACISR29 = 60;
	public const int ACISR30 = 61;
	public const int ACISR31 = 62;
	public const int ACISR32 = 63;
	public const int ACISR33 = 64;
	public const int AUTOCAD2004DWG = 24;
	public const int JPG = 25;
	public const int BMP = 26;
	public const int PNG = 27;
	public const int TIFF = 28;
	public const int GIF = 29;
	public const int EMF = 30;
	public const int AUTOCAD2004DXF = 31;
	public const int AUTOCAD2007DWG = 32;
	public const int AUTOCAD2007DXF = 33;
	public const int AUTOCAD2010DWG = 43;
	public const int AUTOCAD2010DXF = 44;
	public const int AUTOCAD2013DWG = 45;
	public const int AUTOCAD2013DXF = 46;
	public const int AUTOCAD2018DWG = 52;
	public const int AUTOCAD2018DXF = 53;
	public const int ZPR = 42;
	public const int BIP = 47;
	public const int PARASOLID = 55;
	public const int JT_81 = 56;
	public const int JT_95 = 57;
	public const int OBJ = 65;
	/// <summary>
	/// The code of the newest ACIS release.
	/// </summary>
	public const int CURRENT_ACIS_VERSION = ACISR33;
	public const int PART = 1001;
	public const int ASSEMBLY = 1002;
	public const int DRAWING = 1003;
        /// <summary>
        /// A plain 17, not a format code: ACISR17 is 34, and 17 as a format code is ACISR10.
        /// </summary>
        public const int ACISR17_VERSION = 17;
}

}
