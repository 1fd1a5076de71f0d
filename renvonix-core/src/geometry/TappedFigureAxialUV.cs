/*
 * Builds the outline of an axially tapped hole from a locator line. The locator is copied and
 * passed through clipFigure, which trims it to the clipping figure's extent rectangle and then to
 * the figure's intersections. The resulting segment is reversed and turned into two side lines,
 * offset by the thread radius and widened at the far end by the taper, plus a closing line across
 * its start. Those three lines are kept in fields, so lookups by index, by endpoints or by nearest
 * distance work on the latest generated lines.
 */
using System;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	///  TappedFigureAxialUV represents thread's geometry for axially tapped holes.
	/// </summary>
	public class TappedFigureAxialUV : TappedFigureUV, IThreadFigureAxialUV
	{
        /// <summary>
        /// Its tangent times the segment length gives the extra half-width at the far end; with a
        /// zero taper the tangent is 0 and the side lines stay parallel.
        /// </summary>
        private readonly AngleUV threadTaper;
        /// <summary>
        /// When null, clipFigure returns the locator copy unchanged.
        /// </summary>
        private readonly FigureUV clippingFigure;

        /// <summary>
        /// The attribute covers all three declared fields. They are overwritten on each loop pass
        /// in generateFigure.
        /// </summary>
        [NonSerialized]
        private LineUV firstLine, secondLine, closeLine;

        /// <summary>
        /// Construct an empty tapped hole in its default orientation.
        /// </summary>
		public TappedFigureAxialUV(LineUV locator, ITappedThread tappedThread)
		: this(locator, tappedThread, null, AngleUV.ZERO)
		{
        }

        public TappedFigureAxialUV(LineUV locator, ITappedThread tappedThread, FigureUV clippingFigure, AngleUV threadTaper)
            : base(locator, tappedThread)
        {
            this.clippingFigure = clippingFigure;
            this.threadTaper = threadTaper;
            // This runs after both fields are assigned, because generateFigure reads the taper
            // and, through clipFigure, the clipping figure.
            generateFigure();
        }

        /// <summary>
        /// Get the figure that a thread line is clipped to.
        /// </summary>
        public virtual FigureUV ClippingFigure
        {
            get => clippingFigure;
        }

        /// <summary>
        /// Generate thread figure(s).
        /// </summary>
        public override void generateFigure()
        {
            clearFigure();

            ITappedThread thread = TappedThread;
            LineUV tappedHole = (LineUV) Locator.copy();
            // An internal thread is drawn at its major diameter and an external one at its minor
            // diameter, despite the variable's name.
            double majorDia = (thread.Internal ? thread.MajorDiameterInModelUnits : thread.MinorDiameterInModelUnits);
            double radius = majorDia * 0.5;

            // clipFigure returns exactly one line on every path, so this loop runs once.
            ForwardIterator it = clipFigure(tappedHole).start();
            while (it.hasMoreElements())
            {
                LineUV clippedHole = (LineUV) it.nextElement();
                // After reversal, the offsets below treat the clipped segment's original end as
                // Start.
                clippedHole.reverse();

                VectorUV holeDir = clippedHole.asVector();
                VectorUV perpDir = holeDir.normalize().perpendicular();

                VectorUV radialVector = perpDir.scale(radius);
                PointUV firstStart = clippedHole.Start.offset(radialVector);
                // For example, a segment of length 20 with a taper tangent of 0.1 gives 2, so each
                // side line runs from 5 off the axis at Start to 7 at End when the radius is 5.
                double halfMinorDia = holeDir.Length*threadTaper.Tangent;
                VectorUV tapVector = perpDir.scale(radius+halfMinorDia);
                PointUV firstEnd = clippedHole.End.offset(tapVector);

                // The second side mirrors the first on the opposite side of the axis, using the
                // same radius and taper growth.
                VectorUV oppRadialVector = perpDir.reverse();
                VectorUV oppRadialVectorAlt = oppRadialVector.scale(radius);
                PointUV secondStart = clippedHole.Start.offset(oppRadialVectorAlt);
                VectorUV oppTapVector = oppRadialVector.scale(radius+halfMinorDia);
                PointUV secondEnd = clippedHole.End.offset(oppTapVector);

                firstLine = new LineUV(firstStart, firstEnd);
                secondLine = new LineUV(secondStart, secondEnd);
					
                addFigure(firstLine);
                addFigure(secondLine);

                // This recomputes the same perpendicular as perpDir, so the closing line joins the
                // start points of both side lines across a full diameter.
                VectorUV startLineDir = clippedHole.asVector().normalize().perpendicular();
                VectorUV startLineVector = startLineDir.scale(radius);
                PointUV closeLineStart = clippedHole.Start.offset(startLineVector);
                VectorUV endLineVector = startLineDir.reverse().scale(radius);
                PointUV closeLineEnd = clippedHole.Start.offset(endLineVector);
                closeLine = new LineUV(closeLineStart, closeLineEnd);

                addFigure(closeLine);
            }
        }

        /// <summary>
        /// Return the specified constituent line.
        /// </summary>
        /// <param name="lineID">
        /// A line constant indicating which constituent line should be returned.
        /// </param>
        public virtual LineUV getConstituentLine(int lineID)
        {
            // Ids 0, 1 and 2 match the values returned by getConstituentLineID; any other id gives
            // null.
            if (lineID == 0)
                return firstLine;
			
            if (lineID == 1)
                return secondLine;

            if (lineID == 2)
                return closeLine;

            return null;
        }

        /// <summary>
        /// Return the constituent line id.
        /// </summary>
        /// <param name="startPt">The start node of a line.</param>
        /// <param name="endPt">The end node of a line.</param>
        public virtual int getConstituentLineID(PointUV startPt, PointUV endPt)
        {
            // A temporary line is built from the two points and matched against each stored line
            // with isEquivalent; -1 means none match.
            LineUV constituentLine = new LineUV(startPt, endPt);
            if (constituentLine.isEquivalent(firstLine))
                return 0;

            if (constituentLine.isEquivalent(secondLine))
                return 1;

            if (constituentLine.isEquivalent(closeLine))
                return 2;

            return -1;
        }

        /// <summary>
        ///  Return the line from the constituent lines that is closest
        ///  to the specified point.
        /// </summary>
        public virtual LineUV getNearestLine(PointUV point)
        {
            double firstDist = Math.Abs(point.distance(firstLine));
            double secondDist = Math.Abs(point.distance(secondLine));
            // On a tie between the first and second distances, the second line wins unless the
            // closing line is strictly closer.
            double closeDist = (closeLine != null) ? Math.Abs(point.distance(closeLine)) : double.MaxValue;

            if (firstDist < secondDist)
            {
                if (closeDist < firstDist)
                {
                    return closeLine;
                }
                return firstLine;
            }

            if (closeDist < secondDist)
            {
                return closeLine;
            }
            return secondLine;

        }

        /// <summary>
        /// Do not allow clipped figure to extend past the clipping figure.
        /// </summary>
        /// <returns>A LineUV which may have been adjusted to fit into the
        /// clipping figure's bounds.</returns>
        public virtual Sequence clipFigure(LineUV figureToClip)
        {
            Sequence figureSet = new Array();

            if (clippingFigure == null)
            {
                figureSet.add(figureToClip);
                return figureSet;
            }

            ExtentUV extent = clippingFigure.Extents;
            RectangleUV extRect = new RectangleUV(extent);
            // The line is first trimmed to the bounding rectangle, and only the first piece is
            // kept. That piece is flipped if it points against the input so that direction is
            // preserved.
            Sequence clippedLineSet = extRect.clipLine(figureToClip);
            if (clippedLineSet != null && !clippedLineSet.isEmpty())
            {
                LineUV clippedLine = (LineUV)clippedLineSet.front();
                if (clippedLine.asVector().dotProduct(figureToClip.asVector()) < 0)
                    clippedLine.reverse();
                figureToClip = clippedLine;
            }

            PointUV start = figureToClip.Start;
            PointUV end = figureToClip.End;
            double figureLength = figureToClip.getLength();
            double diagonal = extent.Diagonal;
            // This helper point is the line direction scaled by the extent's diagonal and offset
            // from start.
            PointUV startHelpPt =
                start.offset(figureToClip.asVector().normalize().scale(diagonal));

            LineUV clippingLine = new LineUV(start, startHelpPt);
            Sequence intersections =
                clippingFigure.getIntersectionsWithLine(clippingLine, true);

            // With fewer than two crossings there is nothing to trim between, so the
            // rectangle-clipped line is returned.
            if (intersections.isEmpty() || intersections.size() == 1)
            {
                figureSet.add(figureToClip);
                return figureSet;
            }

            PointUV clippedEnd = (PointUV) intersections.popBack();
            PointUV clippingPt;
            // For example, with a line length of 10, a last crossing 6 from the start ends the
            // result there, while one at 14 keeps the line's own end.
            if (start.distance(clippedEnd) < figureLength)
            {
                clippingPt = clippedEnd;
            }
            else
            {
                clippingPt = end;
            }

            LineUV clippedFigure =
                new LineUV((PointUV) intersections.front(), clippingPt);
            // The new segment starts at the first crossing and may point backwards, so it is
            // flipped to match the input direction.
            if (clippedFigure.asVector().dotProduct(figureToClip.asVector()) < 0)
                clippedFigure.reverse();
            figureSet.add(clippedFigure);

            return figureSet;
        }

        public virtual AngleUV ThreadTaper
        {
            get => threadTaper;
        }
    }
}
