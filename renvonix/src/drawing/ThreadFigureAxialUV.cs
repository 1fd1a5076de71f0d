/*
 * Draws an axial thread as two lines parallel to a locator line, one on each side at the minor
 * radius. An optional chamfer moves their start along the axis, and optional 45-degree runout
 * lines at the end reach out to the major radius. The constructor stores the diameters and flags
 * and then calls generateFigure, which clears and rebuilds all child figures. It keeps the two
 * thread lines in fields, so lookup by index, by end points or by nearest distance all refer to
 * the same objects.
 */
using System;
using com.renvonix.geometry;

namespace com.renvonix.drawing
{
	/// <summary>
	/// ThreadFigureAxialUV
	/// </summary>
	
	public class ThreadFigureAxialUV:ThreadFigureUV, IThreadFigureAxialUV
	{
        virtual public double ChamferDiameter
        {
            get
            {
                return chamferDiameter;
            }
        }
        virtual public double ChamferHeight
        {
            get
            {
                return chamferHeight;
            }
        }
        public override void  generateFigure()
		{
			
			clearFigure();
			
			LineUV lineLocator = (LineUV) Locator;
			double majorRadius = MajorDiameter * 0.5;
			double minorRadius = MinorDiameter * 0.5;
            // Check if Chamfer is present.
            LineUV ourLine = lineLocator;
            // A chamfer diameter of -1 means no chamfer, and the start only moves when the chamfer
            // is narrower than the minor diameter. Example: major 10, minor 8, chamfer diameter 6
            // and height 1 give a tangent of 1 / (5 - 3) = 0.5, so the start shifts (4 - 3) * 0.5
            // = 0.5 along the line toward its end.
            if ((chamferDiameter != -1.0f) && (minorDiameter > chamferDiameter))
            {
                AngleUV chamferAngle = AngleUV.fromTangent(chamferHeight / (majorRadius - (chamferDiameter / 2.0f)));
                double dist = (minorRadius - (chamferDiameter / 2.0f)) * chamferAngle.Tangent;
                VectorUV tranVector = lineLocator.asVector().normalize().scale(dist);
                ourLine = new LineUV(lineLocator.Start.offset(tranVector), lineLocator.End);
            }
			// Unit perpendicular to the possibly shortened axis; it and its reverse put the two
			// thread lines on opposite sides, each at the minor radius.
			VectorUV offsetVectorStart = ourLine.asVector().normalize().perpendicular();

			// Compute start points of first thread line
			VectorUV majorOffsetVectorStart = offsetVectorStart.scale(minorRadius);
			PointUV firstThreadlineStartPt = ourLine.Start.offset(majorOffsetVectorStart);
			
			// Compute end points of first thread line
			VectorUV majorOffsetVectorEnd = offsetVectorStart.scale(minorRadius);
			PointUV firstThreadlineEndPt = ourLine.End.offset(majorOffsetVectorEnd);
			
			// Compute start points of second thread line
			VectorUV minorOffsetVectorStart = offsetVectorStart.reverse();
			VectorUV majorOffsetVectorStart2 = minorOffsetVectorStart.scale(minorRadius);
			PointUV secondThreadlineStartPt = ourLine.Start.offset(majorOffsetVectorStart2);
			
			// Compute end points of second thread line
			VectorUV majorOffsetVectorEnd2 = minorOffsetVectorStart.scale(minorRadius);
			PointUV secondThreadlineEndPt = ourLine.End.offset(majorOffsetVectorEnd2);
			
			firstLine = new LineUV(firstThreadlineStartPt, firstThreadlineEndPt);
			secondLine = new LineUV(secondThreadlineStartPt, secondThreadlineEndPt);
			addFigure(firstLine);
			addFigure(secondLine);
			if (isRunoutVisible)
			{
				// RUNOUT_ANGLE is 45 degrees, so its tangent is 1 and the runout advances along
				// the axis by the radius difference. For example, major 10 and minor 8 give (5 -
				// 4) * 1 = 1.
				double runoutLength = (majorRadius - minorRadius) * RUNOUT_ANGLE.Tangent;
                // first runout line
				PointUV runoutStart = firstThreadlineEndPt;
				VectorUV offsetVectorEnd = offsetVectorStart.scale(majorRadius);
				// Each runout line runs from a thread line's end to the point at the major radius
				// beside the locator end, pushed further along the axis by runoutLength.
				PointUV runoutCorner = ourLine.End.offset(offsetVectorEnd);
				VectorUV runoutVector = ourLine.asVector().normalize();
				VectorUV runoutOffsetVector = runoutVector.scale(runoutLength);
				PointUV runoutEnd = runoutCorner.offset(runoutOffsetVector);

				LineUV firstRunoutLine = new LineUV(runoutStart, runoutEnd);

                // second runout line
                runoutStart = secondThreadlineEndPt;
                offsetVectorEnd = (minorOffsetVectorStart.scale(majorRadius));
                runoutCorner = ourLine.End.offset(offsetVectorEnd);
                runoutVector = ourLine.asVector().normalize();
                runoutOffsetVector = runoutVector.scale(runoutLength);
                runoutEnd = runoutCorner.offset(runoutOffsetVector);

                LineUV secondRunoutLine = new LineUV(runoutStart, runoutEnd);

				addFigure(firstRunoutLine);
                addFigure(secondRunoutLine);
			}
		}
		/// <summary>
		/// Only indexes 0 and 1 resolve; any other value gives null.
		/// </summary>
		virtual public LineUV getConstituentLine(int lineID)
		{
			if (lineID == 0)
			{
				return firstLine;
			}
			if (lineID == 1)
			{
				return secondLine;
			}
			// Runout lines not pickable. So return null.
			return null;
		}
		virtual public int getConstituentLineID(PointUV startPt, PointUV endPt)
		{
			LineUV tempLine = new LineUV(startPt, endPt);
			// Matching uses LineUV.isEquivalent against the stored lines, so the returned indexes
			// agree with getConstituentLine.
			if (tempLine.isEquivalent(firstLine))
			{
				return 0;
			}
			if (tempLine.isEquivalent(secondLine))
			{
				return 1;
			}
			// Runout lines and passed Line Not Found - return -1.
			return - 1;
		}
		// Get Nearest line for a given point.
		virtual public LineUV getNearestLine(PointUV point)
		{
			double distToFirstLine = System.Math.Abs(point.distance(firstLine));
			double distToSecondLine = System.Math.Abs(point.distance(secondLine));
			
			// Both distances are absolute values, and a tie returns the second line.
			if (distToFirstLine < distToSecondLine)
			{
				return firstLine;
			}
			else
			{
				return secondLine;
			}
		}
		
		virtual public bool IsRunoutVisible
		{
			get
			{
				return isRunoutVisible;
			}
		}
		virtual public double MajorDiameter
		{
			get
			{
				return majorDiameter;
			}
		}
		private static AngleUV RUNOUT_ANGLE = AngleUV.fromDegrees(45.0f);
		private double majorDiameter;
		private bool isRunoutVisible;
		private double chamferDiameter;
		private double chamferHeight;
		/// <summary>
		/// Not serialized; generateFigure recreates both lines from the locator and diameters.
		/// </summary>
		[NonSerialized] private LineUV firstLine;
		[NonSerialized] private LineUV secondLine;
		
		/// <summary> Construct a ThreadFigureAxialUV given a thread locator, minor dia, major dia, 
		/// chamfer dia, chamfer height and runout visible.
		/// </summary>
		public ThreadFigureAxialUV(LineUV locator, double minorDiameter, double majorDiameter, double chamferDiameter, double chamferHeight, bool isRunoutVisible) 
            : base(locator, minorDiameter)
		{
			this.majorDiameter = majorDiameter;
			this.isRunoutVisible = isRunoutVisible;
			this.chamferDiameter = chamferDiameter;
			this.chamferHeight = chamferHeight;
			// The fields are assigned before this call because generateFigure reads them.
			generateFigure();
		}
	}
}
