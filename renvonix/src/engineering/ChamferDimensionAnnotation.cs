/*
 * Adjusts how chamfer dimension text is formed. Each of the three overrides checks whether the
 * DimensionStyle's chamferDimensionFormat equals ChamferDimensionFormat_LBrackAngle_LengthRBrack.
 * With that format, the quarter-pi angle is hidden, the style's leading string plus a space is put
 * in front, and the separator is a single space. With any other format, nothing is hidden, there
 * is no prefix, and the separator is the style's own string padded with spaces.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.utils;
using com.renvonix.geometry;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    //===========================================================================

    public class ChamferDimensionAnnotation : DimensionAnnotation
    {
        //===========================================================================

        public ChamferDimensionAnnotation(UnitOptions unitOptions, EntityHeaderProperties headerProperties,
            CompositeMeasurement compositeMeasurement, TextBundle primaryToleranceBundle)
            : base(unitOptions, headerProperties, compositeMeasurement, primaryToleranceBundle)
        {
        }

        //===========================================================================

        public ChamferDimensionAnnotation(DimensionStyle dimStyle,
                                 UnitOptions unitOptions,
                                 EntityHeaderProperties headerProperties,
                                 Sequence measurements,
                                 TextBundle primaryToleranceBundle)
            : base(dimStyle, unitOptions, headerProperties, measurements, primaryToleranceBundle)
        {
        }

        //===========================================================================

        protected override Sequence getAngleMeasurementsToHide()
        {
            // A fresh sequence is built on each call. It stays empty for every format except the
            // bracketed one.
            Sequence results = new Array();
            DimensionStyle dimStyle = DimensionStyle;
            // Hiding is expressed as an angle value in radians: QUARTER_PI is pi/4, that is 45
            // degrees.
            if (dimStyle.chamferDimensionFormat == DimensionStyle.ChamferDimensionFormat_LBrackAngle_LengthRBrack)
            {
                // only angle needs hiding
                results.add(AngleUV.QUARTER_PI.Radians);
            }
            return results;
        }

        //===========================================================================

        protected override String getLeadingString()
        {
            // The format test matches the one in the other two overrides, so the leading text,
            // separator and hidden angle always change together.
            DimensionStyle dimStyle = DimensionStyle;
            if (dimStyle.chamferDimensionFormat != DimensionStyle.ChamferDimensionFormat_LBrackAngle_LengthRBrack)
            {
                // Other formats get no leading text at all, not even a space.
                return "";
            }

            // The trailing space keeps the prefix apart from the text that follows. For example, a
            // leading string "C" becomes "C ".
            return dimStyle.getChamferDimensionLeadingString() + " ";
        }

        //===========================================================================

        protected override String getSeparatorString()
        {
            DimensionStyle dimStyle = DimensionStyle;
            if (dimStyle.chamferDimensionFormat == DimensionStyle.ChamferDimensionFormat_LBrackAngle_LengthRBrack)
            {
                // In the bracketed format the separator is a single space.
                return " ";
            }

            // In other formats the style's separator is padded with one space on each side. For
            // example, "x" becomes " x ".
            return " " + dimStyle.getChamferDimensionSeparatorString() + " ";
        }

        //===========================================================================

    }

}
