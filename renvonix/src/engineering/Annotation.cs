/*
 * Holds the state and behaviour that all drawing annotations share, while subclasses supply the
 * figure: an anchor point, a sequence of Leader objects, a rotation angle, a visibility flag and
 * annotation options that can be overridden one property at a time. Option reads go through
 * getAnnotationOptions(flag), which returns a lazily cloned override copy only when the matching
 * bit is set in overrideFlags, so setters such as setFont first set the bit and then write into
 * that copy. Moving the anchor through setAnchorPoint re-seats leader start points via
 * updateLeaderPoint, and applyTransform moves the leaders before it moves the anchor. Most setters
 * for options, rotation and anchoring call resetCachedData, and newScale rebuilds the screen-space
 * figure that getTransformedFigure returns.
 */
namespace com.renvonix.engineering;

using System;
using System.Collections.Generic;

using com.renvonix.executive.locale;

using com.renvonix.geometry;
using com.renvonix.utils;

using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using ForwardIterator = com.objectspace.jgl.ForwardIterator;
using Pair = com.objectspace.jgl.Pair;
using ArrayList = System.Collections.ArrayList;

/// <summary>
/// Abstract class for Annotations
/// </summary>
[Serializable]
public abstract class Annotation : AbstractAnnotation, IAssociativeEntity, ICloneable
{
    /// <summary>
    /// Clone calls this with an empty roots sequence and a copy of the anchor point, and falls back
    /// to MemberwiseClone when it returns null.
    /// </summary>
    public abstract Annotation copyTransform(Sequence roots, PointXYZ shoulder);

    /// <summary>
    /// The figure that getVisibleAnnotationFigure hands out while the annotation is visible;
    /// newScale copies it to build the screen figure.
    /// </summary>
    protected internal abstract FigureUV AnnotationFigure {get;}
    /**
     * If user wants smart anchors; anchorPoint is one of the multiple attachment points controlled by this var
     */
    private bool smartAnchorInternal;
    /// <summary>
    /// Starts as an empty Array, and the Leaders setter turns null into an empty Array, but the
    /// full-arg constructor stores its argument unchanged, so readers such as hasMultipleLeaders,
    /// resetLeader and leadersCopyTransform check for null.
    /// </summary>
    private Sequence leaders = new Array();
    /// <summary>
    /// Stays -1 until setAttachmentPointIndex stores a choice; in this class it is only read back
    /// by getAttachmentPointIndex.
    /// </summary>
    private int currentAttachmentOption = -1;
    /// <summary>
    /// Used by Extents and getExtents to rotate the text extent about the anchor point.
    /// </summary>
    private AngleUV rotationAngle = AngleUV.ZERO;
    /// <summary>
    /// When false, Leaders returns an empty Array, TextObjects returns null and
    /// getVisibleAnnotationFigure returns null, so a hidden annotation contributes no leaders, text
    /// or figure.
    /// </summary>
    private bool isVisibleInternal = true;
    /// <summary>
    /// Maps each side ID to the matching edge of the annotation's extent in drawing coordinates;
    /// updateConstituentFiguresMap fills it and the associative lookups read from it.
    /// </summary>
    [NonSerialized]
    private Dictionary<AssociativeSubFigureID, LineUV> constituentFiguresMap = new Dictionary<AssociativeSubFigureID, LineUV>();
    /// <summary>
    /// Changed only through the DecimalSeparator setter, which resets cached data only when the
    /// value actually differs.
    /// </summary>
    private int decimalSeparator = 1;
    /// <summary>
    /// Bit set of OVERRIDE_* values; setOverrideFlags only ORs bits in, and nothing in this class
    /// clears them, so an override stays in force once made.
    /// </summary>
    private int overrideFlags;
    /// <summary>
    /// Created on the first read of OverrideAnnotationOptions as a clone of the default options.
    /// </summary>
    private AnnotationOptions overrideAnnotationOptions;
    private EntityHeaderProperties headerProperties;
    private bool isForDragging;
    /// <summary>
    /// restoreCachedHeaderProperties moves this back into HeaderProperties and then clears it.
    /// </summary>
    private EntityHeaderProperties cachedHeaderProperties;
    /// <summary>
    /// Leaders may exist while this is false; Extents, LeadersRoots, bentLeader and isDesignLeader
    /// then ignore them.
    /// </summary>
    private bool hasLeaderInternal;
    [NonSerialized]
    private AnnotationOptions defaultAnnotationOptions;
    [NonSerialized]
    private FigureUV transformedFigure;
    [NonSerialized]
    private int status;

    /**
     * Annotation Constructor for Annotation...
     */
    public Annotation(AnnotationOptions defaultAnnotationOptions, EntityHeaderProperties headerProperties)
    {
        this.headerProperties = headerProperties;
        this.defaultAnnotationOptions = defaultAnnotationOptions;
    }

    /**
     * Full-arg Constructor
     */
    public Annotation(AnnotationOptions defaultAnnotationOptions, IPointProducerXYZ anchorPoint, Sequence leaders, EntityHeaderProperties headerProperties)
    {
        // setAnchorPoint runs while leaders is still the empty initial Array, so its leader update
        // does nothing and the leaders passed in keep their own start points.
        setAnchorPoint(anchorPoint);
        // Assigned directly rather than through the Leaders setter, so null is not replaced and
        // leader start points are not normalised.
        this.leaders = leaders;
        this.headerProperties = headerProperties;
        // Going through the setter runs resetCachedData, which the two-argument constructor does
        // not do.
        DefaultAnnotationOptions = defaultAnnotationOptions;
    }

    /// <summary>
    /// Returns the raw field whatever the visibility, unlike Leaders, which hides leaders when the
    /// annotation is invisible.
    /// </summary>
    public virtual Sequence AllLeaders
    {
        get
        {
            return leaders;
        }
    }

    /**
     * Returns the Annotation Options associated with this Annotation.
     */
    protected internal virtual AnnotationOptions AnnotationOptionsInternal
    {
        get
        {
            return defaultAnnotationOptions;
        }
    }

    /// <summary>
    /// 'In paper space' attachment point for annotations
    /// </summary>
    public virtual PointUV AttachmentPoint
    {
        // updateLeaderPoint treats a null attachment point as a zero offset from the anchor.
        get
        {
            return null;
        }
    }

    public virtual Sequence ChildAnnotations
    {
        get
        {
            return null;
        }
    }

    public virtual int DecimalSeparator
    {
        get
        {
            return decimalSeparator;
        }
        set
        {
            // Guarding on change avoids a cache reset when the same separator is written again.
            if (decimalSeparator != value)
            {
                decimalSeparator = value;
                resetCachedData();
            }
        }
    }

    /// <summary>
    /// Extents rotated and transformed to anchorPoint (paperspace)
    /// </summary>
    public virtual ExtentUV Extents
    {
        get
        {
            // Starts from the leaderless extent, shifts it to the anchor and rotates it about the
            // anchor. With zero rotation, an extent (0,0)-(10,4) at anchor (5,5) becomes
            // (5,5)-(15,9).
            ExtentUV rslt = ExtentsInMillimetersWithoutLeader;
            PointUV ap = getAnchorPoint().getPoint().get2DPoint();
            PointUV origin = ap;
            AngleUV ra = getRotationAngle();

            // origin is the anchor itself, so the rotation pivots about the point the extent was
            // shifted to.
            rslt = TransformUV.newRotationAboutPoint(ra,origin).transform(rslt.offset(ap));
            Array pts = new Array();
            if (hasLeader()) {
                //  For now, just return the extent of the leaders in addition to the base
                // annotation.
                ForwardIterator i = Leaders.start();
                // Leaders is empty while the annotation is hidden, so no leader points are added
                // then.
                while (!i.atEnd()) {
                    Leader tempLeader = (Leader) i.nextElement();
                    pts.add(tempLeader.FromPoint.getPoint().get2DPoint());
                    pts.add(tempLeader.ToPoint.getPoint().get2DPoint());
                }
            }
            // Continuing the example, a leader from (5,5) to (20,2) widens (5,5)-(15,9) to
            // (5,2)-(20,9).
            return rslt.union(ExtentUV.fromPoints(pts));
        }
    }

    public virtual EntityHeaderProperties HeaderProperties
    {
        get
        {
            return headerProperties;
        }
        set 
        {
            this.headerProperties = value;
        }
    }

    public virtual EntityHeaderProperties CachedHeaderProperties
    {
        get { return cachedHeaderProperties; }
        set { cachedHeaderProperties = value; }
    }

    public string ImageID
    {
        get
        {
            // PropertyDetails is a (type, image id) pair whose second element is cast to string;
            // the base PropertyDetails returns null, so ImageID is null unless a subclass supplies
            // the pair.
            Pair details = PropertyDetails;
            if (details == null)
            {
                return null;
            }
            return (string) details.second;
        }
    }

    public virtual bool IsForDragging
    {
        get
        {
            return isForDragging;
        }
        set 
        {
            isForDragging = value;
        }
    }

    /**
     * Get the leader lines for this annotation. Leaders originate at the anchorPoint
     */
    public virtual Sequence Leaders
    {
        get
        {
            // A fresh empty Array is returned when hidden or null, so adding to that result does
            // not change the annotation.
            if (leaders != null && isVisibleInternal)
            {
                return leaders;
            }
            return new Array();
        }
        set
        {
            // A null value is replaced by an empty Array so the loop below and later readers can
            // iterate without a null check.
            if (value != null)
            {
                this.leaders = value;
            }
            else
            {
                this.leaders = new Array();
            }

            // update fromPoint with current anchorPoint
            ForwardIterator i = leaders.start();
            while (!i.atEnd())
            {
                Leader l = (Leader)i.nextElement();
                // Only leaders whose start is missing or equal to PointXYZ(1,1,1) are moved to the
                // anchor; other start points are kept.
                if (l.FromPoint == null || l.FromPoint.getPoint().Equals(new PointXYZ(1,1,1)))
                {
                    l.FromPoint = getAnchorPoint();
                }
            }
        }
    }

    /**
     * Get the leader lines for this annotation. to points are annotation points for leader lock
     */
    public virtual Sequence LeadersRoots
    {
        get
        {
            Sequence roots = new Array();
            // Empty when the leader flag is off or the annotation is hidden; otherwise one holder
            // per leader, built from each end point's copy(), in leader order, matching the index
            // pairing that leadersCopyTransform expects.
            if (hasLeader())
            {
                foreach(Leader l in Leaders)
                {
                    roots.add(new PointHolderXYZ(l.ToPoint.getPoint().copy()));
                }
            }
            return roots;
        }
    }
    /// <summary>
    /// Leader figure, includes shoulder overridden
    /// </summary>
    public virtual CompositeFigureUV getOverriddenLeaderFigure(bool ignoreVisibility)
    {
        CompositeFigureUV leaderFigure = null;
        // The base OverriddenLeaderFigure returns null, so this yields a figure only for
        // subclasses that override it and only while visible, unless ignoreVisibility is true.
        if (ignoreVisibility || Visible)
        {
            leaderFigure = OverriddenLeaderFigure;
        }
        return leaderFigure;
    }

    public virtual CompositeFigureUV OverriddenLeaderFigureForDWGExport
    {
        get
        {
            return OverriddenLeaderFigure;
        }
    }

    /**
     * Gets the leader figure, includes shoulder.
     */
    public virtual CompositeFigureUV OverriddenLeaderFigure
    {
        get
        {
            return null;
        }
    }

    public virtual Sequence OverriddenLeaders
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// OverrideAnnotationOptions for this annotation
    /// </summary>
    public virtual AnnotationOptions OverrideAnnotationOptions
    {
        get
        {
            // Once created, the copy is kept even if DefaultAnnotationOptions is replaced later,
            // so overridden values persist; the result is null only while no defaults have been
            // set.
            if (overrideAnnotationOptions == null
                && defaultAnnotationOptions != null)
            {
                overrideAnnotationOptions = (AnnotationOptions)defaultAnnotationOptions.Clone();
            }
            return overrideAnnotationOptions;
        }
    }

    /// <summary>
    /// All Possible AttachmentPoints, for UI only. Default no attachment point.
    /// </summary>
    public virtual string[] PossibleAttachmentPoints
    {
        get
        {
            return null;
        }
    }

    /**
     * Returns a pair (entity type, image id)
     */
    public virtual Pair PropertyDetails
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// The 'temporal' validity status of this annotation. for IVAs, used to check if the anchor lands on a constituent line
    /// </summary>
    public virtual int Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }

    /// <summary>
    /// Text elements
    /// </summary>
    public override Sequence TextObjects
    {
        get
        {
            // Hidden annotations return null rather than an empty sequence, so callers must test
            // for null.
            if (!Visible)
            {
                return null;
            }

            // Use the text contents from AbstractAnnotation.
            return base.TextObjects;
        }
    }

    public virtual Sequence SimplifiedTextObjects
    {
        get
        {
            return new Array();
        }
    }

    public virtual bool TextObjectsAlwaysEmpty
    {
        get
        {
            return false;
        }
    }

    /**
     * Return true to ask renderer to not bend leader for this particular Annotation.
     */
    public virtual bool LeaderToTheRight
    {
        get
        {
            return false;
        }
    }

    public virtual bool LeaderToTheCenter
    {
        get
        {
            return false;
        }
    }

    public virtual bool Visible
    {
        set
        {
            // A plain flag with no cache reset; callers that need a fresh figure call newScale or
            // setTransformedFigure afterwards.
            isVisibleInternal = value;
        }
        get
        {
            return isVisibleInternal;
        }
    }


    /// <summary>
    /// Set individual AnnotationOptions
    /// </summary>
    /// Set AnnotationOptions that apply to all Annotations contained in this
    /// AnnotationHolder. Will replace any existing AnnotationOptions values
    /// with the newly supplied values.
    public virtual AnnotationOptions DefaultAnnotationOptions
    {
        set
        {
            // Replaces the defaults but leaves any existing override copy and overrideFlags
            // untouched.
            this.defaultAnnotationOptions = value;
            resetCachedData();
        }
    }


    public virtual bool BentLeader
    {
        set
        {
            // bentLeader() is false whenever hasLeader is false. With the leader flag off, setting
            // true therefore sets bit 4 and stores true in the override copy, but bentLeader()
            // keeps returning false until the leader flag is turned on.
            if (bentLeader() != value)
            {
                setOverrideFlags(OVERRIDE_BENT_LEADER);
                OverrideAnnotationOptions.annotationBentLeader = value;
            }
        }
    }

    public virtual bool HasLeader
    {
        set
        {
            // Acts on both transitions; in either direction the first leader receives the anchor
            // as its end point if it has none.
            if (hasLeaderInternal != value)
            {
                hasLeaderInternal = value;
                // Uses the raw field, so this also applies while the annotation is hidden.
                if (!leaders.isEmpty())
                {
                    Leader l = (Leader) leaders.front();
                    if (l.ToPoint == null)
                    {
                        l.ToPoint = getAnchorPoint();
                    }
                }
            }
        }
    }

    public virtual PointUV Root
    {
        // Ignores the value in this class.
        set
        {
        }
    }

    /// <summary>
    /// set/get smart anchor for custom anchor points; does nothing if not applicable, for ex: hole-caallout
    /// </summary>
    public virtual bool SmartAnchor
    {
        set
        {
            // Changes which attachment point getAttachmentPoint(Leader) picks, so cached data is
            // reset.
            this.smartAnchorInternal = value;
            resetCachedData();
        }
    }

    /**
     * Gets the figure corresponding to this Annotation. This will be the real
     * Annotation Figure or null if the annotation is not displayed.
     */
    public override FigureUV getVisibleAnnotationFigure()
    {
        if (!isVisibleInternal)
        {
            return null;
        }
        return this.AnnotationFigure;
    }

    /// <summary>
    /// Adds a leader
    /// </summary>
    public virtual void addLeader(Leader leader)
    {
        // Appends to the raw field without setting the leader's start point or turning on the
        // leader flag.
        leaders.add(leader);
    }

    /**
     * Transform the Annotation using the provided Transform.
     * @param t Transform to apply.
     */
    public virtual void applyTransform(TransformUV transform)
    {
        applyTransform(transform, false);
    }

    public virtual void applyTransform(TransformUV transform, bool transformOnlyShoulderEnd)
    {
        // Leaders is empty while hidden, so a hidden annotation moves only its anchor.
        if (Leaders.size() > 0)
        {
            for (int i = 0; i < Leaders.size(); i++)
            {
                Leader tmpLeader = (Leader)Leaders.at(i);

             // The start point is transformed in 2D; z is dropped and asXYZ rebuilds the point
             // from u and v.
             PointXYZ tmpPoint = tmpLeader.FromPoint.getPoint();
             PointUV d3Point = new PointUV(tmpPoint.x, tmpPoint.y);
             PointUV transformedPt = transform.transform(d3Point);
             tmpLeader.FromPoint = new PointHolderXYZ(transformedPt.asXYZ());

             // When true, only the start (shoulder) side moves and the leader ends stay where they
             // are.
             if (!transformOnlyShoulderEnd)
             {
                IPointProducerXYZ end = tmpLeader.ToPoint;

                // update actual point that is transformed
                if (end is IPointHolderXYZ)
                {
                    // transform actual point
                    ((IPointHolderXYZ)end).applyTransformToHolder(transform.asXYZ());
                }
                else
                {
                    // convert this producer into a holder
                    PointUV toPtUV = tmpLeader.ToPoint.getPoint().get2DPoint();
                    // A producer cannot be moved directly, so its current position is transformed
                    // and fixed in a new PointHolderXYZ, which detaches the end from whatever
                    // produced it.
                    PointUV transformedToPt = transform.transform(toPtUV);
                    tmpLeader.ToPoint = new PointHolderXYZ(transformedToPt.asXYZ());
                }
             }
            }
        }

        // The anchor moves last. setAnchorPoint then overwrites every leader start via
        // updateLeaderPoint, unless updateLeaderWithAnchorPt returns false, in which case the
        // starts transformed above are the ones that remain.
        PointUV anchorPointUV = getAnchorPoint().getPoint().get2DPoint();
        setAnchorPoint(new PointHolderXYZ(transform.transform(anchorPointUV).asXYZ()));

    }

    /**
     * Was the current leader bent? only used for Hole callout leaders
     */
    public virtual bool bentLeader()
    {
        // Requires the leader flag; the bent value comes from the override copy only when bit 4 is
        // set, otherwise from the defaults.
        return hasLeader() && getAnnotationOptions(OVERRIDE_BENT_LEADER).annotationBentLeader;
    }

    public bool canAssociateToAnnotationOrDimension()
    {
        // Only these three annotation types report that they can associate.
        if (this is DatumAnnotation || this is DatumTargetAnnotation || this is GDTAnnotation)
        {
            return true;
        }
        return false;
    }

    public override object Clone()
    {
        try
        {

            // Empty roots make leadersCopyTransform return no leaders, so any copy built through
            // it starts leaderless, and the leaders are cloned separately below.
            Annotation anno = copyTransform(new Array(), getAnchorPoint().getPoint().copy());

            if (anno == null)
            {
                // MemberwiseClone shares every reference, including the leaders sequence, which
                // the next lines replace with clones.
                anno = (Annotation) MemberwiseClone();
            }

            Sequence newLeaders = new Array();
            foreach (Leader l in leaders)
            {
                    newLeaders.add(l.Clone());
            }
            // Assigned through the setter, so cloned leaders with a null or (1,1,1) start are
            // attached to the copy's anchor.
            anno.Leaders = newLeaders;
            return anno;

        }
        catch (Exception e)
        {
            // Any exception is reported and Clone then returns null.
            ApplicationContext.Singleton.ProblemReporter.report(e);
        }
        return null;
    }

    /// <summary>
    /// Returns whether smart anchor is set or not for custom anchor points
    /// </summary>
    public virtual bool deriveSmartAnchorPoint()
    {
        return smartAnchorInternal;
    }

    /**
     * Gets the annotation options that apply to this Annotation. Since there
     * are overrides possible the values returned from here may not directly
     * come from the Annotation's AnnotationOptions.
     */
    public new virtual AnnotationOptions getAnnotationOptions()
    {
        // Asserts that defaults exist and falls back to a new AnnotationOptions if they do not;
        // this overload never consults the override copy, which getAnnotationOptions(int) does.
        ErrorHandling.assert(defaultAnnotationOptions != null, "AnnotationOptions not set for " + ToString());
        return defaultAnnotationOptions != null
            ? defaultAnnotationOptions
            : new AnnotationOptions();
    }

    public virtual ArrowHead getArrowHead()
    {
        // The override copy wins only when bit 1 is set and the copy exists; otherwise the
        // defaults supply the arrow head.
        return ((getOverrideFlags() & OVERRIDE_ARROW) == OVERRIDE_ARROW
            && OverrideAnnotationOptions != null
            ? OverrideAnnotationOptions
            : getAnnotationOptions()).annotationArrowHead;
    }

    public new virtual FigureUV getAssociativeFigure(AssociativeSubFigureID targetFigureID)
    {
        return DimensionUV.getConstituentLine(constituentFiguresMap, targetFigureID);
    }
    public new virtual PointUV getAssociativePoint(PointUV leaderTargetLocIndicatorUV, ref AssociativeSubFigureID targetFigureID, ref double targetParameter)
    {
        // Projects the indicator point onto the lines in the map, writes the chosen side and
        // parameter back through the ref arguments, then evaluates the point at that parameter on
        // that side.
        targetParameter = DimensionUV.getProjectedPtParameterOnFigure(leaderTargetLocIndicatorUV, constituentFiguresMap, ref targetFigureID);
        return DimensionUV.getPointOnConstituentLine(constituentFiguresMap, targetFigureID, targetParameter);
    }
    public new virtual PointUV getAssociativePoint(AssociativeSubFigureID targetFigureID, double targetParameter)
    {
        ExtentUV extents = ExtentsInMillimetersWithoutLeader;
        return DimensionUV.getPointOnConstituentLine(constituentFiguresMap, targetFigureID, targetParameter);
    }

    public virtual PointUV getAttachmentPoint(Leader leader)
    {
        PointUV rslt = null;
        // Without smart anchoring the fixed AttachmentPoint is used. Otherwise the side depends on
        // the leader: with the anchor at x=10 and the leader end at x=4 the leader is not to the
        // right, so the left attachment is asked for.
        if (!deriveSmartAnchorPoint())
        {
            rslt = AttachmentPoint;
        }
        else
        {
            rslt = getAttachmentPoint(!isLeaderToTheRight(leader));
        }
        return rslt;
    }

    public virtual int getAttachmentPointIndex()
    {
        return currentAttachmentOption;
    }

    public AssociativeSubFigureID getDefaultAssociativeSubFigureID()
    {
        return AssociativeSubFigureID.LEFT_SIDE;
    }

    public virtual ExtentUV getExtents()
    {
        // Same rotated extent as Extents, but without the union with the leader points.
        ExtentUV rslt = ExtentsInMillimetersWithoutLeader;
        PointUV ap = getAnchorPoint().getPoint().get2DPoint();

        PointUV origin = ap;
        AngleUV ra = getRotationAngle();

        return TransformUV.newRotationAboutPoint(ra, origin).transform(rslt.offset(ap));
    }

    public virtual FontDescription getFont()
    {
        // Follows the same rule as getArrowHead, using bit 2.
        return (getOverrideFlags() & OVERRIDE_FONT) == OVERRIDE_FONT
            && OverrideAnnotationOptions != null
            ? OverrideAnnotationOptions.annotationFont
            : getAnnotationOptions().annotationFont;
    }

    public virtual int getFontColor()
    {
        // Follows the same rule, using bit 8.
        return (getOverrideFlags() & OVERRIDE_FONT_COLOR) == OVERRIDE_FONT_COLOR
            && OverrideAnnotationOptions != null
            ? OverrideAnnotationOptions.annotationFontColor
            : getAnnotationOptions().annotationFontColor;
    }

    public virtual ExtentUV getHighlightExtents()
    {
        ExtentUV textExtents = ExtentsInMillimetersWithoutLeader;
        // Pads by 5% of the smaller side: a 20 by 4 extent gives min 4 and an expansion of 0.2.
        double padding = Math.Min(textExtents.Width, textExtents.Height);
        return textExtents.expand(padding * .05);
    }

    public virtual int getOverrideFlags()
    {
        return overrideFlags;
    }

    public override AngleUV getRotationAngle()
    {
        return rotationAngle;
    }

    public override double getScale()
    {
        // The scale reported for the annotation is the effective font's size in points, so a font
        // override changes the scale.
        return getFont().SizeInPoints;
    }

    /// <summary>
    /// Returns null by default.
    /// </summary>
    public virtual PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
    {
        return null;
    }

    public virtual PointXYZ getSmartPoint(PlaneXYZ annotationPlane, Leader leader)
    {
        // Right means the anchor x is strictly less than the leader end x; equal x counts as left.
        bool leaderOnRight = getAnchorPoint().getPoint().x < leader.ToPoint.getPoint().x;
        return getSmartPoint(annotationPlane, leaderOnRight);
    }


    public override PointUV getTextPosition(PointUV textPoint)
    {
        // Offsets by half a unit on both axes: (2,3) becomes (2.5,3.5).
        return new PointUV(textPoint.u + 0.5, textPoint.v + 0.5);
    }

    public override FigureUV getTransformedFigure()
    {
        return transformedFigure;
    }

    /**
     * Checks if this Annotation contains a border, frame or box.
     */
    public virtual bool hasBoundingFrame()
    {
        return false;
    }

    /**
     * Check whether the Annotation has a leader line
     */
    public virtual bool hasLeader()
    {
        return hasLeaderInternal;
    }

    public virtual bool hasMultipleLeaders()
    {
        if (leaders != null && leaders.size() > 1)
             return true;

        return false;
    }

    /// <summary>
    /// Does any of the leaders have IAssociatedPointHolderXYZ as 'endPoint'; these are leaders that keep the same length.
    /// </summary>
    public virtual bool hasAssociatedLeader()
    {
        // Reads through Leaders, so the result is false while the annotation is hidden.
        if (Leaders.size() > 0)
        {
            for (int i = 0; i < Leaders.size(); i++)
            {
                IPointProducerXYZ leader_endPoint = ((Leader)Leaders.at(i)).ToPoint;
                if (leader_endPoint is IAssociatedPointHolderXYZ)
                {
                    return true;
                }
            }
            }
        return false;
    }

    public virtual bool hasChildAnnotations()
    {
        return false;
    }

    /// <summary>
    /// Whether there is an overridden leader figure with shoulder; always false here.
    /// </summary>
    public virtual bool hasOverriddenLeaderFigure()
    {
        return false;
    }

    /// <summary>
    /// Checks if the given leader is a designated leader, which shouldn't be editable
    /// </summary>
    public bool isDesignLeader(Leader leader)
    {
        // Only the front leader of a hole or external-thread callout with its leader flag on
        // counts; the match uses Equals.
        if (hasLeader() && (this is HoleAnnotation || this is com.renvonix.drawing.ExternalThreadCallout))
        {
            if (((Leader)leaders.front()).Equals(leader))
                return true;
        }
        return false;
    }

    public bool isLeaderToTheRight(Leader leader)
    {
        // Strict comparison, so an end directly above or below the anchor counts as not to the
        // right.
        return getAnchorPoint().getPoint().x < leader.ToPoint.getPoint().x;
    }

    /// <summary>
    /// Returns the visibility flag of this annotation
    /// </summary>
    public bool isVisible(Sequence clipperSet, double paperSpaceScale)
    {
        // Both parameters are ignored; only the visibility flag decides.
        return Visible;
    }

    /// <summary>
    /// Should regen-figure get re-generated when leader changes
    /// </summary>
    public virtual bool regenerateFigureAfterLeaderChange()
    {
        return false;
    }

    /// <summary>
    /// Removes all leaders except the first one
    /// </summary>
    public void removeExtraLeaders()
    {
        if (leaders == null || leaders.size() <= 1)
            return;
        Leader first = (Leader)leaders.front();
        // Iterating over a clone lets remove change the real sequence without disturbing the loop.
        foreach (Leader l in (Sequence)leaders.Clone())
        {
            if (l != first)
            {
                leaders.remove(l);
            }
        }
    }

    /// <summary>
    /// Removes the given leader
    /// </summary>
    public virtual void removeLeader(Leader leader)
    {
        leaders.remove(leader);
    }

    /**
     * Applies the current arrow head to all leaders
     */
    public virtual void resetLeader()
    {
        if (leaders == null)
        {
            return;
        }
        // Gives every leader the effective arrow head, so a change of defaults or override reaches
        // leaders that already exist.
        ForwardIterator iter = leaders.start();
        while (iter.hasMoreElements())
        {
            Leader leader = (Leader) iter.nextElement();
            leader.ArrowHead = this.getArrowHead();
        }
    }

    public virtual void restoreCachedHeaderProperties()
    {
        // Clearing after the restore makes a second call do nothing.
        if (cachedHeaderProperties != null)
        {
            HeaderProperties = cachedHeaderProperties;
            cachedHeaderProperties = null;
        }
    }

    public override void setAnchorPoint(IPointProducerXYZ anchorPoint)
    {
        // The base class stores the anchor first, so the leader update below and
        // updateLeaderPoint's fallback read the new value.
        base.setAnchorPoint(anchorPoint);

        // Leader starts follow the anchor unless a subclass returns false from
        // updateLeaderWithAnchorPt or no leaders are visible.
        if (updateLeaderWithAnchorPt() && Leaders.size() > 0)
        {
            updateLeaderPoint(anchorPoint);
        }
    }

    public virtual void updateLeaderPoint(IPointProducerXYZ anchorPoint)
    {
        // Uses the XY plane and a scale of 1, so the attachment offset is added unscaled.
        updateLeaderPoint(PlaneXYZ.PLANE_XY, anchorPoint, 1.0);
    }

    public virtual void updateLeaderPoint(PlaneXYZ annotationPlane, IPointProducerXYZ anchorPoint, double scale)
    {
        // Without a plane no mapping is possible, so the leaders are left unchanged.
        if (annotationPlane == null)
        {
            return;
        }

        if (anchorPoint == null)
        {
            anchorPoint = getAnchorPoint();
        }

        // The attachment offset is scaled and added in the plane's UV space, then mapped back.
        // Anchor (10,20), attachment (2,-1) and scale 3 give (16,17).
        PointUV attachment = AttachmentPoint == null
            ? PointUV.ORIGIN_UV
            : AttachmentPoint;

        PointUV anchorUV = annotationPlane.mapXYZtoUV(anchorPoint.getPoint());

        IPointProducerXYZ ap = new PointHolderXYZ(annotationPlane.mapUVtoXYZ(anchorUV.add(attachment.scale(scale))));
        // One PointHolderXYZ object is assigned as the start of every leader.
        ForwardIterator i = Leaders.start();
        while (!i.atEnd())
        {
            ((Leader)i.nextElement()).FromPoint = ap;
        }
    }

    public virtual void setArrowHead(ArrowHead arrowHead)
    {
        // After bit 1 is set, getAnnotationOptions(OVERRIDE_ARROW) returns the override copy
        // whenever one exists, so the write lands there and the defaults stay unchanged; the
        // leaders then receive the new head.
        if (!getArrowHead().Equals(arrowHead))
        {
            setOverrideFlags(OVERRIDE_ARROW);
            getAnnotationOptions(OVERRIDE_ARROW).annotationArrowHead = arrowHead;
            resetLeader();
            resetCachedData();
        }
    }


    public virtual void setAttachmentPointIndex(int choice)
    {
        // Any int is stored without a range check against PossibleAttachmentPoints.
        currentAttachmentOption = choice;
        resetCachedData();
    }

    public virtual void setRotationAngle(AngleUV angle)
    {
        rotationAngle = angle;
        resetCachedData();
    }

    public override void setTransformedFigure(PointUV screenPoint, double scale)
    {
        // newScale rebuilds the figure first, scaling it and flipping v, and only then is it
        // translated to the screen point; a hidden annotation leaves transformedFigure null and
        // nothing is translated.
        newScale(scale);
        if (transformedFigure != null)
        {
            transformedFigure.applyTransform(TransformUV.newTranslation(screenPoint));
        }
    }


    public virtual void setFont(FontDescription font)
    {
        if (!getFont().Equals(font))
        {
            // The bit is set before the write, so the OverrideAnnotationOptions getter clones the
            // defaults first when no copy exists yet.
            setOverrideFlags(OVERRIDE_FONT);
            OverrideAnnotationOptions.annotationFont = font;
            resetCachedData();
        }
    }

    public virtual void setFontColor(int fontColor)
    {
        if (getFontColor() != fontColor)
        {
            // Follows the same pattern as setFont, for bit 8.
            setOverrideFlags(OVERRIDE_FONT_COLOR);
            OverrideAnnotationOptions.annotationFontColor = fontColor;
            resetCachedData();
        }
    }

    /// <summary>
    /// Should leader orientation be same as shoulder
    /// </summary>
    public virtual bool shouldLockLeaderOrientation()
    {
        return false;
    }

    /// <summary>
    /// Should the annotation figure be update if annotation is moved
    /// </summary>
    public virtual bool shouldUpdateAnnotationFigure()
    {
        return false;
    }

    public virtual bool showBentLeader()
    {
        return bentLeader();
    }
    /**
     * Has smart anchor value been set
     */
    public virtual bool smartAnchor()
    {
        return smartAnchorInternal;
    }

    /**
     * Helper method for clone.
     */
    public virtual void superCopy(Annotation newAnnotation)
    {
        // Raw fields go first: defaults and the leader flag must be in place before the setters
        // below, which compare against the target's own defaults and need hasLeader for
        // bentLeader. Those setters then create override bits on the target only where this
        // annotation's effective value differs; overrideFlags themselves are not copied.
        newAnnotation.decimalSeparator = DecimalSeparator;
        newAnnotation.hasLeaderInternal = this.hasLeaderInternal;
        newAnnotation.smartAnchorInternal = this.smartAnchorInternal;
        newAnnotation.rotationAngle = this.rotationAngle;
        newAnnotation.defaultAnnotationOptions = this.defaultAnnotationOptions;
        newAnnotation.BentLeader = this.bentLeader();
        newAnnotation.setArrowHead(this.getArrowHead());
        newAnnotation.setFont(this.getFont());
        newAnnotation.AnnotationHolder = this.AnnotationHolder;
    }

    /**
     * Gets the Annotation options giving preference to overridden values if present.
     */
    protected internal virtual AnnotationOptions getAnnotationOptions(int overrideFlag)
    {
        // Every bit in overrideFlag must be set. With flags 1|2 = 3, asking for 4 gives 3 & 4 = 0,
        // so the defaults are returned.
        return (getOverrideFlags() & overrideFlag) == overrideFlag && OverrideAnnotationOptions != null
            ? OverrideAnnotationOptions
            : defaultAnnotationOptions;
    }

    protected virtual PointUV getAttachmentPoint(bool left)
    {
        // The base version ignores the side and returns the single AttachmentPoint.
        return AttachmentPoint;
    }

    /**
     * Copies leader and applys transformation.
     */
    protected internal virtual Sequence leadersCopyTransform(Sequence roots, PointXYZ shoulder, bool copyLockProperties = false)
    {
        // Empty roots give an empty result even when leaders exist.
        if (leaders == null || roots.isEmpty())
        {
            return new Array();
        }

        Sequence newLeaders = new Array();
        for (int i = 0; i < leaders.size(); i++)
        {
            Leader tmpLeader = (Leader)leaders.at(i);
            // Expects one root per leader, paired by index, as produced by LeadersRoots.
            newLeaders.add(tmpLeader.copyTransform((IPointProducerXYZ) roots.at(i), shoulder, copyLockProperties));
        }

        return newLeaders;
    }

    protected internal override void newScale(double scale)
    {
        // A hidden annotation clears the cached screen figure rather than keeping a stale one.
        FigureUV annotationFigure = getVisibleAnnotationFigure();
        if (annotationFigure == null)
        {
            transformedFigure = null;
            return;
        }

        // Works on a copy so the scaling and flip do not alter the model-space figure.
        transformedFigure = annotationFigure.copy();
        transformedFigure.applyTransform(TransformUV.newScale(scale));

        // Convert to 'screen' coordinates.
        transformedFigure.applyTransform(TransformUV.newScale(1.0, -1.0));
    }

    protected internal virtual void setOverrideFlags(int overrideBits)
    {
        // OR keeps earlier overrides: after setting 1 and then 4, overrideFlags is 5.
        overrideFlags |= overrideBits;
    }

    protected virtual void updateConstituentFiguresMap(FigureUV annotationFigure)
    {

        // The extent is relative to the anchor, so it is shifted by the anchor's x and y (z
        // dropped) to give edges in drawing coordinates.
        ExtentUV extentOfEntireFeature = getExtentsForTextAndFigures(null, annotationFigure);

        PointXYZ annotationAnchor = getAnchorPoint().getPoint();
        LineUV[] extentsSides = extentOfEntireFeature.offset(annotationAnchor.x, annotationAnchor.y).Sides;

        // Clearing first is required because Dictionary.Add throws on a key that already exists.
        constituentFiguresMap.Clear();
        // Relies on Sides returning the edges in left, top, right, bottom order.
        constituentFiguresMap.Add(AssociativeSubFigureID.LEFT_SIDE, extentsSides[0]);
        constituentFiguresMap.Add(AssociativeSubFigureID.TOP_SIDE, extentsSides[1]);
        constituentFiguresMap.Add(AssociativeSubFigureID.RIGHT_SIDE, extentsSides[2]);
        constituentFiguresMap.Add(AssociativeSubFigureID.BOTTOM_SIDE, extentsSides[3]);
    }

    protected internal virtual bool updateLeaderWithAnchorPt()
    {
        // Subclasses return false to keep leader starts fixed when the anchor moves.
        return true;
    }

    /// <summary>
    /// following two 'constants' are from legacy annotation service; not in shared bundle..
    /// </summary>
    public const double SHOULDER_LENGTH_RATIO = 1.5;

    // Multiple of length factor to lock a leader's endpoint.
    public const double LEADER_LOCK_LENGTH_RATIO = 2.0;

    /// <summary>
    /// All of the overrides below are to introduce annotationOptions override for a given Annotation instance
    /// </summary>
    public const int OVERRIDE_ARROW = 1;
    /// <summary>
    /// Each value is a distinct bit, so several can be OR-ed into overrideFlags and tested
    /// separately.
    /// </summary>
    public const int OVERRIDE_FONT = 2;
    public const int OVERRIDE_BENT_LEADER = 4;
    public const int OVERRIDE_FONT_COLOR = 8;

    /// <summary>
    /// Indexes of the dimension text properties in a dimension style difference bit array
    /// (DimensionUV.*_TEXT_BIT).
    /// </summary>
    public const int SYNC_UPPER_TEXT_PRIMARY = DimensionUV.PRIMARY_UPPER_TEXT_BIT;
    public const int SYNC_PREFIX_STRING_PRIMARY = DimensionUV.PRIMARY_PREFIX_TEXT_BIT;
    public const int SYNC_SUFFIX_STRING_PRIMARY = DimensionUV.PRIMARY_SUFFIX_TEXT_BIT;
    public const int SYNC_LOWER_TEXT_PRIMARY = DimensionUV.PRIMARY_LOWER_TEXT_BIT;
    public const int SYNC_OVERRIDE_PRIMARY = DimensionUV.PRIMARY_OVERIDE_VALUE_TEXT_BIT;
    public const int SYNC_DIM_OVERRIDE_PRIMARY = DimensionUV.PRIMARY_VALUE_TEXT_BIT;
    public const int SYNC_UPPER_TEXT_DUAL = DimensionUV.DUAL_UPPER_TEXT_BIT;
    public const int SYNC_PREFIX_STRING_DUAL = DimensionUV.DUAL_PREFIX_TEXT_BIT;
    public const int SYNC_SUFFIX_STRING_DUAL = DimensionUV.DUAL_SUFFIX_TEXT_BIT;
    public const int SYNC_LOWER_TEXT_DUAL = DimensionUV.DUAL_LOWER_TEXT_BIT;
    public const int SYNC_OVERRIDE_DUAL = DimensionUV.DUAL_OVERIDE_VALUE_TEXT_BIT;
    public const int SYNC_DIM_OVERRIDE_DUAL = DimensionUV.DUAL_VALUE_TEXT_BIT;

    public const int UNKNOWN_MOVE_MODE = 0;
    public const int DETAIL_ANNO_MOVE_FIGURE_MODE = 1;
    public const int DETAIL_ANNO_MOVE_LEADER_MODE = 2;
    public const int SECTION_ANNO_MOVE_FIGURE_MODE = 3;
    public const int SECTION_ANNO_MOVE_START_LABEL_MODE = 4;
    public const int SECTION_ANNO_MOVE_END_LABEL_MODE = 5;
    public const int PARTIAL_ANNO_MOVE_FIGURE_MODE = 6;
    public const int BROKEN_OUT_SECTION_ANNO_MOVE_FIGURE_MODE = 7;
    public const int ONLY_LEADER_MOVE_MODE = 8;
}
