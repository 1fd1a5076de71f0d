using System;
using System.Collections;
using System.Collections.Generic;
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
   /// <summary>A PitchCircleDiameterUV is a CenterFigureUV constructed from a circular pattern
   /// centerline bundle.
   /// </summary>
   public sealed class PitchCircleDiameterUV : PatternCenterFigureUV
   {
      /// <summary>Initializes a PitchCircleDiameterUV with the specified pcdLocatorFigure that
      /// is the spanning or centerline circle of the pattern, centerLineBundle with its pcd
      /// centerline configuration settings, paperScale with a model to paper scale value,
      /// centerLineEndExtension with the %-based centerline extension value, and
      /// endPointsExtensionMap of centerline extension to distance mappings.
      /// </summary>
      /// <param name="pcdLocatorFigure">a CircularFigureUV that locates the pitch circle diameter
      /// centerline.</param>
      /// <param name="centerLineBundle">the CenterLineBundle whose properties define the appearance of the
      /// pitch circle diameter centerline.</param>
      /// <param name="paperScale">the model to paper scale factor, as a floating-point ratio of 1:2
      /// for half scale or 2:1 for double scale.</param>
      /// <param name="endPointsExtensionMap">HashMap mapping centerline extension to the distance.
      /// It allows centerline extensions in the underlying center figure, which can be either source geometry or a
      /// center line of the underlying solid, shells part of the computed center figure.</param>
      public PitchCircleDiameterUV(CircularFigureUV pcdLocatorFigure, CenterLineBundle centerLineBundle,
                                   double paperScale, HashMap endPointsExtensionMap)
      : base(pcdLocatorFigure, centerLineBundle, paperScale, endPointsExtensionMap)
      {
         // With no pattern points yet, this build draws the locator itself, extended by any end
         // extensions.
         generateFigure();
      }

      /// <summary>Returns a 0 double for this final class PitchCircleDiameterUV.</summary>
      /// <returns>a double representing the default extension of an end point, or a 0 double. </returns>
      public override double getDefaultExtension()
      {
         // A value of 0 here means the linear extension logic adds nothing for circular patterns.
         return 0;
      }

      /// <summary>Returns the end point according to the(normalized ζ parameter) of all
      /// end points of the figure UV. The position of the parameter in the sequence reports a value
      /// greater than or equal to 0 and lower than number of all end point. Otherwise it reports
      /// -1 for an unsuccessful search.</summary>
      /// <param name="endPoint">PointUV used to look up.</param>
      /// <param name="clipperSet">a sequence of 1 or 2 end clipping points.
      /// <para>Passing a null will result in simple end point index look up for the given enPoint.</para>
      /// <para>If clipped data are not valid due to support for 1/2 way drawing and for clipping
      /// out pattern points in derived classes, it needs to rely on clipPoint classes.</para></param>
      /// <returns>an integer representing a 0 for PCDStartPoint, a 1 for PCDEndPoint, or default
      /// CenterFigureUV::getEndPointIndicator(endpoint, clipperSet) value as anything else.
      /// </returns>
      public override int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
      {
         // The start and end points are those of the figure as last built: the locator's, or with
         // pattern points the start of the first drawn arc and the end of the last.
         if (endPoint.Equals(pcdStartPt.getClippedPoint(clipperSet, false)))
         {
            return 0;
         }
         if (endPoint.Equals(pcdEndPt.getClippedPoint(clipperSet, false)))
         {
            return 1;
         }
         return base.getEndPointIndicator(endPoint, clipperSet);
      }

      /// <summary>Returns a Sequence of all end points of the figure UV. Returns null
      /// for FigureUV that has no specific end points (like a plane projects) </summary>
      /// <returns>an Array of this PCDStartPoint and then the PCDEndPoint as a PointUV Sequence.</returns>
      public override Sequence getEndPoints()
      {
         com.objectspace.jgl.Array endPoints = new com.objectspace.jgl.Array();
         endPoints.add(pcdStartPt);
			endPoints.add(pcdEndPt);
         return endPoints;
      }

      /// <summary>Determines if this is inside the specified refCenterFigure.</summary>
      /// <param name="refCenterFigure">a different CenterFigureUV that is being checked to determine
      /// if it contains this.</param>
      /// <returns>true if refCenterFigure is the same PitchCircleDiameterUV as this or contains
      /// this, false otherwise.
      /// <para>Returns always false for different CenterFigureUVs derived classes.</para></returns>
      public override bool isInsideFigure(CenterFigureUV refCenterFigure)
      {
         if (refCenterFigure is PitchCircleDiameterUV)
         {
            var pitchCircleCenterFigureUV = (PitchCircleDiameterUV)refCenterFigure;
            var pitchCircleLocatorCircularFigureUV = (CircularFigureUV)pitchCircleCenterFigureUV.Locator;
            var localPitchCircleCircularFigureUV = (CircularFigureUV)Locator;
            if (localPitchCircleCircularFigureUV.Centroid.Equals(pitchCircleLocatorCircularFigureUV.Centroid) &&
                localPitchCircleCircularFigureUV.Radius == pitchCircleLocatorCircularFigureUV.Radius &&
                pitchCircleCenterFigureUV.Extents.includes(Extents) )
            {
                  return true;
               }
            }
            return false;
      }

      /// <summary>Updates this PitchCircleDiameterUV with the specified pcdRepresentationId that
      /// reflects the type of pitch circle center line.
      /// <para>The pcdRepresentationId values are one of CONTINUOUS, BREAK_AT_CENTER or
      /// BREAK_AT_GEOMETRY constants.</para>
      /// </summary>
      /// <param name="pcdRepresentationId">the type of pitch circle center line, as a integer
      /// CONTINUOUS, BREAK_AT_CENTER or BREAK_AT_GEOMETRY constants.</param>
      public void updatePCDRepresentation(int pcdRepresentationId)
      {
         this.pcdRepresentationId = pcdRepresentationId;
         generateFigure();
      }

      /// <summary>Regenerates the geometric CompositeFigureUV for the specified CircularFigureUV locatorFigure,
      /// CenterLineBundle centerLineBundle, IDictionary endPointsExtensionMap and
      /// double model to paper scale.
      /// <para>Supports rendering paths different from Locator circles and from Locator circular arcs,
      /// where default behavior produces a series of Locator circles or circular arcs.</para>
      /// </summary>
      protected internal override void generateFigure()
      {
         clearFigure();
         var circularFigureUVLocator = (CircularFigureUV)Locator;
         if (PatternPoints.isEmpty())
         {
            CircularFigureUV defaultFigureUVLocator = null;
            var startExtension = getExtension(0);
            var endExtension = getExtension(1);
            // A full circle cannot be extended, and an arc with no extensions is used as it is.
            if (circularFigureUVLocator is CircleUV || (startExtension == 0 && endExtension == 0) )
            {
               defaultFigureUVLocator = circularFigureUVLocator;
            }
            else
            {
               var centroid = circularFigureUVLocator.Centroid;
               var radius = circularFigureUVLocator.Radius;
               // Extensions are angles in radians; the start moves backwards and the end moves
               // forwards.
               var circularArcStart = centroid.getRadialPoint(circularFigureUVLocator.StartAngle.subtract(AngleUV.fromRadians(startExtension)), radius);
               var circularArcEnd = centroid.getRadialPoint(circularFigureUVLocator.EndAngle.add(AngleUV.fromRadians(endExtension)), radius);
               defaultFigureUVLocator = new CircularArcUV(centroid,circularArcStart, circularArcEnd, true);
            }
            if (defaultFigureUVLocator != null)
            {
               pcdStartPt = defaultFigureUVLocator.Start;
               pcdEndPt = defaultFigureUVLocator.End;
               addFigure(defaultFigureUVLocator);
            }
         }
         else
         {
            Sequence anglesFromLocatorOriginToPatterPointLocation = new com.objectspace.jgl.Array();
            Sequence patternCenterLineStartAndStopAngles = new com.objectspace.jgl.Array();

            var locatorOrigin = circularFigureUVLocator.Centroid;
            // Every angle is measured from the locator's start, so sorting orders the points along
            // the arc from its start.
            var locatorOriginToFigureUVStart = locatorOrigin.findAngle(circularFigureUVLocator.Start).NormalizedAngle;

            foreach (PointUV patternPoint in PatternPoints)
            {
               var locatorOriginToPatterPointLocationAngle = locatorOrigin.findAngle(patternPoint).NormalizedAngle;
               anglesFromLocatorOriginToPatterPointLocation.add(locatorOriginToPatterPointLocationAngle.subtract(locatorOriginToFigureUVStart).NormalizedAngle);
            }

            com.objectspace.jgl.algorithms.Sorting.sort(anglesFromLocatorOriginToPatterPointLocation, new AngleUV.AngleAscendingSortPredicate());

            var locatorRadius = circularFigureUVLocator.Radius;
            var patternPointBufferWedgeAngleInRadians = 0.0;
            if (pcdRepresentationId == BREAK_AT_CENTER)
            {
               // A fixed arc length of 0.127 becomes an angle; for radius 12.7 this is 0.01 rad.
               patternPointBufferWedgeAngleInRadians = (CENTER_BREAK_ARC_LENGTH / locatorRadius);
            }
            else if (pcdRepresentationId == BREAK_AT_GEOMETRY)
            {
               // Asin needs PatternPointGeometryRadius to be no more than locatorRadius; a larger
               // value gives NaN.
               patternPointBufferWedgeAngleInRadians = Math.Asin(PatternPointGeometryRadius / locatorRadius);
            }
            var patternPointBufferWedgeAngle = AngleUV.fromRadians(patternPointBufferWedgeAngleInRadians);

            foreach (AngleUV angleLocatorOriginToPatterPointLocation in anglesFromLocatorOriginToPatterPointLocation)
            {
               // BREAK_AT_CENTER adds two gaps around each point, leaving a short dash through the
               // centre (from -2w to -w and from +w to +2w).
               if (pcdRepresentationId == BREAK_AT_CENTER)
               {
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.subtract(patternPointBufferWedgeAngle.add(patternPointBufferWedgeAngle)));
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.subtract(patternPointBufferWedgeAngle));
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.add(patternPointBufferWedgeAngle));
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.add(patternPointBufferWedgeAngle.add(patternPointBufferWedgeAngle)));
               }
               else
               {
                  // With CONTINUOUS the wedge is zero, so each start equals its stop and the gap
                  // has zero width.
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.subtract(patternPointBufferWedgeAngle));
                  patternCenterLineStartAndStopAngles.add(angleLocatorOriginToPatterPointLocation.add(patternPointBufferWedgeAngle));
               }
            }

            // For an arc, a leading and a trailing angle are added, 7.5 degrees beyond the outer
            // gaps, so the list pairs up into drawn spans.
            if (circularFigureUVLocator is CircularArcUV)
            {
               var circularArcStartAngleToFirstAnglesFromLocatorOriginToPatterPointLocation =
                  ((AngleUV)anglesFromLocatorOriginToPatterPointLocation.front()).
                     subtract(patternPointBufferWedgeAngle.add(DEFAULT_BUFFER_ANGLE));
               patternCenterLineStartAndStopAngles.pushFront(circularArcStartAngleToFirstAnglesFromLocatorOriginToPatterPointLocation);

               var circularArcStopAngleToLastAnglesFromLocatorOriginToPatterPointLocation =
                  ((AngleUV)anglesFromLocatorOriginToPatterPointLocation.back()).
                     add(patternPointBufferWedgeAngle.add(DEFAULT_BUFFER_ANGLE));
               patternCenterLineStartAndStopAngles.pushBack(circularArcStopAngleToLastAnglesFromLocatorOriginToPatterPointLocation);
            }
            else if (circularFigureUVLocator is CircleUV)
            {
               //Rotate one position to the left, putting the first element at the end, to ensure coverage of centerline
               //if circular pattern figure centerline intersects the above created circular or cylinder on surface edge.
               var firstEntry = patternCenterLineStartAndStopAngles.popFront();
               patternCenterLineStartAndStopAngles.pushBack(firstEntry);
            }

            // Angles are read as start/end pairs; the list length is even in both the arc case and
            // the circle case.
            for (var index = 0; index < patternCenterLineStartAndStopAngles.size(); index += 2)
            {
               var start = locatorOrigin.getRadialPoint(locatorOriginToFigureUVStart.add((AngleUV)patternCenterLineStartAndStopAngles.at(index)), locatorRadius);
               var end = locatorOrigin.getRadialPoint(locatorOriginToFigureUVStart.add((AngleUV)patternCenterLineStartAndStopAngles.at(index + 1)), locatorRadius);
               if (index == 0)
               {
                  pcdStartPt = start;
               }
               pcdEndPt = end;
               addFigure(new CircularArcUV(locatorOrigin, start, end, true));
            }
         }
         generateMeshData();
      }

      private static double CENTER_BREAK_ARC_LENGTH = 0.127;
      public static int CONTINUOUS = 0;
      public static int BREAK_AT_CENTER = 1;
      public static int BREAK_AT_GEOMETRY = 2;
      public static AngleUV DEFAULT_BUFFER_ANGLE = AngleUV.fromDegrees(7.5);
      private PointUV pcdStartPt;
      private PointUV pcdEndPt;
      /// <summary>
      /// New figures break at the centre unless updatePCDRepresentation is called.
      /// </summary>
      private int pcdRepresentationId = BREAK_AT_CENTER;
      public static List<string> DebugColumnHeaders()
      {// Pitch circle
         return new List<string>() { "                                                            Num",
                                     "                                                          Pattern",
											            "    Start Point          End Point         Representation  Points",
                                     "-------------------- --------------------- -------------- ------- "};
      }

      public string debugDumpString()
      {
         // This throws if the figure has not yet been built, because the start and end points are
         // then null.
         var startPointString = String.Format("({0, 8:F2}, {1, 8:F2})", pcdStartPt.u, pcdStartPt.v);
         var endPointString = String.Format("({0, 8:F2}, {1, 8:F2})", pcdEndPt.u, pcdEndPt.v);
         var representation = pcdRepresentationId == CONTINUOUS ? " CONTINUOUS  " : pcdRepresentationId == BREAK_AT_CENTER ? "BRK_AT_CENTER " : "BREAK_AT_GEOM ";

         return startPointString + " " + endPointString + " " + representation + " " + String.Format("{0, 7:D}", PatternPoints.size());
      }
   }
}
