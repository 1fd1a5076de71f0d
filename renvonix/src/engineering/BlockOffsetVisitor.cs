/*
 * Offsets the figures of a set of block primitives by a distance and joins the results. Setting
 * Primitives copies each primitive's figure. With more than one primitive it drops splines and
 * elliptical arcs, groups the rest into open and closed figures, turns counterclockwise closed
 * composites clockwise, and flattens everything into one list. createOffsets then walks that list
 * pair by pair, offsets each figure untrimmed, and records how each neighbouring pair meets at its
 * endpoints. It hands the offset figures and those connection codes to CalculatorUV to be
 * connected. The code field is shared scratch state written by setConnectionCode and read back
 * through Code, so each check is read before the next one runs.
 */
using System;

using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;

using com.renvonix.geometry;
using com.renvonix.utils;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering {
  /// <summary>
  ///----------------------------------------------------------------------------
  ///BlockOffsetVisitor class. 
  ///Creates offset figures for the figures of the accepted block primitives.
  ///Closed figures are turned clockwise before they are offset.
  /// </summary>
  ///----------------------------------------------------------------------------
  public class BlockOffsetVisitor  { 
    /// <summary>
    /// Connection codes say which endpoint of the first figure meets which endpoint of the second;
    /// SINGLETON is treated like FIRST_SECOND_DISJOINT by createOffsets.
    /// </summary>
    private const int SINGLETON = 0;
    private const int FIRST_SECOND_DISJOINT = 1;
    private const int FIRST_START_SECOND_START = 2;
    private const int FIRST_START_SECOND_END = 3;
    private const int FIRST_END_SECOND_START = 4;
    private const int FIRST_END_SECOND_END = 5;
    /// <summary>
    /// Tolerance for endpoint coincidence: two points closer than this count as the same point.
    /// </summary>
    private const double SMALLEST = 1e-06;
    /// <summary>
    /// Result of the most recent connection check, overwritten by every call that reaches
    /// setConnectionCode.
    /// </summary>
    private int code;

    /// <summary>
    /// Flat list of figures to offset, with open figures first and then closed ones; it stays empty
    /// until Primitives is set.
    /// </summary>
    private Sequence analyzedFigures = new Array();
    /// <summary>
    /// Reset and set only by getClosedAndOpenFigures; true when at least one closed composite was
    /// reversed during the last Primitives assignment.
    /// </summary>
    private bool isClosedFigureReversedInternal;


    ///<summary>
    ///isClosedFigureReversed.
    ///</summary>
    public virtual bool ClosedFigureReversed {

      get {
        return isClosedFigureReversedInternal;
      }

    }


    ///<summary>
    ///Primitives.
    ///</summary>
    public virtual Sequence Primitives {

      // Each assignment replaces the previous figures and resets the reversal flag, so it must
      // happen before createOffsets.
      set {
        analyzedFigures = getClosedAndOpenFigures(getCats(value));
      }

    }


    private int Code {

      get {
        return code;
      }

    }


    private bool IsClosedFigureReversed {

      set {
        isClosedFigureReversedInternal = value;
      }

    }


    ///<summary>
    ///----------------------------------------------------------------------------
    /// Create Offset for the accepted primitives. Primitives is set through the
    /// Primitives property.
    /// </summary>
    /// <param name = "distance"> 
    /// Distance of offset. 
    /// </param>
    /// <param name = "isOutside"> 
    /// isOutside is true, if the desired offset lies Outside of the offset 
    /// parent. 
    /// </param>
    /// <returns> 
    /// Sequence with new Figures of  
    /// <see cref = "com.renvonix.geometry.FigureUV">
    /// com.renvonix.geometry.FigureUV</see>. 
    /// </returns>
    public virtual Sequence createOffsets(double distance, bool isOutside) {

      // offsetFigures always holds one more entry than offsetConnectionCodes, because entry i+1
      // joins entry i through code i.
      Array offsetFigures = new Array();
      Array offsetConnectionCodes = new Array();
      bool isFirstTime = true;
      FigureUV firstOffsetFigure = null;
      FigureUV nextOffsetFigure = null;

      // A lone figure has no neighbours, so it is offset without any connection step.
      if (analyzedFigures.size() == 1) {
        offsetFigures.add(getOffsetUntrimmedFigure((FigureUV)analyzedFigures.front(), distance, isOutside));
        return (Sequence)offsetFigures.Clone();
      }

      // These track a run of consecutive endpoint-connected pairs: the source figure where the run
      // began, its offset, and how many connected pairs the run has covered.
      FigureUV startOfNonGenericTransition = null;
      FigureUV startOfNonGenericFigure = null;
      FigureUV nextNonGenericFigure = null;
      FigureUV firstSegment = null;
      FigureUV lastSegment = null;
      FigureUV lastProcessedFigure = null;
      int nonGenericTransitionDepth = 0;

    // Visits the pairs (0,1), (1,2) … (n-2,n-1); with no figures the loop is skipped and
    // lastSegment stays null.
    for (int index = 0; index < analyzedFigures.size() - 1; index++) {
        FigureUV firstFigure = (FigureUV)analyzedFigures.at(index);
        FigureUV secondFigure = (FigureUV)analyzedFigures.at(index + 1);

        if (firstSegment == null) {
            firstSegment = firstFigure;
        }

        lastSegment = secondFigure;
        int tCode = getConnectionCode(firstFigure, secondFigure);

        // The first figure is offset only here; later passes offset just the second figure of each
        // pair, which becomes the first figure of the next pair.
        if (isFirstTime) {
            firstOffsetFigure = getOffsetUntrimmedFigure(firstFigure, distance, isOutside);
            offsetFigures.add(firstOffsetFigure);
            lastProcessedFigure = firstOffsetFigure;
        }

        if ((tCode != FIRST_SECOND_DISJOINT) && (tCode != SINGLETON)) {
            nonGenericTransitionDepth++;
            if (startOfNonGenericTransition == null) {
                startOfNonGenericTransition = firstFigure;
                // The run's starting offset is the one already made for firstFigure:
                // firstOffsetFigure on the first pass, otherwise the offset added as the previous
                // pair's second figure.
                startOfNonGenericFigure = isFirstTime ? firstOffsetFigure : nextOffsetFigure;
            }

            offsetConnectionCodes.add(tCode);
            nextOffsetFigure = getOffsetUntrimmedFigure(secondFigure, distance, isOutside); 
            offsetFigures.add(nextOffsetFigure);
        } else {
            // A break after a run of more than two connected pairs may close a loop. If the run's
            // first source figure touches the current firstFigure, its offset is appended again
            // with that code and the run is cleared. Example: square sides A, B, C, D followed by
            // a gap reach depth 3 at the break, and D meeting A adds A's offset a second time.
            if ((startOfNonGenericTransition != null) && (nonGenericTransitionDepth > 2)) {
                int finalCode = getConnectionCode(startOfNonGenericTransition, firstFigure);
                if (finalCode != FIRST_SECOND_DISJOINT) {
                    offsetConnectionCodes.add(finalCode);
                    offsetFigures.add(startOfNonGenericFigure);

                    startOfNonGenericTransition = null;
                    startOfNonGenericFigure = null;
                    nonGenericTransitionDepth = 0;
                }
            }

            // The break itself is still recorded, so the calculator sees the disjoint pair.
            offsetConnectionCodes.add(tCode);
            nextOffsetFigure = getOffsetUntrimmedFigure(secondFigure, distance, isOutside);
            offsetFigures.add(nextOffsetFigure);
        }

        isFirstTime = false;
    }
        
    // If the last figure touches the first, the first offset is appended again so the final joint
    // is also connected. With no figures, lastSegment is null and getConnectionCode reports
    // disjoint.
    int lastConnectionCode = getConnectionCode(lastSegment, firstSegment);
    if (lastConnectionCode != FIRST_SECOND_DISJOINT) {
        offsetConnectionCodes.add(lastConnectionCode);
        offsetFigures.add(firstOffsetFigure);
    }

    // Figures and codes go to the calculator as parallel sequences, and their pairing relies on
    // the count rule stated above.
    return CalculatorUV.Singleton.getConnectedFigures((Sequence)offsetFigures.Clone(), (Sequence)offsetConnectionCodes.Clone());
}


    /// <summary>
    /// Works on copies of each primitive's figure. With more than one primitive, SplineUV and
    /// EllipticalArcUV figures are dropped; a single primitive is kept whatever its type and is
    /// then offset through its own getOffsetFigure.
    /// </summary>
    private Sequence getCats(Sequence parentPrimitives) {
      Array concreteAbstractFigures = new Array();

      ForwardIterator parentPrimitivesIterator = parentPrimitives.start();
      while (!parentPrimitivesIterator.atEnd()) {
        IBlockPrimitive primitive = (IBlockPrimitive)parentPrimitivesIterator.get();

        FigureUV primitiveFigure = primitive.Figure.copy();
        if (parentPrimitives.size() == 1 || (!(primitiveFigure is SplineUV) 
          && !(primitiveFigure is EllipticalArcUV))) {
          concreteAbstractFigures.add(primitiveFigure);
        }

        parentPrimitivesIterator.advance();
      }

      return concreteAbstractFigures;
    }

    /// <summary>
    /// Groups the figures through CompositeFigureUV and flattens the result, open figures before
    /// closed ones, with composite entries contributing their member figures in order.
    /// </summary>
    private Sequence getClosedAndOpenFigures(Sequence parentFigures) {
      Array newFigures = new Array();
      CompositeFigureUV compositeFigure = new CompositeFigureUV();

      ForwardIterator parentFiguresIterator = parentFigures.start();
      while (!parentFiguresIterator.atEnd()) {
        compositeFigure.addFigure((FigureUV)parentFiguresIterator.get());
        parentFiguresIterator.advance();
      }

      Sequence openFigures = compositeFigure.OpenFigures ;
      Sequence closedFigures = compositeFigure.ClosedFigures;

      IsClosedFigureReversed = false;

      ForwardIterator openFiguresIterator = openFigures.start();
      while (!openFiguresIterator.atEnd()) {
        object openFigure = openFiguresIterator.get();
        if (openFigure is CompositeFigureUV) {
          Copying.copy(((CompositeFigureUV)openFigure).Figures, newFigures);
        } else {
          newFigures.add(openFigure);
        }

        openFiguresIterator.advance();
      }

      ForwardIterator closedFiguresIterator = closedFigures.start();
      while (!closedFiguresIterator.atEnd()) {
        object closedFigure = closedFiguresIterator.get();
        if (closedFigure is CompositeFigureUV) {
          CompositeFigureUV tClosedFigure = (CompositeFigureUV)closedFigure;
          // Any exception from the orientation check or the reversal is ignored, and the
          // composite's figures are copied as they then stand.
          try {
            if (!tClosedFigure.Clockwise) {
              IsClosedFigureReversed = true;
              tClosedFigure.reverse();
            }
          } catch (System.Exception) {
          }

          Copying.copy(tClosedFigure.Figures, newFigures);
        } else {
          newFigures.add(closedFigure);
        }

        closedFiguresIterator.advance();
      }

      return (Sequence)newFigures.Clone();
    }

    /// <summary>
    /// Circles have no endpoints to join, so any pair involving a circle counts as disjoint, as
    /// does a missing second figure.
    /// </summary>
    private int getConnectionCode(FigureUV first, FigureUV second) {
        if (second == null) return FIRST_SECOND_DISJOINT;
        /* Not handling circle in connector */
        if (first is CircleUV || second is CircleUV) return FIRST_SECOND_DISJOINT;

        // The result comes back through the shared code field rather than as a return value.
        setConnectionCode(first, second);
        return Code;
    }

    /// <summary>
    /// Lines, circles and circular arcs are offset here; every other figure type uses its own
    /// getOffsetFigure.
    /// </summary>
    private FigureUV getOffsetUntrimmedFigure(FigureUV figure, double distance, bool isOutside) {
        FigureUV offsetFigure = null;

        if (figure is LineUV) {
            offsetFigure = offsetLine((LineUV)figure, distance, isOutside);
        } else if (figure is CircleUV) {
            offsetFigure = offsetCircle((CircleUV)figure, distance, isOutside);
        } else if (figure is CircularArcUV) {
            offsetFigure = offsetCircularArc((CircularArcUV)figure, distance, isOutside);
        } else {
            offsetFigure = figure.getOffsetFigure(distance, isOutside);
        }

        return offsetFigure;
    }

    private FigureUV offsetLine(LineUV parentLine, double distance, bool isOutside) {
        PointUV p1 = parentLine.Start;
        PointUV p2 = parentLine.End;

        if (isOutside) {
            distance = -distance;
        }

        // alpha is a quarter turn back from the p1-to-p2 angle given by findAngle, so both ends
        // move perpendicular to the line. If that angle is 0 for (0,0)-(1,0), alpha is -π/2 and an
        // inside offset of 2 gives (0,-2)-(1,-2); outside gives (0,2)-(1,2).
        AngleUV alpha = p1.findAngle(p2).subtract(AngleUV.HALF_PI);

        double deltaU = distance * alpha.Cosine;
        double deltaV = distance * alpha.Sine;

        PointUV newP1 = new PointUV(p1.u + deltaU, p1.v + deltaV);
        PointUV newP2 = new PointUV(p2.u + deltaU, p2.v + deltaV);

        return new LineUV(newP1, newP2);
    }

    private FigureUV offsetCircle(CircleUV parentCircle, double distance, bool isOutside) {
        PointUV center = parentCircle.Center;
        PointUV start = parentCircle.Start;

        // Outside grows the radius and inside shrinks it: radius 5 with distance 1 gives 6 outside
        // and 4 inside.
        if (!isOutside) {
            distance = -distance;
        }

        double radius = distance + center.distance(start);

        return new CircleUV(center, radius);
    }

    private FigureUV offsetCircularArc(CircularArcUV parentArc, double distance, bool isOutside) {
        PointUV center = parentArc.Center;
        PointUV start = parentArc.Start;
        PointUV end = parentArc.End;

        bool isRightHandRule = parentArc.isRightHandRule();

        // Which side counts as outside depends on the arc's turning sense. For a right-hand-rule
        // arc, outside reduces the radius; otherwise it enlarges it. With radius 5 and distance 1,
        // a right-hand arc gets 4 outside and 6 inside.
        if (!isRightHandRule && !isOutside || isRightHandRule && isOutside) {
            distance = -distance;
        }

        distance += center.distance(start);

        AngleUV startAngle = center.findAngle(start);
        AngleUV endAngle = center.findAngle(end);

        // Start and end stay on the same rays from the center, so the arc keeps its angular span
        // and its orientation.
        PointUV newStart = center.getRadialPoint(startAngle, distance);
        PointUV newEnd = center.getRadialPoint(endAngle, distance);

        return new CircularArcUV(center, newStart, newEnd, parentArc.isRightHandRule());
    }


    /// <summary>
    /// Only line and circular-arc pairs are compared by endpoints; any other combination is stored
    /// as disjoint.
    /// </summary>
    private void setConnectionCode(FigureUV figureA, FigureUV figureB) {
      PointUV firstStart = null;
      PointUV firstEnd = null;
      PointUV secondStart = null;
      PointUV secondEnd = null;

      if ((figureA is LineUV) && (figureB is LineUV)) {
        firstStart  = ((LineUV)figureA).Start;
        firstEnd = ((LineUV)figureA).End;
        secondStart  = ((LineUV)figureB).Start;
        secondEnd = ((LineUV)figureB).End;
      } else if ((figureA is LineUV) && (figureB is CircularArcUV)) {
        firstStart  = ((LineUV)figureA).Start;
        firstEnd = ((LineUV)figureA).End;
        secondStart  = ((CircularArcUV)figureB).Start ;
        secondEnd = ((CircularArcUV)figureB).End;
      } else if ((figureA is CircularArcUV) && (figureB is LineUV)) {
        firstStart  = ((CircularArcUV)figureA).Start ;
        firstEnd = ((CircularArcUV)figureA).End;
        secondStart  = ((LineUV)figureB).Start;
        secondEnd = ((LineUV)figureB).End;
      } else if ((figureA is CircularArcUV) && (figureB is CircularArcUV)) {
        firstStart  = ((CircularArcUV)figureA).Start ;
        firstEnd = ((CircularArcUV)figureA).End;
        secondStart  = ((CircularArcUV)figureB).Start ;
        secondEnd = ((CircularArcUV)figureB).End;
      } else {
        updateConnectionCode(FIRST_SECOND_DISJOINT);
        return; /* No point in finding generic code */
      }

      updateConnectionCode(
        setGenericConnectionCode(firstStart, firstEnd, secondStart, secondEnd));
      return ;
    }


    /// <summary>
    /// The checks run in a fixed order and the first match wins, so pairs touching at two places
    /// report only the earlier match. Example: A (0,0)-(1,0) and B (1,0)-(1,1) give start-start 1,
    /// start-end about 1.41 and end-start 0, so the result is FIRST_END_SECOND_START.
    /// </summary>
    private int setGenericConnectionCode(PointUV startA, PointUV endA,
        PointUV startB,  PointUV endB) {
      int lConnectionCode = SINGLETON;

      if (startA.distance(startB) < SMALLEST) {
        lConnectionCode = FIRST_START_SECOND_START;	// Start-Start
      } else if (startA.distance(endB) < SMALLEST) {
        lConnectionCode = FIRST_START_SECOND_END;	// Start-End
      } else if (endA.distance(startB) < SMALLEST) {
        lConnectionCode = FIRST_END_SECOND_START;	// End-Start
      } else if (endA.distance(endB) < SMALLEST) {
        lConnectionCode = FIRST_END_SECOND_END;	// End-End
      } else {
        lConnectionCode = FIRST_SECOND_DISJOINT;	// Discontinuity
      }

      return lConnectionCode ;
    }


    private void updateConnectionCode(int code) {
      this.code = code ;
    }
  }
}
