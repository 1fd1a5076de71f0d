/*
 * Holds the annotation display settings (arrow heads, leader bend, fonts and colour, BOM callout
 * shape and size, datum arrows, intersection decorators and hole callout x format) and moves them
 * to and from a Profile of named keys. The constructor sets the defaults, and PrototypeDefaults
 * writes those defaults into a profile. The migrateToV methods patch older profiles so the newer
 * keys exist, and initialize then reads the keys back, passing current values as fallbacks. Clone,
 * Equals and the equal...Settings helpers copy or compare the resulting state. The key strings are
 * repeated literals, so a key renamed in one method must be renamed in the others.
 */
using System;
using Profile = com.renvonix.utils.Profile;
using ProductVersion = com.renvonix.utils.ProductVersion;
using FontDescription = com.renvonix.utils.FontDescription;
using ApplicationContext = com.renvonix.utils.ApplicationContext;
using VectorUV = com.renvonix.geometry.VectorUV;
namespace com.renvonix.engineering
{
	
	public sealed class AnnotationOptions : OptionsStructure, ICloneable
	{
		/// <summary>
		/// Profiles store these as their int codes, 0 and 1, and initialize casts any stored int
		/// back to this type without a range check.
		/// </summary>
		public enum HoleCalloutXFormat
		{
			LowerCaseX = 0,
			UpperCaseX = 1,
			Unknown = -1
		}
		/// <summary>
		/// Set-only: assigning a profile writes the defaults of a freshly built AnnotationOptions
		/// into it under the same keys initialize reads; the profile itself is not kept.
		/// </summary>
		public static Profile PrototypeDefaults
		{
			set
			{
				AnnotationOptions annotationOptions = new AnnotationOptions();
				// Annotation properties set in AnnotationOptions
				value.setValue("Annotation Arrow Length", annotationOptions.annotationArrowHead.Length);
				value.setValue("Annotation Arrow Style", annotationOptions.annotationArrowHead.ArrowStyle);
				// This exact key spelling is also used by initialize and migrateToV7, so it must
				// not be changed here alone.
				value.setValue("Aannotation Arrow Width", annotationOptions.annotationArrowHead.Width);
				value.setValue("Annotation Bent Leader", annotationOptions.annotationBentLeader);
				value.setValue("Annotation Font", annotationOptions.annotationFont);
				value.setValue("Annotation Font Color", annotationOptions.annotationFontColor);
				value.setValue("Bom Callout Font", annotationOptions.bomFont);
				value.setValue("Bom Callout Shape", annotationOptions.bomShape);
				value.setValue("Callout Diameter", annotationOptions.bomSize);
				// The style written is the int field, which the constructor sets to 16 to match
				// datumArrowHead's style, and the width written is datumArrowWidth.
				value.setValue("Datum Arrow Style", annotationOptions.datumArrowStyle);
				value.setValue("Datum Arrow Width", annotationOptions.datumArrowWidth);
				value.setValue("Datum Target Arrow Style", annotationOptions.datumTargetArrowStyle);
				value.setValue("Intersection Decorator Layer ID", annotationOptions.intersectionDecoratorLayerID);
				value.setValue("Intersection Decorator Shape", annotationOptions.intersectionDecoratorShape);
				// Stored as its int code, which is 0 for the LowerCaseX default.
				value.setValue("Hole Callout X Format", (int)annotationOptions.eHoleCalloutXFormat);
			}
			
		}
		/// <summary>
		/// initialize also copies this head's length and width into datumTargetArrowHead.
		/// </summary>
		public ArrowHead annotationArrowHead;
		public bool annotationBentLeader;
		public FontDescription annotationFont;
		public int annotationFontColor;
		public int bomShape;
		public double bomSize;
		public FontDescription bomFont;
		/// <summary>
		/// initialize rebuilds this head from datumArrowStyle and datumArrowWidth, so those two
		/// fields are what profiles hold for it.
		/// </summary>
		public ArrowHead datumArrowHead;
		public int datumArrowStyle;
		public double datumArrowWidth;
		public ArrowHead datumTargetArrowHead;
		public int datumTargetArrowStyle;
		public int intersectionDecoratorLayerID;
		public int intersectionDecoratorShape;
		public HoleCalloutXFormat eHoleCalloutXFormat;
		
		public AnnotationOptions()
		{
			// Default annotation options
			annotationArrowHead = new ArrowHead(AnnotationConstants.DEFAULT_ANNOTATION_ARROW_LENGTH, AnnotationConstants.DEFAULT_ANNOTATION_ARROW_WIDTH, 13);
			annotationBentLeader = true;
			annotationFont = AnnotationConstants.DEFAULT_ANNOTATION_FONT;
			annotationFontColor = AnnotationConstants.DEFAULT_ANNOTATION_FONT_COLOR;
			bomShape = AnnotationConstants.DEFAULT_BOM_CALLOUT_SHAPE;
			bomSize = AnnotationConstants.DEFAULT_BOM_CALLOUT_SIZE;
			bomFont = AnnotationConstants.DEFAULT_BOM_CALLOUT_FONT;
			// The datum head's length is the datum width, and its width is that value divided by
			// 0.866. For a datum width of 1.0 the head width is about 1.1547. initialize repeats
			// the same formula.
			datumArrowHead = new ArrowHead(AnnotationConstants.DEFAULT_DATUM_ARROW_WIDTH, AnnotationConstants.DEFAULT_DATUM_ARROW_WIDTH / 0.866, 16);
			// Kept equal to the style passed to datumArrowHead above; datumTargetArrowStyle is
			// paired with 21 in the same way below.
			datumArrowStyle = 16;
			datumArrowWidth = AnnotationConstants.DEFAULT_DATUM_ARROW_WIDTH;
			datumTargetArrowHead = new ArrowHead(AnnotationConstants.DEFAULT_ANNOTATION_ARROW_LENGTH, AnnotationConstants.DEFAULT_ANNOTATION_ARROW_WIDTH, 21);
			datumTargetArrowStyle = 21;
			intersectionDecoratorLayerID = 1;
			intersectionDecoratorShape = 3;
			eHoleCalloutXFormat = AnnotationOptions.HoleCalloutXFormat.LowerCaseX;
		}
		
		/// <summary>
		/// Rewrites a profile that uses the old arrow keys. This happens only when stepFileVersion
		/// is present and parses to a major version of 6 or lower with a minor version below 100;
		/// for example, major 6 and minor 50 is migrated, while major 7 or minor 100 leaves the
		/// profile unchanged. Any exception, including a failed version parse, is reported and ends
		/// the migration wherever it has reached.
		/// </summary>
		public static void  migrateToV7(Profile inputProfile)
		{
			try
			{
				System.String newStepVer = (System.String) inputProfile.getValue("stepFileVersion");
				ProductVersion stepVerVer = null;
				if (newStepVer != null)
				{
					stepVerVer = new ProductVersion(newStepVer);
				}
				// make sure that this is possible (can't be sure if it was there
				// to start with)
				if (stepVerVer != null && stepVerVer.MajorVersion <= 6 && stepVerVer.MinorVersion < 100)
				{
					// acquire from profile
					System.Object tempObj;
					tempObj = inputProfile.getValue("Arrow Style");
					int annotationArrowStyle = 0;
					// A missing value or one of another type leaves the default of 0, so a profile
					// without Arrow Style migrates with style 0.
					if (tempObj is System.Int32)
					{
						annotationArrowStyle = (System.Int32) tempObj;
					}
					tempObj = inputProfile.getValue("Arrow Length");
					double annotationArrowLength = 0d;
					if (tempObj is System.Double)
					{
						annotationArrowLength = (System.Double) tempObj;
					}
					tempObj = inputProfile.getValue("Arrow Width");
					double annotationArrowWidth = 0d;
					if (tempObj is System.Double)
					{
						annotationArrowWidth = (System.Double) tempObj;
					}
					// The datum width takes the old arrow length, not the old width: an Arrow
					// Length of 0.2 gives a Datum Arrow Width of 0.2.
					double datumArrowLength = annotationArrowLength;
					// Change the property names for Annotation arrow
					inputProfile.setValue("Annotation Arrow Length", annotationArrowLength);
					inputProfile.setValue("Annotation Arrow Style", annotationArrowStyle);
					inputProfile.setValue("Aannotation Arrow Width", annotationArrowWidth);
					
					// Add datum properties to the profile
					inputProfile.setValue("Datum Arrow Width", datumArrowLength);
					// The datum style is fixed at 8 here; it is not taken from the old profile or
					// from the constructor's 16.
					inputProfile.setValue("Datum Arrow Style", 8);
					
					// set the font and text size
					tempObj = inputProfile.getValue("Text Size");
					// Fonts are added only when Text Size is a double; otherwise these keys stay
					// absent and initialize keeps the constructor's fonts and colour.
					if (tempObj is System.Double)
					{
						double textSize = (System.Double)tempObj;
						// set the keys that are missing
						FontDescription annotationFont = new FontDescription(AnnotationConstants.DEFAULT_ANNOTATION_FONT);
						// Both fonts take the old text size as a float with Units 3 and keep the
						// other attributes of the default they were built from.
						annotationFont.Size = (float)textSize;
						annotationFont.Units = 3;
						inputProfile.setValue("Annotation Font", annotationFont);
						inputProfile.setValue("Annotation Font Color", AnnotationConstants.DEFAULT_ANNOTATION_FONT_COLOR);
						
						FontDescription calloutFont = new FontDescription(AnnotationConstants.DEFAULT_BOM_CALLOUT_FONT);
						calloutFont.Size = (float)textSize;
						calloutFont.Units = 3;
						inputProfile.setValue("Bom Callout Font", calloutFont);
					}
				}
			}
			catch (System.Exception e)
			{
				ApplicationContext.report(e);
			}
		}
		
		/// <summary>
		/// Adds the intersection decorator keys only when they are absent, using the constructor's
		/// defaults of 1 and 3. Existing values are kept, so running it again changes nothing.
		/// </summary>
		public static void  migrateToV13(Profile inputProfile)
		{
			if (inputProfile.getValue("Intersection Decorator Layer ID") == null)
			{
				inputProfile.setValue("Intersection Decorator Layer ID", 1);
			}
			if (inputProfile.getValue("Intersection Decorator Shape") == null)
			{
				inputProfile.setValue("Intersection Decorator Shape", 3);
			}
		}
		
		/// <summary>
		/// Follows the same pattern, filling a missing Annotation Font Color and Datum Target Arrow
		/// Style with the constructor defaults and leaving present values alone.
		/// </summary>
		public static void  migrateToV15(Profile inputProfile)
		{
			if (inputProfile.getValue("Annotation Font Color") == null)
			{
				inputProfile.setValue("Annotation Font Color", AnnotationConstants.DEFAULT_ANNOTATION_FONT_COLOR);
			}
			if (inputProfile.getValue("Datum Target Arrow Style") == null)
			{
				inputProfile.setValue("Datum Target Arrow Style", 21);
			}
		}
		
		/// <summary>
		/// Fills a missing hole callout format with LowerCaseX, stored as its int code 0.
		/// </summary>
		public static void  migrateToV24(Profile inputProfile)
		{
			if (inputProfile.getValue("Hole Callout X Format") == null)
			{
				inputProfile.setValue("Hole Callout X Format", (int)AnnotationOptions.HoleCalloutXFormat.LowerCaseX);
			}
		}
		
		/// <summary>
		/// Builds a default instance and then overwrites every field. The three arrow heads go
		/// through their own Clone, while the two fonts are assigned directly.
		/// </summary>
		public override Object Clone()
		{
			AnnotationOptions annotationOptions = new AnnotationOptions();
			annotationOptions.annotationArrowHead = (ArrowHead)this.annotationArrowHead.Clone();
			annotationOptions.annotationBentLeader = this.annotationBentLeader;
			annotationOptions.annotationFont = this.annotationFont;
			annotationOptions.annotationFontColor = this.annotationFontColor;
			annotationOptions.bomShape = this.bomShape;
			annotationOptions.bomSize = this.bomSize;
			annotationOptions.bomFont = this.bomFont;
			annotationOptions.datumArrowStyle = this.datumArrowStyle;
			annotationOptions.datumArrowWidth = this.datumArrowWidth;
			annotationOptions.datumArrowHead = (ArrowHead)this.datumArrowHead.Clone();
			annotationOptions.datumTargetArrowStyle = this.datumTargetArrowStyle;
			annotationOptions.datumTargetArrowHead = (ArrowHead)this.datumTargetArrowHead.Clone();
			annotationOptions.intersectionDecoratorLayerID = this.intersectionDecoratorLayerID;
			annotationOptions.intersectionDecoratorShape = this.intersectionDecoratorShape;
			annotationOptions.eHoleCalloutXFormat = this.eHoleCalloutXFormat;
			return annotationOptions;
		}
		
		/// <summary>
		/// Returns false for null or for any other type. Among the arrow heads, only
		/// annotationArrowHead is compared itself; the datum heads are compared through
		/// datumArrowStyle, datumArrowWidth and datumTargetArrowStyle. Doubles go through
		/// equalsDoubleValues, and fonts go through Object.Equals, so two null fonts count as
		/// equal.
		/// </summary>
		public override bool Equals(System.Object that)
		{
			if (!(that is AnnotationOptions))
			{
				return false;
			}
			AnnotationOptions options = (AnnotationOptions) that; 
			return (this.annotationArrowHead.Equals(options.annotationArrowHead) && 
				this.annotationBentLeader == options.annotationBentLeader && 
				System.Object.Equals(this.annotationFont, options.annotationFont) && 
				this.annotationFontColor == options.annotationFontColor && 
				this.bomShape == options.bomShape && 
				equalsDoubleValues(this.bomSize, options.bomSize) && 
				System.Object.Equals(this.bomFont, options.bomFont) && 
				this.datumArrowStyle == options.datumArrowStyle && 
				equalsDoubleValues(this.datumArrowWidth, options.datumArrowWidth) && 
				this.datumTargetArrowStyle == options.datumTargetArrowStyle && 
				this.intersectionDecoratorLayerID == options.intersectionDecoratorLayerID && 
				this.intersectionDecoratorShape == options.intersectionDecoratorShape && 
				this.eHoleCalloutXFormat == options.eHoleCalloutXFormat);
		}
		
		/// <summary> Tests this object to see if the callout fields are the same as
		/// their respective fields in that object.
		/// </summary>
		public  bool equalCalloutSettings(AnnotationOptions that)
		{
			// bomFont must be non-null here, because its Equals is called on it directly.
			return (this.bomFont.Equals(that.bomFont) && this.bomShape == that.bomShape && equalsDoubleValues(this.bomSize, that.bomSize));
		}
		
		/// <summary> Tests this object to see if the font fields are the same as
		/// their respective fields in that object.
		/// </summary>
		public  bool equalFontSettings(AnnotationOptions that)
		{
			// Besides being equal, the two fonts must differ in size by less than
			// UnitOptions.EPSILON, and this annotationFont must be non-null.
			return (this.annotationFont.Equals(that.annotationFont) && System.Math.Abs(this.annotationFont.Size - that.annotationFont.Size) < UnitOptions.EPSILON);
		}
		
		public  bool equalIntersectionDecoratorSettings(AnnotationOptions that)
		{
			// Compares only the layer ID and the shape, which are the two keys migrateToV13 adds.
			return (this.intersectionDecoratorLayerID == that.intersectionDecoratorLayerID && this.intersectionDecoratorShape == that.intersectionDecoratorShape);
		}
		
		
		/// <summary>
		/// Reads each setting from the profile and passes the current field value as the fallback,
		/// except for the annotation arrow, whose fallbacks are the constants. If any read throws,
		/// the exception is reported; fields read before that point keep their new values, and
		/// later fields stay as they were.
		/// </summary>
		public override void  initialize(Profile properties)
		{
			try
			{
				// Annotation arrow options
				double tempArrowLength = getWorkspacePropertyDoubleValue(properties, "Annotation Arrow Length", AnnotationConstants.DEFAULT_ANNOTATION_ARROW_LENGTH);
				int tempArrowStyle = getWorkspacePropertyIntValue(properties, "Annotation Arrow Style", 13);
				double tempArrowWidth = getWorkspacePropertyDoubleValue(properties, "Aannotation Arrow Width", AnnotationConstants.DEFAULT_ANNOTATION_ARROW_WIDTH);
				// The arrow length and width are kept in locals because datumTargetArrowHead
				// reuses them below.
				annotationArrowHead.Length = tempArrowLength;
				annotationArrowHead.Width = tempArrowWidth;
				annotationArrowHead.ArrowStyle = tempArrowStyle;
				annotationBentLeader = getWorkspacePropertyBooleanValue(properties, "Annotation Bent Leader", annotationBentLeader);
				annotationFont = getWorkspacePropertyFontDescriptionValue(properties, "Annotation Font", annotationFont);
				annotationFontColor = getWorkspacePropertyIntValue(properties, "Annotation Font Color", annotationFontColor);
				bomFont = getWorkspacePropertyFontDescriptionValue(properties, "Bom Callout Font", bomFont);
				bomShape = getWorkspacePropertyIntValue(properties, "Bom Callout Shape", bomShape);
				bomSize = getWorkspacePropertyDoubleValue(properties, "Callout Diameter", bomSize);
				datumArrowStyle = getWorkspacePropertyIntValue(properties, "Datum Arrow Style", datumArrowStyle);
				datumArrowWidth = getWorkspacePropertyDoubleValue(properties, "Datum Arrow Width", datumArrowWidth);
				// datumArrowWidth must be read before the datum head is rebuilt from it: a stored
				// width of 0.866 gives a head length of 0.866 and a head width of 1.0.
				datumArrowHead.Length = datumArrowWidth;
				datumArrowHead.Width = datumArrowWidth / 0.866;
				datumArrowHead.ArrowStyle = datumArrowStyle;
				datumTargetArrowStyle = getWorkspacePropertyIntValue(properties, "Datum Target Arrow Style", datumTargetArrowStyle);
				// The datum target head shares the annotation arrow's length and width and differs
				// only in style.
				datumTargetArrowHead.Length = tempArrowLength;
				datumTargetArrowHead.Width = tempArrowWidth;
				datumTargetArrowHead.ArrowStyle = datumTargetArrowStyle;
				intersectionDecoratorLayerID = getWorkspacePropertyIntValue(properties, "Intersection Decorator Layer ID", intersectionDecoratorLayerID);
				intersectionDecoratorShape = getWorkspacePropertyIntValue(properties, "Intersection Decorator Shape", intersectionDecoratorShape);
				int hcxf = getWorkspacePropertyIntValue(properties, "Hole Callout X Format", (int)AnnotationOptions.HoleCalloutXFormat.LowerCaseX);
				// The int is cast without a range check, so a stored 5 becomes an enum value with
				// no name, while -1 becomes Unknown.
				this.eHoleCalloutXFormat = (AnnotationOptions.HoleCalloutXFormat)hcxf;
			}
			catch (System.Exception e)
			{
				ApplicationContext.report(e);
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
