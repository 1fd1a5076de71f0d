/*
 * Holds a silhouette face, a native mesh handle, an open flag and two extent points, and compareTo
 * scores how closely an IEdge matches them. The returned Pair holds whether the edge's Closed
 * value is the opposite of isOpen, and a distance. That distance is the sum of two point-to-point
 * lengths, which is zero when both pairs coincide.
 */
using System;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.engineering {


  public class FacetedSilhouetteEdgeMeshDataWrapper {

    public IFace silhouetteFace;
    public IntPtr meshHandle;
    public bool isOpen;
    public PointXYZ firstExtentPoint;
    public PointXYZ secondExtentPoint;

    public FacetedSilhouetteEdgeMeshDataWrapper(IFace targetSilhouetteFace, IntPtr targetMeshHandle, bool targetIsOpen, double startExtentX, double startExtentY, double startExtentZ, double endExtentX, double endExtentY, double endExtentZ) {
      silhouetteFace = targetSilhouetteFace;
      meshHandle = targetMeshHandle;
      isOpen = targetIsOpen;
      firstExtentPoint = new PointXYZ(startExtentX, startExtentY, startExtentZ);
      secondExtentPoint = new PointXYZ(endExtentX, endExtentY, endExtentZ);
    }

    public virtual Pair compareTo(IEdge targetEdge, bool calculateOpenMismatch) {
      bool targetIsOpen = targetEdge.Closed;
      // The match case is true when the edge's Closed value differs from isOpen, so an open
      // wrapper pairs with an edge that is not closed.
      if (targetIsOpen == !isOpen) {
        if (isOpen) {
          PointXYZ extent1 = targetEdge.StartPointWithOutBodyTransf;
          PointXYZ extent2 = targetEdge.EndPointWithOutBodyTransf;
          double distA1 = extent1.subtract(firstExtentPoint).Length;
          double distA2 = extent1.subtract(secondExtentPoint).Length;
          // Endpoints are paired in the orientation that puts the edge start nearer. With first
          // (0,0,0), second (10,0,0), start (10,0,0) and end (0,0,1), distA2 is 0 and distB1 is 1,
          // for a total of 1.
          if (distA1 < distA2) {
            double distB2 = extent2.subtract(secondExtentPoint).Length;
            return new Pair(true, distA1 + distB2);
          }
          double distB1 = extent2.subtract(firstExtentPoint).Length;
          return new Pair(true, distA2 + distB1);
        }
        // A matching wrapper that is not open compares the edge's lower and upper extent corners
        // with the first and second points.
        ExtentXYZ targetMeshExtentPoints = targetEdge.Extents;
        double dist1 = targetMeshExtentPoints.lower.subtract(firstExtentPoint).Length;
        double dist2 = targetMeshExtentPoints.upper.subtract(secondExtentPoint).Length;
        return new Pair(true, dist1 + dist2);
      }
      else {
        // Without calculateOpenMismatch, a mismatch scores (false, 0.0) and no distances are
        // computed.
        if (!calculateOpenMismatch) {
          return new Pair(false, 0.0);
        }
        if (targetIsOpen) {
          // With a closed edge, the stored points are wrapped in an ExtentXYZ so the comparison is
          // corner to corner.
          ExtentXYZ targetEdgeExtents = new ExtentXYZ(firstExtentPoint, secondExtentPoint);
          ExtentXYZ extents = targetEdge.Extents;
          double lowerDist = targetEdgeExtents.lower.subtract(extents.lower).Length;
          double upperDist = targetEdgeExtents.upper.subtract(extents.upper).Length;
          return new Pair(false, lowerDist + upperDist);
        }
        ExtentXYZ extents1 = targetEdge.Extents;
        double lowerCornerDist = extents1.lower.subtract(firstExtentPoint).Length;
        double upperCornerDist = extents1.upper.subtract(secondExtentPoint).Length;
        return new Pair(false, lowerCornerDist + upperCornerDist);
      }
    }

    /// <summary>
    /// A null prefix is treated as empty, and field lines are indented three more spaces.
    /// </summary>
    public virtual void debugDump(String prefix) {
      if (prefix == null) {
        prefix = "";
      }
      Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
      prefix += "   ";
      Console.WriteLine(prefix + "silhouetteFace    = " + ApplicationContext.getShortClassNameAndHash(silhouetteFace));
      Console.WriteLine(prefix + "meshHandle        = " + meshHandle.ToString());
      Console.WriteLine(prefix + "isOpen            = " + isOpen.ToString());
      Console.WriteLine(prefix + "firstExtentPoint  = " + firstExtentPoint.toString(10, 3));
      Console.WriteLine(prefix + "secondExtentPoint = " + secondExtentPoint.toString(10, 3));
    }
  }
}
