using com.objectspace.jgl;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.executive;
namespace com.renvonix.engineering
{
    /// <summary>
    /// Works out, for the figures currently picked, whether one kind of constraint holds for all of
    /// them, some of them or none. The constraints are read from a map that callers fill through
    /// add. Every status query works on copies of the figure list and of the map.
    /// </summary>
    public class BlockConstraintsStateConsort
    {
        public const int NO_SUCH_CONSTRAINT = 0;
        public const int ALL_HAVE_SUCH_CONSTRAINT = 1;
        public const int NOT_ALL_HAVE_SUCH_CONSTRAINT = 2;

        // Requested status types
        private const int TYPE_HORIZONTAL = 1;
        private const int TYPE_VERTICAL = 2;
        private const int TYPE_COLLINEAR = 4;
        private const int TYPE_RADIAL = 8;
        private const int TYPE_COINCIDENT = 16;
        private const int TYPE_CONCENTRIC = 32;
        private const int TYPE_PERPENDICULAR = 64;
        private const int TYPE_PARALLEL = 128;
        private const int TYPE_TANGENT = 256;
        private const int TYPE_EQUAL = 512;
        private const int TYPE_MIDLINE = 1024;
        private const int TYPE_INTERSECTION = 2048;
        private const int TYPE_SYMMETRY = 4096;

        // Constraint types
        private const int CONSTRAINT_CONCENTRIC = 2;
        private const int CONSTRAINT_PARALLEL = 4;
        private const int CONSTRAINT_PERPENDICULAR = 5;
        private const int CONSTRAINT_COINCIDENT = 6;
        private const int CONSTRAINT_TANGENT = 7;
        private const int CONSTRAINT_SYMMETRY = 9;
        private const int CONSTRAINT_EQUAL_RADIUS = 12;
        private const int CONSTRAINT_EQUAL_DISTANCE = 13;
        private const int CONSTRAINT_MIDPOINT = 14;
        private const int CONSTRAINT_INTERSECTION = 20;
        private const int CONSTRAINT_COLLINEAR = 21;

        private IReferenceAxisUV horizontalAxis = null;
        private IReferenceAxisUV verticalAxis = null;

        // Constraints
        private HashMap container = new HashMap();
        private Sequence figures = new Array();
        private Sequence nonConstrained = new Array();
        bool allLines = true;
        IBlockDefinitionSession session = null;

        /// <summary>
        /// Block Constraints State Consort Constructor
        /// </summary>
        public BlockConstraintsStateConsort(IBlockDefinitionSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Values have to be Sequences of IConstraintUV, because every reader casts them that way.
        /// </summary>
        public virtual void add(object key, object values)
        {
            container.add(key, values);
        }

        public virtual int getConstraintStatus(int type)
        {
            Sequence items = getFigures();
            int result = NO_SUCH_CONSTRAINT;
            switch (type)
            {
                case TYPE_HORIZONTAL:
                    result = getHorizontalOrVerticalStatus(true);
                    break;
                case TYPE_VERTICAL:
                    result = getHorizontalOrVerticalStatus(false);
                    break;
                case TYPE_COLLINEAR:
                case TYPE_RADIAL:
                case TYPE_COINCIDENT:
                case TYPE_CONCENTRIC:
                case TYPE_PARALLEL:
                    result = getStatus(type);
                    break;
                case TYPE_PERPENDICULAR:
                    result = PerpendicularStatus;
                    break;
                case TYPE_TANGENT:
                    result = TangentStatus;
                    break;
                case TYPE_EQUAL:
                    {
                        int total = 0;
                        int matches = 0;
                        int partialMatches = 0;
                        result = NO_SUCH_CONSTRAINT;
                        // With one figure or none, the whole list goes to getEqualStatus unchanged
                        // and its answer is returned as it is.
                        if (items.size() > 1)
                        {
                            for (int i = 0; i < items.size() - 1; i++)
                            {
                                total++;
                                Array pair = new Array();
                                pair.add(items.at(i));
                                pair.add(items.at(i + 1));
                                // Each adjacent pair is checked on its own, so n figures give n-1
                                // checks. Example: with 4 figures, pairs (0,1), (1,2) and (2,3)
                                // are tested and total ends at 3.
                                int status = getEqualStatus((Sequence)pair.Clone());
                                if (status == ALL_HAVE_SUCH_CONSTRAINT)
                                {
                                    matches++;
                                }
                                else if (status == NOT_ALL_HAVE_SUCH_CONSTRAINT)
                                {
                                    partialMatches++;
                                }
                            }
                            // All is reported only when every adjacent pair reports All. Some is
                            // reported when at least one pair reports All or Some. Only when no
                            // pair does is it None. Example: 3 pairs with 3 matches give All, and
                            // 2 pairs with 1 match give Some.
                            if (total == matches)
                            {
                                result = ALL_HAVE_SUCH_CONSTRAINT;
                            }
                            else if (matches > 0 || partialMatches > 0)
                            {
                                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                            }
                            else
                            {
                                result = NO_SUCH_CONSTRAINT;
                            }
                        }
                        else
                        {
                            result = getEqualStatus(items);
                        }
                    }
                    break;
                case TYPE_MIDLINE:
                    result = MidLineStatus;
                    break;
                case TYPE_INTERSECTION:
                    result = IntersectionStatus;
                    break;
                case TYPE_SYMMETRY:
                    result = SymmetricStatus;
                    break;
            }
            return result;
        }

        public virtual void reset()
        {
            // Only the constraint map is cleared. The picked figures and the cached axes stay as
            // they are.
            container.clear();
        }

        public virtual void setFigures(Sequence figures)
        {
            // The figures are copied so that later changes by the caller do not affect status
            // queries. allLines is computed from the same content.
            this.figures = (Sequence)figures.Clone();
            allLines = isAllOfLines(figures);
        }

        private bool areAllLines()
        {
            return allLines;
        }

        private bool constraintMatches(int type, HashMap targetedContainer,
                                       IReferenceFigureUV referenceFigure)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    if (constraint.Type == type && constraint.matches(referenceFigure))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool constraintMatches(int type, HashMap targetedContainer,
                                       IReferenceFigureUV figure1,
                                       IReferenceFigureUV figure2)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    if (constraint.Type == type && constraint.matches(figure1, figure2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool coradialMatches(HashMap targetedContainer,
                                     IReferencePointUV center1,
                                     IReferencePointUV center2,
                                     IReferenceFigureUV figure1,
                                     IReferenceFigureUV figure2)
        {
            bool pointMatches = false;
            bool curveMatches = false;
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    if (constraint.Type == CONSTRAINT_COINCIDENT &&
                                    constraint.matches((IReferenceFigureUV)center1,
                                                       (IReferenceFigureUV)center2))
                    {
                        pointMatches = true;
                    }
                    if (constraint.Type == CONSTRAINT_EQUAL_RADIUS
                                     && constraint.matches(figure1, figure2))
                    {
                        curveMatches = true;
                    }
                }
            }
            // The non-short-circuit & still needs both flags: a coincident-centres constraint and
            // an equal-radius constraint, which can be two separate constraints found anywhere in
            // the map.
            return pointMatches & curveMatches;
        }

        private bool coradialMatches(HashMap targetedContainer,
                                      IReferencePointUV refCenter,
                                      IReferenceFigureUV refFigure)
        {
            bool pointMatches = false;
            bool curveMatches = false;
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    if (constraint.Type == CONSTRAINT_COINCIDENT &&
                                    constraint.matches((IReferenceFigureUV)refCenter))
                    {
                        pointMatches = true;
                    }
                    if (constraint.Type == CONSTRAINT_EQUAL_RADIUS &&
                                     constraint.matches(refFigure))
                    {
                        curveMatches = true;
                    }
                }
            }
            // Same rule for one figure: its centre must be in some coincident constraint and the
            // figure must be in some equal-radius constraint.
            return pointMatches & curveMatches;
        }

        private bool equalDistanceMatches(HashMap targetedContainer, Sequence figures)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    if (((IConstraintEqualDistanceUV)i.Current).matches(figures))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private int getEqualStatus(Sequence items)
        {
            int result = NO_SUCH_CONSTRAINT;
            HashMap equalTargetedMap = getTargetedConstraintsMap(TYPE_EQUAL);
            HashMap coRadialTargetedMap = getTargetedConstraintsMap(TYPE_RADIAL);

            // The map has already been narrowed to equal-distance constraints when every figure is
            // a line, and to equal-radius constraints otherwise. If nothing is left, the answer is
            // None.
            if (equalTargetedMap.isEmpty())
            {
                return result;
            }
            object first = items.front();
            IBlockPrimitive iBlockFirst = first is IBlockPrimitive
                ? (IBlockPrimitive)first
                : null;
            IReferenceFigureUV firstFigure = iBlockFirst != null
                ? iBlockFirst.PrimaryReferenceFigure
                : (IReferenceFigureUV)first;
            object last = items.back();
            IBlockPrimitive iBlockLast = last is IBlockPrimitive
                ? (IBlockPrimitive)last
                : null;
            IReferenceFigureUV lastFigure = iBlockLast != null
                ? iBlockLast.PrimaryReferenceFigure
                : (IReferenceFigureUV)last;
            if (items.size() > 1)
            {
                if (firstFigure is IReferenceAxisUV)
                {
                    // The casts assume that a figure whose primary reference is an axis is a line
                    // component, and one whose primary reference is a circle is a circle
                    // component. Only the first and last items are looked at.
                    LineUV firstLine = (LineUV)((IBlockComponent)iBlockFirst).Figure;
                    LineUV lastLine = (LineUV)((IBlockComponent)iBlockLast).Figure;
                    Sequence figures = new Array();
                    figures.add(iBlockFirst.getReferencePoint(firstLine.Start));
                    figures.add(iBlockFirst.getReferencePoint(firstLine.End));
                    figures.add(iBlockLast.getReferencePoint(lastLine.Start));
                    figures.add(iBlockLast.getReferencePoint(lastLine.End));
                    // The equal-distance constraint has to cover the four endpoints of both lines.
                    // A constraint that also touches a system axis is left out, because
                    // equal-distance constraints tied to the axes are what the horizontal and
                    // vertical states read.
                    if (equalDistanceMatches(equalTargetedMap, figures) &&
                        !constraintMatches(CONSTRAINT_EQUAL_DISTANCE, equalTargetedMap, SystemHorizontal) &&
                        !constraintMatches(CONSTRAINT_EQUAL_DISTANCE, equalTargetedMap, SystemVertical)
                       )
                    {
                        result = ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
                else if (firstFigure is IReferenceCircleUV)
                {
                    CircleUV firstCircle = (CircleUV)((IBlockComponent)iBlockFirst).Figure;
                    CircleUV lastCircle = (CircleUV)((IBlockComponent)iBlockLast).Figure;
                    IReferencePointUV firstCenter =
                        iBlockFirst.getReferencePoint(firstCircle.Center);
                    IReferencePointUV lastCenter =
                        iBlockLast.getReferencePoint(lastCircle.Center);

                    // Equal radius counts only when the two circles do not also have coincident
                    // centres. That combined case is the one the radial state reports, so it is
                    // kept out of the equal state.
                    if (constraintMatches(
                            CONSTRAINT_EQUAL_RADIUS,
                            equalTargetedMap,
                            firstFigure,
                            lastFigure
                         ) && !coradialMatches(
                            coRadialTargetedMap,
                            firstCenter,
                            lastCenter,
                            firstFigure,
                            lastFigure
                         )
                       )
                    {
                        result = ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
            }
            else
            {
                result = NO_SUCH_CONSTRAINT;
                if (firstFigure is IReferenceCircleUV)
                {
                    CircleUV circle = (CircleUV)((IBlockComponent)iBlockFirst).Figure;
                    IReferencePointUV center =
                        iBlockFirst.getReferencePoint(circle.Center);
                    // For a single circle, the same rule applies: the circle needs an equal-radius
                    // constraint but must not also be coradial through its own centre.
                    if (constraintMatches(
                            CONSTRAINT_EQUAL_RADIUS,
                            equalTargetedMap,
                            firstFigure) && !coradialMatches(
                            coRadialTargetedMap,
                            center,
                            firstFigure
                        )
                       )
                    {
                        result = ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
                else if (firstFigure is IReferenceAxisUV)
                {
                    LineUV line = (LineUV)((IBlockComponent)iBlockFirst).Figure;
                    IReferenceFigureUV startPoint =
                        iBlockFirst.getReferencePoint(line.Start);
                    IReferenceFigureUV endPoint =
                        iBlockFirst.getReferencePoint(line.End);
                    // For a single line, both endpoints must carry an equal-distance constraint,
                    // and none of those constraints may involve a system axis.
                    if (constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            equalTargetedMap,
                            startPoint
                         ) && constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            equalTargetedMap,
                            endPoint
                         ) &&
                         !constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            equalTargetedMap,
                             SystemHorizontal
                         ) &&
                         !constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            equalTargetedMap,
                            SystemVertical
                        )
                       )
                    {
                        result = ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
            }
            return result;
        }

        private Sequence getFigures()
        {
            return (Sequence)figures.Clone();
        }

        private int getHorizontalOrVerticalStatus(bool isHorizontal)
        {
            int result = NO_SUCH_CONSTRAINT;
            int matches = 0;
            int total = 0;
            int type = isHorizontal ? TYPE_HORIZONTAL : TYPE_VERTICAL;
            int matchingType = NO_SUCH_CONSTRAINT;
            HashMap targetedMap = getTargetedConstraintsMap(type);
            if (targetedMap.isEmpty())
            {
                // An empty map means no matching constraint exists at all, so None is returned
                // before the figures are looked at.
                return matchingType;
            }
            IReferenceAxisUV axis = null;
            if (isHorizontal)
            {
                axis = SystemHorizontal;
            }
            else
            {
                axis = SystemVertical;
                type = TYPE_VERTICAL;
            }

            Sequence items = getFigures();
            // When every picked figure is a line, each line counts on its own if it has a parallel
            // constraint to the system axis. Example: 2 of 3 lines matching gives Some.
            if (isAllOfLines(items))
            {
                for (ForwardIterator i = items.start(); !i.atEnd(); i.advance())
                {
                    total++;
                    IReferenceFigureUV referenceFigure = (((IBlockPrimitive)i.get())).PrimaryReferenceFigure;
                    if (constraintMatches(
                            CONSTRAINT_PARALLEL,
                            targetedMap,
                            referenceFigure,
                            axis) ) matches++;
                }
                if (matches == 0)
                {
                    return NO_SUCH_CONSTRAINT;
                }
                else if (matches != total)
                {
                    return NOT_ALL_HAVE_SUCH_CONSTRAINT;
                }
                else
                {
                    return ALL_HAVE_SUCH_CONSTRAINT;
                }
            }
            else
            {
                // When points are picked, horizontal or vertical is an equal-distance constraint
                // between two consecutive points and the axis. It may be stored in either point
                // order, so both orders are tried.
                IReferencePointUV prevRefPoint = null;

                IReferencePointUV startPoint = items.front() is IBlockPrimitive
                    ? (IReferencePointUV)((IBlockPrimitive)items.front()).PrimaryReferenceFigure
                    : (IReferencePointUV)items.front();

                if (items.size() > 1)
                {
                    for (int i = 1; i < items.size(); i++)
                    {
                        total++;
                        Sequence coincidentFigures = new Array();
                        Sequence pointFigures = new Array();

                        object endPoint = items.at(i);
                        prevRefPoint = endPoint is IBlockPrimitive
                            ? (IReferencePointUV)((IBlockPrimitive)endPoint).PrimaryReferenceFigure
                            : (IReferencePointUV)endPoint;
                        // The candidate lists are (this point, axis, next point, axis) and the
                        // reverse. Example: with points A, B, C, the pairs A–B and B–C are checked
                        // and total ends at 2.
                        coincidentFigures.add(startPoint);
                        coincidentFigures.add(axis);
                        coincidentFigures.add(prevRefPoint);
                        coincidentFigures.add(axis);

                        pointFigures.add(prevRefPoint);
                        pointFigures.add(axis);
                        pointFigures.add(startPoint);
                        pointFigures.add(axis);

                        // The window slides on, so each point is compared only with the point
                        // after it, not with the first point.
                        startPoint = prevRefPoint;

                        if (equalDistanceMatches(targetedMap, coincidentFigures)
                            || equalDistanceMatches(targetedMap, pointFigures))
                        {
                            matches++;
                        }
                    }
                    if (matches == 0)
                    {
                        return NO_SUCH_CONSTRAINT;
                    }
                    else if (matches != total)
                    {
                        return NOT_ALL_HAVE_SUCH_CONSTRAINT;
                    }
                    else
                    {
                        return ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
                else
                {
                    // A single point needs an equal-distance constraint that involves the point
                    // and another that involves the axis. The two may be different constraints.
                    if (constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            targetedMap,
                            (IReferenceFigureUV)startPoint) && constraintMatches(
                            CONSTRAINT_EQUAL_DISTANCE,
                            targetedMap,
                            axis)
                       )
                    {
                        return ALL_HAVE_SUCH_CONSTRAINT;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
        }

        private int getStatus(int type)
        {
            int result = NO_SUCH_CONSTRAINT;
            HashMap targetedMap = getTargetedConstraintsMap(type);
            if (targetedMap.isEmpty())
            {
                return result;
            }
            Sequence items = getFigures();

            object first = items.front();
            IBlockPrimitive iBlockFirst = first is IBlockPrimitive
                ? (IBlockPrimitive)first
                : null;
            IReferenceFigureUV firstFigure = iBlockFirst != null
                ? iBlockFirst.PrimaryReferenceFigure
                : (IReferenceFigureUV)first;
            if (items.size() > 1)
            {
                int total = 0;
                int matches = 0;
                int noMatches = 0;
                for (ForwardIterator i = items.start(); !i.atEnd(); i.advance())
                {
                    IBlockPrimitive iBlockSecond = i.get() is IBlockPrimitive
                        ? (IBlockPrimitive)i.get()
                        : null;
                    IReferenceFigureUV secondFigure = iBlockSecond != null
                        ? iBlockSecond.PrimaryReferenceFigure
                        : (IReferenceFigureUV)i.get();
                    // Every figure is compared with the first one, and the first figure is skipped
                    // by equality. Example: 3 figures give total 2.
                    if (!firstFigure.Equals(secondFigure))
                    {
                        total++;

                        if (type == TYPE_COLLINEAR)
                        {
                            if (!constraintMatches(
                                    CONSTRAINT_COLLINEAR, targetedMap,
                                    firstFigure, secondFigure))
                            {
                                noMatches++;
                            }
                            else
                            {
                                matches++;
                            }
                        }
                        else if (type == TYPE_RADIAL)
                        {
                            // Radial needs both picked figures to be block primitives, because
                            // their centroids are turned into reference points.
                            IReferencePointUV firstCenterPoint
                                = iBlockFirst.getReferencePoint(iBlockFirst.Figure.Centroid);
                            IReferencePointUV secondCenterPoint
                                = iBlockSecond.getReferencePoint(iBlockSecond.Figure.Centroid);

                            if (!coradialMatches(targetedMap, firstCenterPoint,
                                secondCenterPoint, firstFigure, secondFigure))
                            {
                                noMatches++;
                            }
                            else
                            {
                                matches++;
                            }
                        }
                        else if (type == TYPE_PARALLEL)
                        {
                            if (!parallelMatches(
                                    targetedMap, firstFigure, secondFigure))
                            {
                                noMatches++;
                            }
                            else
                            {
                                matches++;
                            }
                        }
                        else if (type == TYPE_CONCENTRIC
                                 || type == TYPE_COINCIDENT)
                        {
                            int t = type == TYPE_CONCENTRIC
                                    ? CONSTRAINT_CONCENTRIC
                                    : CONSTRAINT_COINCIDENT;
                            if (!constraintMatches(t, targetedMap,
                                    firstFigure, secondFigure))
                            {
                                noMatches++;
                            }
                            else
                            {
                                matches++;
                            }
                        }
                    }
                }

                // None is tested before All. If every figure equals the first, total is 0 and the
                // answer is None rather than All.
                if (total == noMatches)
                {
                    result = NO_SUCH_CONSTRAINT;
                }
                else if (total == matches)
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                else
                {
                    result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                }
            }
            else
            {
                // A single figure starts as All and is downgraded only if the type-specific
                // single-figure check fails.
                result = ALL_HAVE_SUCH_CONSTRAINT;
                if (type == TYPE_COLLINEAR
                        && !constraintMatches(
                            CONSTRAINT_COLLINEAR,
                            targetedMap, firstFigure))
                {
                    result = NO_SUCH_CONSTRAINT;
                }
                else if (type == TYPE_RADIAL)
                {
                    IReferencePointUV firstCenterPoint
                        = iBlockFirst.getReferencePoint(iBlockFirst.Figure.Centroid);

                    if (!coradialMatches(targetedMap,
                        firstCenterPoint, firstFigure))
                    {
                        result = NO_SUCH_CONSTRAINT;
                    }
                }
                else if (type == TYPE_PARALLEL
                    && !parallelMatches(targetedMap, firstFigure))
                {
                    result = NO_SUCH_CONSTRAINT;
                }
                else if (type == TYPE_CONCENTRIC
                         || type == TYPE_COINCIDENT)
                {
                    int t = type == TYPE_CONCENTRIC
                            ? CONSTRAINT_CONCENTRIC
                            : CONSTRAINT_COINCIDENT;

                    if (!constraintMatches(t, targetedMap, firstFigure))
                    {
                        result = NO_SUCH_CONSTRAINT;
                    }
                }
            }
            return result;
        }

        private int getSymmetryConstraintStatus(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            // Single-figure symmetry can report only Some or None, never All.
            int result = NO_SUCH_CONSTRAINT;
            FigureUV figure = primitive.Figure;

            if (figure is CircleUV && symmetricCircleMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is CircularArcUV && symmetricCircularArcMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is EllipseUV && symmetricEllipseMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is EllipticalArcUV && symmetricEllipticalArcMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is LineUV && symmetricLineMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is SplineUV && symmetricSplineMatches(symmetryMap, primitive))
            {
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
            return result;
        }

        private int getSymmetryConstraintStatus(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            // Once an axis is found, the default is Some. All needs the source to match the target
            // about that axis.
            int result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
            FigureUV figure = source.Figure;

            if (figure is CircleUV && symmetricCircleMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is CircularArcUV && symmetricCircularArcMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is EllipseUV && symmetricEllipseMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is EllipticalArcUV && symmetricEllipticalArcMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is LineUV && symmetricLineMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if (figure is SplineUV && symmetricSplineMatches(symmetryMap, primitiveAxis, source, target))
            {
                result = ALL_HAVE_SUCH_CONSTRAINT;
            }
            return result;
        }

        private int getSymmetryPointConstraintStatus(Sequence items, HashMap symmetryMap)
        {
            IReferenceFigureUV firstReferenceFigure = null;
            IReferenceFigureUV secondReferenceFigure = null;
            IReferenceFigureUV lineReferenceFigure = null;

            // Bare reference figures are used as they are. If none of the three items is a block
            // primitive, all three stay null.
            IBlockPrimitive firstBlock = items.front() is IBlockPrimitive
                ? (IBlockPrimitive)items.front()
                : null;
            IBlockPrimitive secondBlock = items.at(1) is IBlockPrimitive
                ? (IBlockPrimitive)items.at(1)
                : null;
            IBlockPrimitive lineBlock = items.back() is IBlockPrimitive
                ? (IBlockPrimitive)items.back()
                : null;

            if (firstBlock != null)
            {
                firstReferenceFigure = firstBlock.PrimaryReferenceFigure;
                if (secondBlock != null)
                {
                    secondReferenceFigure = secondBlock.PrimaryReferenceFigure;
                }
                else
                {
                    secondReferenceFigure = (IReferenceFigureUV)items.at(1);
                }
                if (lineBlock != null)
                {
                    lineReferenceFigure = lineBlock.PrimaryReferenceFigure;
                }
                else
                {
                    lineReferenceFigure = (IReferenceFigureUV)items.back();
                }
            }
            else if (secondBlock != null)
            {
                firstReferenceFigure = secondBlock.PrimaryReferenceFigure;
                if (firstBlock != null)
                {
                    secondReferenceFigure = firstBlock.PrimaryReferenceFigure;
                }
                else
                {
                    secondReferenceFigure = (IReferenceFigureUV)items.front();
                }
                if (lineBlock != null)
                {
                    lineReferenceFigure = lineBlock.PrimaryReferenceFigure;
                }
                else
                {
                    lineReferenceFigure = (IReferenceFigureUV)items.back();
                }
            }
            else if (lineBlock != null)
            {
                firstReferenceFigure = lineBlock.PrimaryReferenceFigure;
                if (firstBlock != null)
                {
                    secondReferenceFigure = firstBlock.PrimaryReferenceFigure;
                }
                else
                {
                    secondReferenceFigure = (IReferenceFigureUV)items.front();
                }
                if (secondBlock != null)
                {
                    lineReferenceFigure = secondBlock.PrimaryReferenceFigure;
                }
                else
                {
                    lineReferenceFigure = (IReferenceFigureUV)items.at(1);
                }
            }
            bool first = symmetryMatches(symmetryMap, secondReferenceFigure);
            bool second = symmetryMatches(symmetryMap, lineReferenceFigure);
            bool third = symmetryMatches(symmetryMap, firstReferenceFigure);

            // All three must match for All. None matching gives None, and any mix gives Some.
            if ((first && second && third) == true)
            {
                return ALL_HAVE_SUCH_CONSTRAINT;
            }
            else if ((first != false || second != false || third != false) == false)
            {
                return NO_SUCH_CONSTRAINT;
            }
            else
            {
                return NOT_ALL_HAVE_SUCH_CONSTRAINT;
            }
        }

        /// <summary>
        /// Builds a new map that keeps, for each key, only the constraints relevant to the
        /// requested type. Keys left with no constraints are dropped, so isEmpty means no candidate
        /// at all.
        /// </summary>
        private HashMap getTargetedConstraintsMap(int type)
        {
            HashMap result = new HashMap();
            Sequence figures = getFigures();
            for (System.Collections.IEnumerator keys = Container.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                Sequence accuratedConstraints = new Array();
                for (System.Collections.IEnumerator i = ((Sequence)Container.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    switch (type)
                    {
                        case TYPE_HORIZONTAL:
                        case TYPE_VERTICAL:
                            // Which constraint type stands for horizontal or vertical depends on
                            // allLines. That flag is set in setFigures, so setFigures has to be
                            // called before a status query.
                            if (areAllLines())
                            {
                                if (constraint.Type == CONSTRAINT_PARALLEL)
                                {
                                    accuratedConstraints.add(constraint);
                                }
                            }
                            else
                            {
                                if (constraint.Type == CONSTRAINT_EQUAL_DISTANCE)
                                {
                                    accuratedConstraints.add(constraint);
                                }
                            }
                            break;
                        case TYPE_COLLINEAR:
                            if (constraint.Type == CONSTRAINT_COLLINEAR)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        // Radial keeps both equal-radius and coincident constraints, because
                        // coradialMatches needs one of each.
                        case TYPE_RADIAL:
                            if (constraint.Type == CONSTRAINT_EQUAL_RADIUS)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            else if (constraint.Type == CONSTRAINT_COINCIDENT)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_COINCIDENT:
                            if (constraint.Type == CONSTRAINT_COINCIDENT)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_CONCENTRIC:
                            if (constraint.Type == CONSTRAINT_CONCENTRIC)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_PARALLEL:
                            if (constraint.Type == CONSTRAINT_PARALLEL)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_PERPENDICULAR:
                            if (constraint.Type == CONSTRAINT_PERPENDICULAR)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_TANGENT:
                            if (constraint.Type == CONSTRAINT_TANGENT)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_EQUAL:
                            // Here the line test is run again on the current figures instead of
                            // reading the cached flag. For the current figure list both give the
                            // same answer.
                            if (isAllOfLines(figures))
                            {
                                if (constraint.Type == CONSTRAINT_EQUAL_DISTANCE)
                                {
                                    accuratedConstraints.add(constraint);
                                }
                            }
                            else
                            {
                                if (constraint.Type == CONSTRAINT_EQUAL_RADIUS)
                                {
                                    accuratedConstraints.add(constraint);
                                }
                            }
                            break;
                        case TYPE_MIDLINE:
                            if (constraint.Type == CONSTRAINT_MIDPOINT)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_INTERSECTION:
                            if (constraint.Type == CONSTRAINT_INTERSECTION)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                        case TYPE_SYMMETRY:
                            if (constraint.Type == CONSTRAINT_SYMMETRY)
                            {
                                accuratedConstraints.add(constraint);
                            }
                            break;
                    }
                }
                if (!accuratedConstraints.isEmpty())
                {
                    result.add(key, accuratedConstraints);
                }
            }
            return (HashMap)result.Clone();
        }

        /// <summary>
        /// The list only grows: keys are added but never removed here, and reset does not clear it.
        /// A key is listed when it has no constraints, or when it has any constraint other than a
        /// parallel constraint to a system axis.
        /// </summary>
        public virtual Sequence NonConstrained
        {
            get
            {
                // Actualizo lista
                for (System.Collections.IEnumerator keys = container.keys(); keys.MoveNext(); )
                {
                    object key = keys.Current;
                    // Si no hay contrains asociadas a una figura.
                    // La agrego a lista si no esta
                    Sequence constrains = (Sequence)container.get(key);
                    if (constrains.size() == 0)
                    {
                        if (!nonConstrained.contains(key))
                        {
                            nonConstrained.add(key);
                        }
                    }
                    else
                    {
                        // Si hay Constraints.
                        for (System.Collections.IEnumerator e = constrains.elements(); e.MoveNext(); )
                        {
                            IConstraintUV c = (IConstraintUV)e.Current;
                            if (c.Type == CONSTRAINT_PARALLEL)
                            {
                                // A parallel constraint tied to a system axis does not list the
                                // key by itself. Another constraint on the same key still can.
                                if (!c.matches(SystemHorizontal) &&
                                    !c.matches(SystemVertical))
                                {
                                    if (!nonConstrained.contains(key))
                                    {
                                        nonConstrained.add(key);
                                    }
                                }
                            }
                            else
                            {
                                if (!nonConstrained.contains(key))
                                {
                                    nonConstrained.add(key);
                                }
                            }
                        }
                    }
                }
                // A copy is returned so that callers cannot change the accumulated list.
                return (Sequence)nonConstrained.Clone();
            }
        }

        private HashMap Container
        {
            get
            {
                // A copy is handed out, so filtering never walks the live container.
                return (HashMap)container.Clone();
            }
        }

        private int IntersectionStatus
        {
            get
            {
                int result = NO_SUCH_CONSTRAINT;
                HashMap targeted = getTargetedConstraintsMap(
                    TYPE_INTERSECTION);
                if (targeted.isEmpty())
                {
                    return result;
                }
                Sequence items = getFigures();
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;

                // Intersection needs three figures. With fewer, a known intersection constraint
                // gives only Some.
                if (items.size() < 3)
                {
                    return result;
                }
                object first = items.front();
                IBlockPrimitive iBlockFirst = first is IBlockPrimitive
                    ? (IBlockPrimitive)first
                    : null;
                IReferenceFigureUV firstFigure = iBlockFirst != null
                    ? iBlockFirst.PrimaryReferenceFigure
                    : (IReferenceFigureUV)first;
                object second = items.at(1);
                IBlockPrimitive iBlockSecond = second is IBlockPrimitive
                    ? (IBlockPrimitive)second
                    : null;
                IReferenceFigureUV secondFigure = iBlockSecond != null
                    ? iBlockSecond.PrimaryReferenceFigure
                    : (IReferenceFigureUV)second;
                object third = items.back();
                IBlockPrimitive iBlockLast = third is IBlockPrimitive
                    ? (IBlockPrimitive)third
                    : null;
                IReferenceFigureUV lastFigure = iBlockLast != null
                    ? iBlockLast.PrimaryReferenceFigure
                    : (IReferenceFigureUV)third;

                // A point is tried as the third argument when it comes first, then when it comes
                // second. Otherwise the items are taken in their picked order.
                if (firstFigure is IReferencePointUV &&
                    intersectionMatches(targeted, secondFigure,
                        lastFigure, firstFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                else if (secondFigure is IReferencePointUV &&
                    intersectionMatches(targeted,
                        firstFigure, lastFigure, secondFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                else if (intersectionMatches(targeted,
                        firstFigure,
                        secondFigure,
                        lastFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                return result;
            }
        }

        private int MidLineStatus
        {
            get
            {
                int result = NO_SUCH_CONSTRAINT;
                HashMap targeted = getTargetedConstraintsMap(TYPE_MIDLINE);
                if (targeted.isEmpty())
                {
                    return result;
                }

                Sequence items = getFigures();
                IBlockPrimitive iBlockFirst = items.at(0) is IBlockPrimitive
                    ? (IBlockPrimitive)items.at(0)
                    : null;
                IReferenceFigureUV firstFigure = iBlockFirst != null
                    ? iBlockFirst.PrimaryReferenceFigure
                    : (IReferenceFigureUV)items.at(0);
                if (items.size() > 1)
                {
                    IBlockPrimitive iBlockSecond = items.at(1) is IBlockPrimitive
                        ? (IBlockPrimitive)items.at(1)
                        : null;
                    IReferenceFigureUV secondFigure = iBlockSecond != null
                        ? iBlockSecond.PrimaryReferenceFigure
                        : (IReferenceFigureUV)items.at(1);
                    result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                    // With three items, any one that is a point may be the midpoint of the other
                    // two, so each placement is tried.
                    if (items.size() == 3)
                    {
                        IBlockPrimitive iBlockThird = items.at(2) is IBlockPrimitive
                            ? (IBlockPrimitive)items.at(2)
                            : null;
                        IReferenceFigureUV thirdFigure = iBlockThird != null
                            ? iBlockThird.PrimaryReferenceFigure
                            : (IReferenceFigureUV)items.at(2);
                        if (firstFigure is IReferencePointUV
                            && secondFigure is IReferencePointUV
                            && thirdFigure is IReferencePointUV
                            && midlineMatches(targeted, firstFigure,
                            secondFigure, thirdFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                        else if (firstFigure is IReferencePointUV
                                 && midlineMatches(targeted,
                                        secondFigure,
                                        thirdFigure,
                                        firstFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                        else if (secondFigure is IReferencePointUV
                                 && midlineMatches(targeted,
                                        firstFigure,
                                        thirdFigure,
                                        secondFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                        else if (thirdFigure is IReferencePointUV
                            && midlineMatches(targeted, firstFigure,
                            secondFigure, thirdFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                    }
                    else if (firstFigure is IReferencePointUV)
                    {
                        // A line given as a bare reference figure has no endpoints to resolve, so
                        // the answer is None.
                        if (iBlockSecond == null)
                        {
                            return NO_SUCH_CONSTRAINT;
                        }
                        FigureUV line = ((IBlockComponent)iBlockSecond).Figure;
                        IReferenceFigureUV startRefPoint
                            = iBlockSecond.getReferencePoint(line.Start);
                        IReferenceFigureUV endRefPoint
                            = iBlockSecond.getReferencePoint(line.End);
                        if (midlineMatches(targeted, startRefPoint,
                            endRefPoint, firstFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                    }
                    else if (secondFigure is IReferencePointUV)
                    {
                        if (iBlockFirst == null)
                        {
                            return NO_SUCH_CONSTRAINT;
                        }
                        FigureUV line = ((IBlockComponent)iBlockFirst).Figure;
                        IReferenceFigureUV startRefPoint
                            = iBlockFirst.getReferencePoint(line.Start);
                        IReferenceFigureUV endRefPoint
                            = iBlockFirst.getReferencePoint(line.End);
                        if (midlineMatches(targeted, startRefPoint,
                            endRefPoint, secondFigure))
                        {
                            result = ALL_HAVE_SUCH_CONSTRAINT;
                        }
                    }
                }
                else if (firstFigure is IReferencePointUV &&
                         midlineMatches(targeted, firstFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                else
                {
                    // A single non-point figure is treated as a line whose two endpoints must each
                    // be in a midpoint constraint.
                    if (iBlockFirst == null)
                    {
                        return NO_SUCH_CONSTRAINT;
                    }
                    FigureUV line = ((IBlockComponent)iBlockFirst).Figure;
                    IReferenceFigureUV startRefPoint
                        = iBlockFirst.getReferencePoint(line.Start);
                    IReferenceFigureUV endRefPoint
                        = iBlockFirst.getReferencePoint(line.End);
                    if (midlineMatches(targeted, startRefPoint)
                        && midlineMatches(targeted, endRefPoint))
                    {
                        result = ALL_HAVE_SUCH_CONSTRAINT;
                    }
                }
                return result;
            }
        }

        private int PerpendicularStatus
        {
            get
            {
                int result = NO_SUCH_CONSTRAINT;
                Sequence items = getFigures();
                // Perpendicular and tangent cast the picked items straight to IBlockPrimitive, so
                // bare reference figures are not accepted here.
                IBlockPrimitive first = (IBlockPrimitive)items.front();
                IBlockPrimitive last = (IBlockPrimitive)items.back();
                IReferenceFigureUV firstFigure = first.PrimaryReferenceFigure;
                IReferenceFigureUV lastFigure = last.PrimaryReferenceFigure;

                HashMap targetedMap =
                    getTargetedConstraintsMap(TYPE_PERPENDICULAR);
                if (targetedMap.isEmpty())
                {
                    return result;
                }

                // Once a perpendicular constraint exists, the default is Some. All needs exactly
                // two figures linked together, or a single figure that is in the constraint.
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                // Si tengo mas de uno inspecciono los constraints seleccionados
                if ((items.size() == 2) &&
                    constraintMatches(CONSTRAINT_PERPENDICULAR, targetedMap,
                        firstFigure, lastFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                else if (items.size() == 1 &&
                    constraintMatches(CONSTRAINT_PERPENDICULAR, targetedMap,
                        firstFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }
                return result;
            }
        }

        private int SymmetricStatus
        {
            get
            {
                int result = NO_SUCH_CONSTRAINT;
                HashMap targetedMap =
                    getTargetedConstraintsMap(TYPE_SYMMETRY);
                if (targetedMap.isEmpty())
                {
                    return result;
                }
                Sequence items = getFigures();
                int size = items.size();
                IBlockPrimitive first = items.front() is IBlockPrimitive
                    ? (IBlockPrimitive)items.front()
                    : null;
                IBlockPrimitive second = size > 1
                    ? (items.at(1) is IBlockPrimitive
                        ? (IBlockPrimitive)items.at(1)
                        : null)
                    : null;
                IBlockPrimitive third = size > 2
                    ? (items.back() is IBlockPrimitive
                        ? (IBlockPrimitive)items.back()
                        : null)
                    : null;
                // With three primitives, the first one that is a line is taken as the axis and the
                // other two as source and target.
                if (size == 3)
                {
                    if (first != null && second != null && third != null)
                    {
                        if (first is IBlockPrimitive &&
                            ((IBlockComponent)first).Figure is LineUV)
                        {
                            result = getSymmetryConstraintStatus(targetedMap,
                                first, second, third);
                        }
                        else if (second is IBlockPrimitive &&
                                 ((IBlockComponent)second).Figure is LineUV)
                        {
                            result = getSymmetryConstraintStatus(targetedMap,
                                second, first, third);
                        }
                        else if (third is IBlockPrimitive &&
                                 ((IBlockComponent)third).Figure is LineUV)
                        {
                            result = getSymmetryConstraintStatus(targetedMap,
                                third, first, second);
                        }

                    }
                    else
                    {
                        // If any of the three is a bare reference figure, symmetry is checked
                        // point by point through getSymmetryPointConstraintStatus.
                        result = getSymmetryPointConstraintStatus(
                        items, targetedMap);
                    }
                }
                else
                {
                    // With any other count, each figure that is in a symmetry constraint sets
                    // Some. This branch never reports All.
                    for (ForwardIterator i = items.start(); !i.atEnd(); i.advance())
                    {
                        object item = i.get();
                        IBlockPrimitive primitive = item is IBlockPrimitive
                            ? (IBlockPrimitive)item
                            : null;
                        IReferenceFigureUV referenceFigure = primitive == null
                            ? (IReferenceFigureUV)item
                            : null;
                        if (primitive != null &&
                            NOT_ALL_HAVE_SUCH_CONSTRAINT ==
                            getSymmetryConstraintStatus(targetedMap, primitive))
                        {
                            result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                        }
                        else if (referenceFigure != null
                                 && symmetryMatches(targetedMap,
                                    referenceFigure))
                        {
                            result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                        }
                    }

                }
                return result;
            }
        }

        private IReferenceAxisUV SystemHorizontal
        {
            get
            {
                // The axis is fetched from the session once and then cached for the life of this
                // object.
                if (horizontalAxis == null)
                {
                    horizontalAxis = session.SystemHorizontalReferenceAxis;
                }
                return horizontalAxis;
            }
        }

        private IReferenceAxisUV SystemVertical
        {
            get
            {
                if (verticalAxis == null)
                {
                    verticalAxis = session.SystemVerticalReferenceAxis;
                }
                return verticalAxis;
            }
        }

        private int TangentStatus
        {
            get
            {
                int result = NO_SUCH_CONSTRAINT;
                Sequence figures = getFigures();
                IBlockPrimitive first = (IBlockPrimitive)figures.front();
                IBlockPrimitive last = (IBlockPrimitive)figures.back();
                IReferenceFigureUV firstFigure = first.PrimaryReferenceFigure;
                IReferenceFigureUV lastFigure = last.PrimaryReferenceFigure;
                HashMap targetedMap =
                    getTargetedConstraintsMap(TYPE_TANGENT);
                if (targetedMap.isEmpty())
                {
                    return result;
                }
                // Only the first and last figures are checked. Any figures between them do not
                // change the answer.
                result = NOT_ALL_HAVE_SUCH_CONSTRAINT;
                if (constraintMatches(
                        CONSTRAINT_TANGENT, targetedMap,
                        firstFigure, lastFigure))
                {
                    result = ALL_HAVE_SUCH_CONSTRAINT;
                }

                return result;
            }
        }

        private bool intersectionMatches(HashMap targetedContainer,
                                 IReferenceFigureUV figure1,
                                 IReferenceFigureUV figure2,
                                 IReferenceFigureUV figure3)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintIntersectionUV constraint = (IConstraintIntersectionUV)i.Current;
                    // A constraint counts if it links either the first and second or the second
                    // and third figures.
                    if (constraint.matches(figure1, figure2)
                        || constraint.matches(figure2, figure3))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An empty list counts as all lines. Items that are neither points nor block primitives do
        /// not make the answer false.
        /// </summary>
        private bool isAllOfLines(Sequence items)
        {
            System.Collections.IEnumerator i;
            for (i = items.elements(); i.MoveNext(); )
            {
                object item = i.Current;
                if (item is IReferencePointUV)
                {
                    return false;
                }
                else if (item is IBlockPrimitive &&
                         !(((IBlockComponent)((IBlockPrimitive)item)).Figure is LineUV))
                {
                    return false;
                }

            }
            return true;
        }

        private bool midlineMatches(HashMap targetedContainer,
                                       IReferenceFigureUV refFigure)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintMidPointUV constraint = (IConstraintMidPointUV)i.Current;
                    if (constraint.matches(refFigure))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool midlineMatches(HashMap targetedContainer,
                                       IReferenceFigureUV figure1,
                                       IReferenceFigureUV figure2,
                                       IReferenceFigureUV figure3)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintMidPointUV constraint = (IConstraintMidPointUV)i.Current;
                    if (constraint.matches(figure1, figure2, figure3))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool parallelMatches(HashMap targetedContainer, IReferenceFigureUV figure1, IReferenceFigureUV figure2)
        {
            IReferenceAxisUV hAxis = SystemHorizontal;
            IReferenceAxisUV vAxis = SystemVertical;

            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    // Parallel constraints that involve either system axis are skipped, because
                    // those stand for horizontal or vertical rather than parallel.
                    if (constraint.Type == CONSTRAINT_PARALLEL &&
                        !constraint.matches(hAxis) && !constraint.matches(vAxis)
                        && constraint.matches(figure1, figure2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool parallelMatches(HashMap targetedContainer,
                                     IReferenceFigureUV refFigure)
        {
            IReferenceAxisUV hAxis = SystemHorizontal;
            IReferenceAxisUV vAxis = SystemVertical;

            // Same axis exclusion as the two-figure form, applied to a single figure.
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintUV constraint = (IConstraintUV)i.Current;
                    if (constraint.Type == CONSTRAINT_PARALLEL &&
                        !constraint.matches(hAxis) && !constraint.matches(vAxis) &&
                        constraint.matches(refFigure))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool symmetricCircleMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            CircleUV circle = (CircleUV)primitive.Figure;
            IReferenceFigureUV centerFigure = primitive.getReferencePoint(circle.Centroid);
            IReferenceFigureUV referenceFigure = primitive.PrimaryReferenceFigure;

            bool centerMatches = symmetryMatches(symmetryMap, centerFigure);
            bool referenceMatches = symmetryMatches(symmetryMap, referenceFigure);

            return centerMatches && referenceMatches;
        }

        private bool symmetricCircleMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            FigureUV primitive = source.Figure;
            FigureUV secondary = target.Figure;
            IReferenceFigureUV srcCenterFigure = source.getReferencePoint(primitive.Centroid);
            IReferenceFigureUV tgtCenterFigure = target.getReferencePoint(secondary.Centroid);
            IReferenceFigureUV srcReferenceFigure = source.PrimaryReferenceFigure;
            IReferenceFigureUV tgtReferenceFigure = target.PrimaryReferenceFigure;
            IReferenceFigureUV axisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            bool centerMatches = symmetryMatches(symmetryMap,
                                                    srcCenterFigure,
                                                    tgtCenterFigure,
                                                    axisReferenceFigure);
            bool referenceMatches = symmetryMatches(symmetryMap,
                                                       srcReferenceFigure,
                                                       tgtReferenceFigure,
                                                       axisReferenceFigure);

            return centerMatches && referenceMatches;
        }

        private bool symmetricCircularArcMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            CircularArcUV figure = (CircularArcUV)primitive.Figure;
            IReferenceFigureUV referenceFigure = primitive.PrimaryReferenceFigure;
            IReferenceFigureUV startFigure
                                      = primitive.getReferencePoint(figure.Start);
            IReferenceFigureUV endFigure
                                      = primitive.getReferencePoint(figure.End);

            bool startMatches = symmetryMatches(symmetryMap, startFigure);
            bool endMatches = symmetryMatches(symmetryMap, endFigure);
            bool referenceMatches = symmetryMatches(symmetryMap, referenceFigure);

            return startMatches && endMatches && referenceMatches;
        }

        private bool symmetricCircularArcMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            CircularArcUV primitive = (CircularArcUV)source.Figure;
            CircularArcUV secondary = (CircularArcUV)target.Figure;
            IReferenceFigureUV srcReferenceFigure = source.PrimaryReferenceFigure;
            IReferenceFigureUV tgtReferenceFigure = target.PrimaryReferenceFigure;
            IReferenceFigureUV srcStartFigure = source.getReferencePoint(primitive.Start);
            IReferenceFigureUV tgtStartFigure = target.getReferencePoint(secondary.Start);
            IReferenceFigureUV srcEndFigure = source.getReferencePoint(primitive.End);
            IReferenceFigureUV tgtEndFigure = target.getReferencePoint(secondary.End);
            IReferenceFigureUV primitiveAxisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            bool startMatches = symmetryMatches(symmetryMap,
                                                   srcStartFigure,
                                                   tgtStartFigure,
                                                   primitiveAxisReferenceFigure);
            bool endMatches = symmetryMatches(symmetryMap,
                                                 srcEndFigure,
                                                 tgtEndFigure,
                                                 primitiveAxisReferenceFigure);
            bool referenceMatches = symmetryMatches(symmetryMap,
                                                       srcReferenceFigure,
                                                       tgtReferenceFigure,
                                                       primitiveAxisReferenceFigure);

            return startMatches && endMatches && referenceMatches;
        }

        private bool symmetricEllipseMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            EllipseUV ellipse = (EllipseUV)primitive.Figure;
            IReferenceFigureUV centerFigure = primitive.getReferencePoint(ellipse.Centroid);
            IReferenceFigureUV referenceFigure = primitive.PrimaryReferenceFigure;

            bool centerMatches = symmetryMatches(symmetryMap, centerFigure);
            bool referenceMatches = symmetryMatches(symmetryMap, referenceFigure);

            return centerMatches && referenceMatches;
        }

        private bool symmetricEllipseMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            FigureUV primitive = source.Figure;
            FigureUV secondary = target.Figure;
            IReferenceFigureUV srcCenterFigure = source.getReferencePoint(primitive.Centroid);
            IReferenceFigureUV tgtCenterFigure = target.getReferencePoint(secondary.Centroid);
            IReferenceFigureUV srcReferenceFigure = source.PrimaryReferenceFigure;
            IReferenceFigureUV tgtReferenceFigure = target.PrimaryReferenceFigure;
            IReferenceFigureUV axisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            bool centerMatches = symmetryMatches(symmetryMap,
                                                    srcCenterFigure,
                                                    tgtCenterFigure,
                                                    axisReferenceFigure);
            bool referenceMatches = symmetryMatches(symmetryMap,
                                                       srcReferenceFigure,
                                                       tgtReferenceFigure,
                                                       axisReferenceFigure);

            return centerMatches && referenceMatches;
        }

        private bool symmetricEllipticalArcMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            EllipticalArcUV figure = (EllipticalArcUV)primitive.Figure;
            IReferenceFigureUV referenceFigure = primitive.PrimaryReferenceFigure;
            IReferenceFigureUV startFigure
                                      = primitive.getReferencePoint(figure.Start);
            IReferenceFigureUV endFigure
                                      = primitive.getReferencePoint(figure.End);

            bool startMatches = symmetryMatches(symmetryMap, startFigure);
            bool endMatches = symmetryMatches(symmetryMap, endFigure);
            bool referenceMatches = symmetryMatches(symmetryMap, referenceFigure);

            return startMatches && endMatches && referenceMatches;
        }

        private bool symmetricEllipticalArcMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            EllipticalArcUV primitive = (EllipticalArcUV)source.Figure;
            EllipticalArcUV secondary = (EllipticalArcUV)target.Figure;
            IReferenceFigureUV srcReferenceFigure = source.PrimaryReferenceFigure;
            IReferenceFigureUV tgtReferenceFigure = target.PrimaryReferenceFigure;
            IReferenceFigureUV srcStartFigure = source.getReferencePoint(primitive.Start);
            IReferenceFigureUV tgtStartFigure = target.getReferencePoint(secondary.Start);
            IReferenceFigureUV srcEndFigure = source.getReferencePoint(primitive.End);
            IReferenceFigureUV tgtEndFigure = target.getReferencePoint(secondary.End);
            IReferenceFigureUV primitiveAxisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            bool startMatches = symmetryMatches(symmetryMap,
                                                   srcStartFigure,
                                                   tgtStartFigure,
                                                   primitiveAxisReferenceFigure);
            bool endMatches = symmetryMatches(symmetryMap,
                                                 srcEndFigure,
                                                 tgtEndFigure,
                                                 primitiveAxisReferenceFigure);
            bool referenceMatches = symmetryMatches(symmetryMap,
                                                       srcReferenceFigure,
                                                       tgtReferenceFigure,
                                                       primitiveAxisReferenceFigure);

            return startMatches && endMatches && referenceMatches;
        }

        private bool symmetricLineMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            LineUV line = (LineUV)primitive.Figure;
            IReferenceFigureUV referenceFigure = primitive.PrimaryReferenceFigure;
            IReferenceFigureUV startFigure
                                      = primitive.getReferencePoint(line.Start);
            IReferenceFigureUV endFigure
                                      = primitive.getReferencePoint(line.End);

            bool referenceMatches = symmetryMatches(symmetryMap, referenceFigure);
            // A line counts if its own reference figure is in a symmetry constraint. Failing that,
            // both endpoints must be.
            if (referenceMatches == false)
            {
                bool startMatches = symmetryMatches(symmetryMap, startFigure);
                bool endMatches = symmetryMatches(symmetryMap, endFigure);
                return startMatches && endMatches;
            }
            return true;
        }

        private bool symmetricLineMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            IReferenceFigureUV targetFirst = null;
            IReferenceFigureUV targetLast = null;

            LineUV srcLine = (LineUV)source.Figure;
            LineUV tgtLine = (LineUV)target.Figure;
            IReferenceFigureUV srcStartFigure
                                      = source.getReferencePoint(srcLine.Start);
            IReferenceFigureUV srcEndFigure
                                      = source.getReferencePoint(srcLine.End);
            IReferenceFigureUV axisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            // A positive dot product means the two lines run the same way, so start is paired with
            // start and end with end. Otherwise the target's ends are swapped. Example: source
            // direction (1,0) and target direction (-1,0) give a dot product of -1, so the source
            // start is checked against the target end.
            if (((LineUV)srcLine).asAxis().direction.dotProduct(((LineUV)tgtLine).asAxis().direction) > 0)
            {
                targetFirst = target.getReferencePoint(tgtLine.Start);
                targetLast = target.getReferencePoint(tgtLine.End);
            }
            else
            {
                targetLast = target.getReferencePoint(tgtLine.Start);
                targetFirst = target.getReferencePoint(tgtLine.End);
            }


            bool startMatches = symmetryMatches(symmetryMap,
                                                   srcStartFigure,
                                                   targetFirst,
                                                   axisReferenceFigure);
            bool endMatches = symmetryMatches(symmetryMap,
                                                srcEndFigure,
                                                targetLast,
                                                axisReferenceFigure);

            return startMatches && endMatches;
        }

        private bool symmetryMatches(HashMap targetedContainer,
                                       IReferenceFigureUV referenceFigure)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintSymmetryUV constraint = (IConstraintSymmetryUV)i.Current;
                    // The type is checked again even though the map has already been filtered to
                    // symmetry constraints.
                    if (constraint.Type == CONSTRAINT_SYMMETRY &&
                        constraint.matches(referenceFigure))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool symmetryMatches(HashMap targetedContainer,
                                       IReferenceFigureUV figure1,
                                       IReferenceFigureUV figure2,
                                       IReferenceFigureUV figure3)
        {
            for (System.Collections.IEnumerator keys = targetedContainer.keys(); keys.MoveNext(); )
            {
                object key = keys.Current;
                for (System.Collections.IEnumerator i = ((Sequence)targetedContainer.get(key)).elements(); i.MoveNext(); )
                {
                    IConstraintSymmetryUV constraint = (IConstraintSymmetryUV)i.Current;
                    if (constraint.Type == CONSTRAINT_SYMMETRY &&
                        constraint.matches(figure1, figure2, figure3))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool symmetricSplineMatches(HashMap symmetryMap, IBlockPrimitive primitive)
        {
            SplineUV spline = (SplineUV)primitive.Figure;

            // The count comes from MeshPoints but the points are read from the point holders, so
            // the two must have the same length. Holders without a point are skipped.
            for (int i = 0; i < spline.MeshPoints.size(); i++)
            {
                IReferenceFigureUV figure = null;
                PointUV point = ((OwnedPointHolderUV)spline.getPointHolders().at(i)).getPoint();

                if (point != null)
                {
                    figure = primitive.getReferencePoint(point);

                    if (figure != null &&
                        !symmetryMatches(symmetryMap, figure))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool symmetricSplineMatches(HashMap symmetryMap, IBlockPrimitive primitiveAxis, IBlockPrimitive source, IBlockPrimitive target)
        {
            SplineUV primitive = (SplineUV)source.Figure;
            SplineUV secondary = (SplineUV)target.Figure;
            IReferenceFigureUV axisReferenceFigure = primitiveAxis.PrimaryReferenceFigure;

            // Mesh points are paired by index and counted from the source. Pairs where either
            // point cannot be resolved are skipped, not failed.
            for (int index = 0; index < primitive.MeshPoints.size(); index++)
            {
                IReferenceFigureUV srcFigure = null;
                IReferenceFigureUV tgtFigure = null;

                PointUV first = ((OwnedPointHolderUV)primitive.getPointHolders().at(index)).getPoint();
                PointUV second = ((OwnedPointHolderUV)secondary.getPointHolders().at(index)).getPoint();

                if (first != null)
                {
                    srcFigure = source.getReferencePoint(first);
                }
                if (second != null)
                {
                    tgtFigure = target.getReferencePoint(second);
                }
                if (srcFigure != null && tgtFigure != null &&
                    !symmetryMatches(symmetryMap, srcFigure, tgtFigure, axisReferenceFigure))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
