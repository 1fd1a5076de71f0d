/*
 * Builds a dashed center line along a line locator. generateFigure lengthens the locator at both
 * ends, splits the result into alternating short and long dashes that grow outward from the
 * midpoint, and adds each dash as a sub-figure before it generates mesh data. The stretched end
 * points are kept in lineStart and lineEnd, which getEndPoints, getEndPointIndicator,
 * isInsideFigure and the debug dump all read, so those points hold real values only after
 * generateFigure has run.
 */
namespace com.renvonix.geometry
{
	using System;
	using ApplicationContext = com.renvonix.utils.ApplicationContext;

    using Array = com.objectspace.jgl.Array;
	using HashMap = com.objectspace.jgl.HashMap;
	using Sequence = com.objectspace.jgl.Sequence;
    using System.Collections.Generic;

    public sealed class CenterLineUV:CenterFigureUV
	{
		private PointUV lineStart;
		private PointUV lineEnd;
		
		/// <summary>
		/// The end points get a defined value first, and generateFigure then replaces them from the
		/// locator.
		/// </summary>
		public  CenterLineUV(LineUV centerLineLocator, CenterLineBundle centerLineBundle, double paperScale, HashMap endPointsExtensionMap):base(centerLineLocator, centerLineBundle, paperScale, endPointsExtensionMap)
		{
			lineStart = PointUV.ORIGIN_UV;
			lineEnd = PointUV.ORIGIN_UV;
			generateFigure();
		}
		
		/// <summary>
		/// Starts with a short dash centred on the midpoint, then steps outward symmetrically,
		/// adding one dash toward each end on each pass with a gap before it and alternating long
		/// and short. A dash is stretched to the line end when the next short dash plus its gap
		/// would no longer fit. Example: length 20, half short 1, half long 3 and gap 1 give dashes
		/// 9–11, then 8–0 and 12–20 measured from lineStart, and the loop then stops. A line
		/// shorter than one short dash plus two gaps comes back as one solid line.
		/// </summary>
		public static Sequence getConstituentFigures(PointUV lineStart, PointUV lineEnd, double halfShortDashLength, double halfLongDashLength, double gap)
		{
			Sequence retVal = new Array();
			if (((2.0 * halfShortDashLength) + (2.0 * gap)) <= lineStart.distance(lineEnd))
			{
				PointUV currStartPt = null;
				PointUV currEndPt = null;
				PointUV start = null;
				PointUV end = null;
				double currLength = 0;
				double lineLength = lineStart.distance(lineEnd);
				bool isShortDash = true;
				PointUV midPoint = PointUV.midPoint(lineStart, lineEnd);
				VectorUV lineStartDirn = (new VectorUV(midPoint, lineStart)).normalize();
				VectorUV lineEndDirn = lineStartDirn.reverse();
				while (currLength < lineLength)
				{
					double dashLen = isShortDash == true ? halfShortDashLength : halfLongDashLength;
					if (currStartPt == null)
					{
						start = midPoint.offset(lineStartDirn.scale(dashLen));
						end = midPoint.offset(lineEndDirn.scale(dashLen));
						retVal.add(new LineUV(start, end));
					}
					else
					{
						PointUV offsetCurrStartPt = currStartPt.offset(lineStartDirn.scale(2.0 * dashLen));
						PointUV offsetStartPt = offsetCurrStartPt.offset(lineStartDirn.scale((2.0 * halfShortDashLength) + gap));
						if (midPoint.distance(offsetStartPt) > (lineLength / 2.0))
						{
							offsetCurrStartPt = lineStart;
						}
						retVal.add(new LineUV(currStartPt, offsetCurrStartPt));
						PointUV offsetCurrEndPt = currEndPt.offset(lineEndDirn.scale(2.0 * dashLen));
						PointUV offsetEndPt = offsetCurrEndPt.offset(lineEndDirn.scale((2.0 * halfShortDashLength) + gap));
						if (midPoint.distance(offsetEndPt) > (lineLength / 2.0))
						{
							offsetCurrEndPt = lineEnd;
						}
						retVal.add(new LineUV(currEndPt, offsetCurrEndPt));
						start = offsetCurrStartPt;
						end = offsetCurrEndPt;
					}
					currStartPt = start.offset(lineStartDirn.scale(gap));
					currEndPt = end.offset(lineEndDirn.scale(gap));
					currLength = currStartPt.distance(currEndPt);
					isShortDash = !isShortDash;
				}
			}
			else
			{
				retVal.add(new LineUV(lineStart, lineEnd));
			}
			return retVal;
		}
		
		/// <summary>
		/// Indicator 0 is the start and 1 is the end, the same indices that generateFigure passes
		/// to getExtension. The stored points are clipped before the comparison, so the caller can
		/// pass a clipped point.
		/// </summary>
		public override int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
		{
			if (endPoint.Equals(lineStart.getClippedPoint(clipperSet, false)))
			{
				return 0;
			}
			if (endPoint.Equals(lineEnd.getClippedPoint(clipperSet, false)))
			{
				return 1;
			}
			
			return base.getEndPointIndicator(endPoint, clipperSet);
		}
		
		public override Sequence getEndPoints()
		{
			Sequence retVal = new Array();
			retVal.add(lineStart);
			retVal.add(lineEnd);
			return retVal;
		}
		
		/// <summary>
		/// Returns true only when the reference figure is also a center line and this line lies
		/// inside it, as tested by LineUV.isInsideLine.
		/// </summary>
		public override bool isInsideFigure(CenterFigureUV refCenterFigure)
		{
			if (refCenterFigure is CenterLineUV)
			{
				CenterLineUV refCenterLineUV = (CenterLineUV) refCenterFigure;
				
				LineUV refCenterLine = new LineUV(refCenterLineUV.LineStart, refCenterLineUV.LineEnd);
				LineUV line = new LineUV(LineStart, LineEnd);
				
				if (line.isInsideLine(refCenterLine))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Compares the extended length, inclusive, with a fixed threshold in figure units.
		/// </summary>
		public override bool isMinimumLength()
		{
			return lineStart.distance(lineEnd) <= 0.254; //It works for Imperial also.
		}
		
		public PointUV LineStart
		{
			get
			{
				return lineStart;
			}
		}
		
		public PointUV LineEnd
		{
			get
			{
				return lineEnd;
			}
		}
		
		/// <summary>
		/// Lengths from the bundle are multiplied by paperScale, and the dash lengths are halved
		/// because dashes are laid out from the midpoint. The start moves back along the axis and
		/// the end moves forward, first by the bundle extension and then by the per-end values
		/// getExtension(0) and getExtension(1). Example: a locator from u 0 to 10 with extension 1
		/// and paperScale 2 gives -2 and 12 before the per-end amounts.
		/// </summary>
		protected internal override void  generateFigure()
		{
			clearFigure();
			
			LineUV center = (LineUV) this.Locator;
			double length = center.getLength();
			
			lineStart = center.Start;
			lineEnd = center.End;
			
			double extensionInFigureSize = centerLineBundle.Extension * paperScale;
			double halfShortDashLength = 0.5 * centerLineBundle.ShortDash * paperScale;
			double halfLongDashLength = 0.5 * centerLineBundle.LongDash * paperScale;
			double gap = centerLineBundle.Gap * paperScale;
			VectorUV axisUnitVector = center.asAxis().direction.normalize();
			VectorUV extensionVec = axisUnitVector.scale(extensionInFigureSize);
			lineStart = center.Start.offset(extensionVec.reverse());
			lineEnd = center.End.offset(extensionVec);
			VectorUV startExtnVec = axisUnitVector.scale(getExtension(0));
			VectorUV endExtnVec = axisUnitVector.scale(getExtension(1));
			lineStart = lineStart.offset(startExtnVec.reverse());
			lineEnd = lineEnd.offset(endExtnVec);
			foreach (FigureUV dashedLine in getConstituentFigures(lineStart, lineEnd, halfShortDashLength, halfLongDashLength, gap))
			{
				addFigure(dashedLine);
			}

            generateMeshData();
		}

        #region Debug Methods
        public static List<String> DebugColumnHeaders()
        {
            return new List<String>() {
                "         lineStart           lineEnd       ",
                "-------------------- --------------------- "
            };
        }

        public String debugDumpString()
        {
            String linestart_str = String.Format("({0, 8:F2}, {1, 8:F2})", lineStart.u, lineStart.v);
            String lineend_str = String.Format("({0, 8:F2}, {1, 8:F2})", lineEnd.u, lineEnd.v);
            return linestart_str + " " + lineend_str;
        }
        #endregion
    }
}
