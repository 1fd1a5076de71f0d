/*
 * Draws a radial thread as one circular arc of minor radius around the locator node's centroid.
 * The arc starts at startAngle and spans emptyAngle. The constructor stores both angles before
 * calling generateFigure, which clears any earlier arc and adds the new one.
 */
using com.renvonix.geometry;

namespace com.renvonix.drawing
{
	/// <summary>
	/// ThreadFigureRadialUV - Radial thread (internal / external) figure generator.
	/// </summary>

    public class ThreadFigureRadialUV : ThreadFigureUV, IThreadFigureRadialUV
    {
        virtual public AngleUV EmptyAngle
        {
            get
            {
                return emptyAngle;
            }
        }
        public override AngleUV StartAngle
        {
            get
            {
                return startAngle;
            }
        }
        virtual public CircularFigureUV getRadialThreadFigure()
        {
            // Valid only once generateFigure has added the arc, which is then the first and only
            // child.
            return (CircularFigureUV)Figures.front();
        }
        public override void generateFigure()
        {
            clearFigure();

            NodeUV threadLocator = (NodeUV)Locator;

            double minorRadius = MinorDiameter * 0.5;

            PointUV centroid = threadLocator.Centroid;

            AngleUV tempEndAngle = startAngle.add(emptyAngle);

            // Angles are measured from the v axis toward u, since sine feeds u and cosine feeds v.
            // With a centroid at (0, 0) and radius 4, start angle 0 puts the start at (0, 4), and
            // 90 degrees would put it at (4, 0).
            PointUV startPoint = new PointUV(centroid.u + (startAngle.Sine * minorRadius), centroid.v + (startAngle.Cosine * minorRadius));
            PointUV endPoint = new PointUV(centroid.u + (tempEndAngle.Sine * minorRadius), centroid.v + (tempEndAngle.Cosine * minorRadius));

            CircularArcUV radialThreadFigure = new CircularArcUV(centroid, startPoint, endPoint);
            radialThreadFigure.setRightHandRule(true);

            addFigure(radialThreadFigure);
        }
        private AngleUV startAngle;
        private AngleUV emptyAngle;

        /// <summary> Construct a ThreadFigureRadialUV given a thread locator, minor dia width,
        /// start angle and empty angle.
        /// </summary>
        public ThreadFigureRadialUV(NodeUV locator, double minorDiameter, AngleUV startAngle, AngleUV emptyAngle)
            : base(locator, minorDiameter)
        {
            this.startAngle = startAngle;
            this.emptyAngle = emptyAngle;
            generateFigure();
        }
	}
}
