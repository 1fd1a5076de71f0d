using com.objectspace.jgl;

namespace com.renvonix.geometry
{
	/// <summary>
	///  TappedFigureRadialUV represents thread geometry for radially tapped holes.
	/// </summary>
	public class TappedFigureRadialUV : TappedFigureUV, IThreadFigureRadialUV
	{
        private AngleUV startAngle;

        private AngleUV emptyAngle;

        /// <summary>
        /// Construct an empty tapped hole in its default orientation.
        /// </summary>
        public TappedFigureRadialUV(NodeUV locator, ITappedThread tappedThread)
		: this(locator, tappedThread, AngleUV.ZERO, AngleUV.ZERO)
		{
        }

        /// <summary>
        /// Construct an empty tapped hole with a start angle and an empty angle.
        /// </summary>
        public TappedFigureRadialUV(NodeUV locator, ITappedThread tappedThread,
                                    AngleUV startAngle, AngleUV emptyAngle)
            : base(locator, tappedThread)
        {

            this.startAngle = startAngle;
            this.emptyAngle = emptyAngle;
            generateFigure();
        }

        /// <summary>
        /// Return the empty angle.
        /// </summary>
        public virtual AngleUV EmptyAngle
        {
            get => emptyAngle;
        }

        /// <summary>
        /// Generate thread figure(s).
        /// </summary>
        public override void generateFigure()
        {
            clearFigure();
            // The radial form always uses the major diameter, unlike the axial form, which picks
            // by Internal.
            double radius = TappedThread.MajorDiameterInModelUnits * 0.5;
            PointUV center = ((NodeUV) Locator).Centroid;
            AngleUV endAngle = startAngle.add(emptyAngle);
            // Sine goes on u and cosine on v, so angle zero points along +v and angles grow toward
            // +u.
            PointUV startPt = new PointUV(center.u + startAngle.Sine*radius,
                                          center.v + startAngle.Cosine*radius);
            PointUV endPt = new PointUV(center.u + endAngle.Sine*radius,
                                        center.v + endAngle.Cosine*radius);

            // The arc runs from the start angle through the empty angle, which is measured from
            // startAngle.
            CircularArcUV ca = new CircularArcUV(center, startPt, endPt);

            // The arc direction is fixed here so its sweep does not depend on how CircularArcUV
            // would pick it.
            ca.setRightHandRule(true);

            addFigure(ca);
        }

        /// <summary>
        /// Get the radial thread figure.
        /// </summary>
        public virtual CircularFigureUV getRadialThreadFigure()
        {
            // generateFigure always adds exactly one arc, so the front figure is that arc.
            return (CircularFigureUV) Figures.front();
        }

        public override AngleUV StartAngle
        {
            get => startAngle;
        }
	}
}
