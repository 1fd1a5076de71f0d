/*
 * Holds a start point, an end point and an axis exactly as passed to the constructor, in public
 * fields with no checks or derived values.
 */
using com.objectspace.jgl;

using com.renvonix.utils;
using com.renvonix.geometry;

namespace com.renvonix.engineering  {
  public class CartesianDimensionVerfiedOwnedValuesCache {
    public PointUV verifiedStartPoint;
    public PointUV verifiedEndPoint;
    public AxisUV verifiedAxis;

    public CartesianDimensionVerfiedOwnedValuesCache(PointUV targetStartPoint, 
        PointUV targetEndPoint, AxisUV targetAxis) {
      verifiedStartPoint = targetStartPoint;
      verifiedEndPoint = targetEndPoint;
      verifiedAxis = targetAxis;
    }
  }
}
