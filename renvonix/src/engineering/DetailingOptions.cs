/*
 * Holds drawing-detailing settings on top of the inherited hatch options and moves them between
 * fields and a string-keyed Profile. These settings cover automatic center lines, marks, pitch
 * circles and callouts, the hatch angle offset, detail, section and broken view styling, and view
 * scale notes. PrototypeDefaults writes a default for each detailing key into a profile.
 * migrateToV7 and migrateToV15 rewrite or fill keys in older profiles, and initialize reads the
 * keys back into fields. Clone and Equals copy and compare whole instances, while the three
 * equal...View methods compare only the fields one kind of view depends on.
 */
using com.renvonix.geometry;
using com.renvonix.utils;
using System;

namespace com.renvonix.engineering
{
	public class DetailingOptions : HatchOptions, System.ICloneable
	{
		/// <summary>
		/// Stored under the profile key "Show Bend Centers"; the next two fields map to "Show
		/// Center Lines" and "Show Center Marks" in the same way.
		/// </summary>
		public bool autoCreateBendCenters;
		public bool autoCreateCenterLines;
		public bool autoCreateCenterMarks;
		public bool autoCreateCosmeticThreads;
		public bool autoCreateHoleCallouts;
		public bool autoCreateExternalThreadCallouts;
		public bool autoProjectDesignDimensions;
		/// <summary>
		/// Stored under the profile key "Use Third Angle Projections".
		/// </summary>
		public bool useThirdAngleProjection;

		/// <summary>
		/// initialize rebuilds this bundle as a whole from the five "Center Marks" and "Center
		/// Lines" keys; the constructor and PrototypeDefaults both use style 2, size 1.0 and long
		/// dash 5.0.
		/// </summary>
		public CenterLineBundle centerLineBundle;

		/// <summary>
		/// Stored under "Offset Hatching Angles"; equalSectionView compares it together with
		/// hatchingAngleOffset.
		/// </summary>
		public bool autoOffsetHatchAngle;

		/// <summary>
		/// Profiles hold this offset as plain degrees (30.0 by default), and initialize turns it
		/// into an AngleUV with fromDegrees.
		/// </summary>
		public AngleUV hatchingAngleOffset;

		public FontDescription detailViewFont;
		public FontDescription detailViewAnnotationFont;

		/// <summary>
		/// initialize leaves this field unchanged, so it keeps the arrow built by the constructor;
		/// Clone shares this object rather than duplicating it.
		/// </summary>
		public ArrowHead detailViewArrow;

		public int detailViewLayerId;
		public string detailViewName;

		/// <summary>
		/// Integer style code compared in equalSectionView; migrateToV7 sets it to 2 in old
		/// profiles.
		/// </summary>
		public int sectionViewStyle;
		public FontDescription sectionViewFont;
		public FontDescription sectionViewAnnotationFont;
		public string sectionViewName;
		/// <summary>
		/// Stored under "Section View Layer ID".
		/// </summary>
		public int sectionLayerId;
		/// <summary>
		/// When true, equalSectionView ignores the three arrow sizes below; initialize falls back
		/// to true when the key is missing.
		/// </summary>
		public bool sectionArrowLinkedToFont;
		/// <summary>
		/// The constructor does not set the section arrow and transition values, so they stay at
		/// 0.0 until initialize, which falls back to 7.0, 3.5, 3.5, 1.0 and 10.0.
		/// </summary>
		public double sectionArrowLength;
		public double sectionArrowWidth;
		public double sectionArrowTail;
		public double sectionTransitionsWeight;
		public double sectionTransitionsLength;

		/// <summary>
		/// Both broken-view values are seeded as 2.54 and 7.62 in the constructor,
		/// PrototypeDefaults, migrateToV15 and initialize, so these four places must agree.
		/// </summary>
		public double brokenViewAnnotationOffset;
		public double brokenViewGapWidth;

		/// <summary>
		/// Stored under "Show Pitch Circle Diameters" and, unlike the other auto-create flags,
		/// defaults to true.
		/// </summary>
		public bool autoCreatePCDs;
		public int pcdRepresentationId;
		public int pcdLayerId;

		public bool showTangentCenterMarks;

		/// <summary>
		/// Stored under "Show Linear Pattern Centers"; the layer id below is stored under "Linear
		/// Pattern Centers ID".
		/// </summary>
		public bool autoCreateLinearPatternCenters;
		public bool rotateLinearPatternCenters;
		public int linearPatternCenterLayerId;

		public FontDescription viewScaleNoteFont;
		public string viewScaleNoteCaption;
		/// <summary>
		/// Compared with == in Equals and equalViewScaleNote, so a null separator compares without
		/// throwing.
		/// </summary>
		public string viewScaleNoteSeparator;

		/// <summary>
		/// The base constructor runs first, so inherited hatch settings exist before these
		/// defaults. Most values here mirror what PrototypeDefaults writes to a profile.
		/// </summary>
		public DetailingOptions() : base()
		{
			autoCreateBendCenters = false;
			autoCreateCenterLines = false;
			autoCreateCenterMarks = false;
			autoCreateCosmeticThreads = false;
			autoCreateHoleCallouts = false;
			autoCreateExternalThreadCallouts = false;
			autoProjectDesignDimensions = false;

			autoCreatePCDs = true;
			pcdRepresentationId = DetailingConstants.DEFAULT_PCD_REPRESENTATION_ID;
			pcdLayerId = DetailingConstants.DEFAULT_PCD_LAYER_ID;

			showTangentCenterMarks = false;

			autoCreateLinearPatternCenters = true;
			rotateLinearPatternCenters = true;
			linearPatternCenterLayerId = DetailingConstants.DEFAULT_LINEAR_PATTERN_CENTER_LAYER_ID;

			useThirdAngleProjection = DetailingConstants.DEFAULT_USE_THIRD_ANGLE_PROJECTIONS;

			// The arguments are style, angle, extension, gap, size and long dash, in the same
			// order initialize uses when it rebuilds the bundle.
			centerLineBundle = new CenterLineBundle(2, AngleUV.ZERO, DetailingConstants.DEFAULT_CENTER_LINES_EXTENSION, DetailingConstants.DEFAULT_CENTER_LINES_GAP, 1.0, 5.0);
			autoOffsetHatchAngle = true;
			// These are the same 30 degrees that PrototypeDefaults stores as the plain number
			// 30.0.
			hatchingAngleOffset = AngleUV.fromDegrees(30.0);

			detailViewFont = DetailingConstants.DEFAULT_DETAIL_VIEW_FONT;
			detailViewArrow = new ArrowHead(AnnotationConstants.DEFAULT_ANNOTATION_ARROW_LENGTH, AnnotationConstants.DEFAULT_ANNOTATION_ARROW_WIDTH, 13);
			detailViewLayerId = DetailingConstants.DEFAULT_DETAIL_VIEW_LAYER_ID;
			detailViewName = DetailingConstants.DEFAULT_DETAIL_VIEW_NAME;
			detailViewAnnotationFont = DetailingConstants.DEFAULT_DETAIL_VIEW_ANNOTATION_FONT;

			sectionViewStyle = DetailingConstants.DEFAULT_SECTION_VIEW_STYLE;
			sectionViewFont = DetailingConstants.DEFAULT_SECTION_VIEW_FONT;
			sectionViewAnnotationFont = DetailingConstants.DEFAULT_SECTION_VIEW_ANNOTATION_FONT;
			sectionViewName = DetailingConstants.DEFAULT_SECTION_VIEW_NAME;
			sectionLayerId = DetailingConstants.DEFAULT_SECTION_VIEW_LAYER_ID;

			brokenViewAnnotationOffset = 2.54;
			brokenViewGapWidth = 7.62;

			viewScaleNoteFont = DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_FONT;
			viewScaleNoteCaption = DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_CAPTION;
			viewScaleNoteSeparator = ":";
		}

		/// <summary>
		/// Reads the "stepFileVersion" string. For versions with MajorVersion at most 6 and
		/// MinorVersion below 100, it resets the section style, fonts and scale-note keys to
		/// current defaults and rescales "Hatching Scale". Any exception goes to
		/// ApplicationContext.report, including a non-string version value failing the cast, and
		/// keys already written stay written.
		/// </summary>
		public static void migrateToV7(Profile inputProfile)
		{
			try
			{
				object val = inputProfile.getValue("stepFileVersion");
				string versionId = (string)val;
				ProductVersion version = null;

				// A missing version key leaves version null, and the profile is then not touched.
				if (versionId != null)
				{
					version = new ProductVersion(versionId);
				}

				// Example: major 6, minor 5 migrates; major 7, minor 0 does not, and neither does
				// major 6 with minor 100 or more.
				if (version != null && version.MajorVersion <= 6 && version.MinorVersion < 100)
				{
					int num = 2;

					inputProfile.setValue("Section View Style", num);

					inputProfile.setValue("Section View Font", DetailingConstants.DEFAULT_SECTION_VIEW_FONT);
					inputProfile.setValue("Detail View Font", DetailingConstants.DEFAULT_DETAIL_VIEW_FONT);
					inputProfile.setValue("View Scale Note Font", DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_FONT);
					inputProfile.setValue("View Scale Note Caption", DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_CAPTION);
					inputProfile.setValue("View Scale Note Separator", ":");

					object sc = inputProfile.getValue("Hatching Scale");
					// A stored 25.4 becomes 1.0 and 50.8 becomes 2.0; a missing or non-double
					// value is replaced by 1.0.
					double scale = sc is double ? (double)sc / 25.4 : 1.0;
					inputProfile.setValue("Hatching Scale", scale);
				}
			}
			catch (Exception e)
			{
				ApplicationContext.report(e);
			}
		}

		/// <summary>
		/// Fills keys that older profiles lack so that a later initialize finds stored values. Each
		/// key is written only when getValue returns null, so existing settings are kept.
		/// </summary>
		public static void migrateToV15(Profile inputProfile)
		{
			// With no annotation font yet, the old "Detail View Font" value moves to the
			// annotation key and the view font is reset to the default; the section block below
			// does the same.
			if (inputProfile.getValue("Detail View Annotation Font") == null)
			{
				object val = inputProfile.getValue("Detail View Font");
				inputProfile.setValue("Detail View Annotation Font", val);
				inputProfile.setValue("Detail View Font", DetailingConstants.DEFAULT_DETAIL_VIEW_FONT);
			}

			if (inputProfile.getValue("Section View Annotation Font") == null)
			{
				object val = inputProfile.getValue("Section View Font");
				inputProfile.setValue("Section View Annotation Font", val);
				inputProfile.setValue("Section View Font", DetailingConstants.DEFAULT_SECTION_VIEW_FONT);
			}

			string key;

			// Each block below seeds one key with the same value that the constructor and
			// PrototypeDefaults use.
			key = "Broken View Annotation Offset";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, 2.54);
			}

			key = "Broken View Gap Width";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, 7.62);
			}

			key = "Show Pitch Circle Diameters";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, true);
			}

			key = "PCD Representation ID";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, DetailingConstants.DEFAULT_PCD_REPRESENTATION_ID);
			}

			key = "PCD Layer ID";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, DetailingConstants.DEFAULT_PCD_LAYER_ID);
			}

			key = "Show Tangent Center Marks";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, false);
			}

			object cp = inputProfile.getValue("Show Linear Pattern Centers");
			key = "Show Linear Pattern Centers";

			if (cp == null)
			{
				inputProfile.setValue(key, true);
			}

			key = "Rotate Linear Pattern Centers";
			inputProfile.getValue(key);

			if (cp == null)
			{
				inputProfile.setValue(key, true);
			}

			key = "Linear Pattern Centers ID";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, DetailingConstants.DEFAULT_LINEAR_PATTERN_CENTER_LAYER_ID);
			}

			key = "View Scale Note Font";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_FONT);
			}

			key = "View Scale Note Caption";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_CAPTION);
			}

			key = "View Scale Note Separator";

			if (inputProfile.getValue(key) == null)
			{
				inputProfile.setValue(key, ":");
			}
		}

		/// <summary>
		/// Write-only. Assigning a profile first lets HatchOptions seed its own keys, then a
		/// default is written for each detailing key. These key strings must match the ones
		/// initialize and the migrations use, or settings will not round-trip.
		/// </summary>
		public static Profile PrototypeDefaults
		{
			set
			{
				HatchOptions.PrototypeDefaults = value;

				value.setValue("Center Lines Extension", DetailingConstants.DEFAULT_CENTER_LINES_EXTENSION);
				value.setValue("Center Lines Gap", DetailingConstants.DEFAULT_CENTER_LINES_GAP);
				// Together with the extension and gap above, these are the values initialize
				// passes to the CenterLineBundle constructor.
				value.setValue("Center Marks Style", 2);
				value.setValue("Center Marks Size", 1.0);
				value.setValue("Center Lines Long Dash", 5.0);

				value.setValue("Show Bend Centers", false);
				value.setValue("Show Center Lines", false);
				value.setValue("Show Center Marks", false);
				value.setValue("Auto Create Cosmetic Threads", false);
				value.setValue("Auto Project Design Dimensions", false);
				value.setValue("Auto Create Hole Callouts", false);
				value.setValue("Auto Create External Thread Callouts", false);

				value.setValue("Show Pitch Circle Diameters", true);
				value.setValue("PCD Representation ID", DetailingConstants.DEFAULT_PCD_REPRESENTATION_ID);
				value.setValue("PCD Layer ID", DetailingConstants.DEFAULT_PCD_LAYER_ID);

				value.setValue("Show Tangent Center Marks", false);

				value.setValue("Show Linear Pattern Centers", true);
				value.setValue("Rotate Linear Pattern Centers", true);
				value.setValue("Linear Pattern Centers ID", DetailingConstants.DEFAULT_LINEAR_PATTERN_CENTER_LAYER_ID);

				value.setValue("Offset Hatching Angles", true);
				// Stored in degrees; initialize converts the value with AngleUV.fromDegrees.
				value.setValue("Hatching Angle Offset", 30.0);

				value.setValue("Detail View Layer ID", DetailingConstants.DEFAULT_DETAIL_VIEW_LAYER_ID);
				value.setValue("Detail View Font", DetailingConstants.DEFAULT_DETAIL_VIEW_FONT);
				value.setValue("Detail View Name", DetailingConstants.DEFAULT_DETAIL_VIEW_NAME);
				value.setValue("Detail View Annotation Font", DetailingConstants.DEFAULT_DETAIL_VIEW_ANNOTATION_FONT);

				value.setValue("Section View Style", DetailingConstants.DEFAULT_SECTION_VIEW_STYLE);
				value.setValue("Section View Font", DetailingConstants.DEFAULT_SECTION_VIEW_FONT);
				value.setValue("Section View Annotation Font", DetailingConstants.DEFAULT_SECTION_VIEW_ANNOTATION_FONT);
				value.setValue("Section View Name", DetailingConstants.DEFAULT_SECTION_VIEW_NAME);
				value.setValue("Section View Layer ID", DetailingConstants.DEFAULT_SECTION_VIEW_LAYER_ID);
				// The section arrow and transition defaults here match the literal fallbacks in
				// initialize.
				value.setValue("Section View Arrow Linked To Font", true);
				value.setValue("Section View Arrow Length", 7.0);
				value.setValue("Section View Arrow Width", 3.5);
				value.setValue("Section View Arrow Tail", 3.5);
				value.setValue("Section View Transitions Weight", 1.0);
				value.setValue("Section View Transitions Length", 10.0);

				value.setValue("Use Third Angle Projections", DetailingConstants.DEFAULT_USE_THIRD_ANGLE_PROJECTIONS);

				value.setValue("Broken View Annotation Offset", 2.54);
				value.setValue("Broken View Gap Width", 7.62);

				value.setValue("View Scale Note Font", DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_FONT);
				value.setValue("View Scale Note Caption", DetailingConstants.DEFAULT_VIEW_SCALE_NOTE_CAPTION);
				value.setValue("View Scale Note Separator", ":");
			}
		}

		/// <summary>
		/// Fonts, the hatch and the center-line bundle are duplicated so edits to the clone do not
		/// reach this instance. detailViewArrow and hatchingAngleOffset are
		/// assigned as they are, so the clone shares those objects with this one.
		/// </summary>
		public override object Clone()
		{
			// The default constructor runs first, then the initializer overwrites each listed
			// field. Strings are immutable, so sharing them keeps the copies independent. The
			// hatch cast requires hatch.Clone to return a Hatch.
			return new DetailingOptions
			{
				autoCreateBendCenters = autoCreateBendCenters,
				autoCreateCenterLines = autoCreateCenterLines,
				autoCreateCenterMarks = autoCreateCenterMarks,
				autoCreateCosmeticThreads = autoCreateCosmeticThreads,
				autoCreateHoleCallouts = autoCreateHoleCallouts,
				autoCreateExternalThreadCallouts = autoCreateExternalThreadCallouts,
				autoProjectDesignDimensions = autoProjectDesignDimensions,

				autoCreatePCDs = autoCreatePCDs,
				pcdRepresentationId = pcdRepresentationId,
				pcdLayerId = pcdLayerId,

				showTangentCenterMarks = showTangentCenterMarks,

				autoCreateLinearPatternCenters = autoCreateLinearPatternCenters,
				rotateLinearPatternCenters = rotateLinearPatternCenters,
				linearPatternCenterLayerId = linearPatternCenterLayerId,

				centerLineBundle = centerLineBundle.copy(),
				hatch = (Hatch)hatch.Clone(),
				autoOffsetHatchAngle = autoOffsetHatchAngle,
				hatchingAngleOffset = hatchingAngleOffset,

				detailViewArrow = detailViewArrow,
				detailViewLayerId = detailViewLayerId,
				detailViewFont = new FontDescription(detailViewFont),
				detailViewName = detailViewName,
				detailViewAnnotationFont = new FontDescription(detailViewAnnotationFont),

				sectionViewFont = new FontDescription(sectionViewFont),
				sectionViewAnnotationFont = new FontDescription(sectionViewAnnotationFont),
				sectionViewName = sectionViewName,
				sectionViewStyle = sectionViewStyle,
				sectionLayerId = sectionLayerId,
				sectionArrowLinkedToFont = sectionArrowLinkedToFont,
				sectionArrowLength = sectionArrowLength,
				sectionArrowWidth = sectionArrowWidth,
				sectionArrowTail = sectionArrowTail,
				sectionTransitionsWeight = sectionTransitionsWeight,
				sectionTransitionsLength = sectionTransitionsLength,

				useThirdAngleProjection = useThirdAngleProjection,

				brokenViewAnnotationOffset = brokenViewAnnotationOffset,
				brokenViewGapWidth = brokenViewGapWidth,

				viewScaleNoteFont = new FontDescription(viewScaleNoteFont),
				viewScaleNoteCaption = viewScaleNoteCaption,
				viewScaleNoteSeparator = viewScaleNoteSeparator,
			};
		}

		/// <summary>
		/// Compares every field, including the inherited hatch, and the &amp;&amp; chain stops at
		/// the first mismatch. The argument's fonts, names, bundle, hatch, angle and arrow must be
		/// non-null because their own Equals is called on them, while caption and separator use ==
		/// and accept null.
		/// </summary>
		public override bool Equals(object that)
		{
			// Null and unrelated types return false; subclasses of DetailingOptions pass this
			// test.
			if (!(that is DetailingOptions))
			{
				return false;
			}

			DetailingOptions options = (DetailingOptions)that;

			bool compatible =
			(
				options.autoCreateBendCenters == autoCreateBendCenters &&
				options.autoCreateCenterLines == autoCreateCenterLines &&
				options.autoCreateCenterMarks == autoCreateCenterMarks &&
				options.autoCreateCosmeticThreads == autoCreateCosmeticThreads &&
				options.autoCreateHoleCallouts == autoCreateHoleCallouts &&
				options.autoCreateExternalThreadCallouts == autoCreateExternalThreadCallouts &&
				options.autoProjectDesignDimensions == autoProjectDesignDimensions &&

				options.autoCreatePCDs == autoCreatePCDs &&
				options.pcdRepresentationId == pcdRepresentationId &&
				options.pcdLayerId == pcdLayerId &&

				options.showTangentCenterMarks == showTangentCenterMarks &&

				options.autoCreateLinearPatternCenters == autoCreateLinearPatternCenters &&
				options.rotateLinearPatternCenters == rotateLinearPatternCenters &&
				options.linearPatternCenterLayerId == linearPatternCenterLayerId &&

				options.centerLineBundle.equals(centerLineBundle) &&
				options.hatch.Equals(hatch) &&
				options.autoOffsetHatchAngle == autoOffsetHatchAngle &&
				options.hatchingAngleOffset.Equals(hatchingAngleOffset) &&

				options.detailViewFont.Equals(detailViewFont) &&
				options.detailViewAnnotationFont.Equals(detailViewAnnotationFont) &&
				options.detailViewArrow.Equals(detailViewArrow) &&
				options.detailViewLayerId == detailViewLayerId &&
				options.detailViewName.Equals(detailViewName) &&

				options.sectionViewFont.Equals(sectionViewFont) &&
				options.sectionViewAnnotationFont.Equals(sectionViewAnnotationFont) &&
				options.sectionViewName.Equals(sectionViewName) &&
				options.sectionViewStyle == sectionViewStyle &&
				options.sectionLayerId == sectionLayerId &&
				options.sectionArrowLinkedToFont == sectionArrowLinkedToFont &&
				options.sectionArrowLength == sectionArrowLength &&
				options.sectionArrowWidth == sectionArrowWidth &&
				options.sectionArrowTail == sectionArrowTail &&
				options.sectionTransitionsWeight == sectionTransitionsWeight &&
				options.sectionTransitionsLength == sectionTransitionsLength &&

				options.useThirdAngleProjection == useThirdAngleProjection &&

				options.brokenViewAnnotationOffset == brokenViewAnnotationOffset &&
				options.brokenViewGapWidth == brokenViewGapWidth &&

				options.viewScaleNoteFont.Equals(viewScaleNoteFont) &&
				options.viewScaleNoteCaption == viewScaleNoteCaption &&
				options.viewScaleNoteSeparator == viewScaleNoteSeparator
			);

			return compatible;
		}

		/// <summary>
		/// Checks only the fields that affect section views and returns false at the first
		/// difference. Unlike Equals, it compares the hatch with isEquivalentTo instead of Equals.
		/// </summary>
		public virtual bool equalSectionView(DetailingOptions that)
		{
			if (!sectionViewFont.Equals(that.sectionViewFont))
			{
				return false;
			}

			if (!sectionViewAnnotationFont.Equals(that.sectionViewAnnotationFont))
			{
				return false;
			}

			if (!sectionViewName.Equals(that.sectionViewName))
			{
				return false;
			}

			if (sectionViewStyle != that.sectionViewStyle)
			{
				return false;
			}

			if (autoOffsetHatchAngle != that.autoOffsetHatchAngle)
			{
				return false;
			}

			if (!hatchingAngleOffset.Equals(that.hatchingAngleOffset))
			{
				return false;
			}

			if (!hatch.isEquivalentTo(that.hatch))
			{
				return false;
			}

			if (sectionLayerId != that.sectionLayerId)
			{
				return false;
			}

			if (sectionArrowLinkedToFont != that.sectionArrowLinkedToFont)
			{
				return false;
			}

			// Arrow sizes count only when the arrow is not linked to the font. Example: if both
			// are linked, lengths 7.0 and 9.0 still compare equal.
			if (!sectionArrowLinkedToFont)
			{
				if (sectionArrowLength != that.sectionArrowLength)
				{
					return false;
				}

				if (sectionArrowWidth != that.sectionArrowWidth)
				{
					return false;
				}

				if (sectionArrowTail != that.sectionArrowTail)
				{
					return false;
				}
			}

			if (sectionTransitionsWeight != that.sectionTransitionsWeight)
			{
				return false;
			}

			if (sectionTransitionsLength != that.sectionTransitionsLength)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Compares the five detail-view fields; the fields of this instance must be non-null
		/// because Equals is called on them.
		/// </summary>
		public virtual bool equalDetailView(DetailingOptions that)
		{
			return detailViewArrow.Equals(that.detailViewArrow) && detailViewFont.Equals(that.detailViewFont) && detailViewName.Equals(that.detailViewName) && detailViewLayerId == that.detailViewLayerId && detailViewAnnotationFont.Equals(that.detailViewAnnotationFont);
		}

		/// <summary>
		/// The strings use ==, so null captions or separators compare without throwing.
		/// </summary>
		public virtual bool equalViewScaleNote(DetailingOptions that)
		{
			return viewScaleNoteFont.Equals(that.viewScaleNoteFont) && viewScaleNoteCaption == that.viewScaleNoteCaption && viewScaleNoteSeparator == that.viewScaleNoteSeparator;
		}

		/// <summary>
		/// Calls base.initialize first so the hatch settings load, then reads each detailing key.
		/// Most reads fall back to the field's current value, so a missing key keeps the
		/// constructor default. The section arrow, transition, broken-view, center-line and
		/// hatch-angle reads fall back to fixed literals instead, so a missing key resets those
		/// fields. An exception is reported, and fields read before it stay updated while the rest
		/// are unchanged.
		/// </summary>
		public override void initialize(Profile properties)
		{
			try
			{
				base.initialize(properties);

				autoCreateBendCenters = getWorkspacePropertyBooleanValue(properties, "Show Bend Centers", autoCreateBendCenters);
				autoCreateCenterLines = getWorkspacePropertyBooleanValue(properties, "Show Center Lines", autoCreateCenterLines);
				autoCreateCenterMarks = getWorkspacePropertyBooleanValue(properties, "Show Center Marks", autoCreateCenterMarks);
				autoCreateCosmeticThreads = getWorkspacePropertyBooleanValue(properties, "Auto Create Cosmetic Threads", autoCreateCosmeticThreads);
				autoCreateHoleCallouts = getWorkspacePropertyBooleanValue(properties, "Auto Create Hole Callouts", autoCreateHoleCallouts);
				autoCreateExternalThreadCallouts = getWorkspacePropertyBooleanValue(properties, "Auto Create External Thread Callouts", autoCreateExternalThreadCallouts);
				autoProjectDesignDimensions = getWorkspacePropertyBooleanValue(properties, "Auto Project Design Dimensions", autoProjectDesignDimensions);

				autoCreatePCDs = getWorkspacePropertyBooleanValue(properties, "Show Pitch Circle Diameters", autoCreatePCDs);
				pcdRepresentationId = getWorkspacePropertyIntValue(properties, "PCD Representation ID", pcdRepresentationId);
				pcdLayerId = getWorkspacePropertyIntValue(properties, "PCD Layer ID", pcdLayerId);

				showTangentCenterMarks = getWorkspacePropertyBooleanValue(properties, "Show Tangent Center Marks", showTangentCenterMarks);

				autoCreateLinearPatternCenters = getWorkspacePropertyBooleanValue(properties, "Show Linear Pattern Centers", autoCreateLinearPatternCenters);
				rotateLinearPatternCenters = getWorkspacePropertyBooleanValue(properties, "Rotate Linear Pattern Centers", rotateLinearPatternCenters);
				linearPatternCenterLayerId = getWorkspacePropertyIntValue(properties, "Linear Pattern Centers ID", linearPatternCenterLayerId);

				int type;
				double maj_w, ext, gap, max_len;

				// All five values are gathered before use because CenterLineBundle is replaced as
				// a whole rather than updated one field at a time.
				type = getWorkspacePropertyIntValue(properties, "Center Marks Style", 2);
				maj_w = getWorkspacePropertyDoubleValue(properties, "Center Marks Size", 1.0);
				ext = getWorkspacePropertyDoubleValue(properties, "Center Lines Extension", DetailingConstants.DEFAULT_CENTER_LINES_EXTENSION);
				gap = getWorkspacePropertyDoubleValue(properties, "Center Lines Gap", DetailingConstants.DEFAULT_CENTER_LINES_GAP);
				max_len = getWorkspacePropertyDoubleValue(properties, "Center Lines Long Dash", 5.0);

				centerLineBundle = new CenterLineBundle(type, AngleUV.ZERO, ext, gap, maj_w, max_len);

				autoOffsetHatchAngle = getWorkspacePropertyBooleanValue(properties, "Offset Hatching Angles", autoOffsetHatchAngle);

				// Example: a stored 45.0 becomes AngleUV.fromDegrees(45.0), and a missing key
				// gives 30 degrees.
				double hatch_angle = getWorkspacePropertyDoubleValue(properties, "Hatching Angle Offset", 30.0);
				hatchingAngleOffset = AngleUV.fromDegrees(hatch_angle);

				detailViewFont = getWorkspacePropertyFontDescriptionValue(properties, "Detail View Font", detailViewFont);
				getWorkspacePropertyIntValue(properties, "Detail View Arrow Style", 13);
				detailViewLayerId = getWorkspacePropertyIntValue(properties, "Detail View Layer ID", detailViewLayerId);
				detailViewName = getWorkspacePropertyStringValue(properties, "Detail View Name", detailViewName);
				detailViewAnnotationFont = getWorkspacePropertyFontDescriptionValue(properties, "Detail View Annotation Font", detailViewAnnotationFont);

				sectionViewFont = getWorkspacePropertyFontDescriptionValue(properties, "Section View Font", sectionViewFont);
				sectionViewAnnotationFont = getWorkspacePropertyFontDescriptionValue(properties, "Section View Annotation Font", sectionViewAnnotationFont);
				sectionViewStyle = getWorkspacePropertyIntValue(properties, "Section View Style", sectionViewStyle);
				sectionViewName = getWorkspacePropertyStringValue(properties, "Section View Name", sectionViewName);
				sectionLayerId = getWorkspacePropertyIntValue(properties, "Section View Layer ID", sectionLayerId);
				sectionArrowLinkedToFont = getWorkspacePropertyBooleanValue(properties, "Section View Arrow Linked To Font", true);
				sectionArrowLength = getWorkspacePropertyDoubleValue(properties, "Section View Arrow Length", 7.0);
				sectionArrowWidth = getWorkspacePropertyDoubleValue(properties, "Section View Arrow Width", 3.5);
				sectionArrowTail = getWorkspacePropertyDoubleValue(properties, "Section View Arrow Tail", 3.5);
				sectionTransitionsWeight = getWorkspacePropertyDoubleValue(properties, "Section View Transitions Weight", 1.0);
				sectionTransitionsLength = getWorkspacePropertyDoubleValue(properties, "Section View Transitions Length", 10.0);

				useThirdAngleProjection = getWorkspacePropertyBooleanValue(properties, "Use Third Angle Projections", useThirdAngleProjection);

				brokenViewAnnotationOffset = getWorkspacePropertyDoubleValue(properties, "Broken View Annotation Offset", 2.54);
				brokenViewGapWidth = getWorkspacePropertyDoubleValue(properties, "Broken View Gap Width", 7.62);

				viewScaleNoteFont = getWorkspacePropertyFontDescriptionValue(properties, "View Scale Note Font", viewScaleNoteFont);
				viewScaleNoteCaption = getWorkspacePropertyStringValue(properties, "View Scale Note Caption", viewScaleNoteCaption);
				viewScaleNoteSeparator = getWorkspacePropertyStringValue(properties, "View Scale Note Separator", viewScaleNoteSeparator);
			}
			catch (Exception e)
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
