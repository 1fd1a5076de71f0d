using System;
using System.Collections.Generic;
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
   /// <summary>A PatternCenterFigureUV is a CenterFigureUV with multiple PointUV pattern points.
   /// <para>Derived classes represent a circular pattern (PitchCircleDiameterUV) or a 1-way and 2-way
   /// linear pattern (LinearPatternCenterFigureUV)</para>
   /// </summary>
   public abstract class PatternCenterFigureUV : CenterFigureUV
   {
      /// <summary>Initializes a PatternCenterFigureUV with the specified centerLineBundle, paperScale
      /// with a model to paper scale value, endPointsExtensionMap of centerline extension to distance and
      /// and locatorLocatorFigure that define the driving figure, plus extensions of the pattern.
      /// </summary>
      /// <param name="locatorFigure">the FigureUV that comprises this center figure, typically a
      /// single or composite of line and/or arc figures.</param>
      /// <param name="centerLineBundle">the CenterLineBundle whose properties define the appearance of the
      /// centerlines that comprise locatorFigure.</param>
      /// <param name="paperScale">the model to paper scale factor, as a floating-point ratio of 1:2
      /// for half scale or 2:1 for double scale.</param>
      /// <param name="endPointsExtensionMap">HashMap mapping centerline extension to the distance.
      /// It allows centerline extensions in the underlying center figure, which can be either source geometry or a
      /// center line of the underlying solid, shells part of the computed center figure.</param>
      public PatternCenterFigureUV(FigureUV locatorFigure, CenterLineBundle centerLineBundle, Double paperScale, HashMap endPointsExtensionMap)
      : base(locatorFigure, centerLineBundle, paperScale, endPointsExtensionMap)
      {
      }

      /// <summary>
      /// Returns 2 for a circular pattern, 5 for a linear pattern and -1 for any other figure.
      /// </summary>
      public static int getLocatorType(FigureUV patternCenterFigureUV)
      {
         int locatorType = -1;
         if (patternCenterFigureUV is PitchCircleDiameterUV)
         {
            locatorType = 2;
         }
         else if (patternCenterFigureUV is LinearPatternCenterFigureUV)
         {
            locatorType = 5;
         }
         return locatorType;
      }

      /// <summary>The PatternPoints of interest for generating the center line figure, as a HashSet of PointUV.
      /// </summary>
      public HashSet PatternPoints
      {
         get
         {
            return patternPoints;
         }
      }

      /// <summary>The PatternPointGeometryRadius of interest for generating the center line figure, as a double.
      /// </summary>
      public double PatternPointGeometryRadius
      {
         get
         {
            return patternPointGeometryRadius;
         }
      }

      /// <summary>Updates this PatternCenterFigureUV's pattern points data with the specified HashSet patternPoints,
      ///  double patternPointGeometryRadius that regenerates the source center line geometry based on the pattern points ...
      /// </summary>
      /// <param name="patternPoints">a HashSet of all patternPoints of interest generating the center line figure as PointUV.</param>
      /// <param name="patternPointGeometryRadius">the PatternPointGeometryRadius of interest for generating the center line figure.</param>
      public void updatePatternPointsData(HashSet patternPoints, double patternPointGeometryRadius)
      {
         // The set is stored as the same reference, not copied; a later change to the caller's set
         // shows up at the next regeneration.
         this.patternPoints = patternPoints;
         this.patternPointGeometryRadius = patternPointGeometryRadius;
         // The figure is rebuilt at once, so the radius has to be set before this call.
         generateFigure();
      }

      private HashSet patternPoints = new HashSet(false);
      private double patternPointGeometryRadius;
   }
}
