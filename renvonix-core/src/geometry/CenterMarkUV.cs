/*
 * Draws a center mark for a circular locator: a short cross at the center, rotated by the bundle
 * direction, with optional longer lines that continue past the cross toward and beyond the circle.
 * generateFigure rebuilds all sub-figures and records the arm end points, numbered 0 for +x, 1 for
 * -x, 2 for +y and 3 for -y, and getEndPointIndicator, getEndPoint and the getExtension calls all
 * use that numbering. The vertical arm is left out when the pattern operation is circular and
 * tangents are hidden. A new AssociatedPatternOpType takes effect only at the next generateFigure
 * call.
 */
using Math = System.Math;

namespace com.renvonix.geometry
{
	using System;
	using ApplicationContext = com.renvonix.utils.ApplicationContext;
	
	using Array = com.objectspace.jgl.Array;
	using HashMap = com.objectspace.jgl.HashMap;
	using Sequence = com.objectspace.jgl.Sequence;
    using System.Collections.Generic;

    public class CenterMarkUV:CenterFigureUV
	{
		private PointUV xPlusPt;
		private PointUV xMinusPt;
		private PointUV yPlusPt;
		private PointUV yMinusPt;
		/// <summary>
		/// generateFigure sets this when the radius cannot hold half the cross plus 1.2 gaps, and
		/// getMinimumExtension then returns zero.
		/// </summary>
		private bool isRadiusLessThanCenterMark;
		/// <summary>
		/// Holds half the cross arm length in figure units as generateFigure last computed it,
		/// enlarged for small circles.
		/// </summary>
		private double halfCenterMarkLength;
		private bool isPCDCenterMark;
        private bool showTangentForCenterMark = true;
        private int associatedPatternOpType = -1;

        public CenterMarkUV(CircularFigureUV locatorFigure, CenterLineBundle centerLineBundle, double paperScale, HashMap endPointsExtensionMap):base(locatorFigure, centerLineBundle, paperScale, endPointsExtensionMap)
		{
			xPlusPt = PointUV.ORIGIN_UV;
			xMinusPt = PointUV.ORIGIN_UV;
			yPlusPt = PointUV.ORIGIN_UV;
			yMinusPt = PointUV.ORIGIN_UV;
			generateFigure();
		}

        public virtual int AssociatedPatternOpType
        {
            get { return associatedPatternOpType; }
            set { associatedPatternOpType = value; }
        }

        public override PointUV getCentroid()
		{
			return this.Locator.Centroid;
		}
		
		/// <summary>
		/// Returns a new line across the whole arm, from the negative end point to the positive
		/// one, including any extended part added by the lines style.
		/// </summary>
		public  virtual LineUV getConstituentLine(bool isHorizontal)
		{
			if (isHorizontal)
			{
				return new LineUV(xMinusPt, xPlusPt);
			}
			else
			{
				return new LineUV(yMinusPt, yPlusPt);
			}
		}


		public override int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
		{
			if (endPoint.Equals(xPlusPt.getClippedPoint(clipperSet, false)))
			{
				return 0;
			}
			if (endPoint.Equals(xMinusPt.getClippedPoint(clipperSet, false)))
			{
				return 1;
			}
			if (endPoint.Equals(yPlusPt.getClippedPoint(clipperSet, false)))
			{
				return 2;
			}
			if (endPoint.Equals(yMinusPt.getClippedPoint(clipperSet, false)))
			{
				return 3;
			}
			
			return base.getEndPointIndicator(endPoint, clipperSet);
		}
		
		/// <summary>
		/// The y end points are listed only when the vertical arm is drawn, so the sequence holds
		/// either two or four points.
		/// </summary>
		public override Sequence getEndPoints()
		{
			Sequence retVal = new Array();
			retVal.add(xMinusPt);
			retVal.add(xPlusPt);
            if (shouldShowYComponent())
            {
                retVal.add(yMinusPt);
                retVal.add(yPlusPt);
            }
			return retVal;
		}

		/// <summary>
		/// Finds the line closest to the point, taken from the figure's recursive sub-figures or,
		/// when the figure is not composite, from this mark's own two arms. It then returns this
		/// mark's arm with the same orientation. A line that does not lie on the clipped x axis is
		/// treated as vertical.
		/// </summary>
		public  virtual LineUV getNearestLine(PointUV point, FigureUV figure, Sequence clipperSet)
		{
			Sequence lineSeq = new Array();
			if (figure is CompositeFigureUV)
			{
				((CompositeFigureUV)figure).getRecursiveFigures(lineSeq, null);
			}
			else
			{
				lineSeq.add(getConstituentLine(true));
				lineSeq.add(getConstituentLine(false));
			}
			
			LineUV line = point.getClosestLine(lineSeq, false);
			bool isHorizontal = isHorizontalLine(line, clipperSet);
			return getConstituentLine(isHorizontal);
		}
		
		/// <summary>
		/// A line counts as horizontal when both of its ends lie within 0.000001 of the infinite
		/// axis through the clipped x arm end points, so a short piece of that axis also qualifies.
		/// </summary>
		public  virtual bool isHorizontalLine(LineUV line, Sequence clipperSet = null)
		{
			PointUV xMinusPtClipped = xMinusPt.getClippedPoint(clipperSet, false);
			PointUV xPlusPtClipped = xPlusPt.getClippedPoint(clipperSet, false);
			
			AxisUV xAxis = (new LineUV(xMinusPtClipped, xPlusPtClipped)).asAxis();
			
			double startDist = line.Start.distance(xAxis);
			double endDist = line.End.distance(xAxis);
			return Math.Abs(startDist) <= 0.000001 && Math.Abs(endDist) <= 0.000001;
		}
		
		/// <summary>
		/// Both arms must lie inside the matching arms of the reference mark, and any other figure
		/// type gives false.
		/// </summary>
		public override bool isInsideFigure(CenterFigureUV refCenterFigure)
		{
			if (refCenterFigure is CenterMarkUV)
			{
				CenterMarkUV refCenterMark = (CenterMarkUV) refCenterFigure;
				
				LineUV refHorizontalCenterLine = refCenterMark.getConstituentLine(true);
				LineUV refVerticalCenterLine = refCenterMark.getConstituentLine(false);
				LineUV horizontalCenterLine = getConstituentLine(true);
				LineUV verticalCenterLine = getConstituentLine(false);
				
				if (horizontalCenterLine.isInsideLine(refHorizontalCenterLine) && verticalCenterLine.isInsideLine(refVerticalCenterLine))
				{
					return true;
				}
			}
			return false;
		}
		
		public bool IsPCDCenterMark
		{
			set
			{
				isPCDCenterMark = value;
			}
			
			get
			{
				return isPCDCenterMark;
			}
			
		}
		
		/// <summary>
		/// The setter regenerates the figure at once because this flag decides whether the vertical
		/// arm is built.
		/// </summary>
		public bool ShowTangentForCenterMark
		{
		    set
			{
				this.showTangentForCenterMark = value;
                generateFigure();
			}
		}
		
		public virtual PointUV XPositiveEndPoint
		{
			get
			{
				return xPlusPt;
			}
			
		}
		
		public virtual PointUV XNegativeEndPoint
		{
			get
			{
				return xMinusPt;
			}
			
		}
		
		public virtual PointUV YPositiveEndPoint
		{
			get
			{
				return yPlusPt;
			}
			
		}
		
		public virtual PointUV YNegativeEndPoint
		{
			get
			{
				return yMinusPt;
			}
			
		}

        /// <summary>
        /// The U and V unit vectors are rotated by the bundle direction, so the cross follows that
        /// angle. Example: shortDash 4, gap 1 and paperScale 1 give a half length of 2. A radius of
        /// 1 fails the test 1 - (2 + 1.2) &gt; 0, so with an extension of 0.5 each arm runs 1.5
        /// from the center, just past the circle.
        /// </summary>
        protected internal override void generateFigure()
		{
			clearFigure();
			
			CircleUV center = (CircleUV) this.Locator;
			PointUV pt = center.Center;
			double radius = center.Radius;
			AngleUV tangentAngle = centerLineBundle.Direction;
			VectorUV horizUnitVector = VectorUV.UNIT_NORMAL_U;
			VectorUV vertUnitVector = VectorUV.UNIT_NORMAL_V;
			horizUnitVector = TransformUV.newRotationAboutPoint(tangentAngle, pt).transform(horizUnitVector);
			vertUnitVector = TransformUV.newRotationAboutPoint(tangentAngle, pt).transform(vertUnitVector);
			
			double centerMarkLength = centerLineBundle.ShortDash * paperScale;
			halfCenterMarkLength = 0.5 * centerMarkLength;
			double gap = centerLineBundle.Gap * paperScale;
			isRadiusLessThanCenterMark = (radius - (halfCenterMarkLength + (1.2 * gap)) <= 0)?true:false;
            
			// For a small circle the arms are resized to cross the whole circle and to stick out
			// by the scaled extension on each side.
			if (isRadiusLessThanCenterMark)
			{
				double extensionInFigureSize = centerLineBundle.Extension * paperScale;
				centerMarkLength = 2.0 * (radius + extensionInFigureSize);
				halfCenterMarkLength = 0.5 * centerMarkLength;
			}
			
			PointUV posHorizDash = pt.offset(horizUnitVector.scale(halfCenterMarkLength));
			PointUV negHorizDash = pt.offset(horizUnitVector.scale(halfCenterMarkLength).reverse());
			addFigure(new LineUV(posHorizDash, negHorizDash));
			xPlusPt = posHorizDash;
			xMinusPt = negHorizDash;
			
            // When the vertical arm is skipped, yPlusPt and yMinusPt keep whatever values they
            // held before.
            if (shouldShowYComponent())
            {
                PointUV posVertDash = pt.offset(vertUnitVector.scale(halfCenterMarkLength));
                PointUV negVertDash = pt.offset(vertUnitVector.scale(halfCenterMarkLength).reverse());
                addFigure(new LineUV(posVertDash, negVertDash));
                yPlusPt = posVertDash;
                yMinusPt = negVertDash;
            }
						
			// In the lines style each arm gets a second segment. It starts one gap past the end of
			// the cross and reaches the radius plus that end's getExtension value, and the arm's
			// end point moves out to it. No segment is added when that reach is shorter than the
			// cross end plus the gap. Example: radius 10, half length 2, gap 1 and getExtension(0)
			// of 2 add a segment from 3 to 12, and xPlusPt ends at 12.
			if (centerLineBundle.CenterMarkStyle == CenterLineBundle.CENTER_MARKS_LINES)
			{
				double gapAdjustedHalfCenterMarkLength = halfCenterMarkLength + gap;
				double extnLenOfPositiveXPart = getExtension(0) + radius;
				if (extnLenOfPositiveXPart >= gapAdjustedHalfCenterMarkLength)
				{
					xPlusPt = pt.offset(horizUnitVector.scale(extnLenOfPositiveXPart));
					addFigure(new LineUV(pt.offset(horizUnitVector.scale(gapAdjustedHalfCenterMarkLength)), xPlusPt));
				}
				
				double extnLenOfNegativeXPart = getExtension(1) + radius;
				if (extnLenOfNegativeXPart >= gapAdjustedHalfCenterMarkLength)
				{
					xMinusPt = pt.offset(horizUnitVector.scale(extnLenOfNegativeXPart).reverse());
					addFigure(new LineUV(pt.offset(horizUnitVector.scale(gapAdjustedHalfCenterMarkLength).reverse()), xMinusPt));
				}
				
                if (shouldShowYComponent())
                {
                    double extnLenOfPositiveYPart = getExtension(2) + radius;
                    if (extnLenOfPositiveYPart >= gapAdjustedHalfCenterMarkLength)
                    {
                        yPlusPt = pt.offset(vertUnitVector.scale(extnLenOfPositiveYPart));
                        addFigure(new LineUV(pt.offset(vertUnitVector.scale(gapAdjustedHalfCenterMarkLength)), yPlusPt));
                    }
					
                    double extnLenOfNegativeYPart = getExtension(3) + radius;
                    if (extnLenOfNegativeYPart >= gapAdjustedHalfCenterMarkLength)
                    {
                        yMinusPt = pt.offset(vertUnitVector.scale(extnLenOfNegativeYPart).reverse());
                        addFigure(new LineUV(pt.offset(vertUnitVector.scale(gapAdjustedHalfCenterMarkLength).reverse()), yMinusPt));
                    }
                }
            }
            generateMeshData();
        }
        
		/// <summary>
		/// An end point closer to the center than half a short dash plus 1.2 gaps, all scaled,
		/// loses one scaled gap from its extension. Example: shortDash 4, gap 1 and paperScale 1
		/// give a limit of 3.2, so an end point 2 from the center has its extension cut by 1.
		/// Unknown indicators return the extension unchanged.
		/// </summary>
		protected override double getAdjustedExtension(int endPointID, double extension)
		{
			PointUV endPoint = getEndPoint(endPointID);
			
			if (endPoint == null)
			{
				return extension;
			}
			
			PointUV centroid = ((CircularFigureUV) this.Locator).Centroid;
			double endPtDistFromCentroid = endPoint.distance(centroid);
			
			double gap = centerLineBundle.Gap;
			double shortDash = centerLineBundle.ShortDash / 2.0;
			double gapAdjustedHalfCenterMarkLength = shortDash * paperScale + gap * 1.2 * paperScale;
			
			if (endPtDistFromCentroid < gapAdjustedHalfCenterMarkLength)
			{
				extension -= gap * paperScale;
			}
			
			return extension;
		}
		
		/// <summary>
		/// Returns zero for a small circle. Otherwise it returns half the cross length minus the
		/// radius, which is negative once the radius is larger, for example 2 - 10 = -8.
		/// </summary>
		protected override double getMinimumExtension()
		{
			if (isRadiusLessThanCenterMark == true)
			{
				return 0.0;
			}
			else
			{
				CircleUV center = (CircleUV) this.Locator;
				return halfCenterMarkLength - center.Radius;
			}
		}
		
		private PointUV getEndPoint(int endPointIndicator)
		{
			if (endPointIndicator == 0)
			{
				return xPlusPt;
			}
			if (endPointIndicator == 1)
			{
				return xMinusPt;
			}
			if (endPointIndicator == 2)
			{
				return yPlusPt;
			}
			if (endPointIndicator == 3)
			{
				return yMinusPt;
			}
			return null;
		}

		/// <summary>
		/// This reduces to: show the vertical arm unless the operation type is CIRCULAR with
		/// tangents hidden.
		/// </summary>
		private bool shouldShowYComponent()
		{
			return associatedPatternOpType != CenterLineManager.CIRCULAR
				|| (associatedPatternOpType == CenterLineManager.CIRCULAR && showTangentForCenterMark);
		}

        #region Debug Methods
        public static List<String> DebugColumnHeaders()
        {
            return new List<String>() {
                " show    Is  Pattern",
                "Tangent PCD  Op-Type",
                "------- ---- --------"
            };
        }

        /// <summary>
        /// Each field is padded to the column widths given in DebugColumnHeaders.
        /// </summary>
        public String debugDumpString()
        {
            String show_str = showTangentForCenterMark ?  "   X   " : "       ";
            String ispcd_str = isPCDCenterMark ? " X " : "   ";
            String pttype_str = (associatedPatternOpType == CenterLineManager.CIRCULAR)
                ? "CIRCULAR"
                : ((associatedPatternOpType == CenterLineManager.LINEAR)
                    ? " LINEAR "
                    : "        ");
            return show_str + " " + ispcd_str + " " + pttype_str;
        }
        #endregion
    }
}
