/*
 * Abstract base for thread figures that stores the locator figure and minor diameter shared by the
 * subclasses. It also provides a factory that picks the subclass from the locator's type.
 * Subclasses set their own fields and then call generateFigure from their constructors; the
 * decorator members here return fixed empty results.
 */
using com.renvonix.geometry;

namespace com.renvonix.drawing
{
	/// <summary>
	/// ThreadFigure
	/// </summary>
	
	public abstract class ThreadFigureUV : CompositeFigureUV, IDecoratorFigure
	{
		virtual public FigureUV Locator
		{
			get
			{
				return locator;
			}
		}
		virtual public double MinorDiameter
		{
			get
			{
				return minorDiameter;
			}
		}
		virtual public double PaperSpaceScale
		{
			// The setter discards its value.
			set
			{
			}
			
		}
        /// <summary>
        /// A NodeUV gives a radial figure. A LineUV gives an end figure when isThreadEnd is set and
        /// an axial figure otherwise. Any other locator, including null, gives null, and arguments
        /// that a branch does not use are ignored.
        /// </summary>
        public static ThreadFigureUV createThreadFigureUV(FigureUV locator, bool isRunoutVisible, double minorDiameter, double majorDiameter, double chamferDiameter, double chamferHeight, bool isThreadEnd, AngleUV startAngle, AngleUV emptyAngle)
        {
            if (locator is NodeUV)
            {
                return new ThreadFigureRadialUV((NodeUV)locator, minorDiameter, startAngle, emptyAngle);
            }
            else if (locator is LineUV)
            {
                if (isThreadEnd)
                {
                    return new ThreadFigureEndUV((LineUV)locator, minorDiameter, majorDiameter);
                }
                else
                {
                    return new ThreadFigureAxialUV((LineUV)locator, minorDiameter, majorDiameter, chamferDiameter, chamferHeight, isRunoutVisible);
                }
            }
            return null;
        }
        /// <summary>
        /// Hides the base class's generateFigure with 'new', so a call made through a
        /// CompositeFigureUV reference does not reach these overrides.
        /// </summary>
        public new abstract void generateFigure();
		virtual public PointUV getCentroid()
		{
			// No implementation
			return null;
		}
		virtual public int getEndPointIndicator(PointUV endPoint, com.objectspace.jgl.Sequence clipperSet)
		{
			return - 1;
		}
		virtual public com.objectspace.jgl.Sequence getEndPoints()
		{
			return null;
		}
		virtual public com.objectspace.jgl.HashMap getEndPointsExtensionMap()
		{
			return null;
		}
		virtual public double getExtension(int endPointID)
		{
			return 0.0f;
		}
		virtual public void  updateEndPointsExtensionMap(int endPointID, double extension)
		{
			
		}
        protected internal FigureUV locator;
        protected internal double minorDiameter;
        protected internal ThreadFigureUV(FigureUV locator, double minorDiameter)
		{
			this.locator = locator;
			this.minorDiameter = minorDiameter;
		}
	}
}
