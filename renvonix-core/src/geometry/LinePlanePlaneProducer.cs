namespace com.renvonix.geometry
{
    /// <summary>This class produces a 3D plane through a line on a source plane,
    /// standing perpendicular to that source plane.</summary>
	public class LinePlanePlaneProducer : IPlaneProducerXYZ
    {
		virtual public LineUV Line
		{
			get
			{
				return this.line;
			}
			set
			{
				this.line = value;
			}
		}
		virtual public IPlaneProducerXYZ SourcePlaneProducer
		{
			get
			{
				return sourcePlaneProducer;
			}
			set
			{
				this.sourcePlaneProducer = value;
			}
		}
        /// <summary>The plane that this produces a new plane from.</summary>
		private IPlaneProducerXYZ sourcePlaneProducer;
		
		/// <summary>The line on the source plane that defines the new plane.</summary>
		private LineUV line;
		
		/// <summary>Constructs and initializes a newly created object.</summary>
		/// <param name="sourcePlaneProducer">The plane that this produces a new plane from.</param>
		/// <param name="line">The line on the source plane that defines the new plane.</param>
		public LinePlanePlaneProducer(IPlaneProducerXYZ sourcePlaneProducer, LineUV line)
        {
			
			// Store parameter data.
			this.sourcePlaneProducer = sourcePlaneProducer;
			this.line = line;
		}

		/// <summary>Returns the plane.</summary>
		/// <returns>Returns the plane.</returns>
		public virtual PlaneXYZ getPlane()
        {
            PlaneXYZ planeSrc = sourcePlaneProducer.getPlane();
            // The midpoint is used as the pivot so that the result passes through the line itself.
            PointXYZ center = planeSrc.mapUVtoXYZ(line.getMidpoint());
            // The source plane is turned a quarter turn about the line, mapped into 3D, through
            // the line's midpoint, so the new plane holds the line and stands perpendicular to the
            // source plane.
            return planeSrc.aboutAxis(new VectorXYZ(planeSrc.mapUVtoXYZ(line.Start), planeSrc.mapUVtoXYZ(line.End)), center, AngleUV.HALF_PI);
        }
	}
}
