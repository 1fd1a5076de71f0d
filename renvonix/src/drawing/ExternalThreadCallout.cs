/*
 * Builds and places a drawing callout for an external thread: it turns an ordered list of integer
 * tokens into rich text, lays out six anchor points around that text, and moves the leader tip
 * onto the thread in a view. Tokens fall into three ranges (thread data 0–17, fixed symbols
 * 2000–2010, user strings from 3000), and getTextForToken routes each one to the matching text
 * builder. When no valid TappedThread is set, the plain threadCalloutString is drawn instead of
 * the token text. The rendered Text list, the rich text and the anchor points are cached in
 * fields, and the setters clear them so the next read rebuilds them.
 */
using System;
using com.renvonix.utils;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.executive.locale;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.drawing
{
    /// <summary>
    /// Thread callout annotation whose text comes either from a token structure (standard path) or
    /// from a stored callout string (legacy path), chosen by whether TappedThread is valid.
    /// </summary>
    public class ExternalThreadCallout : Annotation
    {
        /// <summary>
        /// Minimal constructor: it attaches one default leader and the unit and format settings,
        /// but sets no topology, geometry or thread data.
        /// </summary>
        public ExternalThreadCallout(
            AnnotationOptions options,
            EntityHeaderProperties headerProperties,
            UnitOptions unitOptions,
            MeasurementFormat distanceFormat)
            : base(options, headerProperties)
        {
            // Set reasonable defaults for testing and Backward compatibility.
            Leaders.add(new Leader(getArrowHead()));

            // The callout starts with a leader and a smart anchor, attached at index 1, which is
            // the left-middle point in the six-entry attachment table.
            HasLeader = true;
            SmartAnchor = true;
            setAttachmentPointIndex(1);

            // Assigning through the property also derives suppressDistanceUnits, so unitOptions
            // must not be null here because the setter reads ShowDimensionUnits.
            UnitOptions = unitOptions;

            this.distanceFormat = distanceFormat;

        }

        /// <summary>
        /// Full geometric constructor: it stores the topology indices, the member placement and the
        /// thread geometry, while the base class takes the anchor and the leader list as given.
        /// </summary>
        public ExternalThreadCallout(
            AnnotationOptions options,
            EntityHeaderProperties headerProperties,
            IPointProducerXYZ anchorPoint,
            Sequence leaders,
            int stateID,
            int majorFaceIndex,
            int majorEdgeIndex,
            int chamferFaceIndex,
            int chamferEdgeIndex,
            Guid designMemberGuid,
            TransformXYZ memberTransform,
            RayXYZ startCenterRay,
            double majorDiameter,
            double threadLength,
            string threadCalloutString,

            UnitOptions unitOptions,
            MeasurementFormat distanceFormat)
            : base(options, anchorPoint, leaders, headerProperties)
        {
            // The state, face and edge indices are stored as passed; resetTopologyIndices later
            // sets all of them to -1.
            this.stateID = stateID;
            this.majorFaceIndex = majorFaceIndex;
            this.majorEdgeIndex = majorEdgeIndex;
            this.chamferFaceIndex = chamferFaceIndex;
            this.chamferEdgeIndex = chamferEdgeIndex;
            this.designMemberGuid = designMemberGuid;
            this.memberTransform = memberTransform;
            this.startCenterRay = startCenterRay;
            this.majorDiameter = majorDiameter;
            this.threadLength = threadLength;
            this.threadCalloutString = threadCalloutString;

            SmartAnchor = true;
            setAttachmentPointIndex(1);


            // As in the first constructor, this goes through the property so suppressDistanceUnits
            // follows ShowDimensionUnits.
            UnitOptions = unitOptions;

            this.distanceFormat = distanceFormat;
        }

        /// <summary>
        /// Adds thread metadata to the geometric constructor and then replaces any callout
        /// structure with the default one built from that metadata.
        /// </summary>
        public ExternalThreadCallout(
                  AnnotationOptions options,
                  EntityHeaderProperties headerProperties,
                  IPointProducerXYZ anchorPoint,
                  Sequence leaders,
                  int stateID,
                  int majorFaceIndex,
                  int majorEdgeIndex,
                  int chamferFaceIndex,
                  int chamferEdgeIndex,
                  Guid designMemberGuid,
                  TransformXYZ memberTransform,
                  RayXYZ startCenterRay,
                  double majorDiameter,
                  double threadLength,
                  string threadCalloutString,
                  int? diameterSource,
                  int? numberOfThreads,
                  TappedThread thread,

                  UnitOptions unitOptions,
                  MeasurementFormat distanceFormat)
            : this(
                  options,
                  headerProperties,
                  anchorPoint,
                  leaders,
                  stateID,
                  majorFaceIndex,
                  majorEdgeIndex,
                  chamferFaceIndex,
                  chamferEdgeIndex,
                  designMemberGuid,
                  memberTransform,
                  startCenterRay,
                  majorDiameter,
                  threadLength,
                  threadCalloutString,

                  unitOptions,
                  distanceFormat)
        {
            DiameterSource = diameterSource;
            NumberOfThreads = numberOfThreads;
            TappedThread = thread;

            // DefaultCalloutStructure reads TappedThread and NumberOfThreads, so both must be
            // assigned before this line for the structure to match them.
            calloutStructure = DefaultCalloutStructure;
        }

        /// <summary>
        /// Constructor used by copyTransform: it takes an explicit callout structure and custom
        /// strings instead of building the default.
        /// </summary>
        public ExternalThreadCallout(
                    AnnotationOptions options,
                    EntityHeaderProperties headerProperties,
                    IPointProducerXYZ anchorPoint,
                    Sequence leaders,
                    int stateID,
                    int majorFaceIndex,
                    int majorEdgeIndex,
                    int chamferFaceIndex,
                    int chamferEdgeIndex,
                    Guid designMemberGuid,
                    TransformXYZ memberTransform,
                    RayXYZ startCenterRay,
                    double majorDiameter,
                    double threadLength,
                    string threadCalloutString,
                    int? diameterSource,
                    int? numberOfThreads,
                    TappedThread thread,
                    UnitOptions unitOptions,
                    MeasurementFormat distanceFormat,
                    Sequence calloutStructure,
                    Sequence customStrings)
            : this(
                  options,
                  headerProperties,
                  anchorPoint,
                  leaders,
                  stateID,
                  majorFaceIndex,
                  majorEdgeIndex,
                  chamferFaceIndex,
                  chamferEdgeIndex,
                  designMemberGuid,
                  memberTransform,
                  startCenterRay,
                  majorDiameter,
                  threadLength,
                  threadCalloutString,

                  unitOptions,
                  distanceFormat)
        {
            DiameterSource = diameterSource;
            NumberOfThreads = numberOfThreads;
            // The TappedThread setter may install a default structure; the assignment on the next
            // line runs after it, so the passed structure is the one kept.
            TappedThread = thread;

            this.calloutStructure = calloutStructure;
            this.customStrings = customStrings;
        }

        /// <summary>
        /// Token-id-to-name map shared by all instances; it is filled on the first read, and later
        /// reads return the same map.
        /// </summary>
        public static HashMap AllTerms
        {
            get
            {
                if (terms.isEmpty())
                {
                    buildTerms();
                }
                return terms;
            }
        }

        /// <summary>
        /// Returns the attachment point for the current index, or null when there is no leader, the
        /// index is outside 0–5, or the text has no extents yet.
        /// </summary>
        public override PointUV AttachmentPoint
        {
            get
            {
                int attachmentIndex = getAttachmentPointIndex();
                if (hasLeader() && attachmentIndex > -1 && attachmentIndex < 6)
                {
                    PointUV[] apoints = AttachmentPointsArray;
                    if (apoints != null)
                    {
                        return apoints[attachmentIndex];
                    }
                }

                return null;
            }
        }


        /// <summary>
        /// Chamfer face and edge indices identify topology on the design member;
        /// resetTopologyIndices sets them to -1.
        /// </summary>
        public virtual int ChamferFaceIndex
        {
            get
            {
                return chamferFaceIndex;
            }

            set
            {
                this.chamferFaceIndex = value;
            }
        }


        public virtual int ChamferEdgeIndex
        {
            get
            {
                return chamferEdgeIndex;
            }

            set
            {
                this.chamferEdgeIndex = value;
            }
        }


        /// <summary>
        /// Builds a new list on each read from the current thread state; it is not cached.
        /// </summary>
        public virtual Sequence DefaultCalloutStructure
        {
            get
            {
                return getDefaultCalloutStructure();
            }
        }

        public virtual Guid DesignMemberGuid
        {
            get
            {
                return designMemberGuid;
            }

            set
            {
                designMemberGuid = value;
            }
        }


        public int? DiameterSource { get; set; }

        /// <summary>
        /// Converts the annotation font size from points to millimeters with MILLIMETER_PER_POINTS.
        /// </summary>
        public virtual double FontHeight
        {
            get
            {
                // return the default height as
                // described by the Annotation options.
                return getAnnotationOptions().annotationFont.Size * MILLIMETER_PER_POINTS;
            }
        }

        public virtual bool IsDefaultPosition
        {
            get
            {
                return isDefaultPosition;
            }

            set
            {
                isDefaultPosition = value;
            }
        }


        /// <summary>
        /// Indices 3, 4 and 5 are the right-side points (bottom, middle, top), so any index above 2
        /// means the leader attaches on the right.
        /// </summary>
        public override bool LeaderToTheRight
        {
            get
            {
                return getAttachmentPointIndex() > 2;
            }
        }

        public virtual int MajorFaceIndex
        {
            get
            {
                return majorFaceIndex;
            }

            set
            {
                majorFaceIndex = value;
            }
        }

        public virtual int MajorEdgeIndex
        {
            get
            {
                return majorEdgeIndex;
            }

            set
            {
                majorEdgeIndex = value;
            }
        }

        public virtual double MajorDiameter
        {
            get
            {
                return majorDiameter;
            }

            set
            {
                majorDiameter = value;
            }
        }

        public MeasurementFormat MeasurementFormat
        {
            get
            {
                return distanceFormat;
            }
        }

        public virtual TransformXYZ MemberTransform
        {
            get
            {
                return memberTransform;
            }

            set
            {
                memberTransform = value;
            }
        }

        public int? NumberOfThreads { get; set; }

        /// <summary>
        /// Localized names in the same order as the attachment point indices 0–5: left bottom,
        /// middle, top, then right bottom, middle, top.
        /// </summary>
        public override string[] PossibleAttachmentPoints
        {
            get
            {
                return attachmentOptions;
            }
        }

        /// <summary>
        /// The getter builds the text lazily, but only the standard path fills richTextString; on
        /// the legacy path this can still return null after createTextObjects runs.
        /// </summary>
        public virtual string RichTextString
        {
            get
            {
                if (richTextString == null)
                {
                    createTextObjects();
                }
                return richTextString;
            }

            set
            {
                richTextString = value;
            }
        }

        public virtual RayXYZ StartCenterRay
        {
            get
            {
                return startCenterRay;
            }

            set
            {
                startCenterRay = value;
            }
        }


        public virtual int StateID
        {
            get
            {
                return stateID;
            }

            set
            {
                stateID = value;
            }
        }

        /// <summary>
        /// Holds the thread data that selects between the standard and legacy text paths.
        /// </summary>
        public TappedThread TappedThread
        {
            get
            {
                return tappedThread;
            }
            // When the current thread is missing or invalid, the new value is stored first,
            // because DefaultCalloutStructure reads TappedThread; the structure is then rebuilt
            // for the new thread and the cached rich text is cleared.
            set
            {
                // If there is no valid Thread yet, use the Default Callout Structure
                if (tappedThread == null || tappedThread.ValidThread == false)
                {
                    tappedThread = value;
                    setCalloutStructure(DefaultCalloutStructure, true);
                }
                tappedThread = value;
                // Every assignment drops the cached text and rich text; the attachment points stay
                // cached until a set method clears them.
                resetTextObjects();
            }
        }

        /// <summary>
        /// Returns null while the callout is hidden; otherwise it returns a clone of the cached
        /// list, rebuilding the list first when it is empty or missing.
        /// </summary>
        public override Sequence TextObjects
        {
            get
            {
                if (Visible)
                {
                    if (textObjects != null && !textObjects.isEmpty())
                    {
                        return (Sequence)textObjects.Clone();
                    }
                    else
                    {
                        return (Sequence)createTextObjects().Clone();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Text shown on the legacy path; setting it drops the cached text objects and rich text.
        /// </summary>
        public virtual string ThreadCalloutString
        {
            get
            {
                return threadCalloutString;
            }

            set
            {
                threadCalloutString = value;
                resetTextObjects();
            }
        }

        public virtual double ThreadLength
        {
            get
            {
                return threadLength;
            }

            set
            {
                threadLength = value;
            }
        }

        /// <summary>
        /// The setter keeps suppressDistanceUnits in step with the units option, so formatted
        /// lengths show units only when ShowDimensionUnits is true.
        /// </summary>
        public UnitOptions UnitOptions
        {
            get
            {
                return unitOptions;
            }

            set
            {
                unitOptions = value;
                suppressDistanceUnits = !value.ShowDimensionUnits;
            }
        }

        /// <summary>
        /// The callout has no separate figure; only its text and leaders are drawn.
        /// </summary>
        protected internal override FigureUV AnnotationFigure
        {
            get { return null; }
        }

        /// <summary>
        /// Lazily computes six points relative to the text origin and caches them until
        /// setCalloutStructure, setCustomStrings or setDistanceFormat clears the cache. It returns
        /// null when the text extents are empty.
        /// </summary>
        private PointUV[] AttachmentPointsArray
        {
            get
            {
                if (attachmentPoints != null)
                {
                    return attachmentPoints;
                }

                ExtentUV extents = ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);

                if (extents.Empty)
                {
                    return null;
                }
                else
                {
                    // Line heights are measured on the same string that createTextObjects draws:
                    // the legacy callout string when the thread is missing or invalid, and the
                    // rich text otherwise.
                    int[] lines = RichTextHelper.getLineHeightsInPixels(
                        (TappedThread == null || !TappedThread.ValidThread) ? threadCalloutString : RichTextString);
                    int lineCount = lines.Length;

                    // Worked case with heights {12, 24}: topLineHeight is 12, middleToTopHeight is
                    // 12 - 6 = 6, and bottomToMiddleHeight is 24 - 0.5*12 - 12 = 6. With a single
                    // line both offsets are 0, so the bottom, middle and top points on each side
                    // coincide.
                    double topLineHeight = 0.5 * lines[lineCount - 1];
                    double middleToTopHeight = lineCount < 2 ? 0.0 : topLineHeight - 0.5 * lines[0];
                    double bottomToMiddleHeight = lineCount < 2 ? 0.0 : lines[lineCount - 1] -
                        0.5 * (lines[lineCount - 1] - lines[lineCount - 2]) - topLineHeight;

                    double hOffset = .5;

                    PointUV[] corners = extents.Corners;

                    // The array index order matches attachmentOptions: 0–2 are left bottom, middle
                    // and top, and 3–5 are right bottom, middle and top.
                    attachmentPoints = new PointUV[6];

                    // Left attachment points

                    // bottom
                    attachmentPoints[1] = PointUV.midPoint(corners[0], corners[1]).offset(-hOffset, 0.0);
                    // Left bottom and left top are offsets from the left midpoint, which sits at
                    // the midpoint of corners 0 and 1, moved left by hOffset.
                    attachmentPoints[0] = attachmentPoints[1].offset(0.0,
                        -bottomToMiddleHeight * MILLIMETER_PER_POINTS * 0.96);

                    // top
                    attachmentPoints[2] = attachmentPoints[1].offset(0.0,
                        middleToTopHeight * MILLIMETER_PER_POINTS * 0.94);

                    // Right attachment points
                    attachmentPoints[4] = PointUV.midPoint(corners[2], corners[3]);

                    // bottom
                    attachmentPoints[3] = attachmentPoints[4].offset(0.0,
                        -bottomToMiddleHeight * MILLIMETER_PER_POINTS * 0.96);

                    // top
                    attachmentPoints[5] = attachmentPoints[4].offset(0.0,
                        middleToTopHeight * MILLIMETER_PER_POINTS * 0.94);

                    // Right-side points are built the same way from the midpoint of corners 2 and
                    // 3, but without the horizontal offset.
                    return attachmentPoints;
                }
            }
        }

        /// <summary>
        /// Copies the callout with its anchor moved to the shoulder point and its leaders
        /// transformed; the thread, topology, structure and custom strings are passed on from this
        /// instance.
        /// </summary>
        public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
        {
            ExternalThreadCallout copy = new ExternalThreadCallout(
                    getAnnotationOptions(),
                    HeaderProperties.copy(),
                    new PointHolderXYZ(shoulder),
                    leadersCopyTransform(roots, shoulder, false),
                    stateID,
                    majorFaceIndex,
                    majorEdgeIndex,
                    chamferFaceIndex,
                    chamferEdgeIndex,
                    designMemberGuid,
                    memberTransform,
                    startCenterRay,
                    majorDiameter,
                    threadLength,
                    threadCalloutString,
                    DiameterSource,
                    NumberOfThreads,
                    TappedThread, UnitOptions, MeasurementFormat, calloutStructure, customStrings);


            // The anchor, leaders, smart-anchor flag and attachment index are set after superCopy,
            // so the copy ends with the shoulder anchor and this callout's attachment side
            // whatever superCopy assigns.
            superCopy(copy);
            copy.setAnchorPoint(new PointHolderXYZ(shoulder));
            copy.Leaders = leadersCopyTransform(roots, shoulder, false);
            copy.SmartAnchor = smartAnchor();
            copy.setAttachmentPointIndex(getAttachmentPointIndex());

            return copy;
        }

        public Sequence getCalloutStructure()
        {
            return calloutStructure;
        }

        public Sequence getCustomStrings()
        {
            return customStrings;
        }

        /// <summary>
        /// Highlights the text extents only, leaving the leader out.
        /// </summary>
        public override ExtentUV getHighlightExtents()
        {
            return ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);
        }


        /// <summary>
        /// Routes a token by range: 2000–2010 go to the symbol text, 0–17 to the thread data text,
        /// and anything else to customStrings. For example, token 3002 reads customStrings entry 2.
        /// A constant check runs first, and because NEW_LINE equals CONSTANT_VALUE_TOKEN_END
        /// (2010), newlines are rendered as constants.
        /// </summary>
        public virtual string getTextForToken(int token)
        {
            if (isConstantToken(token))
            {
                return getConstantTokenText(token);
            }
            else if (isThreadInfoToken(token))
            {
                return getThreadInfoTokenText(token);
            }
            else
            {
                return getUserDefinedTokenText(token);
            }
        }

        /// <summary>
        /// Returns null when there is no plane. Otherwise it maps the anchor into plane
        /// coordinates, adds the left-middle or right-middle attachment offset, and maps the result
        /// back to 3D.
        /// </summary>
        public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
        {
            if (annotationPlane == null)
            {
                return null;
            }
            // anchor point in uv
            PointUV auv = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
            PointUV attachMentPoint = PointUV.ORIGIN_UV;

            if (AttachmentPointsArray != null)
            {
                // This also changes the stored attachment index to 4 (right middle) or 1 (left
                // middle) as a side effect; when the array is null the anchor point itself is
                // returned.
                setAttachmentPointIndex(attachToRight ? 4 : 1);
                attachMentPoint = AttachmentPointsArray[getAttachmentPointIndex()];
            }

            return annotationPlane.mapUVtoXYZ(auv.add(attachMentPoint));
        }

        public override bool hasAssociatedLeader()
        {
            return hasLeader();
        }

        public bool isNewLineToken(int token)
        {
            return token == NEW_LINE;
        }

        /// <summary>
        /// Thread data tokens are 0 through 17, which covers every placeholder constant including
        /// the range markers.
        /// </summary>
        public bool isThreadInfoToken(int token)
        {
            return token >= 0 && token <= 17;
        }

        /// <summary>
        /// Lists the placeholders that can be chosen for this thread. The list is empty unless the
        /// thread has a positive ThreadType or a non-empty ThreadTypeName, and it is a menu of
        /// options rather than a render order.
        /// </summary>
        public virtual Sequence prepareCalloutStructure()
        {
            Sequence tokenList = new Array();
            TappedThread thread = TappedThread;

            if (thread != null && (thread.ThreadType > 0 || !thread.ThreadTypeName.Equals("")))
            {
                tokenList.add(THREAD_NUMBER_OF_ITEMS_PLACEHOLDER);
                tokenList.add(THREAD_NAME_PLACEHOLDER);
                tokenList.add(THREAD_CLASS_PLACEHOLDER);
                tokenList.add(THREAD_DRILL_PLACEHOLDER);
                tokenList.add(THREAD_DRILL_RADIUS_PLACEHOLDER);
                tokenList.add(MAJOR_DIA_PLACEHOLDER);
                tokenList.add(MAJOR_RADIUS_PLACEHOLDER);
                tokenList.add(MIN_DIA_PLACEHOLDER);
                tokenList.add(MIN_RADIUS_PLACEHOLDER);
                tokenList.add(PITCH_DIA_PLACEHOLDER);
                tokenList.add(PITCH_RADIUS_PLACEHOLDER);
                tokenList.add(THREAD_LEN_PLACEHOLDER);
            }
            return tokenList;
        }

        /// <summary>
        /// Drops the cached text and rich text, so the next read rebuilds both from the current
        /// token structure.
        /// </summary>
        public virtual void resetTextObjects()
        {
            textObjects = null;
            richTextString = null;
        }

        /// <summary>
        /// Sets all topology references to -1; the geometry, thread data and text are left as they
        /// are.
        /// </summary>
        public virtual void resetTopologyIndices()
        {
            stateID = -1;
            majorFaceIndex = -1;
            majorEdgeIndex = -1;
            chamferFaceIndex = -1;
            chamferEdgeIndex = -1;
        }

        /// <summary>
        /// Replaces the token list and clears the cached text and attachment points. Pass true for
        /// clearRichText, or the cached rich text will go on hiding the new tokens (see
        /// createTextObjectsForStandard).
        /// </summary>
        public virtual void setCalloutStructure(Sequence calloutStructure, bool clearRichText)
        {
            this.calloutStructure = calloutStructure;
            textObjects = null;
            attachmentPoints = null;

            if (clearRichText)
            {
                this.clearRichText();
            }
        }

        /// <summary>
        /// Custom strings are the texts for user tokens 3000 and up; this clears the caches the
        /// same way setCalloutStructure does.
        /// </summary>
        public virtual void setCustomStrings(Sequence customStrings, bool clearRichText)
        {
            this.customStrings = customStrings;
            textObjects = null;
            attachmentPoints = null;

            if (clearRichText)
            {
                this.clearRichText();
            }
        }

        /// <summary>
        /// The format affects every formatted length, so the cached text and anchor layout are
        /// dropped, and the rich text too when clearRichText is true.
        /// </summary>
        public virtual void setDistanceFormat(MeasurementFormat distanceFormat, bool clearRichText)
        {
            this.distanceFormat = distanceFormat;

            attachmentPoints = null;
            textObjects = null;

            if (clearRichText)
            {
                this.clearRichText();
            }
        }

        /// <summary>
        /// Rescales the font inside the first cached Text's RTF in place; it does nothing when the
        /// text has not been built yet.
        /// </summary>
        public virtual void setScale(double scale)
        {
            if (textObjects != null)
            {
                Text text = (Text)textObjects.front();
                string newText = RichTextHelper.modifyRTFFontSize(text.String, scale);
                text.String = newText;
            }
        }

        public override string ToString()
        {
            return "External Thread Callout";
        }

        /// <summary>
        /// Places the leader tip on the thread in a view. The view plane is carried into the
        /// member's model space; chamferPoint and the ray end at threadLength along the ray
        /// direction are projected; and the tip is set half the major diameter off the midpoint of
        /// that line, clipped and mapped to sheet space.
        /// </summary>
        public virtual void updateToPoint(
            PointXYZ chamferPoint,
            PlaneXYZ viewPlane,
            TransformUV viewToSheet,
            Sequence clipperSet)
        {

            // Inverting memberTransform maps the view plane into the member's own coordinates,
            // where startCenterRay and chamferPoint are defined.
            PlaneXYZ viewInModelSpace = memberTransform.invert().transform(viewPlane);

            // chamferPoint is added to the ray start, so it is an offset from the start of the
            // thread axis, not an absolute point.
            PointUV chamferUV = viewInModelSpace.mapXYZtoUV(
                    startCenterRay.start.add(chamferPoint));

            PointXYZ leaderXYZInModelSpace = startCenterRay.Vector.scale(threadLength).asPoint();

            PointUV leaderUV = viewInModelSpace.mapXYZtoUV(
                startCenterRay.start.add(leaderXYZInModelSpace));

            LineUV line = new LineUV(chamferUV, leaderUV);

            // compute tip of leader
            VectorUV vector = line.asVector().normalize().perpendicular().scale(0.5 * majorDiameter);
            // Example: with majorDiameter 10 the midpoint moves 5 units along the perpendicular of
            // the projected axis, then the point is clipped against clipperSet, which may give
            // null.
            PointUV toPoint = line.getMidpoint().offset(vector).getClippedPoint(
                clipperSet, false);

            // The callout is hidden when clipping removes the tip, or when a thread is set but
            // invalid and no legacy string exists; either way the leader keeps its old tip.
            if (toPoint == null || tappedThread != null && !tappedThread.ValidThread && string.IsNullOrEmpty(threadCalloutString))
            {
                Visible = false;
                return;
            }
            else
            {
                Visible = true;
            }

            // Only the first leader gets the new tip; it is stored as a sheet-space point with the
            // XYZ form of the UV point.
            PointUV toPointInSheetSpace = viewToSheet.transform(toPoint);

            ((Leader)Leaders.front()).ToPoint =
                new PointHolderXYZ(toPointInSheetSpace.asXYZ());
        }

        /// <summary>
        /// Rich text is dropped only when a token structure exists to rebuild it from; with no
        /// structure the current rich text stays, since it is the only text the standard path can
        /// draw.
        /// </summary>
        protected internal virtual void clearRichText()
        {
            if (calloutStructure != null)
            {
                richTextString = null;
            }
        }

        /// <summary>
        /// Legacy path for a missing or invalid thread, token-based standard path otherwise; both
        /// replace textObjects with a new list.
        /// </summary>
        protected internal override Sequence createTextObjects()
        {
            if (TappedThread == null || TappedThread.ValidThread == false)
            {
                return createTextObjectsForLegacy();
            }
            else
            {
                return createTextObjectsForStandard();
            }
        }

        /// <summary>
        /// Appends number, space, x sign and space, for example "4 x "; the x token matches the
        /// current option, and updateXFormatToken relies on it sitting within three places after
        /// the number token.
        /// </summary>
        private void addNumberOfThreadsToStructure(Sequence structureArray)
        {
            structureArray.add(THREAD_NUMBER_OF_ITEMS_PLACEHOLDER);
            structureArray.add(SPACE);
            // The LowerCaseX option selects the lowercase x token. updateXFormatToken swaps between
            // the two when that option changes.
            if (getAnnotationOptions().eHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.LowerCaseX)
            {
                structureArray.add(THREAD_X_FORMAT2);
            }
            else
            {
                structureArray.add(THREAD_X_FORMAT1);
            }
            structureArray.add(SPACE);
        }

        /// <summary>
        /// The name token then the class token, whose text starts with a dash, so they render
        /// joined as name-class.
        /// </summary>
        private void addThreadDataToStructure(Sequence structureArray)
        {
            structureArray.add(THREAD_NAME_PLACEHOLDER);
            structureArray.add(THREAD_CLASS_PLACEHOLDER);
        }

        private void addUserDefinedThreadNameToStructure(Sequence defaultCalloutStructure)
        {
            defaultCalloutStructure.add(THREAD_CALLOUT_PLACEHOLDER);
        }

        /// <summary>
        /// Each token is turned into text and the pieces are joined into rich text, but only when
        /// richTextString is null; cached rich text, including user-edited rich text, wins over the
        /// tokens. With neither a structure nor rich text, it returns an empty list.
        /// </summary>
        private Sequence createTextObjectsForStandard()
        {
            textObjects = new Array();

            if (calloutStructure == null && richTextString == null)
            {
                return textObjects;
            }

            TextBundle bundle = new TextBundle(getFont(), 32);

            if (calloutStructure != null)
            {
                // Refreshed here so that a change to the units option is picked up even when it
                // came in without the UnitOptions setter.
                suppressDistanceUnits = !UnitOptions.ShowDimensionUnits;

                String[] formattedStrings = new String[calloutStructure.size()];

                int count = 0;
                for (ForwardIterator iter = calloutStructure.start(); !iter.atEnd(); iter.advance())
                {
                    int token = (int)iter.get();
                    formattedStrings[count++] = getTextForToken(token);
                }

                if (richTextString == null)
                {
                    richTextString = RichTextHelper.appendRichTextStrings(formattedStrings,
                        0, getFont());
                }
            }

            // The whole callout is a single Text at the origin, which is why the attachment points
            // and setScale work relative to ORIGIN_UV and the first Text.
            textObjects = new Array(1, new Text(PointUV.ORIGIN_UV, bundle,
                richTextString));

            return textObjects;
        }

        /// <summary>
        /// Draws the stored callout string with the annotation font applied; it leaves
        /// richTextString alone and returns an empty list when the string is null.
        /// </summary>
        private Sequence createTextObjectsForLegacy()
        {
            textObjects = new Array();

            if (threadCalloutString == null)
            {
                return textObjects;
            }

            string calloutString = RichTextHelper.setFontOnRichText(
                    threadCalloutString,
                    getFont().getFont());

            TextBundle bundle = new TextBundle(getFont(), 32);

            textObjects = new Array(1, new Text(PointUV.ORIGIN_UV, bundle,
                calloutString));

            return textObjects;
        }

        /// <summary>
        /// Switches the x sign after the number token between its two forms and returns true if it
        /// found one. The old format picks which token to replace. It does not clear the cached
        /// text.
        /// </summary>
        public bool updateXFormatToken(AnnotationOptions.HoleCalloutXFormat eOldHoleCalloutXFormat)
        {   // swap out the old x format token for the new one.

            bool bFound = false;
            if (calloutStructure != null)
            {
                int iOldToken = (eOldHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.LowerCaseX) ? THREAD_X_FORMAT2 : THREAD_X_FORMAT1;
                int iNewToken = (eOldHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.LowerCaseX) ? THREAD_X_FORMAT1 : THREAD_X_FORMAT2;
                bool bNUM_THREADS_Found = false;
                int iSpacesAfterNum = 0, index = 0;
                for (ForwardIterator iter = calloutStructure.start();
                    !iter.atEnd(); iter.advance())
                {
                    int token = (int)iter.get();
                    if (!bNUM_THREADS_Found)
                    {   // look for 'NUMBER_OF_ITEMS_PLACEHOLDER token followed by SPACE token.
                        // Until the number token is found the limit keeps moving with index; once
                        // it is found, the limit stays at its position plus 3.
                        bNUM_THREADS_Found = token == THREAD_NUMBER_OF_ITEMS_PLACEHOLDER;
                        iSpacesAfterNum = index + 3; // 3rd token AFTER NUMBER_OF_ITEMS_PLACEHOLDER
                    }
                    else
                    {
                        // Trace with [5, 2007, 2008, 2007, 3, 1] and the old format not
                        // LowerCaseX: 5 at index 0 sets the limit to 3, index 1 holds a space, and
                        // index 2 matches 2008 and becomes 2009. A sign beyond index 3 would not
                        // be reached.
                        if (token == iOldToken)
                        {
                            calloutStructure.put(index, iNewToken);
                            bFound = true;
                            break;
                        }
                    }
                    index++;
                    if (index > iSpacesAfterNum)
                    {
                        break;
                    }
                } // end for loop

            }
            return bFound;
        }

        /// <summary>
        /// Uses the middle point of the requested side: index 1 for left, 4 for right.
        /// </summary>
        protected override PointUV getAttachmentPoint(bool left)
        {
            PointUV[] points = AttachmentPointsArray;
            return points == null ? null : points[left ? 1 : 4];
        }

        /// <summary>
        /// Scales a thread-table value by the conversion factor for inches (English threads) or
        /// millimeters (all other threads), as reported by the current distance factory; the value
        /// is returned unchanged when there are no unit options.
        /// </summary>
        private double convertToModelUnits(double value, TappedThread thread)
        {
            int unitType = IRenvonixUnitsConstants.MILLIMETERS;
            if (thread.English)
            {
                unitType = IRenvonixUnitsConstants.INCHES;
            }
            else
            { // Default to Metric.
                unitType = IRenvonixUnitsConstants.MILLIMETERS;
            }

            if (UnitOptions != null)
            {
                UnitOptions.CurrentDistanceFactory.Delimiters.getConversionFactor(unitType);
                return value * UnitOptions.CurrentDistanceFactory.Delimiters.getConversionFactor(unitType);
            }

            return value;
        }

        /// <summary>
        /// Returns fixed text for symbol tokens. The symbols-font copy is used only by the depth
        /// sign. The EXT and INT signs and unknown constants give empty text, and any exception is
        /// logged and also gives empty text.
        /// </summary>
        private string getConstantTokenText(int token)
        {
            try
            {
                FontDescription font = new FontDescription(getAnnotationOptions().annotationFont);
                font.FontName = TextConstants.RENVONIX_SYMBOLS_FONT_NAME;

                if (token == THREAD_X_FORMAT1)
                {
                    return "X";
                }
                else if (token == THREAD_X_FORMAT2)
                {
                    return "x";
                }
                else if (token == DASH)
                {
                    return "-";
                }
                else if (token == DEGRESS_SYMBOL)
                {
                    return IRenvonixUnitsConstants.SPECIAL_DEGREES_STRING;
                }
                else if (token == DEPTH_SYMBOL)
                {
                    return RichTextHelper.simpleMakeRichText("x", font, false);
                }
                else if (token == DIA_SYMBOL)
                {
                    // The default diameter symbol is used when no unit options are set.
                    if (UnitOptions == null)
                    {
                        return UnitOptions.DEFAULT_DIAMETER_SYMBOL;
                    }
                    else
                    {
                        return UnitOptions.DiameterSymbol;
                    }
                }
                else if (token == EXT_SYMBOL)
                {
                    return "";
                }
                else if (token == INT_SYMBOL)
                {
                    return "";
                }
                else if (token == SPACE)
                {
                    return " ";
                }
                else if (token == NEW_LINE)
                {
                    return "\n";
                }
                else
                {
                    return "";
                }
            }
            catch (Exception e)
            {
                ApplicationContext.logException(e);
            }

            return "";
        }

        /// <summary>
        /// For a valid thread: [count, space, x, space] only when NumberOfThreads is above 1 (null
        /// is not), then [name, class]. For example, a count of 4 with the lowercase option gives
        /// [5, 2007, 2009, 2007, 3, 1]. With no valid thread the single callout token 11 is used.
        /// </summary>
        private Sequence getDefaultCalloutStructure()
        {
            Array defaultCalloutStructure = new Array();

            if (TappedThread != null && TappedThread.ValidThread)
            {
                // Add THREAD_NUMBER_OF_ITEMS_PLACEHOLDER only if its > 1.
                int? iqty = NumberOfThreads;
                if (iqty > 1)
                {
                    addNumberOfThreadsToStructure(defaultCalloutStructure);
                }

                if (TappedThread != null && TappedThread.ValidThread)
                {
                    addThreadDataToStructure(defaultCalloutStructure);
                }
            }
            else
            {
                addUserDefinedThreadNameToStructure(defaultCalloutStructure);
            }

            return defaultCalloutStructure;
        }

        /// <summary>
        /// Prefixes the class with a dash, so a class "2A" gives "-2A"; an invalid thread gives
        /// just "-", and a null thread gives empty text.
        /// </summary>
        private string getThreadClassText(TappedThread tappedThread)
        {
            if (tappedThread == null)
            {
                return string.Empty;
            }
            string threadClass = tappedThread.ValidThread ? tappedThread.ThreadClass : "";

            return getConstantTokenText(DASH) + threadClass;
        }

        /// <summary>
        /// Formats this callout's own major diameter without unit conversion; the radius form
        /// halves it first, and zero, negative or missing settings give empty text.
        /// </summary>
        private string getThreadDiaText(double diameter, bool bAsRadius = false)
        {
            if (diameter > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                if (bAsRadius)
                {
                    diameter /= 2;
                }

                return FormattedStringBuilder.getFormattedString(
                   distanceFormat, UnitOptions.CurrentUnitMode,
                   suppressDistanceUnits, false, diameter, false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Formats the thread's tap drill diameter converted to model units; the radius form halves
        /// it before conversion, so a drill of 8 is formatted as 4 times the factor.
        /// </summary>
        private string getThreadDrillText(TappedThread tappedThread, bool bAsRadius = false)
        {
            if (tappedThread == null || !tappedThread.ValidThread)
            {
                return string.Empty;
            }
            double threadDrill = 0.0;
            if (tappedThread.ValidThread)
            {
                threadDrill = tappedThread.TapDrillDiameter;
            }

            if (threadDrill > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                if (bAsRadius)
                {
                    threadDrill /= 2;
                }

                return FormattedStringBuilder.getFormattedString(
                   distanceFormat, UnitOptions.CurrentUnitMode,
                   suppressDistanceUnits, false, convertToModelUnits(threadDrill, tappedThread),
                   false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Turns one thread data token into formatted text; all tokens give empty text when there
        /// is no thread, and any exception is logged and also gives empty text.
        /// </summary>
        private string getThreadInfoTokenText(int token)
        {
            try
            {
                TappedThread tappedThread = TappedThread;

                if (tappedThread == null)
                {
                    return string.Empty;
                }

                if (token == THREAD_CLASS_PLACEHOLDER)
                {
                    return getThreadClassText(tappedThread);
                }
                else if (token == THREAD_DRILL_PLACEHOLDER)
                {
                    return getThreadDrillText(tappedThread);
                }
                else if (token == THREAD_DRILL_RADIUS_PLACEHOLDER)
                {
                    return getThreadDrillText(tappedThread, true);
                }
                else if (token == THREAD_NAME_PLACEHOLDER)
                {
                    return getThreadName(tappedThread);
                }
                else if (token == THREAD_LEN_PLACEHOLDER)
                {
                    // Thread length is formatted from this callout's stored value and is not
                    // passed through convertToModelUnits.
                    return getThreadLengthText(threadLength);
                }
                else if (token == THREAD_NUMBER_OF_ITEMS_PLACEHOLDER)
                {
                    int? iQty = NumberOfThreads;
                    // A count that is null or 1 or less prints as "1"; a count of 3 prints "3".
                    return (iQty > 1) ? Convert.ToString(iQty) : "1";
                }
                else if (token == THREAD_DIA_PLACEHOLDER)
                {
                    // The plain diameter tokens use this callout's own major diameter, while the
                    // major diameter tokens below read the thread table and convert units.
                    double hole_diameter = MajorDiameter;
                    return getThreadDiaText(hole_diameter);
                }
                else if (token == THREAD_RADIUS_PLACEHOLDER)
                {
                    double hole_diameter = MajorDiameter;
                    return getThreadDiaText(hole_diameter, true);
                }
                else if (token == TOLERANCE_DIA_PLACEHOLDER ||
                    token == TOLERANCE_RADIUS_PLACEHOLDER)
                {
                }
                else if (token == MAJOR_DIA_PLACEHOLDER)
                {
                    return getThreadMajorDiameter(tappedThread);
                }
                else if (token == MAJOR_RADIUS_PLACEHOLDER)
                {
                    return getThreadMajorDiameter(tappedThread, true);
                }
                else if (token == PITCH_DIA_PLACEHOLDER)
                {
                    return getThreadPitchDiameter(tappedThread);
                }
                else if (token == PITCH_RADIUS_PLACEHOLDER)
                {
                    return getThreadPitchDiameter(tappedThread, true);
                }
                else if (token == MIN_DIA_PLACEHOLDER)
                {
                    return getThreadMinorDiameter(tappedThread);
                }
                else if (token == MIN_RADIUS_PLACEHOLDER)
                {
                    return getThreadMinorDiameter(tappedThread, true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ExternalThreadCallout.getThreadInfoText () failed: " + e);
                ApplicationContext.logException(e);
            }
            return string.Empty;
        }

        private string getThreadLengthText(double threadLength)
        {
            if (threadLength > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                return FormattedStringBuilder.getFormattedString(distanceFormat,
                    UnitOptions.CurrentUnitMode, suppressDistanceUnits, false,
                    threadLength, false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A valid thread supplies its table major diameter. Otherwise this callout's own major
        /// diameter is used, but it is still passed through convertToModelUnits using the thread's
        /// English flag.
        /// </summary>
        private string getThreadMajorDiameter(TappedThread tappedThread, bool bAsRadius = false)
        {
            if (tappedThread == null)
            {
                return string.Empty;
            }
            double threadMajorDiameter = 0.0;

            if (tappedThread.ValidThread)
            {
                threadMajorDiameter = tappedThread.MajorDiameter;
            }
            else
            {
                threadMajorDiameter = MajorDiameter;
            }

            if (threadMajorDiameter > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                if (bAsRadius)
                {
                    threadMajorDiameter /= 2;
                }

                return FormattedStringBuilder.getFormattedString(
                   distanceFormat, UnitOptions.CurrentUnitMode,
                   suppressDistanceUnits, false, convertToModelUnits(
                    threadMajorDiameter, tappedThread), false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Minor and pitch diameters come only from a valid thread; they are halved for the radius
        /// form, converted, and empty when not positive.
        /// </summary>
        private string getThreadMinorDiameter(TappedThread tappedThread, bool bAsRadius = false)
        {
            if (tappedThread == null || !tappedThread.ValidThread)
            {
                return string.Empty;
            }
            double threadMinorDiameter = tappedThread.MinorDiameter;

            if (threadMinorDiameter > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                if (bAsRadius)
                {
                    threadMinorDiameter /= 2;
                }

                return FormattedStringBuilder.getFormattedString(
                   distanceFormat, UnitOptions.CurrentUnitMode,
                   suppressDistanceUnits, false, convertToModelUnits(
                    threadMinorDiameter, tappedThread), false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only a valid thread's name is returned; an invalid or null thread gives empty text.
        /// </summary>
        private string getThreadName(TappedThread tappedThread)
        {
            if (tappedThread == null)
            {
                return string.Empty;
            }

            string threadName = string.Empty;

            if (tappedThread.ValidThread)
            {
                threadName = tappedThread.Name;
            }

            return threadName;
        }

        private string getThreadPitchDiameter(TappedThread tappedThread, bool bAsRadius = false)
        {
            if (tappedThread == null || !tappedThread.ValidThread)
            {
                return string.Empty;
            }
            double threadPitchDiameter = tappedThread.PitchDiameter;

            if (threadPitchDiameter > 0.0 && distanceFormat != null && UnitOptions != null)
            {
                if (bAsRadius)
                {
                    threadPitchDiameter /= 2;
                }

                return FormattedStringBuilder.getFormattedString(
                   distanceFormat, UnitOptions.CurrentUnitMode,
                   suppressDistanceUnits, false, convertToModelUnits(
                    threadPitchDiameter, tappedThread), false, null);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// User tokens start at 3000, so token 3000 reads customStrings entry 0.
        /// </summary>
        private string getUserDefinedTokenText(int token)
        {
            return (string)customStrings.at(token - USER_DEFINED_TOKEN_OFFSET);
        }

        private bool isConstantToken(int token)
        {
            return token >= CONSTANT_VALUE_TOKEN_START && token <= CONSTANT_VALUE_TOKEN_END;
        }

        /// <summary>
        /// Fills the shared map from token numbers to name constants. Some names share a number (17
        /// and 2010), so those pairs fall on the same key.
        /// </summary>
        private static void buildTerms()
        {
            terms.add(CONSTANT_VALUE_TOKEN_START, IExternalThreadInfoProvider_Fields.CONSTANT_VALUE_TOKEN_START_NAME);
            terms.add(DASH, IExternalThreadInfoProvider_Fields.DASH_NAME);
            terms.add(DEGRESS_SYMBOL, IExternalThreadInfoProvider_Fields.DEGREE_SYMBOL_NAME);
            terms.add(DEPTH_SYMBOL, IExternalThreadInfoProvider_Fields.DEPTH_SYMBOL_NAME);
            terms.add(DIA_SYMBOL, IExternalThreadInfoProvider_Fields.DIAMETER_SYMBOL_NAME);
            terms.add(EXT_SYMBOL, IExternalThreadInfoProvider_Fields.EXTERNAL_SYMBOL_NAME);
            terms.add(INT_SYMBOL, IExternalThreadInfoProvider_Fields.INTERNAL_SYMBOL_NAME);
            terms.add(SPACE, IExternalThreadInfoProvider_Fields.SPACE_NAME);
            terms.add(CONSTANT_VALUE_TOKEN_END, IExternalThreadInfoProvider_Fields.CONSTANT_VALUE_TOKEN_END_NAME);

            terms.add(PLACEHOLDER_VALUE_TOKEN_START, IExternalThreadInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_START_NAME);
            terms.add(THREAD_CLASS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_CLASS_NAME);
            terms.add(THREAD_DRILL_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_DRILL_NAME);
            terms.add(THREAD_DRILL_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_DRILL_RADIUS_NAME);
            terms.add(THREAD_NAME_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_CALLOUT_NAME);
            terms.add(THREAD_LEN_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_LENGTH_NAME);
            terms.add(THREAD_NUMBER_OF_ITEMS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.NUMBER_OF_THREADS_NAME);
            terms.add(THREAD_DIA_PLACEHOLDER, IExternalThreadInfoProvider_Fields.DIAMETER_NAME);
            terms.add(TOLERANCE_DIA_PLACEHOLDER, IExternalThreadInfoProvider_Fields.DIAMETER_TOLERANCE_NAME);
            terms.add(MAJOR_DIA_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_MAJOR_DIAMETER_NAME);
            terms.add(MIN_DIA_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_MINOR_DIAMETER_NAME);
            terms.add(PITCH_DIA_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_PITCH_DIAMETER_NAME);
            terms.add(THREAD_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.RADIUS_NAME);
            terms.add(TOLERANCE_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.RADIUS_TOLERANCE_NAME);
            terms.add(MAJOR_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_MAJOR_RADIUS_NAME);
            terms.add(MIN_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_MINOR_RADIUS_NAME);
            terms.add(PITCH_RADIUS_PLACEHOLDER, IExternalThreadInfoProvider_Fields.THREAD_PITCH_RADIUS_NAME);
            terms.add(PLACEHOLDER_VALUE_TOKEN_END, IExternalThreadInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_END_NAME);

            terms.add(NEW_LINE, IExternalThreadInfoProvider_Fields.NEW_LINE_NAME);

            terms.add(USER_DEFINED_TOKEN_OFFSET, IExternalThreadInfoProvider_Fields.USER_DEFINED_TOKEN_OFFSET_NAME);

        }

        /// <summary>
        /// Thread data tokens, 0–17, handled by getThreadInfoTokenText; each radius token pairs
        /// with a diameter token.
        /// </summary>
        private const int PLACEHOLDER_VALUE_TOKEN_START = 0;
        private const int THREAD_CLASS_PLACEHOLDER = 1;
        private const int THREAD_DRILL_PLACEHOLDER = 2;
        private const int THREAD_NAME_PLACEHOLDER = 3;
        private const int THREAD_LEN_PLACEHOLDER = 4;
        private const int THREAD_NUMBER_OF_ITEMS_PLACEHOLDER = 5;
        private const int THREAD_DIA_PLACEHOLDER = 6;
        private const int TOLERANCE_DIA_PLACEHOLDER = 7;
        private const int MAJOR_DIA_PLACEHOLDER = 8;
        private const int PITCH_DIA_PLACEHOLDER = 9;
        private const int MIN_DIA_PLACEHOLDER = 10;
        private const int THREAD_CALLOUT_PLACEHOLDER = 11;
        private const int THREAD_RADIUS_PLACEHOLDER = 12;
        private const int TOLERANCE_RADIUS_PLACEHOLDER = 13;
        private const int MAJOR_RADIUS_PLACEHOLDER = 14;
        private const int PITCH_RADIUS_PLACEHOLDER = 15;
        private const int MIN_RADIUS_PLACEHOLDER = 16;
        private const int THREAD_DRILL_RADIUS_PLACEHOLDER = 17;
        private const int PLACEHOLDER_VALUE_TOKEN_END = 17;

        /// <summary>
        /// Fixed symbol tokens, 2000–2010; NEW_LINE shares 2010 with the range end, so
        /// isConstantToken covers it.
        /// </summary>
        private const int CONSTANT_VALUE_TOKEN_START = 2000;
        private const int DASH = 2001;
        private const int DEGRESS_SYMBOL = 2002;
        private const int DEPTH_SYMBOL = 2003;
        private const int DIA_SYMBOL = 2004;
        private const int EXT_SYMBOL = 2005;
        private const int INT_SYMBOL = 2006;
        private const int SPACE = 2007;
        private const int THREAD_X_FORMAT1 = 2008;
        private const int THREAD_X_FORMAT2 = 2009;
        private const int CONSTANT_VALUE_TOKEN_END = 2010;
        private const int NEW_LINE = 2010;

        /// <summary>
        /// Base for user tokens: token minus this value indexes customStrings.
        /// </summary>
        private const int USER_DEFINED_TOKEN_OFFSET = 3000;

        /// <summary>
        /// Static and shared by every instance; it is filled once through AllTerms.
        /// </summary>
        private static HashMap terms = new HashMap();

        private int stateID;
        private int majorFaceIndex;

        private int majorEdgeIndex;

        private int chamferFaceIndex;

        private int chamferEdgeIndex;

        /// <summary>
        /// Starts as the null guid and the identity transform, so a callout made by the minimal
        /// constructor still has a member placement that can be inverted.
        /// </summary>
        private Guid designMemberGuid = Guid.NULL_GUID;
        private TransformXYZ memberTransform = TransformXYZ.IDENTITY_TRANSFORM;

        private RayXYZ startCenterRay;

        private double majorDiameter;

        private double threadLength;

        /// <summary>
        /// Plain flag with a get and set; it starts true and nothing in this class reads it.
        /// </summary>
        private bool isDefaultPosition = true;

        private string threadCalloutString;

        private TappedThread tappedThread;

        /// <summary>
        /// Cached layout, rebuilt on demand by AttachmentPointsArray and excluded from
        /// serialization.
        /// </summary>
        [NonSerialized]
        private PointUV[] attachmentPoints;

        /// <summary>
        /// Starts as an empty list, so user tokens fail only when their index is out of range, not
        /// on a null list.
        /// </summary>
        private Sequence customStrings = new Array();

        /// <summary>
        /// Cached drawable text, excluded from serialization and rebuilt by createTextObjects.
        /// </summary>
        [NonSerialized]
        private Sequence textObjects;

        /// <summary>
        /// Unit settings are excluded from serialization, so after deserializing the UnitOptions
        /// property must be set again before lengths are formatted.
        /// </summary>
        [NonSerialized]
        private UnitOptions unitOptions;

        private MeasurementFormat distanceFormat;

        /// <summary>
        /// Derived from UnitOptions.ShowDimensionUnits and passed to every length formatting call.
        /// </summary>
        [NonSerialized]
        private bool suppressDistanceUnits;

        /// <summary>
        /// Cached joined rich text for the standard path; while it is set it takes the place of the
        /// token text, and clearRichText or resetTextObjects clears it.
        /// </summary>
        private string richTextString;

        /// <summary>
        /// Ordered token list that is rendered in sequence; it can be null, in which case only the
        /// cached rich text can be drawn.
        /// </summary>
        private Sequence calloutStructure;

        /// <summary>
        /// Index-aligned with the attachment point array: 0–2 are left bottom, middle and top, and
        /// 3–5 are the right side.
        /// </summary>
        static readonly string[] attachmentOptions = new string[] {
            LString.getLocalizedString("DOM_LEFTBOTTO"),
            LString.getLocalizedString("DOM_LEFTMIDDL"),
            LString.getLocalizedString("DOM_LEFTTOP"),
            LString.getLocalizedString("DOM_RIGHTBOTT"),
            LString.getLocalizedString("DOM_RIGHTMIDD"),
            LString.getLocalizedString("DOM_RIGHTTOP")};
    }
}
