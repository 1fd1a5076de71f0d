using com.renvonix.net;

namespace com.renvonix.design
{
    public interface ISketchFigurePointProducer : IGeometryProducer
    {
        /// <summary>
        /// Sorting by ParameterValue keeps this producer lined up with the critical points of the
        /// sketch. Changing the numbering scheme below would break that order. Each figure adds 10,
        /// so the second point of figure 2 is 11.0.
        /// </summary>
        IMember SketchMember { get; }

        /**
         * This indicates what parameter of the IDesignSketch that this producer is for. This value is
         * used to sort all ISketchFigurePointProducers created from an IDesignSketch so that
         * critical points returned from an IDesignSketch are in the same order with the producers
         * of the IDesignSketch. This is important because an IDesignSketch may have multiple figures
         * which each may have 1 or more points that references this producer. 
         * 
         * The following are the current standards for parameter values:
         * 0.0 will refer to the first figure's start point. 
         * 
         * IBlockPrimitives based on lines will have a parameter values that represent the minimum point and 
         * end point. 0.0 minimum point, 1.0 is the end point.
         * 
         * other IBlockPrimitives will have parameter values that represent the points defined by the
         * IBlockPrimitives. For example...
         *  IBlockSquare will have 5 parameter values: 0.0 = TopLeft Point, 1.0 = TopRight Point, 2.0 = BottomRight Point, 3.0 = BottomLeft Point
         *  IBlockCircle will have 5 parameter values 0.0 = TopLeft Point of square surrounding circle, 1.0 = TopRight Point of square surrounding circle, 
         *                               2.0 = BottomRight Point of square surrounding circle, 3.0 = BottomLeft Point of square surrounding circle, 4.0 = center of the circle
         * 
         * Common Critical Point Parameters:
         * sketchPoint1.0 shortcut for 0.0
         * sketchPoint1.1 1.0
         * sketchPoint1.2 2.0
         * sketchPoint1.3 3.0
         * sketchPoint1.4 4.0
         * sketchPoint2.0 10.0
         * sketchPoint2.1 11.0
         * sketchPoint2.2 12.0
         * sketchPoint2.3 13.0
         * sketchPoint2.4 14.0
         * OpenPathEndPoint 20.0
         * ClosedPathToVersionID300EndPoint 30.0
         * PathFigureFirstPoint 40.0
         * PathFigureLastPoint 41.0
         * z 100.0+ user defined points for axes, planes, or points
         */
        double ParameterValue { get; }
    }
}
