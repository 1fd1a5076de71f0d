using com.objectspace.jgl;

namespace com.renvonix.geometry
{
	/// <summary>
	/// At this time this is the base class for tapped figures. It is abstract and
	/// any implementations must decide what to return for methods that relate to
	/// a feature being an endpoint decorator. If it is an endpoint decorator,
	/// The following methods must return a source mapped to the feature's ID.
	/// <code>
	///     getCentroid()
	///     getEndPointIndicator
	///     getEndPoints
	///     getEndPointsExtensionMap
	///     getExtension
	///     updateEndPointsExtensionMap
	/// </code>
	///
	/// </summary>
	public abstract class TappedFigureUV : CompositeFigureUV, IDecoratorFigure
    {
        protected internal ITappedThread tappedThread;

        protected internal FigureUV locator;

        /// <summary>
        /// Subclasses call this from their constructors after their own fields are set, and it must
        /// begin by clearing earlier figures.
        /// </summary>
        public abstract void generateFigure();

        protected internal TappedFigureUV(FigureUV locator, ITappedThread tappedThread)
        {
            this.locator = locator;
            this.tappedThread = tappedThread;
        }

        /// <summary>
        /// Defaults: no clipping figure and zero taper, start and empty angles.
        /// </summary>
        public static TappedFigureUV createTappedFigureUV(FigureUV locator, ITappedThread tappedThread)
        {
            return createTappedFigureUV(locator, tappedThread, null, AngleUV.ZERO, AngleUV.ZERO, AngleUV.ZERO);
        }

        public static TappedFigureUV createTappedFigureUV(FigureUV locator, ITappedThread tappedThread, FigureUV clippingFigure, AngleUV threadTaper, AngleUV startAngle,
                                                          AngleUV emptyAngle)
        {
            // A node locator gives the end-on form and a line locator the side form; other
            // locators give null.
            if (locator is NodeUV)
            {
                return new TappedFigureRadialUV((NodeUV) locator, tappedThread, startAngle, emptyAngle);
            }

            if (locator is LineUV)
            {
                return new TappedFigureAxialUV((LineUV) locator, tappedThread, clippingFigure, threadTaper);
            }

            return null;
        }

        /// <summary>
        /// These defaults describe a figure that is not an endpoint decorator.
        /// </summary>
        public virtual PointUV getCentroid()
        {
            return null;
        }

        public virtual int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
        {
            return -1;
        }

        public virtual Sequence getEndPoints()
        {
            return null;
        }

        public virtual HashMap getEndPointsExtensionMap()
        {
            return null;
        }

        public virtual double getExtension(int endPointID)
        {
            return 0;
        }

        public virtual FigureUV Locator
        {
            get => locator;
        }

        public virtual double PaperSpaceScale
        {
            set
            {
            }
        }

        public virtual ITappedThread TappedThread
        {
            get => tappedThread;
            set
            {
                // The figure is rebuilt only when the thread changes; this throws if no thread was
                // set beforehand.
                if (!tappedThread.Equals(value))
                {
                    tappedThread = value;
                    generateFigure();
                }
            }
        }

        public virtual void updateEndPointsExtensionMap(int endPointID, double extension)
        {
        }
    }
}
