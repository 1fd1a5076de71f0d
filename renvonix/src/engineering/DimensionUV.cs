using com.renvonix.design;
using System;
using System.Collections;
using System.Collections.Generic;

using com.renvonix.geometry;

using com.renvonix.constraint;
using com.renvonix.parametrics;
using com.renvonix.utils;

using com.objectspace.jgl;

using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering {
/// <summary>
/// Serializable base for every dimension type. Subclasses supply the geometry (figure generation,
/// extents, text point and measurement), while this class keeps the shared style, annotation,
/// clipping, gapping and suppression state. The cached sub-figure fields are read by the gapping
/// and associative-figure code, and clearCachedFigureData resets them.
/// </summary>
[Serializable()]
public abstract class DimensionUV : IAssociativeEntity, ICachedData 
{
  /// <summary>
  /// Identifies each cached sub-figure field. getFigureForSubFigureID maps an ID back to its field,
  /// and the gap piece maps and the intersection collector are keyed by it. DimensionTextUnderline
  /// has a field but takes no part in gapping, because neither the gap-generating lists nor
  /// intersectWithFigures include it.
  /// </summary>
  public enum DimensionSubFigureID {DimensionLine1, DimensionLine2, ExtensionLine1, ExtensionLine2, ShoulderLine, DimensionTextUnderline, DimensionLineJogRemainder, Arrow1GapGeneratingLine, Arrow2GapGeneratingLine, DimensionArc1, DimensionArc2, ExtensionArc};

  public const int UNDEFINED_MEASUREMENT_ID = -1;
  /// <summary>
  /// Line sub-figures that subclasses fill during figure generation. Any of them may be null when
  /// the dimension type or its state does not produce it, and every consumer here checks for null.
  /// clearCachedFigureData sets all of them back to null.
  /// </summary>
  protected LineUV dimensionLine1, dimensionLine2, extensionLine1, extensionLine2, 
    shoulderLine, dimensionTextUnderline, dimensionLineJogRemainder,
    arrow1GapGeneratingLine, arrow2GapGeneratingLine;
  protected const double ARROW_GAP_GENERATION_EXPANSION_FACTOR = 1.33;
  /// <summary>
  /// Arc sub-figures. They are handled like the line fields but are cut through the angular
  /// parameter path in addSubFigureGaps.
  /// </summary>
  protected CircularArcUV dimensionArc1, dimensionArc2, extensionArc;
  /// <summary>
  /// Lazily built caches, where null means rebuild on the next access. addSubFigureGaps nulls the
  /// line and arc lists so that they pick up newly cut pieces. clearCachedFigureData nulls all of
  /// them.
  /// </summary>
  protected List<LineUV> gapGeneratingLines = null, gapGeneratingArrowLines = null;
  private List<CircularArcUV> gapGeneratingArcs = null;
  /// <summary>
  /// For each sub-figure, the pieces left after gaps are cut; null until the first gap is added.
  /// Once present, GapGeneratingLines and GapGeneratingArcs return these pieces in place of the
  /// whole sub-figure.
  /// </summary>
  private Dictionary<DimensionSubFigureID,List<LineUV>> gappedLinesMap = null;
  private Dictionary<DimensionSubFigureID,List<CircularArcUV>> gappedArcsMap = null;
  /// <summary>
  /// Union of the extents of all gap-generating lines and arcs. It is cached on first use and
  /// cleared only by clearCachedFigureData.
  /// </summary>
  private ExtentUV gapGeneratingExtent = null;
  /// <summary>
  /// Zero or a negative value turns gap checking off (CheckForIntersections is false). Between two
  /// dimensions, comparing this order with the other one's decides whether only the other's arrow
  /// lines cut this one or all of its lines do; see the private collectIntersections.
  /// </summary>
  private int gapCalculationOrder = 0;
  /// <summary>
  /// Set by addGaps. It lets generateGappedFigure still return a figure when a later pass finds no
  /// new intersections after gaps were cut before. Not serialized.
  /// </summary>
  [NonSerialized()] private bool figureHasGaps = false;
  private DimensionStyle dimStyle;
  /// <summary>
  /// Copy of the style's Id, taken whenever a style is assigned. Null marks a local style, and only
  /// then do the style-backed setters write into dimStyle, so a named style is never modified
  /// through these setters.
  /// </summary>
  private int? dimStyleId;
  private DimensionAnnotation measurementAnnotation;
  private EntityHeaderProperties headerProperties;
  /// <summary>
  /// Null means undriven. Driving treats any non-null driver as driving, unless it is an IParameter
  /// that is itself driven.
  /// </summary>
  private Object driver = null;

  /// <summary>
  /// Link to the block-level wrapper that owns this dimension. It gives access to the block
  /// definition whose other dimensions are checked for gaps. Not serialized; it holds whatever the
  /// BlockDimension setter last assigned.
  /// </summary>
  [NonSerialized()] private IBlockDimension blockDimension = null;

  //....11.6.10 object state reduction - begin...
  public static readonly System.Collections.BitArray NO_DIMENSION_STYLE_BITS = new System.Collections.BitArray(DimensionUV.NUM_DIM_STYLE_BITS, false);
  //....11.6.10 object state reduction - end...

  private MeasurementCalculator calculator;
  /// <summary>
  /// Created in the constructor with a back reference to this dimension; subclasses reach it
  /// through the DimensionFigureHelper property.
  /// </summary>
  private DimensionFigureHelper dimensionFigureHelper;

  /// <summary>
  /// Public suppression flags. The Suppress* properties also reach them, and so do the packed
  /// SuppressLineBooleans and GapForeshortenSuppressLineBits values.
  /// </summary>
  public bool suppressFirstDimensionLine=false, suppressFirstExtensionLine=false, suppressSecondDimensionLine=false, suppressSecondExtensionLine=false;
  protected const string SUPPRESS_FIRST_EXTENSION_LINE_KEY = "suppressFirstExtensionLine";
  protected const string SUPPRESS_SECOND_EXTENSION_LINE_KEY = "suppressSecondExtensionLine";
  protected bool isForeshortened = false;
  public const int UNDEFINED_TYPE = -1, LINEAR_TYPE = 0, CIRCULAR_TYPE = 1, ANGULAR_TYPE = 2;
  /// <summary>
  /// Bit flags packed by GapForeshortenSuppressLineBits; SuppressLineBooleans reads back only the
  /// low four. Example: first dimension line suppressed plus foreshortened gives 0x1 | 0x20 = 0x21.
  /// setDifferentDimPropBits uses the same bit values as literals.
  /// </summary>
  public const int
      SUPPRESS_FIRST_DIMENSION_LINE = 0x1,
      SUPPRESS_SECOND_DIMENSION_LINE = 0x2,
      SUPPRESS_FIRST_EXTENSION_LINE = 0x4,
      SUPPRESS_SECOND_EXTENSION_LINE = 0x8,
      GAP_DIMENSION = 0x10,
      FORESHORTEN_DIMENSION = 0x20;

  /// <summary>
  /// Delegates to the four-argument constructor with no annotations, so syncAnnotationDimStyles is
  /// skipped there.
  /// </summary>
  public DimensionUV(DimensionStyle dimensionStyle, EntityHeaderProperties headerProperties)
  : this(dimensionStyle, null, null, headerProperties) {
  }

  /// <summary>
  /// Same as the main constructor without a dual annotation.
  /// </summary>
  public DimensionUV(DimensionStyle dimensionStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties)
  : this(dimensionStyle, measurementAnnotation, null, headerProperties) {
  }

  protected internal double expandScale = 1.2;
  private bool useAnnotationPlacementFromDimStyle = true;
  /// <summary>
  /// Paper-space scale applied to annotation extents, witness offsets and text gaps. getFigure and
  /// getFilledArrowHeadFigures overwrite it with their arrowhead scale before generating, so later
  /// calls see the value from the most recent generation.
  /// </summary>
  [NonSerialized()] private double scaleFactor = 1.0;
  /// <summary>
  /// Clippers applied to points and to the text position. It starts as an empty Array, so
  /// getClippedPointTransform returns the identity until a set is assigned.
  /// </summary>
  [NonSerialized()] private Sequence clipperSet = new Array();

  /// <summary>
  /// Lookup from public sub-figure IDs to the current lines, rebuilt by
  /// updateAssociativeEntityFiguresMap. getAssociativeFigure and getAssociativePoint read it.
  /// </summary>
  [NonSerialized()] private Dictionary<AssociativeSubFigureID, LineUV> constituentFiguresMap = new Dictionary<AssociativeSubFigureID, LineUV>();

  /// <summary>
  /// Builds the calculator and the figure helper first, both pointing back at this instance.
  /// dimensionStyle must be non-null because its Id is read. The dual annotation is attached to the
  /// primary one, so passing a dual without a primary throws a null reference. Styles are synced
  /// into the annotation only when one is given.
  /// </summary>
  public DimensionUV(DimensionStyle dimensionStyle,
      DimensionAnnotation measurementAnnotation, DimensionAnnotation dualAnnotation,
      EntityHeaderProperties headerProperties) {
    //....................11.9.08...Clone useLocalDimStyle starts here - begin..........
    calculator = new DimensionUVMeasurementCalculator(this);
    dimensionFigureHelper = new DimensionFigureHelper(this);   
    //....................11.9.08...Clone useLocalDimStyle starts here - end..........

    dimStyle = dimensionStyle;
    dimStyleId = dimensionStyle.Id;
    this.measurementAnnotation = measurementAnnotation;
    if (dualAnnotation != null)
      measurementAnnotation.setDualAnnotation(dualAnnotation);
    this.headerProperties = headerProperties;

    if (measurementAnnotation != null)
      syncAnnotationDimStyles();
  }

  /// <summary>
  /// Returns null when the ID has no entry, because TryGetValue leaves the out value at its
  /// default.
  /// </summary>
  public static LineUV getConstituentLine(Dictionary<AssociativeSubFigureID, LineUV> constituentFiguresMap
      , AssociativeSubFigureID targetFigureID) {
    LineUV targetLine = null;
    constituentFiguresMap.TryGetValue(targetFigureID, out targetLine);
    return targetLine;
  }

  /// <summary>
  /// Any exception from evaluating the parameter is swallowed and reported as a null point, the
  /// same result as an unknown ID.
  /// </summary>
  public static PointUV getPointOnConstituentLine(Dictionary<AssociativeSubFigureID, LineUV> constituentFiguresMap
      , AssociativeSubFigureID targetFigureID, double targetParameter) {
    PointUV leaderPoint = null;
    try {
      LineUV figure = getConstituentLine(constituentFiguresMap, targetFigureID);
      if (figure != null)
        leaderPoint = figure.getParametricPoint(targetParameter);
    }
    catch (Exception) {

    }
    return leaderPoint;
  }

  /// <summary>
  /// Picks the constituent line closest to the candidate point, projects the point onto that line's
  /// axis and returns the line parameter of the projection. The matching key is written to
  /// targetFigureID. If no entry equals the chosen line, targetFigureID is left unchanged and -1 is
  /// returned.
  /// </summary>
  public static double getProjectedPtParameterOnFigure(PointUV candidatePoint
      , Dictionary<AssociativeSubFigureID, LineUV> constituentFiguresMap
      , ref AssociativeSubFigureID targetFigureID) {
    double targetParameter = -1;
    Sequence figures = new Array();
    foreach (KeyValuePair<AssociativeSubFigureID, LineUV> pair in constituentFiguresMap)
      figures.add(pair.Value);

    LineUV dimFigure = candidatePoint.getClosestLine(figures, true);
    foreach (KeyValuePair<AssociativeSubFigureID, LineUV> pair in constituentFiguresMap) {
      if (pair.Value.Equals(dimFigure)) {
        targetFigureID = pair.Key;
        PointUV projection = dimFigure.asAxis().getPointProjection(candidatePoint);
        targetParameter = dimFigure.getParameterAtPoint(projection);
        break;
      }
    }

    return targetParameter;
  }

  /// <summary>
  /// Base default: verification is never requested and the setter ignores its value. Subclasses can
  /// override it.
  /// </summary>
  virtual public bool MarkedForOwnedValueVerification {
    get {
      return false;
    }

    set {
      ;
    }
  }

  virtual public void verifyOwnedValues() {
  }

  /// <summary>
  /// Recomputes the primary value through the calculator, which calls back into the subclass's
  /// calculateMeasurement, then multiplies it by getPrimaryMeasurementAdjustFactor (1.0 in this
  /// base). The text caches are cleared after the value is adjusted. The dual annotation copies
  /// properties from the primary before clearing its own text, and extents are reset last. Does
  /// nothing when there is no annotation.
  /// </summary>
  virtual public void resetCachedData() {
    if (measurementAnnotation != null) {
      measurementAnnotation.updateMeasurementValue(calculator);

      double rawMeasurementValue = measurementAnnotation.PrimaryMeasurement.Value;
      measurementAnnotation.PrimaryMeasurement.Value = rawMeasurementValue *
          getPrimaryMeasurementAdjustFactor();

      measurementAnnotation.resetCachedTextObjects();
      DimensionAnnotation dualAnnotation = measurementAnnotation.getDualAnnotation();
      if (dualAnnotation != null) {
        dualAnnotation.syncProperties(measurementAnnotation, 4L);
        dualAnnotation.resetCachedTextObjects();
      }

      measurementAnnotation.resetAnnotationExtents();
    }
  }

  /// <summary>
  /// Setting is ignored unless IsForeshortenable, which is false in this base, so only overriding
  /// types can switch foreshortening on here. restorePersistedForeshortened writes the field
  /// without that check.
  /// </summary>
  virtual public bool Foreshortened {
    set {
      if (IsForeshortenable)
        isForeshortened = value;
    }

    get {
      return isForeshortened;
    }
  }

  private bool isClipable = true;
  public bool Clipable {
    set {
      isClipable = value;
    }

    get {
      return isClipable;
    }
  }

  /// <summary>
  /// Bypasses the IsForeshortenable check, so a loaded state is kept exactly as given.
  /// </summary>
  public void restorePersistedForeshortened(bool targetIsForeshortend) {
    isForeshortened = targetIsForeshortend;
  }

  virtual public bool IsForeshortenable {
    get {
      return false;
    }
  }

  /// <summary>
  /// Together, these base defaults describe a dimension with no drag points: a null list, Undefined
  /// IDs, null change data and no-op updates.
  /// </summary>
  virtual public List<PointUV> DragPoints {
    get {
      return null;
    }
  }

  virtual public DimensionConstants.DragPointID getDragPointID(PointUV endPoint) {
    return DimensionConstants.DragPointID.Undefined;
  }

  virtual public void updateDragPoint(PointUV newLocation,
      ref DimensionConstants.DragPointID pointID) {
  }

  virtual public Dictionary<string, object> getDragPointChangeData(DimensionConstants.DragPointID pointID) {
    return null;
  }

  virtual public void applyDragPointChangeData(Dictionary<string, object> changeDataMap,
      DimensionConstants.DragPointID pointID) {
  }

  /// <summary>
  /// Returns a new empty sequence on every call. collectAssociatedPrimitivesInfo does nothing
  /// further when the sequence is empty.
  /// </summary>
  virtual public Sequence getOwnedValueHolders() {
    return new Array();
  }

  public IBlockDimension BlockDimension {
    set {
      blockDimension = value;
    }
    get {
      return blockDimension;
    }
  }

  /// <summary>
  /// Null when no block dimension is attached. generateGappedFigure tries this first and falls back
  /// to PreviewBlockDefinition.
  /// </summary>
  protected IBlockDefinition BlockDefinition {
    get {
      if (blockDimension != null)
        return blockDimension.Definition;
      return null;
    }
  }

  protected IBlockDefinition PreviewBlockDefinition {
    get {
      if (blockDimension != null)
        return blockDimension.PreviewDefinition;
      return null;
    }
  }

  abstract public void alignTextPointThroughPoint(PointUV alignmentPoint);

  abstract public Sequence AxisHolders {
    get;
  }

  abstract public Sequence DoubleValueHolders {
    get;
  }

  abstract public Sequence PointHolders {
    get;
  }

  /// <summary>
  /// getFilledArrowHeadFigures and getFigure store the arrowhead scale in scaleFactor before
  /// calling these.
  /// </summary>
  abstract public FigureUV[] generateArrowHeadFigures(Sequence clipperSet);

  abstract public FigureUV generateFigure(Sequence clipperSet, bool checkForValidFigure);

  abstract public ExtentUV getExtents(bool includeReferencePoints, Nullable<double> overrideScaleFactor = null);

  abstract public bool isRemovedByClipping(Sequence clipperSet, double paperSpaceScale);

  //....................11.9.08...Clone useLocalDimStyle starts here - begin..........
  abstract public DimensionUV copyTransform(TransformUV transform, DimensionStyle defaultDimensionStyle,
      DimensionAnnotation sourceDimensionAnnotation);

  /// <summary>
  /// Copies through copyTransform with the identity transform, passing this dimension's current
  /// style and annotation as the sources.
  /// </summary>
  virtual public DimensionUV copy()
  {
    return copyTransform(TransformUV.IDENTITY_TRANSFORM, getDimensionStyle(), MeasurementAnnotation);
  }
  //....................11.9.08...Clone useLocalDimStyle starts here - end..........

  virtual public void copyTransformGappedForeshortenedLineSuppressionStates(DimensionUV fromDimension,
      TransformUV transform) {
    // Copies the suppression flags, gap order and foreshortening from another dimension. The
    // second extension flag goes through its virtual property; the others are assigned directly.
    suppressFirstDimensionLine = fromDimension.suppressFirstDimensionLine;
    suppressSecondDimensionLine = fromDimension.suppressSecondDimensionLine;
    suppressFirstExtensionLine = fromDimension.suppressFirstExtensionLine;
    SuppressSecondExtensionLine = fromDimension.suppressSecondExtensionLine;
    gapCalculationOrder = fromDimension.gapCalculationOrder;
    isForeshortened = fromDimension.isForeshortened;
  }

  /// <summary>
  /// A named style (non-null Id) is shared by reference. A local style is copied into a new local
  /// style, so the two dimensions never edit the same style object.
  /// </summary>
  public static void setDimensionStyle(DimensionUV targetDimension, DimensionUV sourceDimension) {
    DimensionStyle sourceDimStyle = sourceDimension.getDimensionStyle();
    if (sourceDimStyle.Id != null)
      targetDimension.setDimensionStyle(sourceDimStyle);
    else {
      DimensionStyle localTargetDimStyle = new DimensionStyle(null, "localDimStyle");
      localTargetDimStyle.setEqualTo(sourceDimStyle);
      targetDimension.setDimensionStyle(localTargetDimStyle);
    }
    targetDimension.resetCachedData();
  }

  virtual public void copyDriver(DimensionUV source) {
    // Copies the driver without touching ShowAsReference, because updateMeasurementFormat is
    // passed as false. setDriver still resets cached data.
    setDriver(source.getDriver(), false);
  }

  virtual public void fixQuadrantDirection() {
  }

  /// <summary>
  /// Returns a translation by the offset point of the first clipper whose figure contains the
  /// point. Returns the identity for a null point, an empty or null clipper set, or no containing
  /// clipper. getClipperSetTransform differs: it multiplies the offsets of all clippers.
  /// </summary>
  public TransformUV getClippedPointTransform(PointUV originalPoint) {
    TransformUV resultXform = TransformUV.IDENTITY_TRANSFORM;
    if (originalPoint == null)
      return resultXform;
    if (clipperSet == null || clipperSet.isEmpty())
      return resultXform;

    foreach (ViewClipper clipper in clipperSet) {
      if (clipper.ClippingFigure.isPointInFigure(originalPoint)) {
        PointUV offsetPoint = clipper.OffsetPoint;
        resultXform = TransformUV.newTranslation(offsetPoint.u, offsetPoint.v);
        break;
      }
    }

    return resultXform;
  }

  /// <summary>
  /// When Clipable is true, the clip result is returned as is, even when null. When false, a null
  /// clip result falls back to the original point. A null input returns null.
  /// </summary>
  public PointUV getClippedPoint(PointUV originalPoint) {
    PointUV clippedPoint = null;
    if (originalPoint != null) {
      clippedPoint = originalPoint.getClippedPoint(this.clipperSet, false);
      if (isClipable) {
        return clippedPoint;
      }
      if (clippedPoint != null) {
        return clippedPoint;
      }
      else {
        return originalPoint;
      }
    }
    return originalPoint;
  }

  /// <summary>
  /// Without a more specific target, association uses the first dimension figure.
  /// </summary>
  public AssociativeSubFigureID getDefaultAssociativeSubFigureID() {
    return AssociativeSubFigureID.DIMENSION_FIGURE_1_ID;
  }

  virtual public DimensionStyle getDimensionStyle() {
    return dimStyle;
  }

  virtual public Object getDriver() {
    return driver;
  }

  /// <summary>
  /// Passes true for includeReferencePoints.
  /// </summary>
  public ExtentUV getExtents() {
    return getExtents(true);
  }

  virtual public FigureUV getFigure(double arrowheadScale, Sequence clipperSet) {
    return getFigure(arrowheadScale, clipperSet, false);
  }

  /// <summary>
  /// Records the arrowhead scale in scaleFactor, which getWitness, getLineBreaks and the extent
  /// helpers later read, then has the subclass generate the figure.
  /// </summary>
  public FigureUV getFigure(double arrowheadScale, Sequence clipperSet, bool checkForValidFigure) {
    scaleFactor = arrowheadScale;
    return generateFigure(clipperSet, checkForValidFigure);
  }

  virtual public FigureUV[] getFilledArrowHeadFigures(double arrowheadScale, Sequence clipperSet) {
    scaleFactor = arrowheadScale;
    return generateArrowHeadFigures(clipperSet);
  }

  /// <summary>
  /// Built once from the arrow gap lines present on first read and reset by clearCachedFigureData.
  /// addSubFigureGaps does not null it, so it holds the whole arrow lines, not cut pieces.
  /// </summary>
  virtual public List<LineUV> GapGeneratingArrowLines {
    get {
      if (gapGeneratingArrowLines == null) {
        gapGeneratingArrowLines = new List<LineUV>();
        if (arrow1GapGeneratingLine != null)
          gapGeneratingArrowLines.Add(arrow1GapGeneratingLine);
        if (arrow2GapGeneratingLine != null)
          gapGeneratingArrowLines.Add(arrow2GapGeneratingLine);
      }
      return gapGeneratingArrowLines;
    }
  }

  /// <summary>
  /// Lists every present line that can cut other dimensions; the text underline is not included.
  /// Before any gap is cut it holds the whole sub-figures. After addSubFigureGaps, each cut
  /// sub-figure is replaced by its pieces, and sub-figures without an entry stay whole. The list is
  /// cached until addSubFigureGaps or clearCachedFigureData nulls it.
  /// </summary>
  virtual public List<LineUV> GapGeneratingLines {
    get {
      if (gapGeneratingLines == null) {
        gapGeneratingLines = new List<LineUV>();
        if (gappedLinesMap == null) {
          if (dimensionLine1 != null)
            gapGeneratingLines.Add(dimensionLine1);
          if (dimensionLine2 != null)
            gapGeneratingLines.Add(dimensionLine2);
          if (extensionLine1 != null)
            gapGeneratingLines.Add(extensionLine1);
          if (extensionLine2 != null)
            gapGeneratingLines.Add(extensionLine2);
          if (shoulderLine != null)
            gapGeneratingLines.Add(shoulderLine);
          if (dimensionLineJogRemainder != null)
            gapGeneratingLines.Add(dimensionLineJogRemainder);
          if (arrow1GapGeneratingLine != null)
            gapGeneratingLines.Add(arrow1GapGeneratingLine);
          if (arrow2GapGeneratingLine != null)
            gapGeneratingLines.Add(arrow2GapGeneratingLine);
                  }
                  else {
                    List<LineUV> lineListTemp = null;

                    if (dimensionLine1 != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.DimensionLine1, out lineListTemp);
                      // TryGetValue sets lineListTemp to null on a miss, so reusing the variable
                      // across the checks below never carries pieces over from a previous
                      // sub-figure.
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(dimensionLine1);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (dimensionLine2 != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.DimensionLine2, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(dimensionLine2);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (extensionLine1 != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.ExtensionLine1, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(extensionLine1);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (extensionLine2 != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.ExtensionLine2, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(extensionLine2);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (shoulderLine != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.ShoulderLine, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(shoulderLine);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (dimensionLineJogRemainder != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.DimensionLineJogRemainder, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(dimensionLineJogRemainder);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (arrow1GapGeneratingLine != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.Arrow1GapGeneratingLine, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(arrow1GapGeneratingLine);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }

                    if (arrow2GapGeneratingLine != null) {
                      gappedLinesMap.TryGetValue(DimensionSubFigureID.Arrow2GapGeneratingLine, out lineListTemp);
                      if (lineListTemp == null)
                          gapGeneratingLines.Add(arrow2GapGeneratingLine);
                      else
                          gapGeneratingLines.AddRange(lineListTemp); ;
                    }              
        }
      }

      return gapGeneratingLines;
    }
  }

  /// <summary>
  /// Same scheme as GapGeneratingLines, applied to the three arc sub-figures through gappedArcsMap.
  /// </summary>
  public List<CircularArcUV> GapGeneratingArcs {
    get {
      if (gapGeneratingArcs == null) {
        gapGeneratingArcs = new List<CircularArcUV>();
        if (gappedArcsMap == null) {
          if (dimensionArc1 != null)
            gapGeneratingArcs.Add(dimensionArc1);
          if (dimensionArc2 != null)
            gapGeneratingArcs.Add(dimensionArc2);
          if (extensionArc != null)
            gapGeneratingArcs.Add(extensionArc);
                  }
                  else {
                    List<CircularArcUV> figList = null;

                    if (dimensionArc1 != null) {
                      gappedArcsMap.TryGetValue(DimensionSubFigureID.DimensionArc1, out figList);
                      if (figList == null)
                          gapGeneratingArcs.Add(dimensionArc1);
                      else
                          gapGeneratingArcs.AddRange(figList);
                    }

                    if (dimensionArc2 != null) {
                      gappedArcsMap.TryGetValue(DimensionSubFigureID.DimensionArc2, out figList);
                      if (figList == null)
                          gapGeneratingArcs.Add(dimensionArc2);
                      else
                          gapGeneratingArcs.AddRange(figList);
                    }

                    if (extensionArc != null) {
                      gappedArcsMap.TryGetValue(DimensionSubFigureID.ExtensionArc, out figList);
                      if (figList == null)
                          gapGeneratingArcs.Add(extensionArc);
                      else
                          gapGeneratingArcs.AddRange(figList);
                    }
        }
      }

      return gapGeneratingArcs;
    }
  }

  /// <summary>
  /// Starts from an empty extent and adds each gap-generating line and arc. Because it is cached,
  /// pieces cut later do not change it until clearCachedFigureData clears it. collectIntersections
  /// uses it as a quick overlap test before the exact intersection work.
  /// </summary>
  public ExtentUV GapGeneratingExtents {
    get {
      if (gapGeneratingExtent == null) {
        gapGeneratingExtent = new ExtentUV();
        foreach (LineUV gapLine in GapGeneratingLines)
          gapGeneratingExtent = gapGeneratingExtent.add(gapLine.Extents);

        foreach (CircularArcUV gapArc in GapGeneratingArcs)
          gapGeneratingExtent = gapGeneratingExtent.add(gapArc.Extents);

      }

      return gapGeneratingExtent;
    }
  }

  /// <summary>
  /// Cuts gaps where other dimensions of the same block cross this one. Dimensions come from the
  /// block definition, or from the preview definition when there is none; with neither, null is
  /// returned. When nothing intersects, null is returned unless gaps were cut before. Otherwise the
  /// given composite figure, or a freshly generated one, is changed in place and returned.
  /// </summary>
  public FigureUV generateGappedFigure(double arrowheadScale, Sequence clipperSet,
      bool checkForValidFigure,
      CompositeFigureUV ungappedDimensionFigure, Dictionary<DimensionUV, DimensionUV> substituteDimensionMap) {
    IBlockDefinition parentBlockDefinition = this.BlockDefinition;
    if (parentBlockDefinition == null) {
      parentBlockDefinition = this.PreviewBlockDefinition;
      if (parentBlockDefinition == null)
        return null;
    }

    Sequence dimCollection0 = parentBlockDefinition.getDimensions();

    Sequence dimCollection = dimCollection0;
    // Substitution keeps the block's order. Any dimension missing from the map keeps its own block
    // dimension; a mapped one is replaced by its substitute's BlockDimension.
    if (substituteDimensionMap != null) {
      dimCollection = new Array();
      foreach (IBlockDimension blockDimension in dimCollection0) {
        DimensionUV dim = blockDimension.getDimension();
        DimensionUV substituteDim = null;
        if (substituteDimensionMap.TryGetValue(dim, out substituteDim))
          dimCollection.add(substituteDim.BlockDimension);
        else
          dimCollection.add(blockDimension);
      }
    }

    DimensionUVIntersectionCollector intCollector = new DimensionUVIntersectionCollector();
    collectIntersections(dimCollection, intCollector);

    if (intCollector.IsEmpty && (!this.figureHasGaps))
      return null;

    // A caller may pass a figure that is already generated. Otherwise one is generated here, which
    // also sets scaleFactor.
    if (ungappedDimensionFigure == null) {
      ungappedDimensionFigure = (CompositeFigureUV) getFigure(arrowheadScale,
          clipperSet, checkForValidFigure);
    }
    if (!intCollector.IsEmpty)
      addGaps(intCollector, ungappedDimensionFigure);
    return ungappedDimensionFigure;
  }

  /// <summary>
  /// Tests each figure from another dimension against this dimension's sub-figures as segments and
  /// records the intersection parameters under the sub-figure's ID; only a DoIntersect result is
  /// recorded. Extension lines are tested under every gap style. The dimension lines, jog
  /// remainder, shoulder, arrow gap lines and arcs are tested only under AllFigures.
  /// </summary>
  private void intersectWithFigures(IEnumerable figCollection,
      DimensionUVIntersectionCollector intCollector, DimensionConstants.DimensionGapStyle gapStyle) {
    IEnumerator listEnumerator = figCollection.GetEnumerator();
    while (listEnumerator.MoveNext()) {
      FigureUV figureTemp = (FigureUV)listEnumerator.Current;
      List<double> intersectionParams = null;
      if (extensionLine1 != null) {
        if ((extensionLine1.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
          intCollector.addIntersection(intersectionParams, DimensionSubFigureID.ExtensionLine1);
        }
      }
      if (extensionLine2 != null) {
        if ((extensionLine2.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
          intCollector.addIntersection(intersectionParams, DimensionSubFigureID.ExtensionLine2);
        }
      }
      if (gapStyle == DimensionConstants.DimensionGapStyle.AllFigures)    {  
        if (dimensionLine1 != null) {
          if ((dimensionLine1.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.DimensionLine1);
          }
        }
        if (dimensionLine2 != null) {
          if ((dimensionLine2.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.DimensionLine2);
          }
        }
        if (dimensionLineJogRemainder != null) {
          if ((dimensionLineJogRemainder.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.DimensionLineJogRemainder);
          }
        }
        if (shoulderLine != null) {
          if ((shoulderLine.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.ShoulderLine);
          }
        }
        if (arrow1GapGeneratingLine != null) {
          if ((arrow1GapGeneratingLine.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.Arrow1GapGeneratingLine);
          }
        }
        if (arrow2GapGeneratingLine != null) {
          if ((arrow2GapGeneratingLine.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.Arrow2GapGeneratingLine);
          }
        }
        if (dimensionArc1 != null) {
          if ((dimensionArc1.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.DimensionArc1);
          }
        }
        if (dimensionArc2 != null) {
          if ((dimensionArc2.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.DimensionArc2);
          }
        }
        if (extensionArc != null) {
          if ((extensionArc.intersectAsSegment(figureTemp, out intersectionParams) == FigureUV.SegmentIntersectCode.DoIntersect)) {
            intCollector.addIntersection(intersectionParams, DimensionSubFigureID.ExtensionArc);
          }
        }
      }  
    }
  }

  /// <summary>
  /// Checks every dimension in the collection except this one. A pair is intersected exactly only
  /// when their gap-generating extents overlap. Each entry must implement IDimensionProducer, or
  /// the cast throws.
  /// </summary>
  public void collectIntersections(
      IEnumerable targetDimCollection, DimensionUVIntersectionCollector intersectionCollector) {
    ExtentUV thisDimExtent = this.GapGeneratingExtents;
    IEnumerator listEnumerator = targetDimCollection.GetEnumerator();
    while (listEnumerator.MoveNext()) {
      DimensionUV thatDimension = ((IDimensionProducer)listEnumerator.Current).getDimension();
      if (thatDimension != this) {
        ExtentUV thatDimExtent = thatDimension.GapGeneratingExtents;
        if (thisDimExtent.overlaps(thatDimExtent)) {
          collectIntersections(thatDimension, intersectionCollector);
        }
      }
    }
  }

  /// <summary>
  /// True only for a positive gap calculation order. It also sets the GAP_DIMENSION bit in
  /// GapForeshortenSuppressLineBits.
  /// </summary>
  public bool CheckForIntersections {
    get {
      return gapCalculationOrder > 0;
    }
  }

  /// <summary>
  /// Chooses which figures of the other dimension cut this one. Under AllFigures, the other's arrow
  /// gap lines alone are used when its order is positive and no greater than this one's; otherwise
  /// all its gap-generating lines are used. Example: with this order 3, another at 2 gives arrow
  /// lines only, while 5 or 0 gives all lines. Other gap styles use only arrow lines. Arcs are
  /// added only under AllFigures. A measurement annotation is needed to read the gap style.
  /// </summary>
  private void collectIntersections(DimensionUV thatDim, DimensionUVIntersectionCollector intCollector) {
    DimensionConstants.DimensionGapStyle gapStyle = measurementAnnotation.getUnitOptions().DimensionGapStyle;
   
    bool gapsOnAllLinesAndArcs = false;
    if (thatDim.GapCalculationOrder > 0 && thatDim.GapCalculationOrder <= gapCalculationOrder)
      gapsOnAllLinesAndArcs = true;

    List<LineUV> gapLines;

    if (gapStyle == DimensionConstants.DimensionGapStyle.AllFigures) {
      if (gapsOnAllLinesAndArcs) {
        gapLines = thatDim.GapGeneratingArrowLines;
      }
      else {
        gapLines = thatDim.GapGeneratingLines;
      }
    }
    else
      gapLines = thatDim.GapGeneratingArrowLines;

    intersectWithFigures(gapLines, intCollector, gapStyle);
    if (gapStyle == DimensionConstants.DimensionGapStyle.AllFigures) {
      List<CircularArcUV> gapArcs = thatDim.GapGeneratingArcs;
      intersectWithFigures(gapArcs, intCollector, gapStyle);
    }
  }

  //10.29.08....Prevent secondary figures from being treated as Pme twins - begin.......
  private FigureUV getFigureForSubFigureID(DimensionSubFigureID figureID) {
    // Maps an ID to its current field, which may be null. The final null covers values outside the
    // enum.
    switch (figureID) {
      case DimensionSubFigureID.DimensionLine1:
        return dimensionLine1;
      case DimensionSubFigureID.DimensionLine2:
        return dimensionLine2;
      case DimensionSubFigureID.ExtensionLine1:
        return extensionLine1;
      case DimensionSubFigureID.ExtensionLine2:
        return extensionLine2;
      case DimensionSubFigureID.DimensionLineJogRemainder:
        return dimensionLineJogRemainder;
      case DimensionSubFigureID.ShoulderLine:
        return shoulderLine;
      case DimensionSubFigureID.DimensionTextUnderline:
        return dimensionTextUnderline;
      case DimensionSubFigureID.Arrow1GapGeneratingLine:
        return arrow1GapGeneratingLine;
      case DimensionSubFigureID.Arrow2GapGeneratingLine:
        return arrow2GapGeneratingLine;
      case DimensionSubFigureID.DimensionArc1:
        return dimensionArc1;
      case DimensionSubFigureID.DimensionArc2:
        return dimensionArc2;
      case DimensionSubFigureID.ExtensionArc:
        return extensionArc;
    }
    return null;
  }


  /// <summary>
  /// First cuts each hit sub-figure into pieces. Then, for every gapped entry, it removes the whole
  /// sub-figure from the composite and adds its pieces. The composite is changed in place, and
  /// figureHasGaps is set whatever the outcome.
  /// </summary>
  private void addGaps(DimensionUVIntersectionCollector intCollector, CompositeFigureUV ungappedDimensionFigure) {
    foreach (KeyValuePair<DimensionSubFigureID, List<double>> pair in intCollector.IntersectionsMap) {
      DimensionSubFigureID figureID = pair.Key;
      List<double> subFigIntersList = pair.Value;
      this.addSubFigureGaps(figureID, subFigIntersList);
    }

    if (gappedLinesMap != null) {
      foreach (KeyValuePair<DimensionSubFigureID, List<LineUV>> gapLinesPair in gappedLinesMap) {
        DimensionSubFigureID figureID = gapLinesPair.Key;

        // Arrow gap-generating lines are skipped, so they are never fragmented.
        if (figureID == DimensionSubFigureID.Arrow1GapGeneratingLine || figureID == DimensionSubFigureID.Arrow2GapGeneratingLine)
          continue;

        List<LineUV> list = gapLinesPair.Value;

        FigureUV originalFigure = getFigureForSubFigureID(figureID);
        ungappedDimensionFigure.removeFigure(originalFigure);

        foreach (LineUV line in list)
          ungappedDimensionFigure.addFigure(line);
      }
    }

    if (gappedArcsMap != null) {
      foreach (KeyValuePair<DimensionSubFigureID, List<CircularArcUV>> gapArcsPair in gappedArcsMap) {
        DimensionSubFigureID figureID = gapArcsPair.Key;
        List<CircularArcUV> list = gapArcsPair.Value;

        FigureUV originalFigure = getFigureForSubFigureID(figureID);
        ungappedDimensionFigure.removeFigure(originalFigure);

        foreach (CircularArcUV arc in list)
          ungappedDimensionFigure.addFigure(arc);
      }
    }

    figureHasGaps = true;
  }

  /// <summary>
  /// The gap width is the style's intersection gap width times the paper-space scale, turned into a
  /// parameter span. For a line that is width / length: 1.0 on a line of length 10 gives 0.1. For
  /// an arc it is atan(width / radius) / included angle: width 1, radius 10 over 1.571 rad gives
  /// about 0.0635. The kept pieces lie between the gap intervals. The ID must not yet have pieces,
  /// because Dictionary.Add throws on a repeat; clearCachedFigureData empties the maps.
  /// </summary>
  private void addSubFigureGaps(DimensionSubFigureID figureID, List<double> intersectionParams) {
    double intersectionGapWidth = getDimensionStyle().intersectionGapWidth;
    intersectionGapWidth *= getPaperSpaceScale();

    // Sorting is required because findGapStartEndParams merges neighbours by comparing consecutive
    // values.
    intersectionParams.Sort();

    FigureUV figure = getFigureForSubFigureID(figureID);

    if (figure is LineUV) {
      LineUV line = (LineUV)figure;

      double gapWidthAsParamOnLine = intersectionGapWidth / line.getLength();
      List<double> segmentStartEndParams = new List<double>();
      findGapStartEndParams(gapWidthAsParamOnLine, intersectionParams, segmentStartEndParams);
      List<LineUV> lineList = new List<LineUV>();
      // The list holds start,end pairs of gaps. Index 0 is the first gap start, so a leading piece
      // exists only when it is above 0. Each loop step runs from a gap end (odd index) to the next
      // gap start, or to 1.0 after the last gap. It stops once a gap end reaches 1. Example: gaps
      // [0.15, 0.30, 0.55, 0.65] give the pieces 0–0.15, 0.30–0.55 and 0.65–1.
      if (segmentStartEndParams.Count > 0) {
        int index = 1;
        if (segmentStartEndParams[0] > 0)
          addLineSegmentToList(0, segmentStartEndParams[0], line, lineList);

        for (; index < segmentStartEndParams.Count; ) {
          if (segmentStartEndParams[index] >= 1)
            break;

          int endIndex = index + 1;
          if (endIndex < segmentStartEndParams.Count)
            addLineSegmentToList(segmentStartEndParams[index], segmentStartEndParams[endIndex], line, lineList);
          else
            addLineSegmentToList(segmentStartEndParams[index], 1.0, line, lineList);
          index += 2;
        }
      }

      if (gappedLinesMap == null)
        gappedLinesMap = new Dictionary<DimensionSubFigureID, List<LineUV>>();

      gappedLinesMap.Add(figureID, lineList);
      // Nulls the cached list so the next read of GapGeneratingLines includes the new pieces.
      gapGeneratingLines = null;

    }
    else if (figure is CircularArcUV) {
      CircularArcUV arc = (CircularArcUV)figure;
      double paramGap = Math.Atan(intersectionGapWidth / arc.Radius) / arc.IncludedAngle.Radians;

      List<double> segmentStartEndParams = new List<double>();
      findGapStartEndParams(paramGap, intersectionParams, segmentStartEndParams);
      List<CircularArcUV> arcList = new List<CircularArcUV>();
      // Same piece extraction as the line case, in arc parameters.
      if (segmentStartEndParams.Count > 0) {
        int index = 1;
        if (segmentStartEndParams[0] > 0)
          addArcSegmentToList(0, segmentStartEndParams[0], arc, arcList);

        for (; index < segmentStartEndParams.Count; ) {
          if (segmentStartEndParams[index] >= 1)
            break;

          int endIndex = index + 1;
          if (endIndex < segmentStartEndParams.Count)
            addArcSegmentToList(segmentStartEndParams[index], segmentStartEndParams[endIndex], arc, arcList);
          else
            addArcSegmentToList(segmentStartEndParams[index], 1.0, arc, arcList);
          index += 2;
        }
      }

      if (gappedArcsMap == null)
        gappedArcsMap = new Dictionary<DimensionSubFigureID, List<CircularArcUV>>();

      gappedArcsMap.Add(figureID, arcList);
      gapGeneratingArcs = null;

    }
  }

  /// <summary>
  /// Builds a new straight line between the points at the two parameters; the base line itself is
  /// not changed.
  /// </summary>
  private static void addLineSegmentToList(double startParam, double endParam, LineUV baseLine, List<LineUV> lineList) {
    PointUV segmentStart = baseLine.getParametricPoint(startParam);
    PointUV segmentEnd = baseLine.getParametricPoint(endParam);
    LineUV subLine = new LineUV(segmentStart, segmentEnd);
    lineList.Add(subLine);
  }

  /// <summary>
  /// Builds a sub-arc on the base arc's center through the points at the two parameters. Its sweep
  /// is whatever the CircularArcUV constructor derives from them.
  /// </summary>
  private static void addArcSegmentToList(double startParam, double endParam, CircularArcUV baseArc, List<CircularArcUV> arcList) {
    PointUV segmentStart = baseArc.getParametricPoint(startParam);
    PointUV segmentEnd = baseArc.getParametricPoint(endParam);
    CircularArcUV subArc = new CircularArcUV(baseArc.Center, segmentStart, segmentEnd);
    arcList.Add(subArc);
  }

  /// <summary>
  /// Groups sorted parameters whose successive differences are at most paramGap into one gap. Each
  /// gap is written as a start,end pair padded by half the gap on both sides. Example with paramGap
  /// 0.1 and [0.2, 0.25, 0.6]: 0.2 and 0.25 merge into 0.15–0.30, and 0.6 alone gives 0.55–0.65.
  /// Padded values can fall below 0 or above 1, and the caller handles both.
  /// </summary>
  private static void findGapStartEndParams(double paramGap, List<double> intersectionParams, List<double> segmentStartEndParams) {
    int index = 0;
    int endIndex = 0;
    while (index < intersectionParams.Count) {
      double t0 = intersectionParams[index];
      endIndex = index + 1;
      while (endIndex < intersectionParams.Count) {
        double t1 = intersectionParams[endIndex];
        if ((t1 - intersectionParams[endIndex - 1]) > paramGap)
          break;
        ++endIndex;
      }
      --endIndex;
      segmentStartEndParams.Add(intersectionParams[index] - (paramGap * 0.5));
      segmentStartEndParams.Add(intersectionParams[endIndex] + (paramGap * 0.5));

      index = endIndex + 1;
    }
  }

  public bool FigureHasGaps {
    get {
      return figureHasGaps;
    }
  }

  public int GapCalculationOrder {
    set {
      gapCalculationOrder = value;
    }
    get {
      return gapCalculationOrder;
    }
  }

  virtual public EntityHeaderProperties HeaderProperties {
    set {
      headerProperties = value;
    }
    get {
      return headerProperties;
    }
  }

  /// <summary>
  /// The setter writes only into a local style, and only on a change. The getter returns 0 instead
  /// of the style value when UseAnnotationPlacementFromDimStyle is false.
  /// </summary>
  virtual public int AnnotationPlacement {
    set {
      if ((dimStyleId == null) &&
          dimStyle.annotationPlacement != value)
        dimStyle.annotationPlacement = value;
    }
    get {
      if (useAnnotationPlacementFromDimStyle)
        return dimStyle.annotationPlacement;
      return 0;
    }
  }

  virtual public double DimLineOvershoot {
    get {
      return dimStyle.dimLineOvershoot;
    }
  }

  /// <summary>
  /// Applies only for annotation placement 2; otherwise returns 0. Returns how far the relevant
  /// text extent reaches below v = 0, clamped at 0: a lower v of -0.4 gives 0.4, and 0.3 gives 0.
  /// For basic tolerance without a dual, the extent is the value text expanded by the given
  /// percentages, joined with the tolerance text and then scaled. Otherwise the scaled annotation
  /// extents are used. overrideScaleFactor replaces scaleFactor when given.
  /// </summary>
  public double calculateParallelAboveTextOffset(
      Nullable<double> overrideScaleFactor = null
  ) {
    if (AnnotationPlacement == 2) {
      ExtentUV extent = ExtentUV.EMPTY_UV;
      if (this.BasicToleranceAnnotation && !this.showDualDimension()) {
        extent = this.measurementAnnotation.getTextSpecificExtents(true, false)
                     .expandAsPercentage(0.15000000000000002, 0.2);
        extent = extent.union(this.measurementAnnotation.getTextSpecificExtents(false, true));
        extent = extent.scale(overrideScaleFactor != null ? overrideScaleFactor.Value : scaleFactor);
      }
      else {
        extent = getAnnotationExtents(overrideScaleFactor);
      }

      return Math.Max(0.0, -extent.lower.v);
    }
    return 0.0;
  }

  virtual public Sequence ClipperSet {
    set {
      clipperSet = value;
    }
    get {
      return clipperSet;
    }
  }


  /// <summary>
  /// Falls back to the unclipped text point whenever clipping yields null.
  /// </summary>
  virtual public PointUV ClipperAdjustedTextPoint {
    get {
      PointUV originalTextPoint = this.TextPoint;
      PointUV clippedPoint = getClippedPoint(originalTextPoint);
      if (clippedPoint != null) {
        return clippedPoint;
      }
      else {
        return originalTextPoint;
      }
    }
  }

  virtual public int DimLinePlacement {
    get {
      return dimStyle.dimLinePlacement;
    }
  }

  /// <summary>
  /// Null for a local style.
  /// </summary>
  virtual public int? DimensionStyleId {
    get { return dimStyleId; }
  }

  /// <summary>
  /// Returns 0.0 without an annotation, so such a dimension also counts as Degenerate.
  /// </summary>
  virtual public double DoubleValue {
    get {
      if (measurementAnnotation == null)
        return 0.0;

      return measurementAnnotation.PrimaryMeasurement.Value;
    }
  }

  /// <summary>
  /// Places the annotation extents at the text point and, unless the text angle is zero, transforms
  /// them by a rotation about that point.
  /// </summary>
  virtual public ExtentUV AlignedExtents {
    get {
      ExtentUV extent = AnnotationExtents.offset(TextPoint);
      if (extent == null)
        return null;

      AngleUV angle = this.TextOrientationAngle;
      if (!angle.Equals(AngleUV.ZERO)) {
        extent = TransformUV.newRotationAboutPoint(angle, TextPoint).transform(extent);
      }

      return extent;
    }
  }

  /// <summary>
  /// Scales the annotation extents by overrideScaleFactor when given, otherwise by scaleFactor.
  /// Returns an empty extent when there is no annotation.
  /// </summary>
  private ExtentUV getAnnotationExtents(
      Nullable<double> overrideScaleFactor = null
  ) {
    if (measurementAnnotation == null)
      return ExtentUV.EMPTY_UV;
    return MeasurementAnnotation.AnnotationExtents.scale(
        overrideScaleFactor != null ? overrideScaleFactor.Value : scaleFactor);
  }

  public ExtentUV AnnotationExtents {
    get {
      return getAnnotationExtents();
    }
  }

  virtual public AxisUV AlignmentStartEndAxis {
    get {
      return null;
    }
  }

  /// <summary>
  /// Like the other style-backed setters, this writes only into a local style (null dimStyleId) and
  /// only when the value differs. With a named style the assignment has no effect.
  /// </summary>
  virtual public double ExtensionGap {
    set {
      if ((dimStyleId == null) && (value != dimStyle.extensionGap))
        dimStyle.extensionGap = value;
    }
    get {
      return dimStyle.extensionGap;
    }
  }

  virtual public double ExtensionOvershoot {
    set {
      if ((dimStyleId == null) && (dimStyle.extensionOvershoot != value))
        dimStyle.extensionOvershoot = value;
    }
    get {
      return dimStyle.extensionOvershoot;
    }
  }

  /// <summary>
  /// Stores a clone, so the style does not share the caller's arrowhead object. The comparison uses
  /// isEqualTo rather than reference equality.
  /// </summary>
  virtual public ArrowHead FirstArrowHead {
    set {
      if ((dimStyleId == null) && (!dimStyle.firstArrowHead.isEqualTo(value)))
        dimStyle.firstArrowHead = (ArrowHead)value.Clone(); ;
    }
    get {
      return dimStyle.firstArrowHead;
    }
  }

  /// <summary>
  /// Returns a new object on each read, sized like the first arrowhead. Only the style code depends
  /// on whether the first arrowhead is filled.
  /// </summary>
  public ArrowHead ForeshortenedDoubleArrowHead {
    get {
      return new ArrowHead(
          dimStyle.firstArrowHead.Length,
          dimStyle.firstArrowHead.Width,
          dimStyle.firstArrowHead.Filled ? 23 : 22
      );
    }
  }

  virtual public double ShoulderLength {
    set {
      if ((dimStyleId == null) && dimStyle.shoulderLength != value)
        dimStyle.shoulderLength = value;
    }
    get {
      return dimStyle.shoulderLength;
    }
  }

  virtual public bool SuppressFirstDimensionLine {
    set {
      if (value != suppressFirstDimensionLine)
        suppressFirstDimensionLine = value;
    }
    get {
      return suppressFirstDimensionLine;
    }
  }  
  virtual public bool SuppressFirstExtensionLine {
    set {
      if (value != suppressFirstExtensionLine)
        suppressFirstExtensionLine = value;
    }
    get {
      return suppressFirstExtensionLine;
    }
  }  
  virtual public bool SuppressSecondDimensionLine {
    set {
      if (value != suppressSecondDimensionLine)
        suppressSecondDimensionLine = value;
    }
    get {
      return suppressSecondDimensionLine;
    }
  }
  virtual public bool SuppressSecondExtensionLine {
    set {
      if (value != suppressSecondExtensionLine)
        suppressSecondExtensionLine = value;
    }
    get {
      return suppressSecondExtensionLine;
    }
  }

  /// <summary>
  /// Packs suppression, gap checking and foreshortening into the SUPPRESS_*, GAP_DIMENSION and
  /// FORESHORTEN_DIMENSION bits. Foreshortened is read through its virtual getter.
  /// </summary>
  virtual public int GapForeshortenSuppressLineBits {
    get {
      int suppressLineBits = 0;
      if (suppressFirstDimensionLine)
        suppressLineBits |= SUPPRESS_FIRST_DIMENSION_LINE;
      if (suppressSecondDimensionLine)
        suppressLineBits |= SUPPRESS_SECOND_DIMENSION_LINE;
      if (suppressFirstExtensionLine)
        suppressLineBits |= SUPPRESS_FIRST_EXTENSION_LINE;
      if (suppressSecondExtensionLine)
        suppressLineBits |= SUPPRESS_SECOND_EXTENSION_LINE;
      if (CheckForIntersections)
        suppressLineBits |= GAP_DIMENSION;
      if (Foreshortened)
        suppressLineBits |= FORESHORTEN_DIMENSION;
      return suppressLineBits;
    }
  }

  /// <summary>
  /// Unpacks only the four suppression bits, setting each flag true or false. GAP_DIMENSION and
  /// FORESHORTEN_DIMENSION in the value are ignored, so gap order and foreshortening are not
  /// restored here. Example: 0x25 suppresses the first dimension line and the first extension line.
  /// </summary>
  virtual public int SuppressLineBooleans {
    set {
      if ((value & SUPPRESS_FIRST_DIMENSION_LINE) > 0)
        suppressFirstDimensionLine = true;
      else suppressFirstDimensionLine = false;
      if ((value & SUPPRESS_SECOND_DIMENSION_LINE) > 0)
        suppressSecondDimensionLine = true;
      else suppressSecondDimensionLine = false;
      if ((value & SUPPRESS_FIRST_EXTENSION_LINE) > 0)
        suppressFirstExtensionLine = true;
      else suppressFirstExtensionLine = false;
      if ((value & SUPPRESS_SECOND_EXTENSION_LINE) > 0)
        suppressSecondExtensionLine = true;
      else suppressSecondExtensionLine = false;
    }
  }

  /// <summary>
  /// Replaces the primary measurement with one that keeps the current value but takes the new
  /// format and a tolerance built from the style, flagged as angular for AngularDimensionUV. Cached
  /// data is then recomputed. The setter needs an annotation; the getter returns null without one.
  /// </summary>
  virtual public MeasurementFormat Format {
    set {
      measurementAnnotation.PrimaryMeasurement =
          new Measurement(measurementAnnotation.PrimaryMeasurement.Value, value,
              new Tolerance(dimStyle, (this is AngularDimensionUV)));
      resetCachedData();
    }
    get {
      if (measurementAnnotation == null)
        return null;

      return measurementAnnotation.PrimaryMeasurement.Format;
    }
  }

  /// <summary>
  /// Assigning resets cached data, so the new annotation gets a fresh value. Each read sets the
  /// annotation's rotation to the current TextOrientationAngle, keeping it in step with the
  /// geometry.
  /// </summary>
  virtual public DimensionAnnotation MeasurementAnnotation {
    set {
      measurementAnnotation = value;
      resetCachedData();
    }

    get {
      if (measurementAnnotation != null)
        measurementAnnotation.setRotationAngle(TextOrientationAngle);
      return measurementAnnotation;
    }
  }

  virtual public int DualDimToPrimaryDimPosition {
    set {
      measurementAnnotation.setDualDimToPrimaryDimPosition(value);
      resetCachedData();
    }
    get {
      return measurementAnnotation.getDualDimToPrimaryDimPosition();
    }
  }

  virtual public DimensionAnnotation DualMeasurementAnnotation {
    get {
      return measurementAnnotation.getDualAnnotation();
    }
  }

  virtual public PointUV DualTextOffset {
    get {
      return measurementAnnotation.DualTextOffset;
    }
  }

  /// <summary>
  /// The primary text point plus the annotation's dual offset; an annotation is required.
  /// </summary>
  virtual public PointUV DualTextPoint {
    get {
      return TextPoint.add(this.DualTextOffset);
    }
  }

  virtual public ArrowHead SecondArrowHead {
    set {
      if ((dimStyleId == null) && (!dimStyle.secondArrowHead.isEqualTo(value)))
        dimStyle.secondArrowHead = (ArrowHead)value.Clone();
    }
    get {
      return dimStyle.secondArrowHead;
    }
  }

  /// <summary>
  /// DoubleValue boxed as an object.
  /// </summary>
  virtual public Object Value {
    get {
      return (double)DoubleValue;
    }
  }

  /// <summary>
  /// Unrotated box of the annotation extents, placed at the text point.
  /// </summary>
  virtual public RectangleUV TextBox {
    get {
      return new RectangleUV(AnnotationExtents.offset(TextPoint));
    }
  }

  virtual public double TextGap {
    set {
      if ((dimStyleId == null) && (value != dimStyle.textGap))
        dimStyle.textGap = value;
    }
    get {
      return dimStyle.textGap;
    }
  }

  abstract public PointUV TextPoint {
    get;
    set;
  }

  abstract public AngleUV TextOrientationAngle {
    get;
  }

  /// <summary>
  /// Any value whose magnitude is below 1e-6 counts as zero, for example 5e-7.
  /// </summary>
  virtual public bool Degenerate {
    get {
      return Math.Abs(DoubleValue) < 1e-06;
    }
  }

  /// <summary>
  /// A driver that is not an IParameter always counts as driving. An IParameter counts only when it
  /// is not itself driven.
  /// </summary>
  virtual public bool Driving {
    get {
      if (driver != null) {
        if (driver is IParameter) {
          return !((IParameter)driver).IsDriven;
        }
        return true;
      }
      return false;
    }
  }

  virtual public double LineOvershoot {
    set {
      if ((dimStyleId == null) && (dimStyle.dimLineOvershoot != value))
        dimStyle.dimLineOvershoot = value;
    }
  }

  virtual public int LinePlacement {
    set {
      if ((dimStyleId == null) && (dimStyle.dimLinePlacement != value))
        dimStyle.dimLinePlacement = value;
    }
  }

  /// <summary>
  /// Resets cached data only when the string changes between null and non-null: null to "d1"
  /// resets, "d1" to "d2" does not. An annotation is required.
  /// </summary>
  virtual public string ParameterString {
    set {
      bool wasSet = (measurementAnnotation.ParameterString != null);
      measurementAnnotation.ParameterString = value;
      if (wasSet != (value != null))
        resetCachedData();
    }
  }

  #region protected members

  //....................11.9.08...Clone useLocalDimStyle starts here - begin..........
  [Serializable()]
  abstract internal class MeasurementCalculator {
    /// <summary>
    /// The indirection resetCachedData passes to the annotation to get a measurement value by ID.
    /// The nested DimensionUVMeasurementCalculator forwards each call to calculateMeasurement.
    /// </summary>
    abstract internal double calculate(int measurementID);
  }

  //....................11.9.08...Clone useLocalDimStyle starts here - end..........

  internal virtual MeasurementCalculator Calculator {
    // Replacing the calculator changes where resetCachedData gets the measurement value.
    set {
      calculator = value;
    }
    get {
      return calculator;
    }
  }

  /// <summary>
  /// Box of the value-text extents only: scaled by scaleFactor, placed at the text point and
  /// expanded by the given percentages. Basic tolerance calculations use it in place of the gapped
  /// text box.
  /// </summary>
  protected internal virtual RectangleUV BasicToleranceGuideBox {
    get {
      return new RectangleUV(
          this.measurementAnnotation.getTextSpecificExtents(true, false)
          .scale(this.scaleFactor)
          .offset(this.TextPoint)
          .expandAsPercentage(0.15000000000000002, 0.1)
      );
    }
  }

  protected DimensionFigureHelper DimensionFigureHelper {
    get {
      return this.dimensionFigureHelper;
    }
  }

  abstract protected internal double calculateMeasurement(int measurementID);

  /// <summary>
  /// Dimensions without basic tolerance use the gapped text box; basic tolerance uses the guide box
  /// around the value text.
  /// </summary>
  protected RectangleUV getTextBoxForCalculations() {
    if (!this.BasicToleranceAnnotation) {
      return this.GappedTextBox;
    }
    return this.BasicToleranceGuideBox;
  }

  /// <summary>
  /// Multiplies the offset transforms of every clipper in sequence order. Returns the identity when
  /// there are none.
  /// </summary>
  virtual protected TransformUV getClipperSetTransform() {
    TransformUV transform = TransformUV.IDENTITY_TRANSFORM;
    var clipperSet = ClipperSet;
    if (clipperSet != null && !clipperSet.isEmpty()) {
      ForwardIterator iterator = clipperSet.start();
      while (iterator.hasMoreElements()) {
        ViewClipper clipper = ((ViewClipper)iterator.nextElement());
        transform = transform.multiply(clipper.OffsetTransform);
      }
    }
    return transform;
  }

  protected internal RectangleUV GappedTextBox {
    get {
      return this.getGappedTextBox(false);
    }
  }

  /// <summary>
  /// For basic tolerance without dual text, the value box gets a 10% margin, the tolerance box gets
  /// the text gap in paper units, and both are scaled and placed at the text point.
  /// </summary>
  protected internal RectangleUV getGappedTextBox(bool bSuppressTextGap) {
    RectangleUV rect;
    if (this.BasicToleranceAnnotation && !this.showDualDimension()) {
      var textSpecificExtent = this.measurementAnnotation.getTextSpecificExtents(true, false)
                                   .expandAsPercentage(0.1);
      if (bSuppressTextGap) {
        textSpecificExtent = textSpecificExtent.union(
            this.measurementAnnotation.getTextSpecificExtents(false, true));
      }
      else {
        textSpecificExtent = textSpecificExtent.union(
            this.measurementAnnotation.getTextSpecificExtents(false, true)
            .expand(this.TextGap));
      }
      rect = new RectangleUV(
          textSpecificExtent.scale(this.scaleFactor).offset(this.TextPoint));
    }
    else {
      // Without basic tolerance, or when a dual is shown, the whole text box is used. It is grown
      // by the text gap times the paper-space scale unless the gap is suppressed.
      if (bSuppressTextGap) {
        rect = new RectangleUV(TextBox.Extents);
      }
      else {
        rect = new RectangleUV(TextBox.Extents.expand(TextGap * this.getPaperSpaceScale()));
      }
    }
    return rect;
  }

  /// <summary>
  /// True only when there is an annotation and the style's tolerance type is 3.
  /// </summary>
  protected internal virtual bool BasicToleranceAnnotation {
    get {
      if (measurementAnnotation == null)
        return false;

      return (dimStyle.toleranceType == 3);
    }
  }

  /// <summary>
  /// Drops all cached sub-figures, gap caches and gap pieces, and clears figureHasGaps. Afterwards
  /// the gap-generating lists rebuild on their next access, and addSubFigureGaps can add an entry
  /// for every ID again.
  /// </summary>
  virtual protected void clearCachedFigureData() {
    dimensionLine1 = null;
    dimensionLine2 = null;
    extensionLine1 = null;
    extensionLine2 = null;
    shoulderLine = null;
    dimensionTextUnderline = null;
    dimensionLineJogRemainder = null;
    arrow1GapGeneratingLine = null;
    arrow2GapGeneratingLine = null;
    dimensionArc1 = null;
    dimensionArc2 = null;
    extensionArc = null;
    gapGeneratingLines = null;
    gapGeneratingArrowLines = null;
    gapGeneratingArcs = null;
    gapGeneratingExtent = null;
    gappedLinesMap = null;
    gappedArcsMap = null;
    figureHasGaps = false;
  }

  /// <summary>
  /// Rebuilds the map from the line fields present now. Arcs and arrow gap lines are not included,
  /// so they cannot be associative targets.
  /// </summary>
  virtual protected void updateAssociativeEntityFiguresMap() {
    constituentFiguresMap.Clear();

    if (dimensionLine1 != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.DIMENSION_FIGURE_1_ID, dimensionLine1);
    }
    if (dimensionLine2 != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.DIMENSION_FIGURE_2_ID, dimensionLine2);
    }
    if (extensionLine1 != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.EXTENSION_LINE_1_ID, extensionLine1);
    }
    if (extensionLine2 != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.EXTENSION_LINE_2_ID, extensionLine2);
    }
    if (shoulderLine != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.SHOULDER_LINE_ID, shoulderLine);
    }
    if (dimensionTextUnderline != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.DIM_TEXT_UNDERLINE_ID, dimensionTextUnderline);
    }
    if (dimensionLineJogRemainder != null) {
      constituentFiguresMap.Add(AssociativeSubFigureID.DIM_FIGURE_JOG_REMAINDER, dimensionLineJogRemainder);
    }
  }

  //.....2.20.09......DimensionUVIntersectionCollector Race Conditions In Multiple Threads - begin......
  public void collectAssociatedPrimitivesInfo(IBlockDefinition blockDefinition,
      ref Sequence ownedValueHolders,
      ref Dictionary<OwnedValue, IReferenceFigureUV> ownedValueToRefFigMap,
      ref Dictionary<IReferenceFigureUV, List<IPrimitive>> primitivesForRefFigMap,
      ref HashSet<IPrimitive> dimAssocPrimitives) {

    // With a block definition, replaces ownedValueHolders and ownedValueToRefFigMap. Then, for
    // each owned value that has a reference figure, it gathers the IPrimitive members of that
    // figure's primitive set. Lists go into primitivesForRefFigMap and every primitive into
    // dimAssocPrimitives, so both must be non-null. A map value that is not a HashSet gives an
    // empty list. With a null definition nothing is written.
    if (blockDefinition != null) {
      ownedValueHolders = getOwnedValueHolders();
      if (ownedValueHolders.size() > 0) {
        HashMap refFigToPrimMap = blockDefinition.getRefFigToPrimitiveMap();
        ownedValueToRefFigMap = blockDefinition.constructOwnedValueToRefFigureMap(refFigToPrimMap);

        int ownedValIndex = -1;
        foreach (OwnedValue ownedValue in ownedValueHolders) {
          ++ownedValIndex;
          IReferenceFigureUV refFig = null;
          ownedValueToRefFigMap.TryGetValue(ownedValue, out refFig);
          if (refFig != null) {
            Object primitivesObj = refFigToPrimMap.get(refFig);
            List<IPrimitive> primList = new List<IPrimitive>();
            if (primitivesObj is HashSet) {
              foreach (Object primitive in (HashSet)primitivesObj) {
                if (primitive is IPrimitive)
                  primList.Add((IPrimitive)primitive);
              }
            }

            // A reference figure shared by several owned values keeps the list from its first
            // visit.
            if (!primitivesForRefFigMap.ContainsKey(refFig)) {
              primitivesForRefFigMap.Add(refFig, primList);
            }

            int primIndex = -1;
            foreach (IPrimitive primitive in primList) {
              ++primIndex;
              dimAssocPrimitives.Add(primitive);
            }
          }
        }
      }//ownedValueHolders.size() > 0
    }//blockDefinition != null
  }
  //.....2.20.09......DimensionUVIntersectionCollector Race Conditions In Multiple Threads - end......

  virtual public void debugDump(String prefix) {
    // Prints only a header and a not-implemented line; subclasses can override it.
    if (prefix == null)
      prefix = "";
    Console.WriteLine(prefix + "DimensionUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
    prefix += "   ";
    Console.WriteLine(prefix + this.GetType() + ".debugDump() NOT IMPLEMENTED");
  }

//.....2.20.09......DimensionUVIntersectionCollector Race Conditions In Multiple Threads - begin......
  virtual public void debugDumpDependents(String prefix)
  {
    // Prints the owned values, their reference figures and the associated primitives gathered by
    // collectAssociatedPrimitivesInfo, then dumps each associated primitive and its source. Every
    // reference figure found there gets a list in primitivesForRefFigMap, so primList is filled
    // whenever refFig is non-null.
    if (prefix == null)
      prefix = "";
    Console.WriteLine(@"{0}DimensionUV.debugDumpDependents({1})",
        prefix,
        ApplicationContext.getShortClassNameAndHash(this));
    prefix += "   ";

    var parentBlockDef =
        this.BlockDefinition;
    if (parentBlockDef != null) {
      Sequence ownedValueHolders = new Array();
      var ownedValueToRefFigMap = new Dictionary<OwnedValue, IReferenceFigureUV>();
      var primitivesForRefFigMap = new Dictionary<IReferenceFigureUV, List<IPrimitive>>();
      var dimAssocPrimitives = new HashSet<IPrimitive>();
        
      collectAssociatedPrimitivesInfo(parentBlockDef,
          ref ownedValueHolders,
          ref ownedValueToRefFigMap,
          ref primitivesForRefFigMap,
          ref dimAssocPrimitives
      );

      Console.WriteLine(@"{0}DimensionUV.getOwnedValueHolders.size() = {1}",
          prefix, ownedValueHolders.size());

      if (ownedValueHolders.size() > 0) {
        int ownedValIndex = -1;
        foreach (OwnedValue ownedValue in ownedValueHolders)
        {
          ++ownedValIndex;
          Console.WriteLine(@"{0}   ownedValueHolders[{1}] = {2}",
              prefix, ownedValIndex, ApplicationContext.getShortClassNameAndHash(ownedValue));

          IReferenceFigureUV refFig;
          ownedValueToRefFigMap.TryGetValue(ownedValue, out refFig);
          Console.WriteLine(@"{0}      ReferenceFigureUV = {1}",
              prefix, ApplicationContext.getShortClassNameAndHash(refFig));


          if (refFig != null) {
            List<IPrimitive> primList;
            primitivesForRefFigMap.TryGetValue(refFig, out primList);

            Console.WriteLine(@"{0}      ({1}) Primitives associated with ReferenceFigureUV .... ",
                prefix, primList.Count);

            int primIndex = -1;
            foreach (IPrimitive primitive in primList) {
              ++primIndex;
              Console.WriteLine(@"{0}         Primitive[{1}] = {2}",
                  prefix, primIndex, ApplicationContext.getShortClassNameAndHash(primitive));
            }

          }
        }  // foreach (OwnedValue ownedValue in ownedValueHolders)

        Console.WriteLine("\n{0}   ({1}) Primitives associated with DimensionUV ... ",
            prefix, dimAssocPrimitives.Count);
        int primIndex2 = -1;
        foreach (var prim in dimAssocPrimitives) {
          ++primIndex2;
          Console.WriteLine(@"{0}      --------------- Primitive[{1}] associated with DimensionUV --------------- ",
              prefix, primIndex2);
          prim.debugDump(prefix + "      ");
          prim.debugDumpSource(prefix + "      ");
        }
      }//if (ownedValueHolders.size() > 0)
    }//if (parentBlockDef != null)
  }
//.....2.20.09......DimensionUVIntersectionCollector Race Conditions In Multiple Threads - end......

  virtual public IPointHolderUV getEndHolder() {
    return null;
  }

  virtual public IPointHolderUV getStartHolder() {
    return null;
  }

  virtual public FigureUV getAssociativeFigure(AssociativeSubFigureID targetFigureID) {
    return getConstituentLine(constituentFiguresMap, targetFigureID);
  }

  /// <summary>
  /// Finds the nearest constituent line and its parameter from the map as it stands, regenerates
  /// the figure for the current clippers, then reads the point at that ID and parameter.
  /// </summary>
  virtual public PointUV getAssociativePoint(PointUV leaderTargetLocIndicatorUV,
      ref AssociativeSubFigureID targetFigureID, ref double targetParameter) {
    targetParameter = getProjectedPtParameterOnFigure(leaderTargetLocIndicatorUV,
        constituentFiguresMap, ref targetFigureID);

    generateFigure(ClipperSet, false);

    return getPointOnConstituentLine(constituentFiguresMap, targetFigureID, targetParameter);
  }

  /// <summary>
  /// Regenerates first, then evaluates the given ID and parameter.
  /// </summary>
  virtual public PointUV getAssociativePoint(AssociativeSubFigureID targetFigureID, double targetParameter) {
    generateFigure(ClipperSet, false);

    return getPointOnConstituentLine(constituentFiguresMap, targetFigureID, targetParameter);
  }

  virtual public AngleUV getDimensionLineAngleForLinearDiametricDimension() {
    return null;
  }

  /// <summary>
  /// Builds an extension line from dimensionPoint toward leaderPoint. The start is pushed
  /// ExtensionGap along that direction, and the end is pushed ExtensionOvershoot past leaderPoint,
  /// both times scaleFactor. Example: (0,0) to (0,10) with gap 1, overshoot 2 and scale 1 gives
  /// (0,1)–(0,12).
  /// </summary>
  virtual public LineUV getWitness(PointUV dimensionPoint, PointUV leaderPoint) {
    AngleUV angle = dimensionPoint.findAngle(leaderPoint);
    double cosine = ExtensionGap * angle.Cosine * scaleFactor;
    double sine = ExtensionGap * angle.Sine * scaleFactor;
    double cosine2 = ExtensionOvershoot * angle.Cosine * scaleFactor;
    double sine2 = ExtensionOvershoot * angle.Sine * scaleFactor;
    return new LineUV(
        new PointUV(dimensionPoint.u + cosine, dimensionPoint.v + sine),
        new PointUV(leaderPoint.u + cosine2, leaderPoint.v + sine2)
    );
  }

  //....................8.3.08...Allow moving/copying dimensions between Views - begin.......
  virtual public bool isEligibleToMove(PlaneXYZ sourceViewPlane, PlaneXYZ activeViewPlane) {
    // A dimension can move between views only when their plane normals are parallel.
    return activeViewPlane.normal.isParallel(sourceViewPlane.normal);
  }
  //....................8.3.08...Allow moving/copying dimensions between Views - end.......

  public bool isVisible(Sequence clipperSet, double paperSpaceScale) {
    // Visible means not removed by clipping at the given scale.
    return (!isRemovedByClipping(clipperSet, paperSpaceScale));
  }

  /// <summary>
  /// Maps the source driver to the clone's parameter or constraint through the given maps. Returns
  /// false, changing nothing, when the source has a driver that cannot be mapped, including a
  /// driver of neither type. When no new driver is set, the annotation is shown as a reference.
  /// </summary>
  virtual public bool mapMembersForClone(DimensionUV sourceDimensionUV,
      HashMap parameterMap, HashMap primitiveMap, HashMap constraintMap) {
    Object newDriver = null;
    Object oldDriver = sourceDimensionUV.driver;
    if (oldDriver != null) {
      if (oldDriver is IParameter) {
        newDriver = (IParameter)parameterMap.get(oldDriver);
      }
      else if (oldDriver is IConstraintUV) {
        newDriver = (IConstraintUV)constraintMap.get(oldDriver);
      }
      if (newDriver != null) {
        this.setDriver(newDriver, false);
      }
      else {
        return false;
      }
    }

    if (newDriver == null && this.measurementAnnotation != null) {
      this.measurementAnnotation.ShowAsReference = true;
    }

    return true;
  }

  /// <summary>
  /// Clears the text caches of the primary and dual annotations before resetCachedData rebuilds the
  /// value and extents. A primary annotation is required.
  /// </summary>
  virtual public void rebuildTextObjects() {
    measurementAnnotation.resetCachedTextObjects();
    if (this.DualMeasurementAnnotation != null) {
      this.DualMeasurementAnnotation.resetCachedTextObjects();
    }
    this.resetCachedData();
  }

  virtual public void resetTextBundles(double textSize) {
    if (measurementAnnotation != null && this.DualMeasurementAnnotation != null) {
      measurementAnnotation.calculateCachedAnnotationExtents();
    }
  }

  virtual public void setDualAnnotation(DimensionAnnotation dualAnnotation) {
    setDualAnnotation(dualAnnotation, false);
  }

  /// <summary>
  /// Attaches the dual to the primary annotation when there is one, and resets cached data in every
  /// case.
  /// </summary>
  virtual public void setDualAnnotation(DimensionAnnotation dualAnnotation, bool setOverride) {
    if (measurementAnnotation != null)
      measurementAnnotation.setDualAnnotation(dualAnnotation);
    resetCachedData();
  }

  /// <summary>
  /// Also sets the dual text offset, which DualTextPoint adds to the text point.
  /// </summary>
  virtual public void setDualAnnotation(DimensionAnnotation dualAnnotation,
      PointUV dualTextOffset) {
    if (measurementAnnotation != null) {
      measurementAnnotation.setDualAnnotation(dualAnnotation);
      measurementAnnotation.DualTextOffset = dualTextOffset;
    }
    resetCachedData();
  }

  /// <summary>
  /// Compares this dimension with another and records the differences. Style bits come from
  /// dimStyle.setDifferentDimPropBits, whose result replaces the passed array. That happens always
  /// for a local style on the other side, but for a named style only on its first visit, tracked in
  /// processedDimStyles. Annotation and dual comparisons then update the bits. Suppression, gap
  /// checking and foreshortening differences are ORed into the long using the SUPPRESS_*,
  /// GAP_DIMENSION and FORESHORTEN_DIMENSION values.
  /// </summary>
  virtual public void setDifferentDimPropBits(ref System.Collections.BitArray differentDimPropBits, ref long differentGapForeshortenLineSuppressionBits, DimensionUV thatDimension, HashSet processedDimStyles) {
    DimensionStyle thatDimStyle = thatDimension.getDimensionStyle();
    if (thatDimStyle.Id == null) {
      differentDimPropBits = dimStyle.setDifferentDimPropBits(thatDimStyle);
    }
    else if (processedDimStyles.get(thatDimStyle) == null) {
      differentDimPropBits = dimStyle.setDifferentDimPropBits(thatDimStyle);
      processedDimStyles.add(thatDimStyle);
    }

    differentDimPropBits = measurementAnnotation.setDifferentDimPropBits(differentDimPropBits, thatDimension.measurementAnnotation);
    DimensionAnnotation thisDualAnnotation = measurementAnnotation.getDualAnnotation();
    DimensionAnnotation thatDualAnnotation = thatDimension.measurementAnnotation.getDualAnnotation();
    if (thisDualAnnotation != null && thatDualAnnotation != null) {
      differentDimPropBits = thisDualAnnotation.setDifferentDimPropBits(differentDimPropBits, thatDualAnnotation);
    }
    if (suppressFirstDimensionLine != thatDimension.suppressFirstDimensionLine) {
      differentGapForeshortenLineSuppressionBits |= 0x01;
    }
    if (suppressSecondDimensionLine != thatDimension.suppressSecondDimensionLine) {
      differentGapForeshortenLineSuppressionBits |= 0x02;
    }
    if (suppressFirstExtensionLine != thatDimension.suppressFirstExtensionLine) {
      differentGapForeshortenLineSuppressionBits |= 0x04;
    }
    if (suppressSecondExtensionLine != thatDimension.suppressSecondExtensionLine) {
      differentGapForeshortenLineSuppressionBits |= 0x08;
    }
    if (this.CheckForIntersections != thatDimension.CheckForIntersections) {
      differentGapForeshortenLineSuppressionBits |= 0x10;
    }
    if (this.isForeshortened != thatDimension.isForeshortened) {
      differentGapForeshortenLineSuppressionBits |= 0x20;
    }
  }

  /// <summary>
  /// Takes the style by reference and refreshes dimStyleId, so the local-or-named rule follows the
  /// new style. Cached data is then reset.
  /// </summary>
  virtual public void setDimensionStyle(DimensionStyle targetDimStyle) {
    dimStyle = targetDimStyle;
    this.dimStyleId = targetDimStyle.Id;
    resetCachedData();
  }

  /// <summary>
  /// ShowAsReference follows whether the driver is null only when updateMeasurementFormat is true.
  /// Cached data is reset either way.
  /// </summary>
  virtual public void setDriver(Object driver, bool updateMeasurementFormat) {
    this.driver = driver;
    if (updateMeasurementFormat && measurementAnnotation != null)
      measurementAnnotation.ShowAsReference = (driver == null);
    resetCachedData();
  }

  /// <summary>
  /// Sets the same scaleFactor that getFigure and getFilledArrowHeadFigures overwrite.
  /// </summary>
  virtual public void setPaperSpaceScale(double scaleFactor) {
    this.scaleFactor = scaleFactor;
  }

  /// <summary>
  /// The MeasurementAnnotation setter resets cached data, the dual is attached next, then styles
  /// are synced into the annotation. Circular dimensions also resync their diametric option.
  /// </summary>
  virtual public void setAnnotation(DimensionAnnotation primaryAnnotation,
      DimensionAnnotation dualAnnotation) {
    this.MeasurementAnnotation = primaryAnnotation;
    this.setDualAnnotation(dualAnnotation);
    syncAnnotationDimStyles();
    if (this is CircularDimensionUV) {
        ((CircularDimensionUV) this).synchronizeLocalDiametricOption();
    }
  }

  /// <summary>
  /// Writes to the style only when it is local and the value differs.
  /// </summary>
  virtual public void setShowUnits(bool showUnits, bool setOverride) {
    if (dimStyleId == null && dimStyle.showDimensionUnits != showUnits)
      dimStyle.showDimensionUnits = showUnits;
  }

  virtual public bool showDualDimension() {
    return this.measurementAnnotation.showDualDimension();
  }

  virtual public void syncAnnotationDimStyles() {
    measurementAnnotation.syncDimStyles(dimStyle);
  }

  /// <summary>
  /// Multiplier that resetCachedData applies to the raw value. 1.0 leaves it unchanged; subclasses
  /// can override it.
  /// </summary>
  virtual protected double getPrimaryMeasurementAdjustFactor() {
    return 1.0;
  }

  /// <summary>
  /// Returns null when the corners are within 1e-6 of each other. Otherwise returns four edges
  /// (top, right, bottom, left), each starting where the previous one ends.
  /// </summary>
  virtual protected internal CompositeFigureUV generateTextBox(PointUV topLeft,
      PointUV bottomRight) {
    CompositeFigureUV compositeFigure = new CompositeFigureUV();

    if (topLeft.distance(bottomRight) < 1e-06)
      return null;

    PointUV topRight = new PointUV(bottomRight.u, topLeft.v),
        bottomLeft = new PointUV(topLeft.u, bottomRight.v);

    LineUV top = new LineUV(topLeft, topRight),
        right = new LineUV(topRight, bottomRight),
        bottom = new LineUV(bottomRight, bottomLeft),
        left = new LineUV(bottomLeft, topLeft);

    compositeFigure.addFigure(top);
    compositeFigure.addFigure(right);
    compositeFigure.addFigure(bottom);
    compositeFigure.addFigure(left);

    return compositeFigure;
  }

  /// <summary>
  /// Distance between the first two break points from getLineBreaks. Returns 0 when fewer than two
  /// come back, as with placement 2 or no crossing.
  /// </summary>
  virtual protected internal double getBrokenSpace(AngleUV angle) {
    Sequence lineBreaks = getLineBreaks(angle, true);
    if (lineBreaks != null && lineBreaks.size() > 1) {
      PointUV startBreak = (PointUV)lineBreaks.at(0);
      PointUV endBreak = (PointUV)lineBreaks.at(1);

      double breakDistance = startBreak.distance(endBreak);
      return (breakDistance);
    }
    return 0.0;
  }

  /// <summary>
  /// Finds where a line at the given angle crosses the text box. Placement 2 returns an empty list.
  /// A line through the text point, reaching two box widths on either side, is rotated by the angle
  /// relative to the text orientation and intersected with the unrotated box. The hits are then
  /// rotated back by the text angle. Without basic tolerance they are pushed outward by TextGap
  /// times scaleFactor. When bBothDirections is false, only the hit nearer the line's end is kept.
  /// </summary>
  virtual protected internal Sequence getLineBreaks(AngleUV angle, bool bBothDirections = true) {
    if (AnnotationPlacement == 2)
      return (new Array());

    RectangleUV textBox = this.BasicToleranceAnnotation ?
        GappedTextBox : TextBox;
    PointUV textPoint = TextPoint;

    var breakAngle = angle.subtract(this.TextOrientationAngle);
    var isProperOrientation =
        breakAngle.Equals(AngleUV.QUADRANT_I) ||
        breakAngle.Equals(AngleUV.QUADRANT_III);
    var isUnProperOrientation =
        breakAngle.Equals(AngleUV.QUADRANT_II) ||
        breakAngle.Equals(AngleUV.QUADRANT_IV);
    bool isPrefixOrSuffixString =
        measurementAnnotation.hasPrefixString() | measurementAnnotation.hasSuffixString();
    bool isUpperOrLowerText =
        measurementAnnotation.hasUpperText() | measurementAnnotation.hasLowerText();

    // For basic tolerance, the guide box replaces the gapped box in three cases: breakAngle is
    // QUADRANT_I or QUADRANT_III with no prefix or suffix; breakAngle is QUADRANT_II or
    // QUADRANT_IV with no upper or lower text; or none of these texts exist.
    if (this.BasicToleranceAnnotation) {
      if ((isProperOrientation && !isPrefixOrSuffixString)
          ||
          (isUnProperOrientation && !isUpperOrLowerText)
          ||
          (!(isPrefixOrSuffixString || isUpperOrLowerText)))
      {
        textBox = this.BasicToleranceGuideBox;
      }
    }

    LineUV textLine = null;
    if (textPoint.v < 0.0)
      textLine = new LineUV(textPoint.offset(-textBox.Width * 2.0, 0.0),
          textPoint.offset(textBox.Width * 2.0, 0.0));
    else textLine = new LineUV(textPoint.offset(-textBox.Width * 2.0, 0.0),
        textPoint.offset(textBox.Width * 2.0, 0.0));
    textLine.applyTransform(TransformUV.newRotationAboutPoint(breakAngle, textPoint));

    Sequence intersections = textBox.getIntersectionsWithLine(textLine, false);
    if (intersections.size() > 1) {
      int breakIndex = -1; // for one way breaking.
      // For a one-way break, the hit nearer the end of the rotated line is chosen.
      if (!bBothDirections) {
        PointUV lineEnd = textLine.End;
        PointUV intersectionOne = (PointUV)intersections.at(0),
            intersectionTwo = (PointUV)intersections.at(1);
        double distanceOne = intersectionOne.distance(lineEnd),
            distanceTwo = intersectionTwo.distance(lineEnd);

        if (distanceOne < distanceTwo)
          breakIndex = 0;
        else breakIndex = 1;
      }

      TransformUV xform = TransformUV.newRotationAboutPoint(
          TextOrientationAngle,
          textPoint);
      PointUV startPoint = xform.transform((PointUV)intersections.at(0));
      PointUV endPoint = xform.transform((PointUV)intersections.at(1));

      PointUV startGapPoint = startPoint, endGapPoint = endPoint;
      // With basic tolerance, the hits are used without adding the text gap.
      if (!this.BasicToleranceAnnotation) {
        AngleUV angleGap = startPoint.findAngle(endPoint);
        startGapPoint = startPoint.getRadialPoint(angleGap, -TextGap * scaleFactor);
        endGapPoint = endPoint.getRadialPoint(angleGap, TextGap * scaleFactor);
      }
      Sequence breakList = new Array();
      if (bBothDirections) {
        breakList.add(startGapPoint);
        breakList.add(endGapPoint);
      }
      else if (breakIndex == 0)
        breakList.add(startGapPoint);
      else breakList.add(endGapPoint);
      return breakList;
    }
    return new Array();
  }

  public double getPaperSpaceScale() {
    return scaleFactor;
  }

  /// <summary>
  /// Returns a named style as is. Copies a local style into a new unnamed style, so the result can
  /// be changed without affecting the source.
  /// </summary>
  protected DimensionStyle getTransformedDimStyle(DimensionStyle targetDimStyle) {
    DimensionStyle dimStyle = null;
    if (targetDimStyle.Id == null) {
      dimStyle = new DimensionStyle(null, null);
      dimStyle.setEqualTo(targetDimStyle);
    }
    else
      dimStyle = targetDimStyle;

    return dimStyle;
  }

  /// <summary>
  /// Angles more than 1e-6 above PI/2 and up to 3PI/2 are turned by PI. For example, 2.0 rad
  /// becomes about 5.14 rad, while 1.0 and 5.0 rad stay as they are.
  /// </summary>
  protected internal virtual AngleUV getViewableAngle(AngleUV rawAngle) {
    // Flip the angle to make it more viewable...
    double rawAngleRadLocal = rawAngle.radians;
    if ((rawAngleRadLocal - AngleUV.HALF_PI.radians) > 1e-06) {
      if (rawAngleRadLocal <= 3.0 * AngleUV.HALF_PI.radians)
        return ((AngleUV)rawAngle.add(AngleUV.PI));
    }
    return rawAngle;
  }

  /// <summary>
  /// Compares the sizes, then the clippers pairwise in order using Equals. Any exception, such as
  /// from a null sequence, yields false.
  /// </summary>
  virtual protected bool isEqualClipperSet(Sequence clipperSetLocal) {
    try {
      if (clipperSet.size() != clipperSetLocal.size())
        return false;

      for (int index = 0; index < clipperSet.size(); ++index) {
        ViewClipper localClipper = (ViewClipper)clipperSet.at(index),
            externalclipper = (ViewClipper)clipperSetLocal.at(index);
        if (!localClipper.Equals(externalclipper))
          return false;
      }
    }
    catch (Exception) {
      return false;
    }

    return true;
  }

  // This is in the DimensionUV class, so consider it part of the public interface...
  public virtual void updateForModifiedDimensionStyle() {
    this.updateForModifiedDimensionStyle(null);
  }

  /// <summary>
  /// Updates the primary annotation. If the style hides duals, the dual is dropped; if it shows
  /// them, a dual is created on demand and attached, then updated. Text is rebuilt last. Any
  /// exception silently ends the update.
  /// </summary>
  public virtual void updateForModifiedDimensionStyle(DimensionStyle modifiedDimStyle) {
    try {
      this.measurementAnnotation.updateForModifiedDimensionStyle(this, modifiedDimStyle, true);

      // Show dual measurements...
      if (!dimStyle.showDualDimensions) {
        this.measurementAnnotation.setDualAnnotation(null);
      }
      else {
        DimensionAnnotation dualMeasurementAnnotation = this.DualMeasurementAnnotation;
        if (dualMeasurementAnnotation == null) {
          dualMeasurementAnnotation = measurementAnnotation.createDualDimensionAnnotation(
              measurementAnnotation.getUnitOptions(), this);
          this.measurementAnnotation.setDualAnnotation(dualMeasurementAnnotation);
        }
        dualMeasurementAnnotation.updateForModifiedDimensionStyle(this, modifiedDimStyle, true);
      }

      this.rebuildTextObjects();

    }
    catch (Exception) {
    }
  }

  /// <summary>
  /// When false, AnnotationPlacement reports 0 whatever the style holds.
  /// </summary>
  public bool UseAnnotationPlacementFromDimStyle {
    set {
      this.useAnnotationPlacementFromDimStyle = value;
    }
    get {
      return this.useAnnotationPlacementFromDimStyle;
    }
  }

  #endregion

  #region public/private static methods

  /// <summary>
  /// True when no bit is set, including for a zero-length array; NO_DIMENSION_STYLE_BITS passes.
  /// </summary>
  public static bool BitArrayEmpty(System.Collections.BitArray bitArray) {
    for (var bitIndx = 0; bitIndx < bitArray.Count; bitIndx++) {
      if (bitArray[bitIndx])
        return false;
    }
    return true;
  }
  #endregion

  #region private classes

  /// <summary>
  /// Bridges the abstract MeasurementCalculator to this dimension's calculateMeasurement, so the
  /// annotation can request values without knowing the subclass.
  /// </summary>
  internal class DimensionUVMeasurementCalculator : MeasurementCalculator {
    private DimensionUV enclosingInstance;
    public DimensionUVMeasurementCalculator(DimensionUV enclosingInstance) {
      this.enclosingInstance = enclosingInstance;
    }
    internal override double calculate(int measurementID) {
      return enclosingInstance.calculateMeasurement(measurementID);
    }
  }

  /// <summary>
  /// Record of a circular or linear dimension's placement and suppression settings, read back
  /// through its properties and through newLinearTextPoint. Fields the chosen constructor does not
  /// set keep their defaults.
  /// </summary>
  public class ReAssociatePropertiesContainer {
    bool bIsForshortened = false;
    PointUV textOffset = null;
    AngleUV dimensionLineAngle = null;
    int localDiametricOption = 0;
    double percentForeshortened = 0.0;
    AxisUV startEndAxis = null;
    double textPntMeasurmentParameter = 0.0;
    double textPntMeasurmentNormalParamter = 0.0;
    bool bStartEndAlignedWithMeasurmentAxis = false;
    double percentForeshortenedStart = 0;
    double percentForeshortenedEnd = 0;
    double jogPlacementParameter = 0.0;
    bool suppressFirstDimLines = false;
    bool suppressFirstExtLines = false;
    bool suppressSecondDimLines = false;
    bool suppressSecondExtLines = false;

    /// <summary>
    /// Circular record: text offset, cached dimension line angle, diametric option, foreshortening
    /// and its percentage.
    /// </summary>
    public ReAssociatePropertiesContainer(CircularDimensionUV targetDim) {
      textOffset = targetDim.TextOffset;
      dimensionLineAngle = targetDim.CachedDimensionLineAngle;
      localDiametricOption = targetDim.LocalDiametricOption;
      bIsForshortened = targetDim.Foreshortened;
      percentForeshortened = targetDim.getPercentForeshortened();
    }

    /// <summary>
    /// Linear record: foreshortening percentages, jog parameter, the four suppression flags, and
    /// the text position relative to the start-end and measurement axes.
    /// </summary>
    public ReAssociatePropertiesContainer(LinearDimensionUV targetDim) {
      bIsForshortened = targetDim.Foreshortened;
      percentForeshortenedStart = targetDim.PercentForeshortenedStart;
      percentForeshortenedEnd = targetDim.PercentForeshortenedEnd;
      jogPlacementParameter = targetDim.JogPlacementParameter;
      suppressFirstDimLines = targetDim.SuppressFirstDimensionLine;
      suppressFirstExtLines = targetDim.SuppressFirstExtensionLine;
      suppressSecondDimLines = targetDim.SuppressSecondDimensionLine;
      suppressSecondExtLines = targetDim.SuppressSecondExtensionLine;
      setLinearTextPlacementInfo(targetDim);
    }

    /// <summary>
    /// Expresses the old text point as one parameter along the measurement axis and one across it.
    /// With an axis holder direction, the measurement axis runs from start to end projected onto
    /// that direction. Its normal is that direction turned by (u,v) -&gt; (v,-u), so (1,0) gives
    /// (0,-1). If end lies more than 1e-6 off the measurement axis, start and end are not aligned;
    /// the cross axis then runs from start to end's projection on the normal, facing the normal.
    /// Without a direction, the start-end axis is used.
    /// </summary>
    void setLinearTextPlacementInfo(LinearDimensionUV oldDimension) {
      PointUV start = oldDimension.StartPoint;
      PointUV end = oldDimension.EndPoint;
      startEndAxis = new AxisUV(start, end);

      bStartEndAlignedWithMeasurmentAxis = true;
      AxisUV measurmentAxis,
          measurmentDirectionAxis;
      VectorUV measurementDirection = null;
      OwnedAxisHolderUV axisHolder = oldDimension.AxisHolder;
      if (axisHolder != null) {
        AxisUV axis = axisHolder.getAxis();
        if (axis != null)
          measurementDirection = axis.direction;
      }
      if (measurementDirection != null) {
        // Projecting end onto the line through start in the holder's direction gives the
        // measurement axis end, even when end lies off that direction.
        PointUV end2 = new AxisUV(start, measurementDirection).getPointProjection(end);
        measurmentAxis = new AxisUV(start, end2);
        measurementDirection = measurmentAxis.direction;
        VectorUV normalMeasurmentDirection = new VectorUV(measurementDirection.v, -1.0 * measurementDirection.u).normalize();
        PointUV measurmentDirectionPoint = new AxisUV(start, normalMeasurmentDirection).getPointProjection(end);
        if (measurmentDirectionPoint.distance(start) > 1e-06) {
          bStartEndAlignedWithMeasurmentAxis = false;
          measurmentDirectionAxis = new AxisUV(start, measurmentDirectionPoint);
          if (normalMeasurmentDirection.dotProduct(measurmentDirectionAxis.direction) < 0)
            measurmentDirectionAxis = measurmentDirectionAxis.reverse();
        }
        else {
          measurmentDirectionAxis = new AxisUV(start, normalMeasurmentDirection);
        }
      }
      else {//determine measurement axis automatically
        measurmentAxis = startEndAxis;
        measurementDirection = startEndAxis.direction;
        VectorUV normalMeasurmentDirection = new VectorUV(measurementDirection.v, -1.0 * measurementDirection.u).normalize();
        measurmentDirectionAxis = new AxisUV(start, normalMeasurmentDirection);
      }
      PointUV textPoint = oldDimension.TextPoint;
      textPntMeasurmentParameter = measurmentAxis.getParameterAtPoint(textPoint);


      // When aligned, the cross parameter is the signed distance from the start-end axis, negative
      // on the side opposite the normal. Otherwise it is a parameter on the cross axis.
      if (bStartEndAlignedWithMeasurmentAxis) {
        VectorUV textProjectionOnMeasurmentAxis = new VectorUV(startEndAxis.getPointProjection(textPoint), textPoint);
        textPntMeasurmentNormalParamter = textProjectionOnMeasurmentAxis.Length;
        if (textProjectionOnMeasurmentAxis.dotProduct(measurmentDirectionAxis.direction) < 0) {
          textPntMeasurmentNormalParamter = -textPntMeasurmentNormalParamter;
        }
      }
      else {
        textPntMeasurmentNormalParamter = measurmentDirectionAxis.getParameterAtPoint(textPoint);
      }

    }

    /// <summary>
    /// Rebuilds a text point for a new start-end axis from the stored parameters. A null or
    /// parallel target direction measures from the start along the start-end axis. Any other
    /// direction measures along the projection of the end onto that direction.
    /// </summary>
    public PointUV newLinearTextPoint(AxisUV targetStartEndAxis, VectorUV targetMeasurementDirection) {
      PointUV targetStart = targetStartEndAxis.origin,
          targetEnd = targetStartEndAxis.End;
      bool bMeaserementDirectionRelativeToStofStart = true;
      PointUV newTextPoint;
      if (targetMeasurementDirection == null)
        targetMeasurementDirection = targetStartEndAxis.direction;
      else if (targetMeasurementDirection.isParallel(targetStartEndAxis.direction))
        targetMeasurementDirection = targetStartEndAxis.direction;
      else bMeaserementDirectionRelativeToStofStart = false;


      // If the new axis points against the old one, it is reversed and the first and second
      // suppression flags are swapped; when foreshortened, the percentages are swapped and the jog
      // sign flipped too. These swaps change the container's own fields, so properties read
      // afterwards reflect the reversal, and a second reversed call swaps them back.
      if (targetStartEndAxis.direction.dotProduct(startEndAxis.direction) < 0) {
        targetStartEndAxis = targetStartEndAxis.reverse();
        targetStart = targetStartEndAxis.origin;
        targetEnd = targetStartEndAxis.End;
        if (this.bIsForshortened) {
          double temp = percentForeshortenedStart;
          percentForeshortenedStart = percentForeshortenedEnd;
          percentForeshortenedEnd = temp;
          jogPlacementParameter *= -1;
        }
        bool firstDimLines = suppressFirstDimLines;
        bool firstExtLines = suppressFirstExtLines;
        suppressFirstDimLines = suppressSecondDimLines;
        suppressFirstExtLines = suppressSecondExtLines;
        suppressSecondDimLines = firstDimLines;
        suppressSecondExtLines = firstExtLines;

      }
      // The point is placed at the stored along-axis parameter on the start-end axis, which may
      // have been reversed, then offset across it.
      if (bMeaserementDirectionRelativeToStofStart) {//relative to the start of measurementAxis, direction is same as measurementAxis
        newTextPoint = targetStartEndAxis.getPointAtParameter(textPntMeasurmentParameter);
        VectorUV normalMeasurmentDirection = new VectorUV(targetStartEndAxis.direction.v, -1.0 * targetStartEndAxis.direction.u).normalize();
        if (bStartEndAlignedWithMeasurmentAxis) {
          return newTextPoint.add(normalMeasurmentDirection.scale(textPntMeasurmentNormalParamter).asPoint());
        }
        else {
          // A non-aligned cross parameter is reduced: values below 0 are kept, values above 1 lose
          // 1, and values from 0 to 1 become 0. Example: 1.4 gives 0.4, 0.5 gives 0, and -0.3
          // stays -0.3.
          double moderatedTextPntMeasurementNormalParameter = 0;
          if (textPntMeasurmentNormalParamter < 0) {
            moderatedTextPntMeasurementNormalParameter = textPntMeasurmentNormalParamter;
          }
          else if (textPntMeasurmentNormalParamter > 1) {
            moderatedTextPntMeasurementNormalParameter = textPntMeasurmentNormalParamter - 1;
          }
          return newTextPoint.add(normalMeasurmentDirection.scale(moderatedTextPntMeasurementNormalParameter).asPoint());
        }
      }
      else {
        // The target measurement axis runs from start to end projected on the target direction.
        // The cross axis runs from start to end projected on its normal, flipped to face that
        // normal.
        PointUV end = new AxisUV(targetStart, targetMeasurementDirection).getPointProjection(targetEnd);
        AxisUV targetMeasurmentAxis = new AxisUV(targetStart, end);

        newTextPoint = targetMeasurmentAxis.getPointAtParameter(textPntMeasurmentParameter);
        VectorUV normalMeasurmentDirection = new VectorUV(targetMeasurmentAxis.direction.v, -1.0 * targetMeasurmentAxis.direction.u);
        PointUV normalMeasurmentDirectionTermianlPoint = new AxisUV(targetStart, normalMeasurmentDirection).getPointProjection(targetEnd);
        AxisUV tartgetNormalMeasurmentDirection = new AxisUV(targetStart, normalMeasurmentDirectionTermianlPoint);
        if (normalMeasurmentDirection.dotProduct(tartgetNormalMeasurmentDirection.direction) < 0) {
          tartgetNormalMeasurmentDirection = tartgetNormalMeasurmentDirection.reverse();
        }
        if (bStartEndAlignedWithMeasurmentAxis) {//all points are on measurementAxis and perpendicular to 
          VectorUV normalMeasurmentDirectionNormalized = tartgetNormalMeasurmentDirection.direction.normalize();
          return newTextPoint.add(normalMeasurmentDirectionNormalized.scale(textPntMeasurmentNormalParamter).asPoint());
        }
        else {
          PointUV tartgetNormalMeasurmentDirectionPoint = tartgetNormalMeasurmentDirection.getPointAtParameter(
              textPntMeasurmentNormalParamter).subtract(tartgetNormalMeasurmentDirection.origin);
          if (!tartgetNormalMeasurmentDirection.origin.equals(targetMeasurmentAxis.origin, 1e-06)) {
            tartgetNormalMeasurmentDirectionPoint = tartgetNormalMeasurmentDirectionPoint.subtract(tartgetNormalMeasurmentDirection.direction.asPoint());
          }
          return newTextPoint.add(tartgetNormalMeasurmentDirectionPoint);
        }
      }
    }

    public PointUV TextOffset {
      get {
        return textOffset;
      }
    }

    public AngleUV DimensionLineAngle {
      get {
        return dimensionLineAngle;
      }
    }

    public int LocalDiametricOption {
      get {
        return localDiametricOption;
      }
    }

    public bool IsForshortened {
      get {
        return bIsForshortened;
      }
    }

    public double PercentForeshortened {
      get {
        return percentForeshortened;
      }
    }

    public double PercentForeshortenedStart {
      get {
        return percentForeshortenedStart;
      }
    }

    public double PercentForeshortenedEnd {
      get {
        return percentForeshortenedEnd;
      }
    }

    public double JogPlacementParameter {
      get {
        return jogPlacementParameter;
      }
    }

    public bool SuppressFirstDimLines {
      get {
        return suppressFirstDimLines;
      }
    }

    public bool SuppressFirstExtLines {
      get {
        return suppressFirstExtLines;
      }
    }

    public bool SuppressSecondDimLines {
      get {
        return suppressSecondDimLines;
      }
    }

    public bool SuppressSecondExtLines {
      get {
        return suppressSecondExtLines;
      }
    }

  }

  #endregion

  #region Constants

  /// <summary>
  /// Bit indices into a style-difference BitArray of NUM_DIM_STYLE_BITS entries, numbered 0 through
  /// LAST_DIM_STYLE_BIT_INDEX. NO_DIMENSION_STYLE_BITS is allocated with this size.
  /// </summary>
  public const int

      //2-D
      USE_WORKSPACE_STYLE_BIT = 0,       //DDSD.USE_WORKSPACE_STYLE,
      ARROWHEAD_LENGTH_BIT = 1,          //DDSD.ARROW_HEAD_LENGTH,        
      ARROWHEAD_WIDTH_BIT = 2,           //DDSD.ARROW_HEAD_WIDTH,
      FIRST_ARROWHEAD_STYLE_BIT = 3,     //DDSD.FIRST_ARROW_HEAD_STYLE,
      SECOND_ARROWHEAD_STYLE_BIT = 4,    //DDSD.SECOND_ARROW_HEAD_STYLE,
      DIMENSION_LINE_PLACEMENT_BIT = 5,  //DDSD.DIMENSION_LINE_PLACEMENT,
      DIAMETRIC_OPTION_BIT = 6,           //DDSD.DIAMETER_OPTION,
      DIMENSION_LINE_OVERSHOOT_BIT = 7,  //DDSD.DIMENSION_LINE_OVERSHOOT,
      EXTENSION_GAP_BIT = 8,             //DDSD.EXTENSION_LINE_GAP,
      EXTENSION_OVERSHOOT_BIT = 9,       //DDSD.EXTENSION_LINE_OVERSHOOT,
      SHOULDER_LENGTH_BIT = 10,          //DDSD.SHOULDER_LINE_LENGTH,
      TEXT_GAP_BIT = 11,                 //DDSD.DIMENSION_TEXT_GAP,
      ANNOTATION_PLACEMENT_BIT = 12,     //DDSD.ANNOTATION_PLACEMENT,
      DIMENSION_TEXT_FONT_BIT = 13,      //DDSD.DIMENSION_TEXT_FONT,
      DIAMETER_SYMBOL_BIT = 14,          //DDSD.DIAMETER_SYMBOL,
      RADIUS_SYMBOL_BIT = 15,            //DDSD.RADIUS_SYMBOL,
      THRU_SYMBOL_BIT = 16,              //DDSD.THRU_SYMBOL,
      MIN_SYMBOL_BIT = 17,               //DDSD.MIN_SYMBOL,
      MAX_SYMBOL_BIT = 18,               //DDSD.MAX_SYMBOL,
      LENGTH_PRECISION_BIT = 19,         //DDSD.PRIMARY_UNIT_PRECISION,
      LENGTH_UNIT_BIT = 20,              //DDSD.LENGTH_UNIT,
      LENGTH_FORMAT_BIT = 21,            //DDSD.LENGTH_FORMAT,
      ANGLE_PRECISION_BIT = 22,          //DDSD.ANGULAR_UNIT_PRECISION,
      ANGLE_UNIT_BIT = 23,               //DDSD.ANGULAR_UNIT,
      SHOW_PRIMARY_LEADING_ZERO_BIT = 24, //DDSD.SHOW_PRIMARY_LEADING_ZEROES,
      SHOW_PRIMARY_TRAILING_ZERO_BIT = 25, //DDSD.SHOW_PRIMARY_TRAILING_ZEROES,
      SHOW_PARENTHESIS_BIT = 26,         //DDSD.SHOW_PARENTHESIS,
      SHOW_UNITS_BIT = 27,               //DDSD.SHOW_UNITS,
      TOLERANCE_TYPE_BIT = 28,           //DDSD.DIMENSION_TOLERANCE_TYPE,
      TOLERANCE_LOWER_LENGTH_VALUE_BIT = 29, //DDSD.PRIMARY_LOWER_LENGTH_TOLERANCE,
      TOLERANCE_UPPER_LENGTH_VALUE_BIT = 30, //DDSD.PRIMARY_UPPER_LENGTH_TOLERANCE,
      TOLERANCE_LOWER_ANGLE_VALUE_BIT = 31,  //DDSD.PRIMARY_LOWER_ANGULAR_TOLERANCE,
      TOLERANCE_UPPER_ANGLE_VALUE_BIT = 32,  //DDSD.PRIMARY_UPPER_ANGULAR_TOLERANCE,
      TOLERANCE_FONT_BIT = 33,           //DDSD.TOLERANCE_FONT,
      SHOW_DUAL_DIMENSIONS_BIT = 34,     //DDSD.SHOW_DUAL_DIMENSION,
      DUAL_DIM_POSITION_BIT = 35,        //DDSD.DUAL_DIM_TO_PRIMARY_DIM_POSITION,
      DUAL_LENGTH_UNIT_BIT = 36,         //DDSD.DUAL_LENGTH_UNIT,
      DUAL_LENGTH_PRECISION_BIT = 37,    //DDSD.DUAL_LENGTH_UNIT_PRECISION,
      DUAL_LENGTH_FORMAT_BIT = 38,       //DDSD.DUAL_LENGTH_FORMAT,
      DUAL_ANGLE_UNIT_BIT = 39,          //DDSD.DUAL_ANGULAR_UNIT,
      DUAL_ANGLE_PRECISION_BIT = 40,     //DDSD.DUAL_ANGULAR_UNIT_PRECISION,
      DUAL_SHOW_LEADING_ZERO_BIT = 41,   //DDSD.SHOW_DUAL_LEADING_ZEROES,
      DUAL_SHOW_TRAILING_ZERO_BIT = 42,  //DDSD.SHOW_DUAL_TRAILING_ZEROES,

      CHAMFER_DIMENSION_ANNOTATION_PLACEMENT_BIT = 43, //DDSD.CHAMFER_DIMENSION_ANNOTATION_PLACEMENT,
      CHAMFER_DIMENSION_FORMAT_BIT = 44,               //DDSD.CHAMFER_DIMENSION_FORMAT,
      CHAMFER_DIMENSION_SEPARATOR_BIT = 45,            //DDSD.CHAMFER_DIMENSION_SEPARATOR,

      PRIMARY_UPPER_TEXT_BIT = 46,       //DDSD.PRIMARY_UPPER_TEXT,
      PRIMARY_PREFIX_TEXT_BIT = 47,      //DDSD.PRIMARY_PREFIX_TEXT,
      PRIMARY_SUFFIX_TEXT_BIT = 48,      //DDSD.PRIMARY_SUFFIX_TEXT,
      PRIMARY_LOWER_TEXT_BIT = 49,       //DDSD.PRIMARY_LOWER_TEXT,
      PRIMARY_OVERIDE_VALUE_TEXT_BIT = 50, //DDSD.PRIMARY_OVERRIDE_VALUE_TEXT,
      PRIMARY_VALUE_TEXT_BIT = 51,       //DDSD.PRIMARY_VALUE_TEXT,
      DUAL_UPPER_TEXT_BIT = 52,          //DDSD.DUAL_UPPER_TEXT,
      DUAL_PREFIX_TEXT_BIT = 53,         //DDSD.DUAL_PREFIX_TEXT,
      DUAL_SUFFIX_TEXT_BIT = 54,         //DDSD.DUAL_SUFFIX_TEXT,
      DUAL_LOWER_TEXT_BIT = 55,          //DDSD.DUAL_LOWER_TEXT,
      DUAL_OVERIDE_VALUE_TEXT_BIT = 56,   //DDSD.DUAL_OVERRIDE_VALUE_TEXT,
      DUAL_VALUE_TEXT_BIT = 57,          //DDSD.DUAL_VALUE_TEXT,

      ENABLE_CIRCULAR_CENTERLINE_OPTION_BIT = 58, //DDSD.ENABLE_CIRCULAR_CENTERLINE_OPTION,   //This allow non-metric views to override the option if disabled (the center mark will then be always drawn)
      SHOW_CIRCULAR_CENTERLINE_DIM_AS_DIAMETRIC_BIT = 59, //DDSD.SHOW_CIRCULAR_CENTERLINE_DIMENSIONS_AS_DIAMETRIC,
      WORKSPACE_STYLE_BIT = 60,                           //DDSD.WORKSPACE_STYLE,
      RADIAL_FORESHORTENED_STYLE_BIT = 61, //DDSD.ALR_R_FORESHORTEN_STYLE,
      LINEAR_FORESHORTENED_STYLE_BIT = 62,  //DDSD.ALR_L_FORESHORTEN_STYLE,
      RADIAL_FORESHORTENED_INCLUDE_CENTER_MARK_BIT = 63,  //DDSD.INCLUDE_CENTER_MARK_WITH_RADIAL_FORESHORTENED_MEASUREMENTS,
      RADIAL_FORESHORTENED_JOG_ANGLE_BIT = 64,            //DDSD.RADIAL_FORESHORTENED_JOG_ANGLE,
      INTERSECTION_GAP_WIDTH_BIT = 65,             //DDSD.INTERSECTION_GAP_WIDTH,
      FIT_TOL_HOLE_DEVIATION_BIT = 66,             //DDSD.FIT_TOLERANCE_HOLE_DEVIATION,
      FIT_TOL_HOLE_GRADE_BIT = 67,                  //DDSD.FIT_TOLERANCE_HOLE_GRADE,
      FIT_TOL_SHAFT_DEVIATION_BIT = 68,             //DDSD.FIT_TOLERANCE_SHAFT_DEVIATION,
      FIT_TOL_SHAFT_GRADE_BIT = 69,                 //DDSD.FIT_TOLERANCE_SHAFT_GRADE,
      FIT_TOL_DISPLAY_BIT = 70,                     //DDSD.FIT_TOLERANCE_DISPLAY,
      TOLERANCE_HIDE_SIGN_ON_ZERO_VALUES_BIT = 71,  //DDSD.TOLERANCE_HIDE_SIGN_ON_ZERO_VALUES,
      SHOW_NEGATIVE_ORIDNATE_VALUES_BIT = 72,       //DDSD.SHOW_NEGATIVE_ORIDNATE_VALUES,


      LAST_DIM_STYLE_BIT_INDEX = 73,
      NUM_DIM_STYLE_BITS = 74;

  /// <summary>
  /// Holds the same index as LAST_DIM_STYLE_BIT_INDEX.
  /// </summary>
  public const int CHAINED_ORDINATE_BIT = 73;

  #endregion
}
}
