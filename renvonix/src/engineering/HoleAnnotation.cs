/*
 * Builds and places a hole callout annotation: a sequence of int tokens describing the callout is
 * turned into rich text, and a single leader is aimed at the hole center in a drawing view. Hole
 * values come from one of two sources. One is a live IHoleInfoProvider queried per configuration;
 * when none is set, the serialized holeData and threadData sequences and the stored node, depth
 * and transforms are used instead. prepareCalloutStructure and updateCalloutStructure produce or
 * patch the token sequence, getTextForToken resolves each token, and createTextObjects joins the
 * results into richTextString and textArray. Those two caches and attachmentPoints are shared
 * state: setters that change inputs null them so the next read rebuilds them. updateToPoint must
 * run with current view data to set visibility and the leader end.
 */
using com.renvonix.design;
using com.renvonix.executive;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using System;
using System.Collections.Generic;
using Array = com.objectspace.jgl.Array;
using Guid = com.renvonix.utils.Guid;

namespace com.renvonix.engineering
{
	
	/// <summary>
	/// Derived from the <code>Annotation</code> class, HoleAnnotation is
	/// a display list primitive object that represents a hole callout.
	/// It builds the callout text from a structure of tokens and keeps
	/// a leader that points to the hole center in the drawing view.
	/// </summary>
	[Serializable]
	public class HoleAnnotation : Annotation
	{
		/// <summary>
		/// Shared by every instance: maps each token value to its name constant. It is filled by
		/// buildTerms, either from the second constructor or lazily through AllTerms.
		/// </summary>
		private static HashMap terms = new HashMap();

		/// <summary>
		/// Localized labels for the six attachment positions, in the same order as the indices of
		/// AttachmentPointsArray: 0 to 2 on the left side and 3 to 5 on the right, each going
		/// bottom, middle, top.
		/// </summary>
		private static readonly string[] attachmentOptions = new string[]
		{
			LString.getLocalizedString("DOM_LEFTBOTTO"),
			LString.getLocalizedString("DOM_LEFTMIDDL"),
			LString.getLocalizedString("DOM_LEFTTOP"),
			LString.getLocalizedString("DOM_RIGHTBOTT"),
			LString.getLocalizedString("DOM_RIGHTMIDD"),
			LString.getLocalizedString("DOM_RIGHTTOP")
		};

		/// <summary>
		/// State number of the provider's design operation, captured whenever HoleInfoProvider is
		/// assigned a non-null value.
		/// </summary>
		private int stateID;
		private Guid designMemberGuid = Guid.NULL_GUID;
		/// <summary>
		/// Last transform applied to the hole center in updateToPoint, after the member transform.
		/// </summary>
		private TransformXYZ origToFlatTransform = TransformXYZ.IDENTITY_TRANSFORM;
		/// <summary>
		/// Index into the provider's hole center nodes that the leader points at; the
		/// HoleInfoProvider setter resets it to 0 when it is past the provider's hole count.
		/// </summary>
		private int nodeID;
		/// <summary>
		/// Bit set built from the *_BIT constants below and recomputed by updateHoleType; UNDEFINED
		/// means it has not been computed yet.
		/// </summary>
		private int holeType = UNDEFINED;
		/// <summary>
		/// Configuration passed to every provider query; -1 makes getScaledHoleCenterAndDiameter
		/// skip scaling entirely.
		/// </summary>
		private int configId = -1;
		/// <summary>
		/// Used in place of the provider's subsequent scale transform when no provider is set.
		/// </summary>
		private TransformXYZ scaleTransform = TransformXYZ.IDENTITY_TRANSFORM;
		/// <summary>
		/// Applied to the hole center before the scale in getScaledHoleCenterAndDiameter.
		/// </summary>
		private TransformXYZ patternInstanseTransform = TransformXYZ.IDENTITY_TRANSFORM;

		/// <summary>
		/// Live source of hole values; when null, every value is read from holeData, threadData,
		/// nodes and the stored fields instead. Not serialized.
		/// </summary>
		[NonSerialized]
		private IHoleInfoProvider holeInfoProvider;
		/// <summary>
		/// Applied to the hole center in updateToPoint only when designMemberGuid is not null; it
		/// is also the first part of the transform used for the parallel test there.
		/// </summary>
		[NonSerialized]
		private TransformXYZ memberTransform = TransformXYZ.IDENTITY_TRANSFORM;
		/// <summary>
		/// When set, updateToPoint maps the provider's hole center from the sketch plane through
		/// the assembly-to-part transform onto the thread start plane.
		/// </summary>
		[NonSerialized]
		private IAssemblyFeatureInfoBag assmFeatureInfoBag;
		/// <summary>
		/// Source of the unit mode, the diameter and THRU symbols and the angle format; setting it
		/// also sets suppressDistanceUnits.
		/// </summary>
		[NonSerialized]
		private UnitOptions unitOptions;
		/// <summary>
		/// Texts for user-defined tokens; a token t reads element t minus
		/// USER_DEFINED_TOKEN_OFFSET.
		/// </summary>
		private Sequence customStrings;
		/// <summary>
		/// Ordered int tokens whose resolved texts are joined into the callout; null means there is
		/// no structure to build from.
		/// </summary>
		private Sequence calloutStructure;
		/// <summary>
		/// Format used for every length value in the callout; angles use the unit options' angle
		/// format instead.
		/// </summary>
		private MeasurementFormat distanceFormat;
		/// <summary>
		/// True when the unit options hide dimension units; recomputed on each createTextObjects
		/// call that has a structure.
		/// </summary>
		[NonSerialized]
		private bool suppressDistanceUnits;
		/// <summary>
		/// Cached callout text; null means createTextObjects must build it from calloutStructure. A
		/// non-null value is kept as is, even when the structure changes, until clearRichText or a
		/// setter nulls it.
		/// </summary>
		private string richTextString;
		/// <summary>
		/// Cached list holding one Text built from richTextString; null or empty makes TextObjects
		/// rebuild it.
		/// </summary>
		private Sequence textArray;
		/// <summary>
		/// Boxed doubles addressed by the *_INDEX constants, read only when no provider is set.
		/// </summary>
		[NonSerialized]
		private Sequence holeData = new Array();
		/// <summary>
		/// Element 0 is a TappedThread, read when no provider is set.
		/// </summary>
		[NonSerialized]
		private Sequence threadData = new Array();
		/// <summary>
		/// Plane holding the stored hole center; without a provider, updateToPoint offsets it by
		/// the counterbore or countersink amount.
		/// </summary>
		private PlaneXYZ threadStartPlane;
		/// <summary>
		/// Added to the node or provider hole count in getNumberOfHoles.
		/// </summary>
		private int patternCount;

		/// <summary>
		/// Cache for AttachmentPointsArray, positioned from the text extents; nulled when the
		/// structure, custom strings or distance format change.
		/// </summary>
		[NonSerialized]
		private PointUV[] attachmentPoints;
		/// <summary>
		/// Stored depth shown for HOLE_DEPTH when no provider is set; a value of -1 together with a
		/// missing thread length yields the THRU symbol in getThreadDepthText.
		/// </summary>
		[NonSerialized]
		private double holeDepth;
		/// <summary>
		/// Hole count used when no provider is set.
		/// </summary>
		[NonSerialized]
		private int noOfNodes;
		/// <summary>
		/// Hole centers returned by getNodes when no provider is set; update appends to this list.
		/// </summary>
		[NonSerialized]
		private Sequence nodes = new Array();
		/// <summary>
		/// Stored hole center in the UV space of threadStartPlane, used by updateToPoint when no
		/// provider is set.
		/// </summary>
		[NonSerialized]
		private PointUV node;
		/// <summary>
		/// Its owner supplies unit conversion for thread values; while it is null, every hole-value
		/// token resolves to an empty string.
		/// </summary>
		[NonSerialized]
		IDesignPart designPart;

		/// <summary>
		/// Hole type bits: calculateHoleType sets exactly one of SIMPLE or THREADED plus at most
		/// one counter bit, so a threaded counterbore is 0x0002 | 0x0004 = 0x0006.
		/// </summary>
		private static int UNDEFINED = 0x0000;
		private static int SIMPLE_HOLE_BIT = 0x0001;
		private static int THREADED_HOLE_BIT = 0x0002;
		private static int COUNTER_BORE_HOLE_BIT = 0x0004;
		private static int COUNTER_DRILLED_HOLE_BIT = 0x0008;
		private static int COUNTER_SUNK_HOLE_BIT = 0x0010;

		/// <summary>
		/// Positions of the values inside holeData.
		/// </summary>
		private const int DIAMETER_INDEX = 0;
		private const int CBORE_INDEX = 1;
		private const int CDEPTH_INDEX = 2;
		private const int CANGLE_INDEX = 3;
		private const int LARGESTDIA_INDEX = 4;
		private const int DRILLED_ANGLE_INDEX = 5;
		private const int CDRILLED_ANGLE_INDEX = 6;
		private const int CDRILLED_DEPTH_INDEX = 7;
		private const int CDRILLED_DIA_INDEX = 8;

		/// <summary>
		/// Positions inside threadData.
		/// </summary>
		private const int TAPPED_THREAD_INDEX = 0;
		private const int THREAD_ANGLE_INDEX = 1;
		private const int THREAD_PLANE_INDEX = 2;

		/// <summary>
		/// Decimal separator codes. With 1 the formatter gets false and a null separator; with 3 it
		/// gets true and a comma; any other code gets true and a period.
		/// </summary>
		private const int USE_PERIOD_DECIMAL_SEPARATOR = 1;
		private const int USE_COMMA_DECIMAL_SEPARATOR = 3;

		/// <summary>
		/// Unit codes passed to getConversionFactor by convertToModelUnits, chosen by the thread's
		/// English flag.
		/// </summary>
		private const int UNITS_MM = 200;
		private const int UNITS_INCH = 203;

		/// <summary>
		/// Starts with one leader using the current arrow head and attaches at index 1, the left
		/// middle point. No provider or structure is set, so createTextObjects yields an empty list
		/// until a structure is given.
		/// </summary>
		public HoleAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties)
			: base(options, headerProperties)
		{
			Leaders.add(new Leader(getArrowHead()));
			HasLeader = true;
			SmartAnchor = true;
			setAttachmentPointIndex(1);
		}

		/// <summary>
		/// Stores every argument as given, so the Sequences passed in are the same objects the
		/// caller holds, not copies. It also fills the shared term table and attaches at the left
		/// middle point.
		/// </summary>
		public HoleAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties, IPointProducerXYZ anchorPoint,
			Sequence leaders, IHoleInfoProvider holeInfoProvider, IAssemblyFeatureInfoBag assmFeatureInfoBag, int stateID,
			Guid designMemberGuid, IDesignPart designPart, double holeDepth, int noOfNodes, Sequence nodes, Sequence customStrings,
			Sequence calloutStructure, MeasurementFormat distanceFormat, PointUV node, int nodeID,
			TransformXYZ origToFlatTransform, TransformXYZ memberTransform, Sequence holeData, Sequence threadData, int patternCount, int configId, TransformXYZ scaleTransform, PlaneXYZ threadStartPlane, TransformXYZ patternInstanseTransform) : base(options, anchorPoint, leaders, headerProperties)
		{
			this.holeInfoProvider = holeInfoProvider;
			this.assmFeatureInfoBag = assmFeatureInfoBag;
			this.stateID = stateID;
			this.designMemberGuid = designMemberGuid;
			this.designPart = designPart;
			this.holeDepth = holeDepth;
			this.noOfNodes = noOfNodes;
			this.nodes = nodes;
			this.customStrings = customStrings;
			this.holeData = holeData;
			this.threadData = threadData;
			this.calloutStructure = calloutStructure;
			this.distanceFormat = distanceFormat;
			this.node = node;
			this.nodeID = nodeID;
			this.origToFlatTransform = origToFlatTransform;
			this.memberTransform = memberTransform;
			this.patternCount = patternCount;
			this.configId = configId;
			this.scaleTransform = scaleTransform;
			this.threadStartPlane = threadStartPlane;
			this.patternInstanseTransform = patternInstanseTransform;

			buildTerms();
			SmartAnchor = true;
			setAttachmentPointIndex(1);
		}

		/// <summary>
		/// Fills the shared table on first read when no constructor has filled it yet.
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

		public virtual IAssemblyFeatureInfoBag AssmFeatureInfoBag
		{
			set
			{
				assmFeatureInfoBag = value;
			}
		}

		/// <summary>
		/// Null when there is no leader, when the index is outside 0 to 5, or when the extents are
		/// empty; otherwise the cached point for the current index.
		/// </summary>
		public override PointUV AttachmentPoint
		{
			get
			{
				int attachmentPointIndex = getAttachmentPointIndex();
				if (hasLeader() && (attachmentPointIndex > -1) && (attachmentPointIndex < 6))
				{
					PointUV[] attachmentPoints = AttachmentPointsArray;
					if (attachmentPoints != null)
					{
						return attachmentPoints[attachmentPointIndex];
					}
				}
				return null;
			}
		}

		public virtual int ConfigId
		{
			get
			{
				return this.configId;
			}
			set
			{
				this.configId = value;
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

		public virtual IDesignPart DesignPart
		{
			get
			{
				return designPart;
			}
			set
			{
				designPart = value;
			}
		}

		/// <summary>
		/// Converts the annotation font size from points to millimeters.
		/// </summary>
		public virtual double FontHeight
		{
			get
			{
				return getAnnotationOptions().annotationFont.Size * MILLIMETER_PER_POINTS;
			}
		}

		/// <summary>
		/// Replacing holeData does not clear the text caches; callers must reset the structure or
		/// rich text to see new values.
		/// </summary>
		public virtual Sequence HoleData
		{
			set
			{
				holeData = value;
			}
		}

		public virtual double HoleDepth
		{
			set
			{
				holeDepth = value;
			}
		}

		public virtual IHoleInfoProvider HoleInfoProvider
		{
			get
			{
				return holeInfoProvider;
			}
			// A non-null provider must also be an IDesignOperation, since its state number is read
			// through that cast. nodeID is pulled back to 0 when past the provider's hole count,
			// e.g. nodeID 5 with 3 holes becomes 0. Both text caches are nulled in every case, so
			// the next read rebuilds the callout from the new source; attachmentPoints is kept.
			set
			{
				holeInfoProvider = value;
				if (value != null)
				{
					stateID = ((IDesignOperation)value).State.StateID;
					if (nodeID >= holeInfoProvider.getNumberOfHoles(this.configId))
					{
						nodeID = 0;
					}
				}

				textArray = null;
				richTextString = null;
			}
		}

		public virtual int HoleInfoProviderStateID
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
		/// If the hole type was known before and has changed, the whole structure is replaced by a
		/// fresh default one and the rich text is cleared, which discards any edits to the tokens.
		/// Otherwise only the count prefix is added when missing.
		/// </summary>
		public virtual void updateHoleType(int holeTypeBeforeUpdate)
		{
			holeType = calculateHoleType();
			if (holeTypeBeforeUpdate != UNDEFINED && holeType != holeTypeBeforeUpdate)
			{
				setCalloutStructure(prepareCalloutStructure(false), true);
			}
			else
			{
				updateCalloutStructure();
			}
		}

		/// <summary>
		/// Combines one base bit, threaded or simple, with the bit of the first positive value
		/// among depth, angle and burrDrillAngle, checked in that order. Example: a threaded hole
		/// with depth 0 and angle 0.5 gives 0x0002 | 0x0010 = 0x0012.
		/// </summary>
		private int calculateHoleType()
		{
			double depth = 0.0;
			double angle = 0.0;
			double burrDrillAngle = 0.0;
			bool threaded = false;

			if (holeInfoProvider != null)
			{
				Dictionary<Hole.DoubleTrait, double> doubleTraits;
				Dictionary<Hole.AngleTrait, AngleUV> angleTraits;

				// A counterbore depth together with a counter drill angle means counter drilled,
				// the angle alone means countersunk, and otherwise the depth alone decides
				// counterbore; prepareCalloutStructure classifies the same way.
				holeInfoProvider.getTraitsForConfiguration(this.configId, out doubleTraits, out angleTraits);
				double cBoreDepth = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDepth, out cBoreDepth) ? cBoreDepth : 0;
				double cDrillAngle = angleTraits.TryGetValue(Hole.AngleTrait.CDrillAngle, out AngleUV cDrillAngleValue) ? cDrillAngleValue.Radians : 0;
				if (cBoreDepth > 0 && cDrillAngle > 0)
				{
					burrDrillAngle = cDrillAngle;
				}
				else if (cDrillAngle > 0)
				{
					angle = cDrillAngle;
				}
				else
				{
					depth = cBoreDepth;
				}
				// Any non-null provider thread counts as threaded here, while the stored path also
				// requires ValidThread.
				threaded = holeInfoProvider.TappedThread != null;

			}
			else
			{
				// Without a provider and with no stored data, the previous type is returned
				// unchanged.
				if (holeData.isEmpty())
				{
					return holeType;
				}

				// Each read is guarded, so a shorter holeData leaves the matching value at 0.
				try
				{
					depth = (double)holeData.at(CDEPTH_INDEX);
				}
				catch (IndexOutOfRangeException e)
				{
				}
				try
				{
					angle = (double)holeData.at(CANGLE_INDEX);
				}
				catch (IndexOutOfRangeException e)
				{
				}
				try
				{
					burrDrillAngle = (double)holeData.at(CDRILLED_ANGLE_INDEX);
				}
				catch (IndexOutOfRangeException e)
				{
				}
				TappedThread thread = null;
				// A missing thread, or any failure while reading it, leaves the hole unthreaded.
				try
				{
					thread = (TappedThread)threadData.at(0);
					threaded = (thread != null) ? thread.ValidThread : false;
				}
				catch (Exception ex)
				{
				}
			}

			int holeTypeComponent = threaded ? THREADED_HOLE_BIT : SIMPLE_HOLE_BIT;

			int calculatedHoleType = 0;
			if (depth > 0)
			{
				calculatedHoleType = (holeTypeComponent | COUNTER_BORE_HOLE_BIT);
			}
			else if (angle > 0)
			{
				calculatedHoleType = (holeTypeComponent | COUNTER_SUNK_HOLE_BIT);
			}
			else if (burrDrillAngle > 0)
			{
				calculatedHoleType = (holeTypeComponent | COUNTER_DRILLED_HOLE_BIT);
			}
			else
			{
				calculatedHoleType = holeTypeComponent;
			}

			return calculatedHoleType;
		}

		public int getHoleType()
		{
			return holeType;
		}

		public void setHoleType(int targetType)
		{
			holeType = targetType;
		}

		/// <summary>
		/// Indices 3 to 5 are the right-hand points.
		/// </summary>
		public override bool LeaderToTheRight
		{
			get
			{
				return (getAttachmentPointIndex() > 2);
			}
		}

		public virtual MeasurementFormat MeasurementFormat
		{
			get
			{
				return distanceFormat;
			}
		}

		public virtual TransformXYZ MemberTransform
		{
			set
			{
				memberTransform = value;
			}
		}

		public virtual PointUV Node
		{
			set
			{
				node = value;
			}
		}

		public virtual int NodeID
		{
			get
			{
				return nodeID;
			}
			set
			{
				nodeID = value;
			}
		}

		public virtual int NumberOfNodes
		{
			set
			{
				noOfNodes = value;
			}
		}

		public virtual TransformXYZ OrigToFlatTransform
		{
			get
			{
				return origToFlatTransform;
			}
			set
			{
				origToFlatTransform = value;
			}
		}

		public TransformXYZ PatternInstanceTransform
		{
			get
			{
				return patternInstanseTransform;
			}
			set
			{
				patternInstanseTransform = value;
			}
		}

		public virtual TransformXYZ ScaleTransform
		{
			get
			{
				return scaleTransform;
			}
			set
			{
				scaleTransform = value;
			}
		}

		public virtual int PatternCount
		{
			get
			{
				return patternCount;
			}
			set
			{
				patternCount = value;
			}
		}

		public override string[] PossibleAttachmentPoints
		{
			get
			{
				return attachmentOptions;
			}
		}

		/// <summary>
		/// With bAllPosibleFields false the result is a display layout with spaces, symbols and
		/// line breaks. With true it is a plain list of value tokens for the hole's kind. Example,
		/// one unthreaded counterbored hole in layout mode: DIAMETER_SYMBOL DIAMETER SPACE
		/// DEPTH_SYMBOL SPACE HOLE_DEPTH NEW_LINE CBORE_SYMBOL DIAMETER_SYMBOL COUNTER_DIA SPACE
		/// DEPTH_SYMBOL SPACE CBORE_DEPTH.
		/// </summary>
		public virtual Sequence prepareCalloutStructure(bool bAllPosibleFields)
		{
			Sequence defaultCalloutStructure = new Array();

			// In layout mode the count prefix is added only for more than one hole; the all-fields
			// list always contains the count token.
			if (getNumberOfHoles() > 1 || bAllPosibleFields)
			{
				addNumberOfHolesToStructure(defaultCalloutStructure, bAllPosibleFields);
			}

			// The thread comes from the provider, or from the first stored thread entry when there
			// is one.
			TappedThread thread = null;
			if (holeInfoProvider != null)
			{
				thread = holeInfoProvider.TappedThread;
			}
			else if (threadData != null && threadData.size() > 0)
			{
				thread = (TappedThread)threadData.at(0);
			}
			// A thread section is used only when the thread has a positive type or a non-empty
			// type name; otherwise the nominal diameter and depth are shown.
			bool packetCanBeDisplayed = thread == null ? false : ((thread.ThreadType > 0 || !thread.ThreadTypeName.Equals("")) ? true : false);
			if (thread != null && packetCanBeDisplayed)
			{
				addThreadDataToStructure(defaultCalloutStructure, bAllPosibleFields);
			}
			else
			{
				addNominalDataToStructure(defaultCalloutStructure, bAllPosibleFields);
			}

			double cDrillAngle = 0.0;
			double cboreDepth = 0.0;
			double cSinkAngle = 0.0;
			double cBurrDrillAngle = 0.0;

			// The DrillAngle trait sets cDrillAngle on its own. The counterbore depth and counter
			// drill angle then pick at most one of the three counter sections.
			if (holeInfoProvider != null)
			{
				Dictionary<Hole.DoubleTrait, double> doubleTraits = null;
				Dictionary<Hole.AngleTrait, AngleUV> angleTraits = null;
				holeInfoProvider.getTraitsForConfiguration(this.configId, out doubleTraits, out angleTraits);
				double cBoreDepth = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDepth, out cBoreDepth) ? cBoreDepth : 0;
				double cBoreDrillAngle = angleTraits.TryGetValue(Hole.AngleTrait.CDrillAngle, out AngleUV cBoreAngleValue) ? cBoreAngleValue.Radians : 0;

				cDrillAngle = angleTraits.TryGetValue(Hole.AngleTrait.DrillAngle, out AngleUV drillAngle) ? drillAngle.Radians : 0;


				if (cBoreDepth > 0 && cBoreDrillAngle > 0)
				{
					cBurrDrillAngle = cBoreDrillAngle;
				}
				else if (cBoreDrillAngle > 0)
				{
					cSinkAngle = cBoreDrillAngle;
				}
				else
				{
					cboreDepth = cBoreDepth;
				}
			}
			else
			{

				// Only the drilled angle and counter drilled angle reads are guarded; the depth
				// and sink angle reads need holeData to hold at least CANGLE_INDEX + 1 entries.
				try
				{
					cDrillAngle = (double)holeData.at(DRILLED_ANGLE_INDEX);
				}
				catch (IndexOutOfRangeException e)
				{
				}

				cboreDepth = (double)holeData.at(CDEPTH_INDEX);
				cSinkAngle = (double)holeData.at(CANGLE_INDEX);
				try
				{
					cBurrDrillAngle = (double)holeData.at(CDRILLED_ANGLE_INDEX);
				}
				catch (IndexOutOfRangeException e)
				{
				}

			}


			// Sections follow in a fixed order: the drilled angle on the same line, then each
			// counter section after its own line break. addCarriageReturnToStructure leaves the
			// break out in all-fields mode.
			if (cDrillAngle > 0)
			{
				addDrilledAngleDataToStructure(defaultCalloutStructure, bAllPosibleFields);
			}
			if (cboreDepth > 0)
			{
				addCarriageReturnToStructure(defaultCalloutStructure, bAllPosibleFields);
				addCBoreDataToStructure(defaultCalloutStructure, bAllPosibleFields);
			}
			if (cSinkAngle > 0)
			{
				addCarriageReturnToStructure(defaultCalloutStructure, bAllPosibleFields);
				addCSinkDataToStructure(defaultCalloutStructure, bAllPosibleFields);

			}
			if (cBurrDrillAngle > 0)
			{
				addCarriageReturnToStructure(defaultCalloutStructure, bAllPosibleFields);
				addCDrillDataToStructure(defaultCalloutStructure, bAllPosibleFields);
			}
			return defaultCalloutStructure;
		}

		public override int DecimalSeparator
		{
			get
			{
				return base.DecimalSeparator;
			}
			set
			{
				// Caches are cleared only on a real change. The rich text is dropped only when a
				// provider is set; without one the stored rich text is kept, and the rebuilt text
				// reuses it.
				int current = DecimalSeparator;
				if (current != value)
				{
					textArray = null;
					if (holeInfoProvider != null)
					{
						richTextString = null;
					}
					base.DecimalSeparator = value;
				}
			}
		}

		public virtual string RichTextString
		{
			// Built on first read from calloutStructure. A value given to the setter is stored as
			// is and then takes precedence over the structure.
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

		public virtual PlaneXYZ ThreadStartPlane
		{
			get
			{
				return threadStartPlane;
			}
			set
			{
				threadStartPlane = value;
			}
		}

		public override Sequence TextObjects
		{
			// Hidden annotations yield null. A clone is returned so callers cannot change the
			// cached textArray.
			get
			{
				if (Visible)
				{
					if (textArray != null && !textArray.isEmpty())
					{
						return (Sequence)((ICloneable)textArray).Clone();
					}
					else
					{
						return (Sequence)((ICloneable)createTextObjects()).Clone();
					}
				}
				return null;
			}
		}

		public virtual Sequence ThreadData
		{
			set
			{
				threadData = value;
			}
		}

		public virtual UnitOptions UnitOptions
		{
			get
			{
				return unitOptions;
			}
			set
			{
				// Needs a non-null value, since ShowDimensionUnits is read at once.
				unitOptions = value;
				suppressDistanceUnits = !value.ShowDimensionUnits;
			}
		}

		private string HoleDepthText
		{
			// Depth comes from the BoundaryConditionDepth trait, else from the provider's
			// non-blind depth, else from holeDepth when no provider is set. A zero or negative
			// depth shows the THRU symbol, or the default symbol when none is set.
			get
			{
				double depth = 0.0;
				if (holeInfoProvider != null)
				{
					holeInfoProvider.getTraitsForConfiguration(this.configId, out Dictionary<Hole.DoubleTrait, double> doubleTraits, out Dictionary<Hole.AngleTrait, AngleUV> angleTraits);
					depth = doubleTraits.TryGetValue(Hole.DoubleTrait.BoundaryConditionDepth, out depth) ? depth : holeInfoProvider.getNonBlindDepth();
				}
				else
				{
					depth = holeDepth;
				}
				if (depth > 0)
				{
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, depth, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				return UnitOptions.THRUSymbol ?? UnitOptions.DEFAULT_THRU_SYMBOL;
			}
		}

		// six attachment points: bottom, middle and top on the left side
		// and on the right side of the text extents
		private PointUV[] AttachmentPointsArray
		{
			// The result is cached until a structure, custom-string or format setter nulls it.
			get
			{
				if (attachmentPoints != null)
				{
					return attachmentPoints;
				}
				// The extents exclude the leader. Empty extents give null and nothing is cached,
				// so the next read tries again.
				ExtentUV extent = ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);
				if (extent.Empty)
				{
					return null;
				}
				// Line heights come from richTextString, so the rich text must already exist. The
				// first and last lines set how far the bottom and top points sit from the middle
				// one.
				int[] lineHeights = RichTextHelper.getLineHeightsInPixels(richTextString);
				int lineCount = lineHeights.Length;
				// Example with two lines of 20 pixels: bottomTopHeight is 10, baseToTopDropper is
				// 10 - 10 = 0, and topToBaseDropper is 20 - 0.5 * 0 - 10 = 10. With one line both
				// drops are 0, and the three points on each side coincide.
				double bottomTopHeight = 0.5 * lineHeights[lineCount - 1];
				double baseToTopDropper = lineCount < 2 ? 0 : bottomTopHeight - 0.5 * lineHeights[0];
				double topToBaseDropper = lineCount < 2 ? 0 : lineHeights[lineCount - 1] - 0.5 * (lineHeights[lineCount - 1] - lineHeights[lineCount - 2]) - bottomTopHeight;
				double xToCart = 0.5;
				PointUV[] vertices = extent.Corners;
				attachmentPoints = new PointUV[6];
				// Left points start at the middle of corners 0 and 1, moved left by xToCart; right
				// points start at the middle of corners 2 and 3. The drops are scaled by
				// MILLIMETER_PER_POINTS and by the factors as written.
				attachmentPoints[1] = PointUV.midPoint(vertices[0], vertices[1]).offset(-xToCart, 0);
				attachmentPoints[0] = attachmentPoints[1].offset(0, -topToBaseDropper * MILLIMETER_PER_POINTS * 0.96);
				attachmentPoints[2] = attachmentPoints[1].offset(0, baseToTopDropper * MILLIMETER_PER_POINTS * 0.94);
				attachmentPoints[4] = PointUV.midPoint(vertices[2], vertices[3]);
				attachmentPoints[3] = attachmentPoints[4].offset(0, -topToBaseDropper * MILLIMETER_PER_POINTS * 0.96);
				attachmentPoints[5] = attachmentPoints[4].offset(0, baseToTopDropper * MILLIMETER_PER_POINTS * 0.94);
				return attachmentPoints;
			}
		}

		// The Hole Callout annotation does not implement the use of Figures.

		protected internal override FigureUV AnnotationFigure
		{
			get
			{
				return null;
			}
		}

		protected override PointUV getAttachmentPoint(bool left)
		{
			// Index 1 is the left middle point and index 4 the right middle point. The array is
			// null when the extents are empty, and no point is returned then.
			PointUV[] points = AttachmentPointsArray;
			return points == null ? null : points[left ? 1 : 4];
		}

		/// <summary>
		/// The copy receives the same provider, bag, part and Sequence objects. nodes, holeData,
		/// threadData, customStrings and calloutStructure are therefore shared with this instance,
		/// and an in-place edit such as updateCalloutStructure affects both. Anchor, leaders,
		/// smart-anchor flag and attachment index are assigned after superCopy, so the copy keeps
		/// these values whatever superCopy set.
		/// </summary>
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			HoleAnnotation copy = new HoleAnnotation(getAnnotationOptions(), HeaderProperties.copy(),
				new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, false),
				holeInfoProvider, assmFeatureInfoBag, stateID, designMemberGuid, designPart, holeDepth, noOfNodes, nodes,
				customStrings, calloutStructure, distanceFormat, node, nodeID, origToFlatTransform, memberTransform, holeData, threadData, patternCount, configId, scaleTransform, threadStartPlane, patternInstanseTransform);
			superCopy(copy);
			// Set separately because the constructor takes no unit options, and createTextObjects
			// reads them whenever a structure exists.
			copy.UnitOptions = this.UnitOptions;

			copy.setAnchorPoint(new PointHolderXYZ(shoulder));
			copy.Leaders = leadersCopyTransform(roots, shoulder, false);
			copy.SmartAnchor = smartAnchor();
			copy.setAttachmentPointIndex(getAttachmentPointIndex());

			return copy;
		}

		public virtual Sequence getCalloutStructure()
		{
			return calloutStructure;
		}

		public virtual Sequence getCustomStrings()
		{
			return customStrings;
		}

		public override ExtentUV getHighlightExtents()
		{
			return ExtentUV.adjustExtents(ExtentsInMillimetersWithoutLeader);
		}

		/// <summary>
		/// Without a provider the stored list itself is returned, so changes made to it by the
		/// caller affect this annotation.
		/// </summary>
		public virtual Sequence getNodes()
		{
			if (holeInfoProvider == null)
			{
				return nodes;
			}
			return holeInfoProvider.getHoleCenterNodes(this.configId);
		}

		/// <summary>
		/// The result is the anchor moved in the plane by the left or right middle attachment
		/// point. As a side effect the attachment index is set to 4 or 1. When the extents are
		/// empty the index is left as it was and the anchor itself is returned.
		/// </summary>
		public override PointXYZ getSmartPoint(PlaneXYZ annotationPlane, bool attachToRight)
		{
			if (annotationPlane == null)
			{
				return null;
			}

			PointUV anchorPoint = annotationPlane.mapXYZtoUV(getAnchorPoint().getPoint());
			PointUV attachmentOffset = PointUV.ORIGIN_UV;
			var attachmentPoint = AttachmentPointsArray;
			if (attachmentPoint != null)
			{
				setAttachmentPointIndex(attachToRight ? 4 : 1);
				attachmentOffset = attachmentPoint[getAttachmentPointIndex()];
			}
			return annotationPlane.mapUVtoXYZ(anchorPoint.add(attachmentOffset));
		}

		/// <summary>
		/// Ranges are tested in order: constants, then hole values; every other token is taken as
		/// user-defined. Example: USER_DEFINED_TOKEN_OFFSET plus 2 reads customStrings[2].
		/// </summary>
		public virtual string getTextForToken(int token)
		{
			if (isConstantToken(token))
			{
				return getConstantTokenText(token);
			}
			else if (isHoleInfoToken(token))
			{
				return getHoleInfoTokenText(token);
			}
			return getUserDefinedTokenText(token);
		}


		public override bool hasAssociatedLeader()
		{
			return hasLeader();
		}

		/// <summary>
		/// Inclusive range test on both ends.
		/// </summary>
		public virtual bool isHoleInfoToken(int token)
		{
			return (token >= IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_START && token <= IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_END);
		}

		public virtual bool isNewLineToken(int token)
		{
			return token == IHoleInfoProvider_Fields.NEW_LINE;
		}

		/// <summary>
		/// Always clears textArray and attachmentPoints. With clearRichText false the stored rich
		/// text is kept, so the displayed callout does not change until that text is cleared.
		/// </summary>
		public virtual void setCalloutStructure(Sequence calloutStructure, bool clearRichText)
		{
			this.calloutStructure = calloutStructure;
			textArray = null;
			attachmentPoints = null;
			if (clearRichText)
			{
				this.clearRichText();
			}
		}

		public virtual void setCustomStrings(Sequence customStrings, bool clearRichText)
		{
			this.customStrings = customStrings;
			textArray = null;
			attachmentPoints = null;
			if (clearRichText)
			{
				this.clearRichText();
			}
		}

		public virtual void setDistanceFormat(MeasurementFormat distanceFormat, bool clearRichText)
		{
			this.distanceFormat = distanceFormat;
			attachmentPoints = null;
			textArray = null;
			if (clearRichText)
			{
				this.clearRichText();
			}
		}

		/// <summary>
		/// Rewrites the font size inside the cached Text only. richTextString itself is untouched,
		/// so the next rebuild of textArray returns to the unscaled text. Does nothing when no text
		/// is cached.
		/// </summary>
		public virtual void setScale(double scale)
		{
			if (textArray != null)
			{
				Text text = (Text)textArray.front();
				string scaledRichText = RichTextHelper.modifyRTFFontSize(text.String, scale);
				text.String = scaledRichText;
			}
		}

		public override string ToString()
		{
			return "Hole Callout";
		}

		/// <summary>
		/// The additional nodes are copied into the existing node list. The count adds them to the
		/// current hole total without patternCount, which is added again when the count is read.
		/// </summary>
		public virtual void update(Sequence additionalNodes)
		{
			// Example without a provider: noOfNodes 3, patternCount 2 and two added nodes.
			// getNumberOfHoles gives 5; minus 2 is 3; plus 2 sets noOfNodes to 5; the count then
			// reads 7.
			Copying.copy(additionalNodes, nodes);
			NumberOfNodes = getNumberOfHoles() - patternCount + additionalNodes.size();
			// The count prefix is added first when needed. The structure is then stored again,
			// which clears the caches and the rich text.
			updateCalloutStructure();
			setCalloutStructure(getCalloutStructure(), true);
		}

		public virtual void updateCalloutStructure()
		{
			// Edits calloutStructure in place, which must not be null. Adds nothing when there is
			// exactly one hole or a count token is already present; a count of 0 still gets the
			// prefix. Caches are not cleared here.
			if (getNumberOfHoles() == 1 || calloutStructure.contains(IHoleInfoProvider_Fields.NUMBER_OF_HOLES))
			{
				return;
			}

			// Tokens are pushed to the front in reverse, so the structure ends up starting with
			// NUMBER_OF_HOLES SPACE X SPACE, with the case of X following the options.
			calloutStructure.pushFront(IHoleInfoProvider_Fields.SPACE);
			if (getAnnotationOptions().eHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.UpperCaseX)
			{
				calloutStructure.pushFront(IHoleInfoProvider_Fields.UPPERCASE_X);
			}
			else
			{
				calloutStructure.pushFront(IHoleInfoProvider_Fields.LOWERCASE_X);
			}
			calloutStructure.pushFront(IHoleInfoProvider_Fields.SPACE);
			calloutStructure.pushFront(IHoleInfoProvider_Fields.NUMBER_OF_HOLES);
		}

		/// <summary>
		/// Computes the hole center on the sheet and points the first leader at it. The center is
		/// scaled, moved by the member transform when designMemberGuid is not null, then by
		/// origToFlatTransform, mapped into the view and clipped. A center outside the clip set
		/// hides the annotation and leaves the leader unchanged.
		/// </summary>
		public virtual void updateToPoint(PlaneXYZ viewPlane, TransformUV viewToSheet, double viewAdjustedScale, Sequence clipperSet)
		{
			PointUV nodeToScale = null;
			PointXYZ annotationPointXYZ = null;
			PlaneXYZ threadStartUsed = null;
			double largestDiameter = 0.0;

			if (holeInfoProvider == null)
			{
				if (holeData.isEmpty())
				{
					return;
				}

				// No provider: the largest diameter and center come from holeData and node, and
				// the stored plane is shifted. A positive counterbore depth sets
				// threadAngleRadians to -depth, so the plane moves by +depth. A positive sink
				// angle replaces that with -atan(angle) times csinkDepth, e.g. CBORE 10 and
				// diameter 6 give a csinkDepth of 2.
				double threadAngleRadians = 0.0;
				largestDiameter = (double)holeData.at(LARGESTDIA_INDEX);
				double cboreDepth = (double)holeData.at(CDEPTH_INDEX);
				if (cboreDepth > 0)
				{
					threadAngleRadians = -cboreDepth;
				}

				double cSinkAngle = (double)holeData.at(CANGLE_INDEX);
				if (cSinkAngle > 0)
				{
					double diameter = (double)holeData.at(DIAMETER_INDEX);
					double csinkDepth = ((double)holeData.at(CBORE_INDEX) - diameter) / 2;
					threadAngleRadians = -Math.Atan(cSinkAngle) * csinkDepth;
				}

				nodeToScale = node;
				if (threadStartPlane != null)
				{
					threadStartUsed = threadStartPlane.offset(-threadAngleRadians);
				}
			}
			else
			{
				// With a provider, the center is the centroid of the node at nodeID in the current
				// configuration.
				largestDiameter = holeInfoProvider.getLargestDiameter(this.configId, null);
				nodeToScale = ((NodeUV)holeInfoProvider.getHoleCenterNodes(this.configId).at(nodeID)).Centroid;
				threadStartUsed = holeInfoProvider.getThreadStartPlane(this.configId);

				// For an assembly feature, the center is lifted from the sketch plane to 3D, moved
				// into part space and projected onto the thread start plane.
				if (assmFeatureInfoBag != null)
				{
					var sketchPoint = assmFeatureInfoBag.SketchPlane.mapUVtoXYZ(nodeToScale);
					var point = assmFeatureInfoBag.AssmToPartTransf.transform(sketchPoint);
					nodeToScale = threadStartUsed.mapXYZtoUV(point);
				}
			}

			getScaledHoleCenterAndDiameter(threadStartUsed, ref nodeToScale, ref largestDiameter);
			
			annotationPointXYZ = threadStartUsed.mapUVtoXYZ(nodeToScale);
			if (designMemberGuid != null)
			{
				annotationPointXYZ = memberTransform.transform(annotationPointXYZ);

			}
			annotationPointXYZ = origToFlatTransform.transform(annotationPointXYZ);

			PointUV viewPoint = viewPlane.mapXYZtoUV(annotationPointXYZ).getClippedPoint(clipperSet, false);
			if (viewPoint == null)
			{
				Visible = false;
				return;
			}
			Visible = true;
			PointUV sheetPoint = viewToSheet.transform(viewPoint);

			Leader leader = (Leader)Leaders.front();
			TransformXYZ concatenated = TransformXYZ.newConcatenation(new TransformXYZ[] { memberTransform, origToFlatTransform });

			// When the thread start plane, after the member and flatten transforms, is parallel to
			// the view, the leader end is placed on the circle of half the largest diameter times
			// viewAdjustedScale. It lies toward the leader's start, shifted by the shoulder when
			// bent; diameter 10 at scale 0.5 gives 2.5 from the center. Otherwise the end goes to
			// the center itself.
			if (viewPlane.isParallel(concatenated.transform(threadStartUsed)))
			{
				PointUV fromPoint = leader.FromPoint.getPoint().get2DPoint();
				double length = showBentLeader() ?  getScale() * SHOULDER_LENGTH_RATIO * MILLIMETER_PER_POINTS * (LeaderToTheRight ? 1 : -1) : 0;
				if (length != 0)
				{
					fromPoint = fromPoint.offset(length, 0);
				}

				AngleUV angleUV = sheetPoint.findAngle(fromPoint);
				PointUV pointToNode = sheetPoint.getRadialPoint(angleUV, (largestDiameter / 2) * viewAdjustedScale);
				leader.ToPoint = new PointHolderXYZ(pointToNode.asXYZ());
			}
			else
			{
				leader.ToPoint = new PointHolderXYZ(sheetPoint.asXYZ());
			}
		}

		protected internal virtual void clearRichText()
		{
			// Keeps the rich text when no structure exists, because createTextObjects would then
			// have nothing to rebuild it from.
			if (calloutStructure != null)
			{
				richTextString = null;
			}
		}

		protected internal override Sequence createTextObjects()
		{
			// Always replaces textArray; when neither source exists an empty list is returned.
			// Every token is resolved on each call, but the results are joined into richTextString
			// only when it is null, so a stored rich text wins over the structure.
			textArray = new Array();

			if (calloutStructure == null && richTextString == null)
			{
				return textArray;
			}

			TextBundle bundle = new TextBundle(getFont(), 32);

			if (calloutStructure != null)
			{
				// UnitOptions must be set whenever a structure exists.
				suppressDistanceUnits = !this.UnitOptions.ShowDimensionUnits;
				string[] simpleStrings = new string[calloutStructure.size()];
				int index = 0;
				ForwardIterator it = calloutStructure.start();
				while (!it.atEnd())
				{
					int term = (int)it.get();
					simpleStrings[index++] = getTextForToken(term);
					it.advance();
				}
				if (richTextString == null)
				{
					richTextString = RichTextHelper.appendRichTextStrings(simpleStrings, 0, getFont());
				}
			}
			textArray = new Array(1, new Text(PointUV.ORIGIN_UV, bundle, richTextString));

			return textArray;
		}

		/// Compare current structure. If varies with passed enum mode, update and check
		/// to see if 4 pipes detection should generate a switch over.
		public bool updateXFormatToken(AnnotationOptions.HoleCalloutXFormat eOldHoleCalloutXFormat)
		{
			// Example, old format LowerCaseX and structure NUMBER_OF_HOLES SPACE x SPACE: the
			// count is found at position 0 and safetyEnd becomes 3. Position 2 holds the lower x,
			// which is replaced by UPPERCASE_X, and true is returned. Until the count is seen,
			// safetyEnd keeps moving ahead, so a structure without a count is scanned to the end
			// and false is returned.
			bool bSwitchTo4Pipes = false;
			// Update 'count number' from X symbol
			if (calloutStructure != null)
			{
				int oldXformatToken = eOldHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.UpperCaseX ? IHoleInfoProvider_Fields.UPPERCASE_X : IHoleInfoProvider_Fields.LOWERCASE_X;
				// The replacement token is always the opposite case of the old format, whatever
				// the current options say.
				int currentXFormatToken = eOldHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.UpperCaseX ? IHoleInfoProvider_Fields.LOWERCASE_X : IHoleInfoProvider_Fields.UPPERCASE_X;
				int posCounter = 0;
				bool nHolesFound = false;
				int safetyEnd = calloutStructure.size() - 1;
				ForwardIterator it = calloutStructure.start();
				while (!it.atEnd())
				{
					int term = (int)it.get();
					if (!nHolesFound)
					{
						nHolesFound = term == IHoleInfoProvider_Fields.NUMBER_OF_HOLES;
						safetyEnd = posCounter + 3;
					}
					else
					{
						if (term == oldXformatToken)
						{
							calloutStructure.put(posCounter, currentXFormatToken);
							bSwitchTo4Pipes = true;
							break;
						}
					}
					++posCounter;
					if (posCounter > safetyEnd)
					{
						break;
					}
					it.advance();
				}
			}

			return bSwitchTo4Pipes;
		}

		private static void buildTerms()
		{
			// Maps each token value to its name constant, covering the constant range with its
			// bounds, the hole-value range with its bounds, NEW_LINE and the user-defined offset.
			terms.add(IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_START, IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_START_NAME);
			terms.add(IHoleInfoProvider_Fields.CBORE_STRING, IHoleInfoProvider_Fields.CBORE_STRING_NAME);
			terms.add(IHoleInfoProvider_Fields.CBORE_SYMBOL, IHoleInfoProvider_Fields.CBORE_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.CSINK_STRING, IHoleInfoProvider_Fields.CSINK_STRING_NAME);
			terms.add(IHoleInfoProvider_Fields.CSINK_SYMBOL, IHoleInfoProvider_Fields.CSINK_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.DASH, IHoleInfoProvider_Fields.DASH_NAME);
			terms.add(IHoleInfoProvider_Fields.DEGREE_SYMBOL, IHoleInfoProvider_Fields.DEGREE_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.DEPTH_SYMBOL, IHoleInfoProvider_Fields.DEPTH_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.DIAMETER_SYMBOL, IHoleInfoProvider_Fields.DIAMETER_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.EXTERNAL_SYMBOL, IHoleInfoProvider_Fields.EXTERNAL_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.INTERNAL_SYMBOL, IHoleInfoProvider_Fields.INTERNAL_SYMBOL_NAME);
			terms.add(IHoleInfoProvider_Fields.SPACE, IHoleInfoProvider_Fields.SPACE_NAME);
			terms.add(IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_END, IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_END_NAME);
			terms.add(IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_START, IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_START_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_CLASS, IHoleInfoProvider_Fields.THREAD_CLASS_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_DEPTH, IHoleInfoProvider_Fields.THREAD_DEPTH_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_DRILL, IHoleInfoProvider_Fields.THREAD_DRILL_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_DRILL_RADIUS, IHoleInfoProvider_Fields.THREAD_DRILL_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_CALLOUT, IHoleInfoProvider_Fields.THREAD_CALLOUT_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_DIA, IHoleInfoProvider_Fields.COUNTER_DIA_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_RADIUS, IHoleInfoProvider_Fields.COUNTER_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.HOLE_DEPTH, IHoleInfoProvider_Fields.HOLE_DEPTH_NAME);
			terms.add(IHoleInfoProvider_Fields.NUMBER_OF_HOLES, IHoleInfoProvider_Fields.NUMBER_OF_HOLES_NAME);
			terms.add(IHoleInfoProvider_Fields.DIAMETER, IHoleInfoProvider_Fields.DIAMETER_NAME);
			terms.add(IHoleInfoProvider_Fields.RADIUS, IHoleInfoProvider_Fields.RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.DIAMETER_TOLERANCE, IHoleInfoProvider_Fields.DIAMETER_TOLERANCE_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_MAJOR_DIAMETER, IHoleInfoProvider_Fields.THREAD_MAJOR_DIAMETER_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_MINOR_DIAMETER, IHoleInfoProvider_Fields.THREAD_MINOR_DIAMETER_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_PITCH_DIAMETER, IHoleInfoProvider_Fields.THREAD_PITCH_DIAMETER_NAME);
			terms.add(IHoleInfoProvider_Fields.RADIUS_TOLERANCE, IHoleInfoProvider_Fields.RADIUS_TOLERANCE_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_MAJOR_RADIUS, IHoleInfoProvider_Fields.THREAD_MAJOR_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_MINOR_RADIUS, IHoleInfoProvider_Fields.THREAD_MINOR_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.THREAD_PITCH_RADIUS, IHoleInfoProvider_Fields.THREAD_PITCH_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.DRILLED_ANGLE, IHoleInfoProvider_Fields.DRILLED_ANGLE_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_ANGLE, IHoleInfoProvider_Fields.COUNTER_DRILLED_ANGLE_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DEPTH, IHoleInfoProvider_Fields.COUNTER_DRILLED_DEPTH_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DIAMETER, IHoleInfoProvider_Fields.COUNTER_DRILLED_DIAMETER_NAME);
			terms.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_RADIUS, IHoleInfoProvider_Fields.COUNTER_DRILLED_RADIUS_NAME);
			terms.add(IHoleInfoProvider_Fields.CSINK_ANGLE, IHoleInfoProvider_Fields.CSINK_ANGLE_NAME);
			terms.add(IHoleInfoProvider_Fields.CBORE_DEPTH, IHoleInfoProvider_Fields.CBORE_DEPTH_NAME);
			terms.add(IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_END, IHoleInfoProvider_Fields.PLACEHOLDER_VALUE_TOKEN_END_NAME);
			terms.add(IHoleInfoProvider_Fields.NEW_LINE, IHoleInfoProvider_Fields.NEW_LINE_NAME);
			terms.add(IHoleInfoProvider_Fields.USER_DEFINED_TOKEN_OFFSET, IHoleInfoProvider_Fields.USER_DEFINED_TOKEN_OFFSET_NAME);
		}

		private double convertToModelUnits(double value, TappedThread thread)
		{
			// Multiplies by the workspace factor for millimeters or inches, chosen by
			// thread.English. designPart must be set, and its owner must be an
			// IEngineeringWorkspace.
			int availableUnitsAngle = UNITS_MM;
			if (thread.English)
			{
				availableUnitsAngle = UNITS_INCH;
			}
			else
			{
				availableUnitsAngle = UNITS_MM;
			}
			return value * ((IEngineeringWorkspace)designPart.Owner).UnitOptions.CurrentDistanceFactory.Delimiters.getConversionFactor(availableUnitsAngle);
		}

		private string getConstantTokenText(int token)
		{
			// Symbol tokens are wrapped as rich text in a copy of the annotation font switched to
			// the symbols font, while text tokens are plain strings. Unknown tokens,
			// EXTERNAL_SYMBOL and INTERNAL_SYMBOL give an empty string, and any exception is
			// logged and also gives an empty string.
			try
			{
				FontDescription specialOptionsFont = new FontDescription(getAnnotationOptions().annotationFont);
				specialOptionsFont.FontName = TextConstants.RENVONIX_SYMBOLS_FONT_NAME;
				if (token == IHoleInfoProvider_Fields.CBORE_STRING)
				{
					return LString.getLocalizedString("DOM_COUNTER_BORE");
				}
				if (token == IHoleInfoProvider_Fields.UPPERCASE_X)
				{
					return "X";
				}
				if (token == IHoleInfoProvider_Fields.LOWERCASE_X)
				{
					return "x";
				}
				if (token == IHoleInfoProvider_Fields.CBORE_SYMBOL)
				{
					return RichTextHelper.simpleMakeRichText("v", specialOptionsFont, false);
				}
				if (token == IHoleInfoProvider_Fields.CSINK_STRING)
				{
					return LString.getLocalizedString("DOM_Counter_Sink");
				}
				if (token == IHoleInfoProvider_Fields.CSINK_SYMBOL)
				{
					return RichTextHelper.simpleMakeRichText("w", specialOptionsFont, false);
				}
				if (token == IHoleInfoProvider_Fields.DASH)
				{
					return "-";
				}
				if (token == IHoleInfoProvider_Fields.DEGREE_SYMBOL)
				{
					return IRenvonixUnitsConstants.SPECIAL_DEGREES_STRING;
				}
				if (token == IHoleInfoProvider_Fields.DEPTH_SYMBOL)
				{
					return RichTextHelper.simpleMakeRichText("x", specialOptionsFont, false);
				}
				if (token == IHoleInfoProvider_Fields.DIAMETER_SYMBOL)
				{
					return UnitOptions.DiameterSymbol;
				}
				if (token == IHoleInfoProvider_Fields.EXTERNAL_SYMBOL)
				{
					return "";
				}
				if (token == IHoleInfoProvider_Fields.INTERNAL_SYMBOL)
				{
					return "";
				}
				if (token == IHoleInfoProvider_Fields.SPACE)
				{
					return " ";
				}
				if (token == IHoleInfoProvider_Fields.NEW_LINE)
				{
					return "\n";
				}
				return "";
			}
			catch (Exception e)
			{
				ApplicationContext.logException(e);
			}
			return "";
		}

		public bool RequiresUpdateToCreateRichTextString
		{
			get
			{
				// True only when the rich text is missing, a structure exists, neither a provider
				// nor a stored thread is available, and the structure holds at least one
				// hole-value token.
				if (richTextString != null)
				{
					return false;
				}
				if (calloutStructure == null)
				{
					return false;
				}
				if (holeInfoProvider != null)
				{
					return false;
				}
				if (!threadData.isEmpty())
				{
					return false;
				}

				ForwardIterator it = calloutStructure.start();
				while (!it.atEnd())
				{
					int term = (int)it.get();
					if (isHoleInfoToken(term))
					{
						return true;
					}
					it.advance();
				}
				return false;
			}
		}

		private string getHoleInfoTokenText(int token)
		{
			// Returns an empty string when designPart is null, for tolerance tokens and unmatched
			// tokens, and when any lookup throws; a failure is printed and logged.
			try
			{
				if (designPart == null)
				{
					return "";
				}
				// The thread is looked up before any token is matched, so its lookup runs for
				// every hole-value token.
				TappedThread tappedThread = holeInfoProvider != null ? holeInfoProvider.TappedThread : (TappedThread)threadData.at(0);
				if (token == IHoleInfoProvider_Fields.THREAD_CLASS)
				{
					return getThreadClassText(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_DEPTH)
				{
					return getThreadDepthText();
				}
				if (token == IHoleInfoProvider_Fields.THREAD_DRILL)
				{
					return getThreadDrillText(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_DRILL_RADIUS)
				{
					return getThreadDrillText(tappedThread, true);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_MINOR_DIAMETER)
				{
					return getThreadMinorDiameter(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_MINOR_RADIUS)
				{
					return getThreadMinorDiameter(tappedThread, true);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_PITCH_DIAMETER)
				{
					return getThreadPitchDiameter(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_PITCH_RADIUS)
				{
					return getThreadPitchDiameter(tappedThread, true);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_MAJOR_DIAMETER)
				{
					return getThreadMajorDiameter(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_MAJOR_RADIUS)
				{
					return getThreadMajorDiameter(tappedThread, true);
				}
				if (token == IHoleInfoProvider_Fields.THREAD_CALLOUT)
				{
					return getThreadName(tappedThread);
				}
				if (token == IHoleInfoProvider_Fields.HOLE_DEPTH)
				{
					return HoleDepthText;
				}
				if (token == IHoleInfoProvider_Fields.NUMBER_OF_HOLES)
				{
					int numberOfHoles = getNumberOfHoles();
					// A count of 0 or 1 is shown as 1.
					return numberOfHoles > 1 ? Convert.ToString(numberOfHoles) : "1";
				}
				// Trait dictionaries are fetched only with a provider; the stored path reads
				// holeData instead.
				Dictionary<Hole.DoubleTrait, double> doubleTraits = null;
				Dictionary<Hole.AngleTrait, AngleUV>  angleTraits = null;
				if (holeInfoProvider != null)
				{
					holeInfoProvider.getTraitsForConfiguration(this.configId, out doubleTraits, out angleTraits);
				}

				if (token == IHoleInfoProvider_Fields.DIAMETER)
				{
					double diameter = holeInfoProvider != null ? holeInfoProvider.getDiameter(this.configId, doubleTraits) : (double)holeData.at(DIAMETER_INDEX);
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, diameter, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.RADIUS)
				{
					double diameter = holeInfoProvider != null ? holeInfoProvider.getDiameter(this.configId, doubleTraits) : (double)holeData.at(DIAMETER_INDEX);
					double radius = diameter / 2;
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, radius, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.DIAMETER_TOLERANCE)
				{
					return "";
				}
				else if (token == IHoleInfoProvider_Fields.RADIUS_TOLERANCE)
				{
					return "";
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_DIA)
				{
					double diameter;
					if (holeInfoProvider != null)
					{
						diameter = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDiam, out diameter) ? diameter : 0.0;
					}
					else
					{
						diameter = (double)holeData.at(CBORE_INDEX);
					}

					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, diameter, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_RADIUS)
				{
					double diameter;
					if (holeInfoProvider != null)
					{
						diameter = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDiam, out diameter) ? diameter : 0.0;
					}
					else
					{
						diameter = (double)holeData.at(CBORE_INDEX);
					}
					double radius = diameter / 2;
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, radius, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.CSINK_ANGLE)
				{
					double angle;
					if (holeInfoProvider != null)
					{
						angle = angleTraits.TryGetValue(Hole.AngleTrait.CDrillAngle, out AngleUV angleValue) ? angleValue.Radians : 0.0;
					}
					else
					{
						angle = (double)holeData.at(CANGLE_INDEX);
					}
					
					// Angles use the unit options' angle format and never suppress units.
					return FormattedStringBuilder.getFormattedString(UnitOptions.CurrentAngleFactory.newFormat(), UnitOptions.CurrentUnitMode, 
						false, false, angle, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.CBORE_DEPTH)
				{
					double depth;
					if (holeInfoProvider != null)
					{
						depth = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDepth, out depth) ? depth : 0.0;
					}
					else
					{
						depth = (double)holeData.at(CDEPTH_INDEX);
					}
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, 
						false, depth, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.DRILLED_ANGLE)
				{
					double angle;
					if (holeInfoProvider != null)
					{
						angle = angleTraits.TryGetValue(Hole.AngleTrait.DrillAngle, out AngleUV angleValue) ? angleValue.Radians : 0.0;
					}
					else
					{
						angle = (double)holeData.at(DRILLED_ANGLE_INDEX);
					}
					return FormattedStringBuilder.getFormattedString(UnitOptions.CurrentAngleFactory.newFormat(), UnitOptions.CurrentUnitMode, false, false, angle, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_DRILLED_ANGLE)
				{
					double angle;
					if (holeInfoProvider != null)
					{
						angle = angleTraits.TryGetValue(Hole.AngleTrait.CDrillAngle, out AngleUV angleValue) ? angleValue.Radians : 0.0;
					}
					else
					{
						angle = (double)holeData.at(CDRILLED_ANGLE_INDEX);
					}
					return FormattedStringBuilder.getFormattedString(UnitOptions.CurrentAngleFactory.newFormat(), UnitOptions.CurrentUnitMode, false, false, angle, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_DRILLED_DEPTH)
				{
					// With a provider, the counter drilled depth and diameter read the same
					// CBoreDepth and CBoreDiam traits as the counterbore tokens. Stored data has
					// its own holeData slots for them.
					double depth;
					if (holeInfoProvider != null)
					{
						depth = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDepth, out depth) ? depth : 0.0;
					}
					else
					{
						depth = (double)holeData.at(CDRILLED_DEPTH_INDEX);
					}
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, depth, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_DRILLED_DIAMETER)
				{
					double diameter;
					if (holeInfoProvider != null)
					{
						diameter = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDiam, out diameter) ? diameter : 0.0;
					}
					else
					{
						diameter = (double)holeData.at(CDRILLED_DIA_INDEX);
					}
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, diameter, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
				else if (token == IHoleInfoProvider_Fields.COUNTER_DRILLED_RADIUS)
				{
					double diameter;
					if (holeInfoProvider != null)
					{
						diameter = doubleTraits.TryGetValue(Hole.DoubleTrait.CBoreDiam, out diameter) ? diameter : 0.0;
					}
					else
					{
						diameter = (double)holeData.at(CDRILLED_DIA_INDEX);
					}
					double radius = diameter / 2;
					return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, radius, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("HoleAnnotation.getHoleInfoText () failed: " + e);
				ApplicationContext.logException(e);
			}
			return "";
		}

		private int getNumberOfHoles()
		{
			// Example: a provider with 4 holes and patternCount 2 gives 6.
			return (holeInfoProvider != null ? holeInfoProvider.getNumberOfHoles(this.configId) : noOfNodes) + patternCount;
		}


		private void getScaledHoleCenterAndDiameter(PlaneXYZ holeDefinitionPlane, ref PointUV sketchedCenter, ref double largestDiameter)
		{
			// Only uniform scales are applied. The center is taken to 3D on the plane, moved by
			// the pattern instance transform and then the scale, and mapped back. The diameter is
			// multiplied by the length of the scale's x vector, so a uniform scale of 2 turns 10
			// into 20. A configId of -1 or a non-uniform scale leaves both values unchanged, and
			// then the pattern instance transform is not applied either.
			if (this.configId == -1)
			{
				return;
			}
			TransformXYZ scale = TransformXYZ.IDENTITY_TRANSFORM;
			if (holeInfoProvider != null)
			{
				scale = holeInfoProvider.getSubsequentScaleOpsTransform(this.configId);
			}
			else
			{
				scale = scaleTransform;
			}

			if (scale.isUniformMagnitude())
			{
				PointXYZ originalPointInSpace = holeDefinitionPlane.mapUVtoXYZ(sketchedCenter);
				originalPointInSpace = patternInstanseTransform.transform(originalPointInSpace);
				originalPointInSpace = scale.transform(originalPointInSpace);
				sketchedCenter = holeDefinitionPlane.mapXYZtoUV(originalPointInSpace);

				largestDiameter = largestDiameter * scale.xVector().Length;
				
			}
		}

		private string getThreadClassText(TappedThread tappedThread)
		{
			// An invalid thread yields the dash alone.
			string threadClass = (tappedThread.ValidThread ? tappedThread.ThreadClass : "");
			return getConstantTokenText(IHoleInfoProvider_Fields.DASH) + threadClass;
		}


		private string getThreadDepthText()
		{
			// A provider thread without a TappedThreadLength trait sets -1, and the THRU symbol is
			// shown only if holeDepth is also -1. A positive length is formatted. Any other value,
			// including a missing provider thread or an invalid stored thread, falls back to
			// formatting holeDepth.
			double threadDepth = 0;
			if (holeInfoProvider != null)
			{
				if (holeInfoProvider.TappedThread != null)
				{
					holeInfoProvider.getTraitsForConfiguration(this.configId, out Dictionary<Hole.DoubleTrait, double> doubleTraits, out Dictionary<Hole.AngleTrait, AngleUV> angleTraits);
					if (!doubleTraits.TryGetValue(Hole.DoubleTrait.TappedThreadLength, out threadDepth))
					{
						threadDepth = -1;
					}
				}
			}
			else
			{
				TappedThread tappedThread = (TappedThread)threadData.at(TAPPED_THREAD_INDEX);
				if (tappedThread.ValidThread)
				{
					threadDepth = tappedThread.ThreadLength;
				}
				else
				{
					threadDepth = 0;
				}
			}

			if (threadDepth > 0)
			{
				return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, threadDepth, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR),
						DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
			}
			if (threadDepth == -1 && holeDepth == -1)
			{
				return UnitOptions.THRUSymbol ?? UnitOptions.DEFAULT_THRU_SYMBOL;
			}
			return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, holeDepth, (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
				DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
		}

		private string getThreadDrillText(TappedThread tappedThread, bool bAsRadius=false)
		{
			// Uses the tap drill diameter of a valid thread, else the nominal hole diameter from
			// the provider or holeData; bAsRadius halves it. The value is converted with the
			// thread's unit flag before formatting, so tappedThread must not be null even when
			// invalid.
			double drillDiameter = 0;
			if (tappedThread.ValidThread)
			{
				drillDiameter = tappedThread.TapDrillDiameter;
			}
			else if (holeInfoProvider != null)
			{
				drillDiameter = holeInfoProvider.getDiameter(this.configId, null);
			}
			else
			{
				drillDiameter = (double)holeData.at(DIAMETER_INDEX);
			}

			if(bAsRadius)
			{
				drillDiameter /= 2;
			}

			return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, convertToModelUnits(drillDiameter, tappedThread), (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
				DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
		}

		private string getThreadMinorDiameter(TappedThread tappedThread, bool bAsRadius=false)
		{
			// Same fallback and conversion as getThreadDrillText, starting from the thread's minor
			// diameter.
			double drillDiameter = 0;
			if (tappedThread.ValidThread)
			{
				drillDiameter = tappedThread.MinorDiameter;
			}
			else if (holeInfoProvider != null)
			{
				drillDiameter = holeInfoProvider.getDiameter(this.configId, null);
			}
			else
			{ 
				drillDiameter = (double)holeData.at(DIAMETER_INDEX);
			}

			if (bAsRadius)
			{
				drillDiameter /= 2;
			}

			return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, convertToModelUnits(drillDiameter, tappedThread), (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
				DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
		}

		private string getThreadPitchDiameter(TappedThread tappedThread, bool bAsRadius=false)
		{
			// Same fallback and conversion as getThreadDrillText, starting from the thread's pitch
			// diameter.
			double drillDiameter = 0;
			if (tappedThread.ValidThread)
			{
				drillDiameter = tappedThread.PitchDiameter;
			}
			else if (holeInfoProvider != null)
			{
				drillDiameter = holeInfoProvider.getDiameter(this.configId, null);
			}
			else
			{
				drillDiameter = (double)holeData.at(DIAMETER_INDEX);
			}

			if (bAsRadius)
			{
				drillDiameter /= 2;
			}

			return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, convertToModelUnits(drillDiameter, tappedThread), (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
				DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
		}

		private string getThreadMajorDiameter(TappedThread tappedThread, bool bAsRadius=false)
		{
			// Same fallback and conversion as getThreadDrillText, starting from the thread's major
			// diameter.
			double drillDiameter = 0;
			if (tappedThread.ValidThread)
			{
				drillDiameter = tappedThread.MajorDiameter;
			}
			else if (holeInfoProvider != null)
			{
				drillDiameter = holeInfoProvider.getDiameter(this.configId, null);
			}
			else
			{
				drillDiameter = (double)holeData.at(DIAMETER_INDEX);
			}

			if (bAsRadius)
			{
				drillDiameter /= 2;
			}

			return FormattedStringBuilder.getFormattedString(distanceFormat, UnitOptions.CurrentUnitMode, suppressDistanceUnits, false, convertToModelUnits(drillDiameter, tappedThread), (DecimalSeparator != USE_PERIOD_DECIMAL_SEPARATOR), 
				DecimalSeparator == USE_PERIOD_DECIMAL_SEPARATOR ? null : DecimalSeparator == USE_COMMA_DECIMAL_SEPARATOR ? "," : ".");
		}

		private string getThreadName(TappedThread tappedThread)
		{
			// A provider's thread name is used even for an invalid thread; a stored thread gives
			// its name only when valid, else an empty string.
			string name = string.Empty;
			if (holeInfoProvider != null)
			{
				name = holeInfoProvider.ThreadName;
			}
			else if (tappedThread.ValidThread)
			{
				name = tappedThread.Name;
			}

			return name;
		}

		private string getUserDefinedTokenText(int token)
		{
			// customStrings must hold an entry for every user token used in the structure.
			return (string)customStrings.at(token - IHoleInfoProvider_Fields.USER_DEFINED_TOKEN_OFFSET);
		}

		private bool isConstantToken(int token)
		{
			return (token >= IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_START && token <= IHoleInfoProvider_Fields.CONSTANT_VALUE_TOKEN_END);
		}

		private bool isUserDefinedToken(int token)
		{
			return( token >= IHoleInfoProvider_Fields.USER_DEFINED_TOKEN_OFFSET );
		}

		private void addNumberOfHolesToStructure(Sequence defaultCalloutStructure, bool holeDataOnly)
		{
			// holeDataOnly receives the all-fields flag. When it is true only the count token is
			// added; otherwise the count is followed by SPACE, the X of the configured case, and
			// SPACE.
			defaultCalloutStructure.add(IHoleInfoProvider_Fields.NUMBER_OF_HOLES);
			if (!holeDataOnly)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				if (getAnnotationOptions().eHoleCalloutXFormat == AnnotationOptions.HoleCalloutXFormat.UpperCaseX)
				{
					defaultCalloutStructure.add(IHoleInfoProvider_Fields.UPPERCASE_X);
				}
				else
				{
					defaultCalloutStructure.add(IHoleInfoProvider_Fields.LOWERCASE_X);
				}
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
			}
		}

		private void addThreadDataToStructure(Sequence defaultCalloutStructure, bool bAllPossibleFields)
		{
			// Layout mode gives THREAD_CALLOUT SPACE DEPTH_SYMBOL SPACE THREAD_DEPTH. All-fields
			// mode lists the callout, the class, the drill, major, minor and pitch values with
			// their radius forms, the thread depth and the hole depth.
			defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_CALLOUT);

			if (!bAllPossibleFields)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DEPTH_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
			}
			else
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_CLASS);

				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_DRILL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_DRILL_RADIUS);

				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_MAJOR_DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_MAJOR_RADIUS);

				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_MINOR_DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_MINOR_RADIUS);

				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_PITCH_DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_PITCH_RADIUS);
			}

			defaultCalloutStructure.add(IHoleInfoProvider_Fields.THREAD_DEPTH);

			if (bAllPossibleFields)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.HOLE_DEPTH);
			}
		}

		private void addNominalDataToStructure(Sequence defaultCalloutStructure, bool bAllPossibleFields)
		{
			// Layout mode gives the diameter after its symbol and the hole depth after a depth
			// symbol; all-fields mode lists the diameter, radius and hole depth.
			if (!bAllPossibleFields)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DEPTH_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.HOLE_DEPTH);
			}
			else
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.RADIUS);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.HOLE_DEPTH);
			}
		}

		private void addCarriageReturnToStructure(Sequence defaultCalloutStructure, bool holeDataOnly)
		{
			// Line breaks are left out of the all-fields list.
			if (!holeDataOnly)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.NEW_LINE);
			}
		}

		private void addCBoreDataToStructure(Sequence defaultCalloutStructure, bool bAllPossibleFields)
		{
			// Layout mode gives the counterbore symbol, diameter and depth; all-fields mode lists
			// the diameter, radius and depth values.
			if (!bAllPossibleFields)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CBORE_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DIA);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DEPTH_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CBORE_DEPTH);
			}
			else
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DIA);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_RADIUS);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CBORE_DEPTH);
			}
		}

		private void addCSinkDataToStructure(Sequence defaultCalloutStructure, bool bAllPossibleFields)
		{
			if (!bAllPossibleFields)
			{
				// The X in layout mode is always UPPERCASE_X, whatever the X format option is, and
				// updateXFormatToken only changes the X after the count.
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CSINK_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DIA);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.UPPERCASE_X);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CSINK_ANGLE);
				
			}
			else
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DIA);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_RADIUS);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CSINK_ANGLE);
			}
		}

		private void addCDrillDataToStructure(Sequence defaultCalloutStructure, bool bAllPossibleFields)
		{
			if (!bAllPossibleFields)
			{
				// Counter drilled layout puts the counterbore symbol before the diameter and
				// depth, and the countersink symbol before the angle.
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CBORE_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DIAMETER_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.DEPTH_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DEPTH);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.SPACE);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CSINK_SYMBOL);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_ANGLE);
			}
			else
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DIAMETER);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_RADIUS);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_DEPTH);
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.COUNTER_DRILLED_ANGLE);
			}
		}

		private void addDrilledAngleDataToStructure(Sequence defaultCalloutStructure, bool holeDataOnly)
		{
			// In layout mode the drilled angle is preceded by the countersink symbol; all-fields
			// mode adds only the angle token.
			if (!holeDataOnly)
			{
				defaultCalloutStructure.add(IHoleInfoProvider_Fields.CSINK_SYMBOL);
			}
			defaultCalloutStructure.add(IHoleInfoProvider_Fields.DRILLED_ANGLE);
		}
	}
}
