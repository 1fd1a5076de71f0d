/*
 * Holds a linear dimension's start point, end point and measuring axis in verifiable owned
 * holders, and measures the distance between the two points after projecting both onto that axis.
 * The text position is stored relative to the end point, as an offset and an angle measured from
 * the dimension line, so the text follows the geometry when points or axis change. When the axis
 * holder has no axis, the line through the two points serves as the axis. Verification flags and a
 * cache object let the three holders be marked together and reloaded from saved verified values.
 */
using com.renvonix.design;
using System;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering;

public abstract class CartesianDimensionUV : DimensionUV
{
	private VerifiableOwnedPointHolderUV startHolder;

	private VerifiableOwnedPointHolderUV endHolder;

	private VerifiableOwnedAxisHolderUV axisHolder;

	private PointUV textPoint;

	/// <summary>
	/// Distance from the end point to the text point, captured by the TextPoint setter and reused
	/// by its getter.
	/// </summary>
	private double textPointEndPointOffset = 0.0;

	/// <summary>
	/// Angle of the text point seen from the end point, minus the dimension line angle at the time
	/// it was set, so a rotated dimension line rotates the text with it.
	/// </summary>
	private AngleUV textPointDimensionRelativeAngle;
	public CartesianDimensionUV(DimensionStyle dimStyle, EntityHeaderProperties headerProperties)
		: base(dimStyle, headerProperties)
	{
		InitBlock();
	}

	public CartesianDimensionUV(DimensionStyle dimStyle, DimensionAnnotation measurementAnnotation, EntityHeaderProperties headerProperties)
		: base(dimStyle, measurementAnnotation, headerProperties)
	{
		InitBlock();
	}

	/// <summary>
	/// Both constructors call this, so every instance starts with three fresh holders whose owner
	/// is this dimension.
	/// </summary>
	private void InitBlock()
	{
		startHolder = new VerifiableOwnedPointHolderUV(this, false);
		endHolder = new VerifiableOwnedPointHolderUV(this, false);
		axisHolder = new VerifiableOwnedAxisHolderUV(this, false);
	}

	public virtual OwnedAxisHolderUV AxisHolder => axisHolder;

	/// <summary>
	/// Builds a separate holder from the unverified axis and the current flag, so changes to the
	/// result do not reach axisHolder.
	/// </summary>
	public OwnedAxisHolderUV getNonVerifiedAxisHolder()
	{
		return new OwnedAxisHolderUV(axisHolder.getUnVerifiedAxis(), axisHolder.Perpendicular);
	}

	/// <summary>
	/// Rebinds the holder's Owner to this dimension, as setStartHolder and setEndHolder also do for
	/// point holders.
	/// </summary>
	public void setAxisHolder(VerifiableOwnedAxisHolderUV value)
	{
		axisHolder = value;
		value.Owner = this;
	}

	/// <summary>
	/// A null cache changes nothing; otherwise each holder takes its saved value and is flagged for
	/// verification. This is the counterpart of getCartesianDimensionVerfiedOwnedValuesCache.
	/// </summary>
	public void setVerfiedOwnedValues(CartesianDimensionVerfiedOwnedValuesCache verifiedOwnedValueCache)
	{
		if (verifiedOwnedValueCache != null)
		{
			startHolder.setPointAndMarkForVerification(verifiedOwnedValueCache.verifiedStartPoint);
			endHolder.setPointAndMarkForVerification(verifiedOwnedValueCache.verifiedEndPoint);
			axisHolder.setAxisAndMarkForVerification(verifiedOwnedValueCache.verifiedAxis);
		}
	}

	/// <summary>
	/// A new Array on each call, holding the axis holder or nothing if it is null.
	/// </summary>
	public override Sequence AxisHolders
	{
		get
		{
			Array array = new Array();
			if (axisHolder != null)
			{
				array.add(axisHolder);
			}
			return array;
		}
	}

	public virtual double Distance => DoubleValue;

	/// <summary>
	/// Empty: this dimension owns no double value holders, only its points and axis.
	/// </summary>
	public override Sequence DoubleValueHolders => new Array();

	public virtual PointUV EndPoint => endHolder.getPoint();

	public override void debugDump(string prefix)
	{
		if (prefix == null)
		{
			prefix = "";
		}
		Console.WriteLine(prefix + "CartesianDimensionUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
		prefix += "   ";
		Console.WriteLine(prefix + "startHolder = " + ApplicationContext.getShortClassNameAndHash(startHolder) + "),  startHolder.getPoint() = " + startHolder.getPoint());
		Console.WriteLine(prefix + "endHolder   = " + ApplicationContext.getShortClassNameAndHash(endHolder) + "), endHolder.getPoint()    = " + endHolder.getPoint());
		Console.WriteLine(prefix + "axisHolder  = " + ApplicationContext.getShortClassNameAndHash(axisHolder) + ", getAxis () = " + getAxis());
	}

	/// <summary>
	/// Resulting order is start holder, end holder, then axis holder.
	/// </summary>
	public override Sequence getOwnedValueHolders()
	{
		Sequence sequence = new Array();
		Copying.copy(PointHolders, sequence);
		Copying.copy(AxisHolders, sequence);
		return sequence;
	}

	public override Sequence PointHolders
	{
		get
		{
			Array array = new Array();
			if (startHolder != null)
			{
				array.add(startHolder);
			}
			if (endHolder != null)
			{
				array.add(endHolder);
			}
			return array;
		}
	}

	public virtual PointUV StartPoint => startHolder.getPoint();

	public override PointUV TextPoint
	{
		get
		{
			// Recomputed on every read from the current end point and dimension line. Example: end
			// (10,0), line angle 0°, offset 5, relative angle 90° gives (10,5); if the line turns
			// to 90°, the same stored values give angle 180° and (5,0).
			textPoint = EndPoint.getRadialPoint(DimensionLineAngle.add(textPointDimensionRelativeAngle), textPointEndPointOffset);
			return textPoint;
		}
		set
		{
			textPoint = value;
			// The offset and angle are measured against the current EndPoint and
			// DimensionLineAngle, so the points and axis must already be in place before this
			// setter runs.
			textPointEndPointOffset = EndPoint.distance(value);
			textPointDimensionRelativeAngle = EndPoint.findAngle(value).subtract(DimensionLineAngle);
		}
	}

	public PointUV getTextPoint(bool bDebug)
	{
		// Read first so the textPoint field printed below holds the freshly recomputed value.
		PointUV result = TextPoint;
		if (bDebug)
		{
			Console.WriteLine("+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-");
			Console.WriteLine(" CartesianDimensionUV.getTextPoint() ... this = " + ApplicationContext.getShortClassNameAndHash(this));
			Console.WriteLine("     textPoint = " + textPoint.toString(8, 3));
			Console.WriteLine("     EndPoint = " + EndPoint.toString(8, 3));
			Console.WriteLine("     DimensionLineAngle (deg) = " + DimensionLineAngle.Degrees);
			Console.WriteLine("     textPointDimensionRelativeAngle (deg) = " + textPointDimensionRelativeAngle.Degrees);
			Console.WriteLine("     textPointEndPointOffset = " + textPointEndPointOffset);
		}
		return result;
	}

	public void setTextPoint(PointUV value, bool bDebug)
	{
		TextPoint = value;
		if (bDebug)
		{
			Console.WriteLine("++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
			Console.WriteLine(" CartesianDimensionUV.setTextPoint() ... this = " + ApplicationContext.getShortClassNameAndHash(this));
			Console.WriteLine("     textPoint = " + textPoint.toString(8, 3));
			Console.WriteLine("     textPointEndPointOffset = " + textPointEndPointOffset);
			Console.WriteLine("     textPointDimensionRelativeAngle (deg) = " + textPointDimensionRelativeAngle.Degrees);
			Console.WriteLine("     EndPoint = " + EndPoint.toString(8, 3));
			Console.WriteLine("     DimensionLineAngle (deg) = " + DimensionLineAngle.Degrees);
		}
	}

	protected internal virtual OwnedAxisHolderUV AxisHolderLocal => axisHolder;

	/// <summary>
	/// Straight distance between the unprojected points; for start (0,0), end (3,4) this is 5,
	/// while calculateMeasurement with a U axis gives 3.
	/// </summary>
	protected internal virtual double ConvertedDoubleValue => startHolder.getPoint().distance(endHolder.getPoint());

	protected internal virtual AngleUV DimensionLineAngle
	{
		get
		{
			PointUV startPoint = getAxis().getPointProjection(StartPoint);
			PointUV endPoint = getAxis().getPointProjection(EndPoint);
			// Projections closer than 1e-6, for instance both points on one line perpendicular to
			// the axis, give no usable direction, so the axis's own angle is used instead.
			if (startPoint.distance(endPoint) < 1E-06)
			{
				return getAxis().findAngle();
			}
			return startPoint.findAngle(endPoint);
		}
	}

	public override void alignTextPointThroughPoint(PointUV alignmentPoint)
	{
		// A line through the alignment point parallel to the dimension line; projecting the text
		// point onto it moves the text sideways onto that line.
		AxisUV axisUV = new AxisUV(alignmentPoint, DimensionLineAngle);
		TextPoint = axisUV.getPointProjection(TextPoint);
	}

	public AxisUV getAxis(bool bUseUnVerifiedValues = false)
	{
		// A stored axis wins. Otherwise the axis is the line from start to end, read from the same
		// verified or unverified source as the axis.
		AxisUV axisUV = (bUseUnVerifiedValues ? axisHolder.getUnVerifiedAxis() : axisHolder.getAxis());
		if (axisUV != null)
		{
			return axisUV;
		}
		PointUV sp = (bUseUnVerifiedValues ? startHolder.getUnVerifiedPoint() : startHolder.getPoint());
		PointUV ep = (bUseUnVerifiedValues ? endHolder.getUnVerifiedPoint() : endHolder.getPoint());
		return new AxisUV(sp, ep);
	}

	public override IPointHolderUV getEndHolder()
	{
		return endHolder;
	}

	public override IPointHolderUV getStartHolder()
	{
		return startHolder;
	}

	public VerifiableOwnedPointHolderUV getVerfiableEndHolder()
	{
		return endHolder;
	}

	public VerifiableOwnedPointHolderUV getVerfiableStartHolder()
	{
		return startHolder;
	}

	public override bool isEligibleToMove(PlaneXYZ sourceViewPlane, PlaneXYZ activeViewPlane)
	{
		// Maps this dimension's axis direction into 3D through the source view plane, then tests
		// it against the active plane.
		return activeViewPlane.isParallel(getDimensionVector(sourceViewPlane));
	}

	public virtual bool isHorizontal()
	{
		// Tests only the stored axis, so a dimension using the start-to-end fallback axis is not
		// reported as horizontal or vertical.
		return AxisUV.AXIS_U.Equals(axisHolder.getAxis());
	}

	public virtual bool isParallel()
	{
		return axisHolder.Perpendicular;
	}

	public virtual bool isVertical()
	{
		return AxisUV.AXIS_V.Equals(axisHolder.getAxis());
	}

	public override bool isRemovedByClipping(Sequence clipperSet, double paperSpaceScale)
	{
		bool bRemove = false;
		PointUV sp = StartPoint;
		PointUV ep = EndPoint;
		PointUV hiddenSP = ((sp == null) ? null : sp.isHiddenByClipperSet(clipperSet));
		PointUV hiddenEP = ((ep == null) ? null : ep.isHiddenByClipperSet(clipperSet));
		// A null result for either end point marks the dimension for removal; when Clipable is
		// true this test alone decides.
		if (hiddenSP == null || hiddenEP == null)
		{
			bRemove = true;
		}
		if (!Clipable)
		{
			if (bRemove)
			{
				// For a non-clipable dimension, a non-null result for either end point keeps it.
				if (hiddenSP != null || hiddenEP != null)
				{
					bRemove = false;
				}
				else
				{
					Sequence associatedFigures = new Array();
					System.Collections.Generic.Dictionary<OwnedValue, IReferenceFigureUV> associatedFigureTable = new System.Collections.Generic.Dictionary<OwnedValue, IReferenceFigureUV>();
					System.Collections.Generic.Dictionary<IReferenceFigureUV, System.Collections.Generic.List<IPrimitive>> figuresToPrimitivesTable = new System.Collections.Generic.Dictionary<IReferenceFigureUV, System.Collections.Generic.List<IPrimitive>>();
					System.Collections.Generic.HashSet<IPrimitive> primitiveTable = new System.Collections.Generic.HashSet<IPrimitive>();
					// Fills the four collections from the block definition; only primitiveTable is
					// consulted afterwards.
					collectAssociatedPrimitivesInfo(BlockDefinition, ref associatedFigures, ref associatedFigureTable, ref figuresToPrimitivesTable, ref primitiveTable);
					if (primitiveTable.Count == 0)
					{
						// No associated primitives means nothing to judge by, so the dimension is
						// kept.
						bRemove = false;
					}
					else
					{
						bRemove = true;
						// Removed only when every associated primitive's figure is hidden by the
						// clipper set; one visible figure keeps it.
						foreach (IPrimitive prim in primitiveTable)
						{
							if (!prim.Figure.isHiddenByClipperSet(clipperSet))
							{
								bRemove = false;
								break;
							}
						}
					}
				}
			}
		}
		return bRemove;
	}

	public virtual void modifyDimension(PointUV startPoint, PointUV endPoint, PointUV textPoint)
	{
		// A null container makes the given text point be used as is.
		modifyDimension(startPoint, endPoint, textPoint, null);
	}

	public void modifyDimension(PointUV startPoint, PointUV endPoint, PointUV textPoint, DimensionUV.ReAssociatePropertiesContainer reAssociatedPropContainer)
	{
		// Points are set before TextPoint because the setter measures the text position from the
		// new end point and dimension line.
		endHolder.setPoint(endPoint);
		startHolder.setPoint(startPoint);
		if (reAssociatedPropContainer != null)
		{
			VectorUV axisVector = null;
			if (AxisHolder != null && AxisHolder.getAxis() != null)
			{
				axisVector = AxisHolder.getAxis().direction;
			}
			// The textPoint argument is ignored here; the container derives a text point from the
			// new start-to-end line and the stored axis direction, which is null when there is no
			// stored axis.
			TextPoint = reAssociatedPropContainer.newLinearTextPoint(new AxisUV(startPoint, endPoint), axisVector);
		}
		else
		{
			TextPoint = textPoint;
		}
	}

	public virtual void setEndHolder(VerifiableOwnedPointHolderUV endHolder)
	{
		this.endHolder = endHolder;
		endHolder.Owner = this;
	}

	public virtual void setHorizontal()
	{
		// Fixes the axis to U with the flag cleared, replacing any start-to-end fallback.
		setAxis(AxisUV.AXIS_U, isPerpendicular: false);
		resetCachedData();
	}

	public virtual void setStartHolder(VerifiableOwnedPointHolderUV startHolder)
	{
		this.startHolder = startHolder;
		startHolder.Owner = this;
	}

	public virtual void setVertical()
	{
		setAxis(AxisUV.AXIS_V, isPerpendicular: false);
		resetCachedData();
	}

	/// <summary>
	/// Measurement id of the primary (only) distance of a cartesian dimension.
	/// </summary>
	protected const int CALCULATION_INDEX_PRIMARY = 0;

	protected internal override double calculateMeasurement(int measurementID)
	{
		return calculateMeasurement(measurementID, bUseUnVerifiedValues: false);
	}

	/// <summary>
	/// Projects both points onto the axis and returns their distance. Example: start (0,0), end
	/// (3,4) on the U axis project to (0,0) and (3,0), giving 3.
	/// </summary>
	protected double calculateMeasurement(int measurementID, bool bUseUnVerifiedValues)
	{
		AxisUV axis = getAxis(bUseUnVerifiedValues);
		PointUV sp = (bUseUnVerifiedValues ? startHolder.getUnVerifiedPoint() : startHolder.getPoint());
		PointUV ep = (bUseUnVerifiedValues ? endHolder.getUnVerifiedPoint() : endHolder.getPoint());
		PointUV start = axis.getPointProjection(sp);
		PointUV end = axis.getPointProjection(ep);
		return start.distance(end);
	}

	protected internal virtual void setAxis(AxisUV axis, bool isPerpendicular)
	{
		// The flag is set before the axis so the holder has both when setAxis runs.
		axisHolder.Perpendicular = isPerpendicular;
		axisHolder.setAxis(axis);
		resetCachedData();
	}

	protected void setMarkedForOwnedValueVerification(bool bTargetValue)
	{
		if (bTargetValue)
		{
			startHolder.IsMarkedForVerification = true;
			endHolder.IsMarkedForVerification = true;
			axisHolder.IsMarkedForVerification = true;
		}
		else
		{
			startHolder.IsMarkedForVerification = false;
			endHolder.IsMarkedForVerification = false;
			axisHolder.IsMarkedForVerification = false;
			// Clearing the marks also discards cached data so derived values are rebuilt from the
			// holders.
			resetCachedData();
		}
	}

	protected bool getMarkedForOwnedValueVerification()
	{
		// Reads only the start holder, relying on the three flags being set together as in
		// setMarkedForOwnedValueVerification and setVerfiedOwnedValues.
		return startHolder.IsMarkedForVerification;
	}

	private VectorXYZ getDimensionVector(PlaneXYZ viewPlane)
	{
		return viewPlane.mapUVtoXYZ(getAxis().findAngle().asVector());
	}

	public CartesianDimensionVerfiedOwnedValuesCache getCartesianDimensionVerfiedOwnedValuesCache()
	{
		// Returns null unless marked; otherwise it snapshots the verified values in the order
		// setVerfiedOwnedValues reads them back.
		if (!getMarkedForOwnedValueVerification())
		{
			return null;
		}
		PointUV sp = startHolder.getPoint();
		PointUV ep = endHolder.getPoint();
		AxisUV axis = axisHolder.getAxis();
		return new CartesianDimensionVerfiedOwnedValuesCache(sp, ep, axis);
	}
}
