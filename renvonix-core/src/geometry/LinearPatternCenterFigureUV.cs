using System;
using System.Collections;
using System.Collections.Generic;
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
   /// <summary>A LinearPatternCenterFigureUV is a CenterFigureUV constructed from a Linear pattern
   /// centerline bundle.
   /// <para>A LinearPatternCenterFigureUV can be either a "Rectangular" linear pattern with 2 linear
   /// constraints, hereby known to as a 2-way pattern, or a "Linear" pattern with only 1 linear
   /// constraint, hereby known as a 1-way pattern.</para>
   /// </summary>
   public sealed class LinearPatternCenterFigureUV : PatternCenterFigureUV
   {
      private class DistanceAscendingSortPredicate : BinaryPredicate
      {
         public virtual bool execute(object firstDistance, object secondDistance)
         {
            try
            {
               // Distances are rounded to six places before they reach the set, so nearly equal
               // distances collapse into one row or column key. The cast throws
               // InvalidCastException rather than FormatException for a non-double argument.
               return (double)firstDistance < (double)secondDistance;
            }
            catch (FormatException)
            {
            }
            // Reached only if FormatException is thrown; the predicate then reports "less than"
            // for any pair.
            return true;
         }
      }

      /// <summary>Initializes a LinearPatternCenterFigureUV with the specified locatorFigure
      /// comprised of line or circle figures, the specified centerLineBundle with its line
      /// configuration settings, and the specified paperScale with a model to paper scale value.
      /// </summary>
      /// <param name="locatorFigure">a CompositeFigureUV that contains line and/or circle figures.
      /// <para>The contained figures must compute to two (mutually perpendicular linear
      /// constraints for a Rectangular linear pattern) or one (a single a linear constraint for a
      /// Linear linear pattern) linear directions, referred to as the U or X and V or Y pattern direction(s),
      /// and a starting centroid position, each confirmed by the isLinearValid method,</para>
      /// </param>
      /// <param name="centerLineBundle">the CenterLineBundle whose properties define the appearance of the
      /// centerlines that comprise this linear pattern.</param>
      /// <param name="paperScale">the model to paper scale factor, as a floating-point ratio of 1:2
      /// for half scale or 2:1 for double scale.</param>
      public LinearPatternCenterFigureUV(CompositeFigureUV locatorFigure,
                                 CenterLineBundle centerLineBundle, double paperScale)
      : base(locatorFigure, centerLineBundle, paperScale, new HashMap())
      {
         // The figure is built at once from the locator; pattern points start empty, so the first
         // build yields no lines until updatePatternPointsData supplies points.
         generateFigure();
      }

      /// <summary>Determines if this is inside the specified refCenterFigure.</summary>
      /// <param name="refCenterFigure">a different CenterFigureUV that is being checked to determine
      /// if it contains this.</param>
      /// <returns>true if refCenterFigure is the same LinearPatternCenterFigureUV as this or contains
      /// this, false otherwise.
      /// <para>Returns always false for different CenterFigureUVs derived classes.</para></returns>
      public override bool isInsideFigure(CenterFigureUV refCenterFigure)
      {
         if (refCenterFigure is LinearPatternCenterFigureUV)
         {
            var linearPatternCenterFigureUV = (LinearPatternCenterFigureUV)refCenterFigure;
            var linearPatternCenterLocatorFigure = (CompositeFigureUV)linearPatternCenterFigureUV.Locator;
            // Containment needs both an identical locator and extents that enclose these extents;
            // an equal locator alone is not enough.
            if (((CompositeFigureUV)Locator).isIdentical(linearPatternCenterLocatorFigure) &&
                linearPatternCenterFigureUV.Extents.includes(Extents))
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>Regenerates the geometric CompositeFigureUV from the current state variables
      /// and the specified CompositeFigureUV locatorFigure, CenterLineBundle centerLineBundle, IDictionary endPointsExtensionMap and
      /// double model to paper scale.</summary>
      protected internal override void generateFigure()
      {
         clearFigure();

         var locatorFigure = (CompositeFigureUV)Locator;

         // The locator holds the start node at index 0, the U direction line at 1 and, for a 2-way
         // pattern only, the V direction line at 2.
         var pointAtCircleOrArcLocation = (NodeUV)locatorFigure.getAt(0);

         var uDirectionLineUV = (LineUV)locatorFigure.getAt(1);
         LineUV vDirectionLineUV = null;
         // A missing third figure leaves vDirectionLineUV null, which switches every distance
         // below to the 1-way form.
         try
         {
            vDirectionLineUV = (LineUV)locatorFigure.getAt(2);
         }
         catch (Exception)
         {
            //Just ignore the exception for 1 way pattern.
         }

         var distanceAscendingSortPredicate = new DistanceAscendingSortPredicate();

         var uOrXOrderedSet = new OrderedSet(distanceAscendingSortPredicate, false);
         var vOrYOrderedSet = new OrderedSet(distanceAscendingSortPredicate, false);
         var pointToDistancePairMap = new HashMap(false);
         foreach (PointUV point in PatternPoints)
         {
            // In a 2-way pattern the column key is the distance to the U line; in a 1-way pattern
            // it is the distance to the start centroid. Rounding to 6 places makes 10.0000001 and
            // 9.9999999 both key 10.0, so the points share an index.
            var pointDistance =
               vDirectionLineUV != null ? Math.Round(point.distance(uDirectionLineUV), 6) : Math.Round(point.distance(pointAtCircleOrArcLocation.Centroid), 6);
            // The value -1 puts every point of a 1-way pattern in the single row 0.
            var point2ndDistance = vDirectionLineUV != null ? Math.Round(point.distance(vDirectionLineUV), 6) : -1;
            uOrXOrderedSet.add(pointDistance);
            vOrYOrderedSet.add(point2ndDistance);
            pointToDistancePairMap.add(point, new Pair(pointDistance, point2ndDistance));
         }

         var uOrXIterator = uOrXOrderedSet.begin();
         var vOrYIterator = vOrYOrderedSet.begin();

         var linearPatternCenterGap = getLinearPatternCenterGap();
         var showExtensionLines = !isRadiusLessThanCenterMark();
         var columnRowIndicesToPointsMap = new HashMap(new PointIndicesComparePredicate(), false);
         var iterator = pointToDistancePairMap.begin();
         while (!iterator.atEnd())
         {
            var patternPoint = (PointUV)iterator.key();
            var patternPointDistancePair = (Pair)iterator.value();
            var pointUOrXDistance = (double)patternPointDistancePair.first;
            var pointVOrYDistance = (double)patternPointDistancePair.second;
            var uOrXIndexIterator = uOrXOrderedSet.find(pointUOrXDistance);
            // The index is the position of the distance in the sorted set, so distances 2.5, 5.0
            // and 7.5 give columns 0, 1 and 2.
            var columnIndex = uOrXIterator.distance(uOrXIndexIterator);
            var vOrYIndexIterator = vOrYOrderedSet.find(pointVOrYDistance);
            var rowIndex = vOrYIterator.distance(vOrYIndexIterator);
            // Two points with the same index pair share a key, so only one of them is kept in the
            // map.
            columnRowIndicesToPointsMap.add(new Pair(columnIndex, rowIndex), patternPoint);
            iterator.advance();
         }
         // Rows are connected first: each point is joined to its right-hand neighbour at column +
         // 1, and the ends of each row can get extension lines.
         for (var row = 0; row < vOrYOrderedSet.size(); row++)
         {
            var reverseExtensionDirection = (VectorUV)null;
            for (var column = 0; column < uOrXOrderedSet.size(); column++)
            {
               var point0 = (PointUV)columnRowIndicesToPointsMap.get(new Pair(column, row));
               var point1 = (PointUV)columnRowIndicesToPointsMap.get(new Pair(column + 1, row));
               // The row direction is taken from the first pair of neighbours found; until such a
               // pair is found no extension line is drawn.
               if (reverseExtensionDirection == null && point0 != null && point1 != null)
               {
                  var point0ToPoint1Direction = new VectorUV(point0, point1).normalize();
                  reverseExtensionDirection = point0ToPoint1Direction;
               }
               addLinearPatternCenterFigure(column, uOrXOrderedSet.size(), point0, point1, reverseExtensionDirection, showExtensionLines, linearPatternCenterGap);
            }
         }

         // The second pass joins each point to the point in the next row; in a 1-way pattern there
         // is only row 0, so this pass adds only extension lines.
         for (var column = 0; column < uOrXOrderedSet.size(); column++)
         {
            var reverseExtensionDirection = (VectorUV)null;
            for (var row = 0; row < vOrYOrderedSet.size(); row++)
            {
               var point0 = (PointUV)columnRowIndicesToPointsMap.get(new Pair(column, row));
               var point1 = (PointUV)columnRowIndicesToPointsMap.get(new Pair(column, row + 1));
               if (reverseExtensionDirection == null && point0 != null && point1 != null)
               {
                  var point0ToPoint1Direction = new VectorUV(point0, point1).normalize();
                  reverseExtensionDirection = point0ToPoint1Direction;
               }
               addLinearPatternCenterFigure(row, vOrYOrderedSet.size(), point0, point1, reverseExtensionDirection, showExtensionLines, linearPatternCenterGap);
            }
         }


         generateMeshData();
      }

      private void addLinearPatternCenterFigure(int index, int maxIndex, PointUV point0, PointUV point1,
                                                VectorUV extensionVector,
                                                bool showExtensionLines,
                                                double linearPatternCenterGap)
      {
         // Extension lines are drawn only at the first and last index, and only once a direction
         // is known.
         if (showExtensionLines && extensionVector != null)
         {
            if (index == 0)
            {
               // The first index extends backwards, against the direction from point 0 to point 1.
               var extensionLine = getExtensionLine(point0, extensionVector.reverse());
               if (extensionLine != null)
               {
                  addFigure(extensionLine);
               }
            }

            if (index == (maxIndex - 1))
            {
               // At the last index point1 is null, so point0 is the final point and the extension
               // runs forward.
               var extensionLine = getExtensionLine(point0, extensionVector);
               if (extensionLine != null)
               {
                  addFigure(extensionLine);
               }
            }
         }

         var connectingLine = getConnectingLine(point0, point1, linearPatternCenterGap);
         if (connectingLine != null)
         {
            addFigure(connectingLine);
         }
      }

      private CompositeFigureUV getConnectingLine(PointUV point0, PointUV point1, double linearPatternCenterGap)
      {
         CompositeFigureUV connectingLine = null;

         // A missing neighbour, as at the end of a row or over a hole in the grid, gives no
         // connecting line.
         if (point0 != null && point1 != null)
         {
            // The dashes are halved and then multiplied by the paper scale, so a ShortDash of 2 at
            // scale 2 gives a short dash of 2.
            var shortDash = (0.5 * centerLineBundle.ShortDash) * paperScale;
            var longDash = (0.5 * centerLineBundle.LongDash) * paperScale;
            var gapDash = (centerLineBundle.Gap) * paperScale;

            var point0ToPoint1Direction = new VectorUV(point0, point1).normalize();
            var point0Gap = point0.offset(point0ToPoint1Direction.scale(linearPatternCenterGap));
            var point1Gap = point1.offset(point0ToPoint1Direction.reverse().scale(linearPatternCenterGap));

            // If the two gaps overlap, the trimmed points pass each other and the direction flips;
            // no line is drawn then.
            if (!point0Gap.equals(point1Gap, 1.0e-06) &&
                new VectorUV(point0Gap, point1Gap).normalize().equals(point0ToPoint1Direction))
            {
               foreach (FigureUV connectingFigureSegment in CenterLineUV.getConstituentFigures(
                                                               point0Gap, point1Gap, shortDash, longDash, gapDash))
               {
                  if (connectingLine == null)
                  {
                     connectingLine = new CompositeFigureUV();
                  }
                  connectingLine.addFigure(connectingFigureSegment);
               }
            }
         }
         return connectingLine;
      }

      private LineUV getExtensionLine(PointUV patternPoint, VectorUV directionVector)
      {
         if (patternPoint != null)
         {
            // The line starts outside the feature: it begins the radius plus 0.127 out from the
            // centre and runs for the default extension.
            var linearCenterStart = patternPoint.offset(directionVector.scale(PatternPointGeometryRadius + LINEAR_PATTERN_CENTER_GAP));
            var linearCenterEnd = linearCenterStart.offset(directionVector.scale(getDefaultExtension()));
            return new LineUV(linearCenterStart, linearCenterEnd);
         }
         return null;
      }

      private double getLinearPatternCenterGap()
      {
         // When the feature is too small for a centre mark, the connecting line is pulled back by
         // the default extension as well; extension lines are then turned off in generateFigure.
         double additionalExtension = isRadiusLessThanCenterMark() ? getDefaultExtension() : 0;
         return PatternPointGeometryRadius + LINEAR_PATTERN_CENTER_GAP + additionalExtension;
      }

      private bool isRadiusLessThanCenterMark()
      {
         // Centre mark style 2 always counts as too small, whatever the radius.
         if (centerLineBundle.CenterMarkStyle == 2)
         {
            return true;
         }
         var shortDash = (0.5 * centerLineBundle.ShortDash) * paperScale;
         var gapDash = (centerLineBundle.Gap) * paperScale;
         // Example: ShortDash 2, Gap 1 at scale 1 gives 1 + 1.2 = 2.2, so a radius of 2.2 or less
         // counts as too small.
         return (PatternPointGeometryRadius - (shortDash + 1.2 * gapDash)) <= 0;
      }

      private class PointIndicesComparePredicate : BinaryPredicate
      {
         public virtual bool execute(object firstPair, object secondPair)
         {
            try
            {
               // Casting to int with an unboxing cast requires that the pair items are boxed ints.
               return ((int)((Pair)firstPair).first) == ((int)((Pair)secondPair).first) &&
                      ((int)((Pair)firstPair).second) == ((int)((Pair)secondPair).second);
            }
            catch (FormatException)
            {
            }
            return true;
         }
      }
      /// <summary>
      /// This gap is in model units and is not multiplied by paperScale.
      /// </summary>
      private static double LINEAR_PATTERN_CENTER_GAP = 0.127;
      public static List<string> DebugColumnHeaders()
      {
         return new List<string>() { " Num",
                                     "Pattern",
											            " Points",
                                     "------- "};
      }
      public string debugDumpString()
      {
         return
            String.Format("{0, 7:D}", PatternPoints.size());
      }

   }
}
