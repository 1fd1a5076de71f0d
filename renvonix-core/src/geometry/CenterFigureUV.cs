/*
 * Base for center annotations drawn from a locator figure: center marks, center lines, pitch
 * circle diameters and linear pattern centers. The static factory chooses the subclass from a
 * locator type constant and casts the locator to match; getLocatorType supplies the constant for
 * circles and lines. Each instance keeps the locator, a CenterLineBundle, the paper scale and a
 * map from end point IDs to extensions. Setting a different bundle, setting the scale, changing
 * the mark style or storing an extension calls the subclass's generateFigure to rebuild.
 */
namespace com.renvonix.geometry
{
    using com.objectspace.jgl;

    public abstract class CenterFigureUV : CompositeFigureUV, IDecoratorFigure, ICenterFigureUV
    {

        // =========================
        // Variable definition
        // =========================

        public const int CENTER_MARK_LOCATOR = 0;

        public const int CENTER_LINE_LOCATOR = 1;

        public const int PITCH_CIRCLE_DIAMETER_LOCATOR = 2;

        // center of PCD created from a previously existing PCD
        public const int PITCH_CIRCLE_DIAMETER_CENTER_LOCATOR = 3;

        /// <summary>
        /// The factory has no branch for this value and returns null for it.
        /// </summary>
        public const int BEND_CENTER_LOCATOR = 4;

        public const int LINEAR_PATTERN_CENTER_LOCATOR = 5;

        protected internal CenterLineBundle centerLineBundle;

        protected internal double paperScale;

        protected internal FigureUV locatorFigure;

        //additional extension for endpoints that touch the outline
        private HashMap endPointsExtensionMap = new HashMap(false);

        // ========================
        // Constructor definition
        // ========================

        protected internal CenterFigureUV(FigureUV locatorFigure, CenterLineBundle centerLineBundle, double paperScale, HashMap endPointsExtensionMap)
        {
            this.locatorFigure = locatorFigure;
            this.centerLineBundle = centerLineBundle;
            this.paperScale = paperScale;
            // The caller's map replaces the initializer's map, so this figure reads and writes the
            // same map object the caller holds.
            this.endPointsExtensionMap = endPointsExtensionMap;
        }

        // =========================
        // Method definition
        // =========================
        protected internal abstract void generateFigure();

        /// <summary>
        /// Each branch casts the locator to the class its subclass needs, so a locator of another
        /// class throws InvalidCastException. The pitch-circle-center case builds a new circle from
        /// the figure's centroid and radius and flags it. The linear pattern case gets no extension
        /// map. Bend centers and unknown values return null.
        /// </summary>
        public static CenterFigureUV createCenterFigureUV(FigureUV locatorFigure, CenterLineBundle centerLineBundle, double paperScale, int locatorType, HashMap endPointsExtensionMap)
        {
            CenterFigureUV centerFigure = null;

            if (locatorType == CENTER_MARK_LOCATOR)
            {
                centerFigure = new CenterMarkUV((CircleUV)locatorFigure, centerLineBundle, paperScale, endPointsExtensionMap);
            }
            else if (locatorType == CENTER_LINE_LOCATOR)
            {
                centerFigure = new CenterLineUV((LineUV)locatorFigure, centerLineBundle, paperScale, endPointsExtensionMap);
            }
            else if (locatorType == PITCH_CIRCLE_DIAMETER_LOCATOR)
            {
                centerFigure = new PitchCircleDiameterUV((CircularFigureUV)locatorFigure, centerLineBundle, paperScale, endPointsExtensionMap);
            }
            else if (locatorType == PITCH_CIRCLE_DIAMETER_CENTER_LOCATOR)
            {
                //locator may be any circle or a pcd, handling here only for a pcd
                centerFigure = new CenterMarkUV(new CircleUV(((CircularFigureUV)locatorFigure).Centroid, ((CircularFigureUV)locatorFigure).Radius), centerLineBundle, paperScale, endPointsExtensionMap)
                {
                    IsPCDCenterMark = true
                };
            }
            //bend centers will be created when a bend line is clicked
            else if (locatorType == LINEAR_PATTERN_CENTER_LOCATOR)
            {
                centerFigure = new LinearPatternCenterFigureUV((CompositeFigureUV)locatorFigure, centerLineBundle, paperScale);
            }
            return centerFigure;
        }

        /// <summary>
        /// Any figure that is neither a circle nor a line gets -1, which the factory answers with
        /// null.
        /// </summary>
        public static int getLocatorType(FigureUV locatorFigure)
        {
            int locatorType = -1; //points are treated as locators but no center mark is created

            if (locatorFigure is CircleUV)
            {
                locatorType = CENTER_MARK_LOCATOR;
            }
            else if (locatorFigure is LineUV)
            {
                locatorType = CENTER_LINE_LOCATOR;
            }
            //there should be one of the above 2 types all cases of this call
            return locatorType;
        }

        /// <summary>
        /// Keys and values are added in the same pass, so the two sequences stay paired by
        /// position.
        /// </summary>
        public static void splitEndPointsExtensionMap(HashMap endPointsExtensionMap, Sequence endPointIDs, Sequence endPointExtensions)
        {
            HashMapIterator iter = endPointsExtensionMap.begin();
            while (!iter.atEnd())
            {
                endPointIDs.add(iter.key());
                endPointExtensions.add(iter.value());
                iter.advance();
            }
        }

        public virtual CenterLineBundle CenterlineBundle
        {
            get
            {
                return centerLineBundle;
            }
            set
            {
                // The comparison is called on the current bundle, so a bundle must already be set.
                if (!centerLineBundle.equals(value))
                {
                    centerLineBundle = value;
                    generateFigure();
                }
            }
        }

        public virtual PointUV getCentroid()
        {
            return null;
        }

        public virtual double getDefaultExtension()
        {
            // The result is the bundle extension times paperScale, e.g. 2 at scale 0.5 gives 1.
            return centerLineBundle.Extension * paperScale;
        }

        //overriding extend/trim behavior, center line or center mark are not editable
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
            return endPointsExtensionMap;
        }

        /// <summary>
        /// Any stored value that is not a boxed double, null included, falls back to the default
        /// extension.
        /// </summary>
        public virtual double getExtension(int endPointID)
        {
            object ext = endPointsExtensionMap.get(endPointID);

            if (!(ext is double))
            {
                return getDefaultExtension();
            }
            else
            {
                return (double)ext;
            }
        }

        public virtual bool isInsideFigure(CenterFigureUV centerFigure)
        {
            return false;
        }

        public virtual bool isMinimumLength()
        {
            return false;
        }

        public virtual FigureUV Locator
        {
            get
            {
                return locatorFigure;
            }
        }

        public virtual double PaperScale
        {
            get
            {
                return paperScale;
            }
        }

        public virtual double PaperSpaceScale
        {
            set
            {
                paperScale = value;
                generateFigure();
            }
        }

        public void updateCenterMarkStyle(int centerMarkStyle)
        {
            // This changes the bundle object itself, so every figure holding the same bundle
            // object sees the new style.
            centerLineBundle.CenterMarkStyle = centerMarkStyle;
            generateFigure();
        }

        /// <summary>
        /// The value is stored and the figure rebuilt only if the adjusted extension exceeds
        /// getMinimumExtension. With the base hooks, every value above double.MinValue is kept, and
        /// NaN fails the comparison and is dropped.
        /// </summary>
        public virtual void updateEndPointsExtensionMap(int endPointID, double extension)
        {
            double adjustedExtension = getAdjustedExtension(endPointID, extension);

            if (adjustedExtension > getMinimumExtension())
            {
                endPointsExtensionMap.put(endPointID, adjustedExtension);
                generateFigure();
            }
        }

        protected virtual double getAdjustedExtension(int endPointID, double extension)
        {
            //nothing to do - overridden by subclasses
            return extension;
        }

        protected virtual double getMinimumExtension()
        {
            //nothing to do - overridden by subclasses
            return double.MinValue;
        }

    }

}
