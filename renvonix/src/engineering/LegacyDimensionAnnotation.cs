/*
 * Builds dimension text and figures for a measurement and can pair them with a second "dual"
 * annotation cloned from this one. Subclasses supply createTextObjects and createAnnotationFigure.
 * TextObjects and AnnotationFigure merge the primary results with the dual's results, shifted by
 * dualTextOffset scaled by POINTS_PER_MILLIMETER. calculateCachedAnnotationExtents computes the
 * combined extents, that offset and the bracket lines around the dual text, and it runs again
 * whenever cachedAnnotationExtents has been set to null. Most setters null the cached text
 * sequence so that caching subclasses rebuild it. Font and dual position can be overridden through
 * bits in the override flags, backed by a lazily cloned OverrideDimensionOptions.
 */
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Runtime.CompilerServices;

namespace com.renvonix.engineering
{
    public abstract class LegacyDimensionAnnotation : Annotation
    {
        /// <summary>
        /// This is the same 0.7 width-per-height ratio that getTextMidPointOffset uses as a literal
        /// to estimate how wide a run of characters is.
        /// </summary>
        public const double TEXT_WIDTH_TO_HEIGHT_FACTOR = 0.7;
        /// <summary>
        /// calculateCachedAnnotationExtents pads the primary extents by this ratio before placing
        /// the dual beside them; the dual extents are padded by 0.15 instead.
        /// </summary>
        protected internal const double RECTANGLE_PADDING_RATIO = 0.1;
        public string lowerText = "";
        public Measurement primaryMeasurement;
        public TextBundle primaryToleranceBundle;
        public string prefixString = "";
        public bool showParenthesis;
        public string suffixString = "";
        public string upperText = "";
        public bool showDimensionUnits;
        [NonSerialized]
        public Sequence textObjects;
        /// <summary>
        /// This holds the clone made by createDualDimensionAnnotation or assigned through
        /// setDualAnnotation. Its own dualAnnotation is nulled, so the pairing is only one level
        /// deep.
        /// </summary>
        private LegacyDimensionAnnotation dualAnnotation;
        /// <summary>
        /// In calculateCachedAnnotationExtents, 0 puts the dual above the primary, 1 below it and 2
        /// to its right; any other value leaves the dual unshifted.
        /// </summary>
        public int dualDimToPrimaryDimPosition;
        /// <summary>
        /// This value is used instead of dualDimToPrimaryDimPosition only while the
        /// OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS bit is set in the override flags.
        /// </summary>
        public int overriddenDualDimToPrimaryDimPosition;
        [NonSerialized]
        public CompositeFigureUV dualBrackets = new CompositeFigureUV();
        /// <summary>
        /// This is the shift from the dual's own layout to its place next to the primary,
        /// multiplied by POINTS_PER_MILLIMETER when applied; it stays null until the extents are
        /// first computed with a dual shown.
        /// </summary>
        public PointUV dualTextOffset;
        [NonSerialized]
        public ExtentUV cachedAnnotationExtents;
        public string parameterString = "";
        /// <summary>
        /// This is created on demand by OverrideDimensionOptions as a clone of the defaults and
        /// then kept.
        /// </summary>
        private DimensionOptions overrideDimensionOptions;
        [NonSerialized]
        public UnitOptions unitOptions;
        /// <summary>
        /// This is a bit mask tested against getOverrideFlags() by getDualDimToPrimaryDimPosition.
        /// </summary>
        public const int OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS = 65536;
        [NonSerialized]
        private DimensionOptions defaultDimensionOptions;
        public FontDescription overriddenToleranceFont;
        /// <summary>
        /// This is a bit mask tested by getToleranceFont to decide whether overriddenToleranceFont
        /// is returned.
        /// </summary>
        public const int OVERRIDE_TOLERANCE_FONT = 131072;

        /// <summary>
        /// The getter returns "" for a null or empty value, and otherwise converts the stored text
        /// to rich text in the primary bundle's font. The setter stores the raw value.
        /// </summary>
        public virtual string LowerText
        {
            get
            {
                if (!hasLowerText())
                {
                    return "";
                }
                return RichTextHelper.makeRichText(lowerText, 32, PrimaryMeasurementBundle.Font);
            }
            set
            {
                lowerText = value;
                resetCachedTextObjects();
            }
        }

        public virtual DimensionOptions OverrideDimensionOptions
        {
            // The getter returns null while no override flag is set and no clone exists yet. The
            // first read with any flag set clones defaultDimensionOptions, and that clone is kept
            // even if DefaultDimensionOptions is later replaced.
            get
            {
                if (getOverrideFlags() != 0 && overrideDimensionOptions == null)
                {
                    overrideDimensionOptions = (DimensionOptions)defaultDimensionOptions.Clone();
                }
                return overrideDimensionOptions;
            }
        }

        public virtual Measurement PrimaryMeasurement
        {
            get
            {
                return primaryMeasurement;
            }
            set
            {
                primaryMeasurement = value;
                resetCachedTextObjects();
            }
        }
        public virtual string PrefixString
        {
            get
            {
                // The prefix is converted to rich text and every "\par " marker is stripped, so it
                // carries no paragraph break into the joined dimension line; a null or empty
                // prefix gives "".
                return StringHelper.stringReplace(hasPrefixString() ? RichTextHelper.makeRichText(prefixString, 32, PrimaryMeasurementBundle.Font) : "", "\\par ", "");
            }
            set
            {
                prefixString = value;
                resetCachedTextObjects();
            }
        }


        public virtual TextBundle PrimaryMeasurementBundle
        {
            // The getter builds a new TextBundle around getFont() on every call rather than
            // returning a stored bundle. The setter writes to primaryToleranceBundle and clears
            // both caches.
            get
            {
                return new TextBundle(getFont(), 34);
            }
            set
            {
                primaryToleranceBundle = value;
                resetCachedTextObjects();
                cachedAnnotationExtents = null;
            }
        }

        public virtual TextBundle PrimaryToleranceBundle
        {
            get
            {
                return primaryToleranceBundle;
            }
            set
            {
                primaryToleranceBundle = value;
                resetCachedTextObjects();
            }
        }
        public virtual bool ShowParenthesis
        {
            get
            {
                return showParenthesis;
            }
            set
            {
                showParenthesis = value;
                resetCachedTextObjects();
            }
        }

        public virtual bool ShowDimensionUnits
        {
            get
            {
                return showDimensionUnits;
            }
            set
            {
                showDimensionUnits = value;
            }
        }

        public virtual string SuffixString
        {
            get
            {
                // The suffix gets the same rich-text conversion and "\par " stripping as
                // PrefixString.
                return StringHelper.stringReplace(hasSuffixString() ? RichTextHelper.makeRichText(suffixString, 32, PrimaryMeasurementBundle.Font) : "", "\\par ", "");
            }
            set
            {
                suffixString = value;
                resetCachedTextObjects();
            }
        }

        public virtual string UpperText
        {
            get
            {
                if (!hasUpperText())
                {
                    return "";
                }
                // Same conversion as LowerText, but for the text placed above the dimension by
                // getUpperTextObject.
                return RichTextHelper.makeRichText(upperText, 32, PrimaryMeasurementBundle.Font);
            }
            set
            {
                upperText = value;
                resetCachedTextObjects();
            }
        }

        public override Sequence TextObjects
        {
            // The primary list is cloned so that appending dual texts does not grow the cached
            // sequence. Extents are computed before the loop so that dualTextOffset is current.
            get
            {
                var newList = (Sequence)createTextObjects().Clone();
                
                if (showDualDimension())
                {
                    Sequence dualList = dualAnnotation.createTextObjects();
                    if (cachedAnnotationExtents == null)
                    {
                        calculateCachedAnnotationExtents();
                    }
                    ForwardIterator iterator = dualList.start();
                    while (!iterator.atEnd())
                    {
                        // Null entries in the dual list are skipped. Each kept entry becomes a new
                        // Text with the same bundle and string, shifted by the offset converted
                        // with POINTS_PER_MILLIMETER.
                        Text text = (Text)iterator.nextElement();
                        if (text != null)
                        {
                            // need dual text offset as well here
                            Text dualText = new Text(text.AnchorPoint.add(dualTextOffset.scale(POINTS_PER_MILLIMETER)), text.Bundle, text.String);
                            newList.add(dualText);
                        }
                    }
                }
                return newList;
            }
        }

        public virtual string ParameterString
        {
            get
            {
                return parameterString;
            }
            // Equal values, including both null, return early so the cache survives. A non-empty
            // value makes HasParameterOveride true, which replaces all text with
            // ParameterTextObjects and hides the dual.
            set
            {
                if ((value == null && parameterString == null) || (value != null && parameterString != null && value.Equals(parameterString)))
                {
                    return;
                }
                parameterString = value;
                resetCachedTextObjects();
            }
        }

        public virtual bool BendLeader
        {
            set
            {
                // ignore; only support in ordinate dimensions at this point
            }
        }

        public virtual DimensionOptions DefaultDimensionOptions
        {
            // Besides storing the options, this calls resetCachedData from the base annotation.
            set
            {
                defaultDimensionOptions = value;
                resetCachedData();
            }
        }

        public virtual bool ShowDualDimension
        {
            // true creates a dual only when none exists, and it reads getUnitOptions(), which must
            // not be null at that point. false assigns the field directly, so unlike
            // setDualAnnotation it does not clear cachedAnnotationExtents.
            set
            {
                if (value && dualAnnotation == null)
                {
                    createDualDimensionAnnotation(getUnitOptions());
                }
                else if (!value)
                {
                    dualAnnotation = null;
                }
            }
        }

        public virtual FontDescription TextFont
        {
            // The font goes to both bundles and the RTF font size inside any upper or lower text
            // is rewritten. Both caches are cleared, and then the dual gets the same font; the
            // dual has no dual of its own, so the recursion ends there.
            set
            {
                PrimaryMeasurementBundle.Font = value;
                PrimaryToleranceBundle.Font = value;
                if (hasUpperText())
                {
                    upperText = RichTextHelper.modifyRTFFontSize(upperText, value.Size);
                }
                if (hasLowerText())
                {
                    lowerText = RichTextHelper.modifyRTFFontSize(lowerText, value.Size);
                }
                resetCachedTextObjects();
                cachedAnnotationExtents = null;
                if (dualAnnotation != null)
                {
                    dualAnnotation.TextFont = value;
                }
            }
        }

        public virtual double TextSize
        {
            // This works like TextFont but for size only. It also calls setScale and then passes
            // the same size to the dual.
            set
            {
                PrimaryMeasurementBundle.Font.Size = (float)value;
                PrimaryToleranceBundle.Font.Size = (float)value;
                setScale(value);
                if (hasUpperText())
                {
                    upperText = RichTextHelper.modifyRTFFontSize(upperText, value);
                }
                if (hasLowerText())
                {
                    lowerText = RichTextHelper.modifyRTFFontSize(lowerText, value);
                }
                resetCachedTextObjects();
                cachedAnnotationExtents = null;
                if (dualAnnotation != null)
                {
                    dualAnnotation.TextSize = value;
                }
            }
        }

        protected internal virtual ExtentUV AnnotationExtents
        {
            // The getter returns the cached extents or computes them, and its result includes the
            // dual and its offset.
            get
            {
                if (cachedAnnotationExtents == null)
                {
                    return calculateCachedAnnotationExtents();
                }
                return cachedAnnotationExtents;
            }
        }
        protected internal override FigureUV AnnotationFigure
        {
            // The result holds the primary figure, when there is one, plus a sub-composite made of
            // the dual figure and a copy of dualBrackets. That sub-composite is translated by
            // dualTextOffset in points. The brackets are copied so the translation never moves the
            // cached bracket lines.
            get
            {
                CompositeFigureUV compositeFigureUV = new CompositeFigureUV();
                FigureUV figureUV = createAnnotationFigure();
                if (figureUV != null)
                {
                    compositeFigureUV.addFigure(figureUV);
                }
                if (showDualDimension())
                {
                    CompositeFigureUV compositeFigureUV1 = new CompositeFigureUV();
                    figureUV = dualAnnotation.createAnnotationFigure();
                    if (figureUV != null)
                    {
                        compositeFigureUV1.addFigure(figureUV);
                    }
                    if (cachedAnnotationExtents == null)
                    {
                        calculateCachedAnnotationExtents();
                    }
                    if (dualBrackets != null)
                    {
                        compositeFigureUV1.addFigure((CompositeFigureUV)((FigureUV)dualBrackets).copy());
                    }
                    // If the dual has no figure and no brackets, only the primary figure is
                    // returned.
                    if (compositeFigureUV1 == null || compositeFigureUV1.countFigures() == 0)
                    {
                        return compositeFigureUV;
                    }
                    // this moves the dual dimension figure according to the new dual dimension text offset
                    ((FigureUV)compositeFigureUV1).applyTransform(TransformUV.newTranslation(dualTextOffset.scale(POINTS_PER_MILLIMETER)));
                    compositeFigureUV.addFigure(compositeFigureUV1);
                }
                return compositeFigureUV;
            }
        }

        protected internal virtual PointUV DualTextOffset
        {
            // The offset is computed on demand only while a dual is shown; otherwise this can
            // return null.
            get
            {
                if (showDualDimension() && dualTextOffset == null)
                {
                    calculateCachedAnnotationExtents();
                }
                return dualTextOffset;
            }
            set
            {
                dualTextOffset = value;
            }
        }

        protected internal virtual bool HasParameterOveride
        {
            get
            {
                // This is true only for a non-null, non-empty ParameterString, read through the
                // virtual property.
                string str = ParameterString;
                if (str != null && str.Length > 0)
                {
                    return true;
                }
                return false;
            }
        }

        protected internal virtual Sequence ParameterTextObjects
        {
            get
            {
                // This is a single Text at the origin carrying the raw parameter string in the
                // primary bundle.
                com.objectspace.jgl.Array array = new com.objectspace.jgl.Array();
                array.add(new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, ParameterString));
                array.trimToSize();
                return array;
            }
        }

        protected internal virtual Sequence TextObjectsInternal
        {
            get
            {
                // Caching subclasses read and fill the textObjects field through this property; a
                // null value tells them to rebuild.
                return textObjects;
            }
            set
            { 
                textObjects = value;
            }
        }

        /// <summary>
        /// This passes null unit options, so getUnitOptions returns null until setUnitOptions is
        /// called. The radial and diametric formats then fall back to the DimensionConstants
        /// strings.
        /// </summary>
        public LegacyDimensionAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, Measurement primaryMeasurement, TextBundle primaryToleranceBundle)
            : this(dimensionOptions, null, headerProperties, primaryMeasurement, primaryToleranceBundle)
        {
        }

        public LegacyDimensionAnnotation(DimensionOptions dimensionOptions, UnitOptions unitOptions, EntityHeaderProperties headerProperties, Measurement primaryMeasurement, TextBundle primaryToleranceBundle) : base(null, headerProperties)
        {
            // Unit options are applied first, and setUnitOptions(uo) also copies their
            // ShowDimensionUnits flag. The measurement and tolerance bundle are then stored
            // directly, without going through the cache-clearing setters.
            if (unitOptions != null)
            {
                setUnitOptions(unitOptions);
            }
            DefaultDimensionOptions = dimensionOptions;
            this.primaryMeasurement = primaryMeasurement;
            this.primaryToleranceBundle = primaryToleranceBundle;
            setAnchorPoint(new PointHolderXYZ(PointXYZ.ORIGIN_XYZ));
        }
        /// <summary>
        /// Prefix, suffix and upper and lower texts are read through their properties, so the new
        /// fields receive the rich-text forms rather than the source's raw fields. The dual
        /// reference is shared with the source, and unit options are not carried over.
        /// </summary>
        public LegacyDimensionAnnotation(DimensionOptions dimensionOptions, EntityHeaderProperties headerProperties, LegacyDimensionAnnotation sourceDimensionAnnotation)
            : base(null, headerProperties)
        {
            DefaultDimensionOptions = dimensionOptions;
            primaryMeasurement = sourceDimensionAnnotation.PrimaryMeasurement;
            primaryToleranceBundle = sourceDimensionAnnotation.PrimaryToleranceBundle;
            prefixString = sourceDimensionAnnotation.PrefixString;
            suffixString = sourceDimensionAnnotation.SuffixString;
            showParenthesis = sourceDimensionAnnotation.ShowParenthesis;
            showDimensionUnits = sourceDimensionAnnotation.ShowDimensionUnits;
            setAnchorPoint(new PointHolderXYZ(PointXYZ.ORIGIN_XYZ));
            lowerText = sourceDimensionAnnotation.LowerText;
            upperText = sourceDimensionAnnotation.UpperText;
            dualAnnotation = sourceDimensionAnnotation.dualAnnotation;
            dualDimToPrimaryDimPosition = sourceDimensionAnnotation.dualDimToPrimaryDimPosition;
        }
        public override bool bentLeader()
        {
            return false;
        }

        public virtual LegacyDimensionAnnotation createDualDimensionAnnotation(UnitOptions unitOptions)
        {
            // This builds a dual with empty texts and no parentheses, using segment formats from
            // the unit options' current dual distance factory; unitOptions must not be null.
            return createDualDimensionAnnotation("", "", "", "", false, unitOptions.CurrentDualDistanceFactory.newFormat().SegmentFormats);
        }

        public virtual LegacyDimensionAnnotation createDualDimensionAnnotation(string upper, string lower, string prefix, string suffix, bool showDualParanthesis, Sequence measurementSegmentFormats)
        {
            // The clone becomes this annotation's dual and is also returned. Setting its texts
            // through the properties clears the clone's own text cache.
            dualAnnotation = (LegacyDimensionAnnotation)Clone();
            dualAnnotation.UpperText = upper;
            dualAnnotation.LowerText = lower;
            dualAnnotation.PrefixString= prefix;
            dualAnnotation.SuffixString= suffix;
            dualAnnotation.ShowParenthesis = showDualParanthesis;
            dualAnnotation.PrimaryMeasurement = primaryMeasurement.copy();
            // The tolerance and conversion factor are copied from the primary measurement while
            // the segment formats come from the caller. This lets the dual show the same value
            // with other segment formats.
            dualAnnotation.PrimaryMeasurement.Tolerance = primaryMeasurement.Tolerance;
            dualAnnotation.PrimaryMeasurement.Format.SegmentFormats = measurementSegmentFormats;
            double conversionFactor = primaryMeasurement.Format.ConversionFactor;
            dualAnnotation.PrimaryMeasurement.Format.ConversionFactor = conversionFactor;
            // Clearing the clone's dual keeps the pairing one level deep, and its units are always
            // shown.
            dualAnnotation.setDualAnnotation(null);
            dualAnnotation.ShowDimensionUnits = true;
            return dualAnnotation;
        }

        public virtual LegacyDimensionAnnotation copy()
        {
            // The copy gets its own measurement and a separately copied format, has no dual and
            // shows units.
            LegacyDimensionAnnotation legacyDimensionAnnotation = (LegacyDimensionAnnotation)Clone();
            legacyDimensionAnnotation.PrimaryMeasurement = primaryMeasurement.copy();
            legacyDimensionAnnotation.PrimaryMeasurement.Format = PrimaryMeasurement.Format.copy();
            legacyDimensionAnnotation.setDualAnnotation(null);
            legacyDimensionAnnotation.ShowDimensionUnits = true;
            return legacyDimensionAnnotation;
        }

        public virtual void ensureDiametricFormat()
        {
            // The format is read, given the diameter prefix and assigned back, so the
            // measurement's Format setter runs. With no unit options, DIAMETER_STRING is used; the
            // call repeats on the dual.
            var mf = primaryMeasurement.Format; 
            var uo = getUnitOptions();
            mf.PrefixString = uo == null ? DimensionConstants.DIAMETER_STRING : getUnitOptions().DiameterSymbol;
            primaryMeasurement.Format = mf;
            if (dualAnnotation != null)
            {
                dualAnnotation.ensureDiametricFormat();
            }
        }

        public virtual void ensureRadialFormat()
        {
            // This works like ensureDiametricFormat, but uses the radius symbol or RADIUS_STRING.
            var mf = primaryMeasurement.Format;
            var uo = getUnitOptions();
            mf.PrefixString = uo == null ? DimensionConstants.RADIUS_STRING : getUnitOptions().RadiusSymbol;
            primaryMeasurement.Format = mf;
            if (dualAnnotation != null)
            {
                dualAnnotation.ensureRadialFormat();
            }
        }

        public override FontDescription getFont()
        {
            // Bit 2 of the override flags selects the override font; the fallback needs
            // defaultDimensionOptions to be set.
            if ((getOverrideFlags() & 2) == 2 && OverrideDimensionOptions != null)
            {
                return OverrideDimensionOptions.dimTextFont;
            }
            return defaultDimensionOptions.dimTextFont;
        }

        public virtual FontDescription getToleranceFont()
        {
            // When the bit is set, overriddenToleranceFont is returned even if null; otherwise the
            // result is derived from getFont().
            if ((getOverrideFlags() & OVERRIDE_TOLERANCE_FONT) == OVERRIDE_TOLERANCE_FONT)
            {
                return overriddenToleranceFont;
            }
            return getFont().copy();
        }

        public virtual UnitOptions getUnitOptions()
        {
            return unitOptions;
        }

        public virtual MeasurementFormat getToleranceFormat(string prefixString)
        {
            // This uses the primary format with the given prefix and an empty suffix;
            // getToleranceString turns it into text.
            return PrimaryMeasurement.Format.getToleranceMeasurementFormat(prefixString, "");
        }

        public virtual bool hasPrefixString()
        {
            // These four checks treat null and "" alike as absent, which is what the text getters
            // rely on to return "".
            return prefixString != null && !prefixString.Equals("");
        }

        public virtual bool hasSuffixString()
        {
            return suffixString != null && !suffixString.Equals("");
        }

        public virtual bool hasLowerText()
        {
            return lowerText != null && !lowerText.Equals("");
        }

        public virtual bool hasUpperText()
        {
            return upperText != null && !upperText.Equals("");
        }

        public virtual void reformatDimensionAnnotation(LegacyDimensionAnnotation primaryAnnotation)
        {
            // Only the bundles and the measurement's parameter, tolerance and value are taken from
            // the other annotation. This measurement keeps its own format and segment formats, and
            // the text cache is cleared.
            PrimaryMeasurementBundle = primaryAnnotation.PrimaryMeasurementBundle;
            PrimaryToleranceBundle = primaryAnnotation.PrimaryToleranceBundle;
            Measurement primaryMeasurement = primaryAnnotation.PrimaryMeasurement;
            this.primaryMeasurement.Parameter = primaryMeasurement.Parameter;
            this.primaryMeasurement.Tolerance = primaryMeasurement.Tolerance;
            this.primaryMeasurement.Value = primaryMeasurement.Value;
            resetCachedTextObjects();
        }

        public virtual void setDualDimToPrimaryDimPosition(int dualDimToPrimaryDimPosition)
        {
            setDualDimToPrimaryDimPosition(dualDimToPrimaryDimPosition, false);
        }

        public virtual void setDualDimToPrimaryDimPosition(int dualDimToPrimaryDimPosition, bool setOverride)
        {
            // The early return compares against the base position, not the overridden one. For
            // example, with base 0 and override 2, calling (0, true) returns and the override
            // stays 2.
            if (this.dualDimToPrimaryDimPosition == dualDimToPrimaryDimPosition)
            {
                return;
            }
            if (setOverride)
            {
                if ((getOverrideFlags() & OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS) != OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS)
                {
                    setOverrideFlags(OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS);
                }
                overriddenDualDimToPrimaryDimPosition = dualDimToPrimaryDimPosition;
            }
            else
            {
                // A non-override call sets both fields, so the override value also follows if the
                // override bit is later set.
                this.dualDimToPrimaryDimPosition = dualDimToPrimaryDimPosition;
                overriddenDualDimToPrimaryDimPosition = dualDimToPrimaryDimPosition;
            }
            cachedAnnotationExtents = null;
        }

        public override void setFont(FontDescription font)
        {
            // The flag is set before OverrideDimensionOptions is read, because that property only
            // creates its clone while getOverrideFlags() is non-zero. The dual receives the same
            // font.
            if (!getFont().Equals(font))
            {
                setOverrideFlags(2);
                OverrideDimensionOptions.dimTextFont = font;
                if (getDualAnnotation() != null)
                {
                    getDualAnnotation().setFont(font);
                }
                resetCachedData();
            }
        }

        /// <summary>
        /// The font is stored even when setOverrideFlag is false, but getToleranceFont returns it
        /// only while the override bit is set.
        /// </summary>
        public virtual void setToleranceFont(FontDescription font, bool setOverrideFlag)
        {
            if (!getToleranceFont().Equals(font))
            {
                if (setOverrideFlag)
                {
                    setOverrideFlags(OVERRIDE_TOLERANCE_FONT);
                }
                overriddenToleranceFont = font;
                resetCachedData();
            }
        }
        public virtual void setScale(double scale)
        {
            // Nothing happens when getScale() already equals the value. Otherwise the size is
            // written into both bundle fonts together with Units = 3, and both caches are cleared.
            if (getScale() != scale)
            {
                FontDescription textFont = PrimaryMeasurementBundle.Font;
                textFont.Size = (float)scale;
                textFont.Units = 3;
                FontDescription textFont1 = PrimaryToleranceBundle.Font;
                textFont1.Size = (float)scale;
                textFont1.Units = 3;
                resetCachedTextObjects();
                cachedAnnotationExtents = null;
            }
        }

        public virtual void setUnitOptions(UnitOptions unitOptions)
        {
            setUnitOptions(unitOptions, true);
        }
        /// <summary>
        /// With updateShowDimensionUnits true, unitOptions must not be null because its
        /// ShowDimensionUnits is read.
        /// </summary>
        public virtual void setUnitOptions(UnitOptions unitOptions, bool updateShowDimensionUnits)
        {
            this.unitOptions = unitOptions;
            if (updateShowDimensionUnits)
            {
                showDimensionUnits = unitOptions.ShowDimensionUnits;
            }
        }
        public override bool showBentLeader()
        {
            return false;
        }
        protected internal virtual ExtentUV calculateCachedAnnotationExtents()
        {
            // Without a shown dual, or when either extent is empty, the unpadded primary extents
            // are cached and returned, and dualTextOffset and dualBrackets are left unchanged.
            cachedAnnotationExtents = getExtentsForTextAndFigures(createTextObjects(), createAnnotationFigure());
            var dualExtent = !showDualDimension() ? ExtentUV.EMPTY_UV : getExtentsForTextAndFigures(dualAnnotation.createTextObjects(), dualAnnotation.createAnnotationFigure());
            if (cachedAnnotationExtents.Empty || dualExtent.Empty)
            {
                return cachedAnnotationExtents;
            }
            cachedAnnotationExtents = cachedAnnotationExtents.expandAsPercentage(RECTANGLE_PADDING_RATIO);
            dualExtent = dualExtent.expandAsPercentage(0.15000000000000002);
            int dualDimToPrimaryDimPosition = getDualDimToPrimaryDimPosition();
            // Each case aligns one edge of the dual with the opposite edge of the padded primary.
            // For example, with position 2, a primary upper.u of 10 and a dual lower.u of 2 give
            // an offset u of 8, so the dual starts where the primary ends.
            if (dualDimToPrimaryDimPosition == 2)
            {
                dualTextOffset = new PointUV(cachedAnnotationExtents.upper.u - dualExtent.lower.u, 0);
            }
            else if (dualDimToPrimaryDimPosition == 0)
            {
                dualTextOffset = new PointUV(0, cachedAnnotationExtents.upper.v - dualExtent.lower.v);
            }
            else if (dualDimToPrimaryDimPosition == 1)
            {
                dualTextOffset = new PointUV(0, cachedAnnotationExtents.lower.v - dualExtent.upper.v);
            }
            else
            {
                dualTextOffset = PointUV.ORIGIN_UV;
            }
            // The cached extents become the union of the primary extents and the shifted dual
            // extents. The brackets are then built around the dual extents, enlarged by a fixed
            // factor.
            cachedAnnotationExtents = cachedAnnotationExtents.union(dualExtent.offset(dualTextOffset));
            ExtentUV textScaledExtent = dualExtent.scale(2.5769506084466713, false);
            // Each bracket tick is a quarter of the enlarged height; a height of 8 gives ticks of
            // 2. Corners 0 and 1 get ticks toward +u, and corners 2 and 3 get ticks toward -u.
            var dualOffsetSize = textScaledExtent.Height / 4;
            dualBrackets = new CompositeFigureUV();
            PointUV[] corners = textScaledExtent.Corners;
            dualBrackets.addFigure(new LineUV(corners[0], corners[1]));
            dualBrackets.addFigure(new LineUV(corners[2], corners[3]));
            dualBrackets.addFigure(new LineUV(corners[0].offset(dualOffsetSize, 0), corners[0]));
            dualBrackets.addFigure(new LineUV(corners[1].offset(dualOffsetSize, 0), corners[1]));
            dualBrackets.addFigure(new LineUV(corners[2].offset(-dualOffsetSize, 0), corners[2]));
            dualBrackets.addFigure(new LineUV(corners[3].offset(-dualOffsetSize, 0), corners[3]));
            return cachedAnnotationExtents;
        }

        protected internal virtual FigureUV createAnnotationFigure()
        {
            // By default there is no figure; AnnotationFigure and the extents code accept null.
            return null;
        }

        public virtual LegacyDimensionAnnotation getDualAnnotation()
        {
            return dualAnnotation;
        }

        protected internal virtual int getDualDimToPrimaryDimPosition()
        {
            // The override bit decides which stored position calculateCachedAnnotationExtents
            // uses.
            if ((getOverrideFlags() & OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS) == OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS)
            {
                return overriddenDualDimToPrimaryDimPosition;
            }
            return dualDimToPrimaryDimPosition;
        }

        protected internal virtual Text getLowerTextObject(ExtentUV primaryExtents)
        {
            // An empty Text at the origin is returned when there is no lower text, so callers can
            // always add the result.
            if (!hasLowerText())
            {
                return new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
            }
            string lowerText = LowerText;
            Text text = new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, lowerText);
            ExtentUV extent = text.Extents;
            // The text sits at the left edge of the primary extents, half its own height below
            // their bottom. With lower.v of -3 and a height of 4, the anchor v is -5.
            PointUV pointUV = new PointUV(primaryExtents.lower.u, primaryExtents.lower.v - extent.Height / 2);
            text.AnchorPoint = pointUV;
            return text;
        }

        protected internal virtual PointUV getTextMidPointOffset(int numberOfCharacters)
        {
            // This is half the estimated text width, to the left. A scale of 2 and 5 characters
            // give -2*5*0.7/2 = -3.5.
            return new PointUV(-getScale() * (double)numberOfCharacters * 0.7 / 2, 0);
        }

        protected internal virtual string getToleranceString(string prefixString, double toleranceValue)
        {
            // This builds a temporary Measurement of the tolerance value in the tolerance format
            // and renders one line of it.
            return new Measurement(toleranceValue, getToleranceFormat(prefixString), -1).getLineString(false, true);
        }
        protected internal virtual Text getUpperTextObject(ExtentUV primaryExtents)
        {
            if (!hasUpperText())
            {
                return new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
            }
            string upperText = UpperText;
            Text text = new Text(PointUV.ORIGIN_UV, PrimaryMeasurementBundle, upperText);
            ExtentUV extent = text.Extents;
            // This mirrors getLowerTextObject, placing the text half its own height above the top
            // of the primary extents.
            PointUV pointUV = new PointUV(primaryExtents.lower.u, primaryExtents.upper.v + extent.Height / 2);
            text.AnchorPoint = pointUV;
            return text;
        }

        protected internal virtual void resetAnnotationExtents()
        {
            cachedAnnotationExtents = null;
        }

        protected internal virtual void resetCachedTextObjects()
        {
            textObjects = null;
        }

        protected internal virtual void setDualAnnotation(LegacyDimensionAnnotation dualAnnotation)
        {
            // The incoming dual's own dual is nulled so the pairing cannot nest; passing null
            // simply detaches the dual. Either way the extents are cleared.
            this.dualAnnotation = dualAnnotation;
            if (dualAnnotation != null)
            {
                this.dualAnnotation.setDualAnnotation(null);
            }
            cachedAnnotationExtents = null;
        }
        protected internal virtual ExtentUV getTextSpecificExtents(bool firstOnly, bool eliminateFirst)
        {
            // Asking for both the first text only and everything but the first text gives empty
            // extents.
            if (firstOnly && eliminateFirst)
            {
                return ExtentUV.EMPTY_UV;
            }
            // The list is cloned so that popFront below does not remove the first text from the
            // cached sequence.
            var list = (Sequence)createTextObjects().Clone();
            if (list == null || list.isEmpty())
            {
                return ExtentUV.EMPTY_UV;
            }
            ExtentUV extent = ExtentUV.EMPTY_UV;
            if (firstOnly)
            {
                // Only this branch scales by MILLIMETER_PER_POINTS, and it reads the front of the
                // sequence, which is the first text that createTextObjects adds.
                extent = ((Text)createTextObjects().front()).Extents.scale(MILLIMETER_PER_POINTS, false);
            }
            else
            {
                if (eliminateFirst)
                {
                    list.popFront();
                }
                extent = getExtentsForTextAndFigures(list, null);
            }
            return extent;
        }

        protected internal virtual bool showDualDimension()
        {
            // A non-empty parameter string hides the dual even when one exists.
            return dualAnnotation != null && !HasParameterOveride;
        }
    }
}
