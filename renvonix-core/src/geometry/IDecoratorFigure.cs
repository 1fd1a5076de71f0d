/*
 * Decorator figure placed on a locator figure: it exposes a centroid, end points, per-end-point
 * extension lengths held in a map, and a settable paper space scale.
 */
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
    public interface IDecoratorFigure
    {
        FigureUV Locator { get; }
        
        PointUV getCentroid();

        Sequence getEndPoints();

        double getExtension(int endPointID);

        HashMap getEndPointsExtensionMap();

        void updateEndPointsExtensionMap(int endPointID, double extension);

        int getEndPointIndicator(PointUV endPoint, Sequence clipperSet);

        double PaperSpaceScale
        {
            set;
        }
    }

    public struct IDecoratorFigureConstants
    {
        // decorator figure indicators
        public const int CORNER = 0;
        public const int PLUS = 1;
        public const int STAR = 2;
        public const int WITNESS = 3;
        public const int DOT = 4;

        /// <summary>
        /// Point IDs overlap between figure kinds, since START_POINT_ID and X_PLUS_POINT_ID are
        /// both 0, so an ID only has meaning alongside the figure type; -1 marks no matching point.
        /// </summary>
        public const int UNDEFINED_POINT_ID = -1;
        public const int START_POINT_ID = 0;
        public const int END_POINT_ID = 1;
        public const int X_PLUS_POINT_ID = 0;
        public const int X_MINUS_POINT_ID = 1;
        public const int Y_PLUS_POINT_ID = 2;
        public const int Y_MINUS_POINT_ID = 3;
    }
}
