/*
 * Models a hole feature whose sizes live in five trait slots, indexed by the numeric values of the
 * two trait enums. The slots are held in one of two forms: parametric objects, or plain nullable
 * numbers with angles kept in radians. Constructors and setters fill one form, and the getters
 * read whichever form exists, except that a tapped thread supplies the Diam value. Subclasses turn
 * the traits into hole steps through getHoleSteps, using the ForCompute getters, which prefer
 * per-call override maps and otherwise scale the hole's own values. The same slots also feed
 * copying, scaling, parameter export and the integer-coded callout layout.
 */
using System;
using System.Collections.Generic;



namespace com.renvonix.design
{
	[Serializable()]
	public abstract class Hole : ICloneable
	{
		/// <summary>
		/// The values are slot indices that follow the distance slots 0–2. CSunkAngle and
		/// CDrillAngle both equal 4, so they name one stored angle and setting either sets the
		/// other.
		/// </summary>
		public enum AngleTrait
		{
			DrillAngle = 3,
			CSunkAngle = 4,
			CDrillAngle = 4,
		}

		/// <summary>
		/// Values 0–2 are slots in the defining list, and members with equal values share a slot,
		/// so CSinkDiam, CDrillDiam, CBoreDiam and TapperMajorDiam are one stored number. The
		/// negative members have no slot; they serve only as dictionary keys for boundary depth and
		/// thread length, where they cannot collide with slot keys.
		/// </summary>
		public enum DoubleTrait
		{
			TappedThreadLength = -2,
			BoundaryConditionDepth = -1,
			Diam = 0,
			CSinkDiam = 1,
			CDrillDiam = 1,
			CBoreDiam = 1,
			TapperMajorDiam = 1,
			CDrillDepth = 2,
			CBoreDepth = 2,
		}

		/// <summary>
		/// Selects which thread diameter stands in for Diam, compared against MINOR, PITCH, MAJOR
		/// and TAPDRILL; it defaults to 0, that is MINOR.
		/// </summary>
		private int threadDiameterSource;

		private IBoundaryCondition boundaryCondition;
		private com.renvonix.engineering.TappedThread thread;

		//The following data are applicable if and only if the hole step opertion was defined by either bound or unbound parameters
		private List<com.renvonix.parametrics.IParameter> definingParameters;

		//The following data are applicable if and only if the hole step opertion was defined by values versus by parameters
		private List<double?> definingValues;
		/// <summary>
		/// This must match the five nulls the instantiate methods create, since the copy and export
		/// loops index 0 to 4 without checking Count. Enum.IsDefined on DoubleTrait splits these
		/// indices into distances (0–2) and angles (3–4).
		/// </summary>
		private const int MAX_NUM_DEFINING_TRAITS = 5;

		public const int MINOR = 0;
		public const int PITCH = 1;
		public const int MAJOR = 2;
		public const int TAPDRILL = 3;

		/// <summary>
		/// Step identifiers handed to each HoleStep built below; they are static fields rather than
		/// constants, so any assignment changes the ids of every later step.
		/// </summary>
		public static int SHAFTHOLESTEP_ID = 1;
		public static int BASEBLINDHOLESTEP_ID = 2;
		public static int DRILLTIPHOLESTEP_ID = 3;
		public static int TAPEREDHOLESTEP_ID = 4;

		/// <summary>
		/// Subclasses build the hole's steps here; null override maps mean every trait comes from
		/// the hole itself, which LargestDiameter relies on.
		/// </summary>
		public abstract com.objectspace.jgl.Sequence getHoleSteps(double assmToPartUnitsScale, com.renvonix.geometry.TransformXYZ assmToPartTransf,
			Dictionary<Hole.DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, Dictionary<Hole.AngleTrait, object> angleTraitToAssmFeatureParamValueMap);

		public abstract Hole copyTransform(IDesignWorkspace targetWorkspace, com.renvonix.geometry.TransformXYZ transform, bool isGeometryPatternInstance,
			com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, com.objectspace.jgl.HashMap parameterMap, IDesignSketch sketchForPartAssmFeature = null);

		/// <summary>
		/// Builds a parameter-defined hole: definingValues stays null, so IsDefinedByParameters is
		/// true. doubleParams must be non-null while angleParams may be null, and a later pair for
		/// a shared slot overwrites an earlier one. Each trait must be a slot trait (0 to 4),
		/// because the setters index the list with it.
		/// </summary>
		public Hole(List<KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, List<KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, IBoundaryCondition boundaryCondition)
		{
			this.boundaryCondition = boundaryCondition;

			instantiateDefiningParameters();
			foreach (KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter> doubleParam in doubleParams)
			{
				setDoubleTrait(doubleParam.Key, doubleParam.Value);
			}
			if (angleParams != null)
			{
				foreach (KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter> angleParam in angleParams)
				{
					setAngleTrait(angleParam.Key, angleParam.Value);
				}
			}
		}

		/// <summary>
		/// Value-defined counterpart: distances are stored as given and each angle as its radians,
		/// with definingParameters left null.
		/// </summary>
		public Hole(List<KeyValuePair<DoubleTrait, double>> doubleValues, List<KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV>> angleValues, IBoundaryCondition boundaryCondition)
		{
			this.boundaryCondition = boundaryCondition;

			instantiateDefiningValues();
			foreach (KeyValuePair<DoubleTrait, double> doubleValue in doubleValues)
			{
				setDoubleTrait(doubleValue.Key, doubleValue.Value);
			}
			if (angleValues != null)
			{
				foreach (KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV> angleValue in angleValues)
				{
					setAngleTrait(angleValue.Key, angleValue.Value);
				}
			}
		}

		/// <summary>
		/// Turns this hole into a value-defined one holding a snapshot of sourceHole's traits, with
		/// parameters reduced to their current numbers, so later parameter edits no longer reach
		/// it. Both containers are cleared first, so any slot the source leaves empty ends up empty
		/// here too.
		/// </summary>
		public void copyDefiningTraitsAsValues(Hole sourceHole)
		{
			definingValues = null;
			definingParameters = null;
			instantiateDefiningValues();
			//Copy parameter values to values
			if (sourceHole.definingParameters != null)
			{
				for (int i = 0; i < MAX_NUM_DEFINING_TRAITS; i++)
				{
					// there may be no defining value at this defining trait location in container
					if (sourceHole.definingParameters[i] != null)
					{
						// Slots 0–2 hold distance parameters; 3 and 4 hold angle parameters, whose
						// radians are stored to match the value form.
						if (Enum.IsDefined(typeof(DoubleTrait), i))
						{
							definingValues[i] = ((com.renvonix.parametrics.IDoubleParameter)sourceHole.definingParameters[i]).DoubleValue;
						}
						else
						{
							definingValues[i] = ((com.renvonix.parametrics.IAngleParameter)sourceHole.definingParameters[i]).Angle.Radians;
						}
					}
				}
			}
			else//Copy values to values
			{
				for (int i = 0; i < MAX_NUM_DEFINING_TRAITS; i++)
				{
					//only copy if there is a value
					if (sourceHole.definingValues[i].HasValue)
					{
						definingValues[i] = sourceHole.definingValues[i].Value;
					}
				}
			}
		}

		public IBoundaryCondition BoundaryCondition { get { return boundaryCondition; } }

		public void setBoundaryCondition(IBoundaryCondition targetBoundaryCondition)
		{
			boundaryCondition = targetBoundaryCondition;
		}

		/// <summary>
		/// Appends to outputParams, in this order, the boundary condition depth, the thread length
		/// parameter, then every non-null defining parameter in slot order. A value-defined hole
		/// contributes only the first two. BoundaryCondition must be set when
		/// bIncludeBoundaryConditionParams is true.
		/// </summary>
		public void getParameters(com.objectspace.jgl.Sequence outputParams, bool bIncludeBoundaryConditionParams, bool bIncludeTappedThreadParams)
		{
			if (bIncludeBoundaryConditionParams)
			{
				com.renvonix.parametrics.IDoubleParameter boundaryConditionParam = BoundaryCondition.Depth;
				if (boundaryConditionParam != null)
				{
					outputParams.add(boundaryConditionParam);
				}
			}

			if (bIncludeTappedThreadParams)
			{
				if (thread != null && thread.getThreadLengthParameter() != null)
				{
					outputParams.add(thread.getThreadLengthParameter());
				}
			}

			if (definingParameters == null)
			{
				return;
			}
			foreach (com.renvonix.parametrics.IParameter definingParameter in definingParameters)
			{
				if (definingParameter != null)
				{
					outputParams.add(definingParameter);
				}
			}
		}

		/// <summary>
		/// Reads slot 1, which the counterbore, countersink, counterdrill and tapper major
		/// diameters all share.
		/// </summary>
		public double CounterDiameter { get { return getDoubleTraitValue(DoubleTrait.CBoreDiam); } }

		public virtual double LargestDiameter
		{
			get
			{
				double largestDia = 0;
				// Steps are built at unit scale with the identity transform and no overrides, so
				// the result is in the hole's own units; with no steps it stays 0.
				com.objectspace.jgl.ForwardIterator q = getHoleSteps(1.0, com.renvonix.geometry.TransformXYZ.IDENTITY_TRANSFORM, null, null).start();
				while (!q.atEnd())
				{
					double diam = ((HoleStep)q.nextElement()).Diameter;
					largestDia = (diam > largestDia) ? diam : largestDia;
				}
				return largestDia;
			}
		}

		//Subclasses may override to change
		public virtual double ShaftStartDepth { get { return 0; } }


		/// <summary>
		/// When a tapped thread is set, this is the thread's diameter chosen by
		/// ThreadDiameterSource, not the stored Diam slot.
		/// </summary>
		public double Diameter { get { return getDoubleTraitValue(DoubleTrait.Diam); } }
		public double getDiameter(double? internalUnitsToMMFactor = null) { return getDoubleTraitValue(DoubleTrait.Diam, internalUnitsToMMFactor); }

		public com.renvonix.engineering.TappedThread TappedThread
		{
			get { return thread; }
			set { setTappedThread(value, null); }
		}

    /// <summary>
    /// Swaps in targetThread while keeping the current thread length. The length parameter moves
    /// across, and when there is none the plain length value is copied instead. Both the current
    /// thread and targetThread must be non-null, as each is dereferenced.
    /// </summary>
    public void setSpreadsheetThread(engineering.TappedThread targetThread)
    {
      targetThread.setThreadLengthParameter(thread.getThreadLengthParameter());
      if (targetThread.getThreadLengthParameter() == null)
      {
        targetThread.setThreadLengthValue(thread.ThreadLength);
      }
      thread = targetThread;
    }

		/// <summary>
		/// Only stores the thread; internalUnitsToMMFactor is not read here.
		/// </summary>
		public void setTappedThread(com.renvonix.engineering.TappedThread value, double? internalUnitsToMMFactor)
		{
			thread = value;
		}

		/// <summary>
		/// This gets set in the ctor of each subtype to the source diameter for the value of the diameter trait
		/// </summary>
		public virtual int ThreadDiameterSource
		{
			get
			{
				return threadDiameterSource;
			}
			set
			{
				threadDiameterSource = value;
				// in case 0 value has been resurrected
				TappedThread = thread;
			}
		}

		/// <summary>
		/// A thread whose major, minor and pitch diameters are all 0 is rejected, leaving both the
		/// old thread and the old diameter source in place. A null thread is accepted and clears
		/// the thread.
		/// </summary>
		public void setTappedThreadAndThreadDiameterSource( com.renvonix.engineering.TappedThread targetThread , int targetThreadDiameterSource )
		{
			//Callout version can have [0,0,0] threads due to clobbering of Thread parameter value
			if ((targetThread != null) && (targetThread.MajorDiameter == 0) && (targetThread.MinorDiameter == 0) && (targetThread.PitchDiameter == 0))
			{
				return;
			}

			//set thread diameter source
			threadDiameterSource = targetThreadDiameterSource;
			setTappedThread(targetThread, null);
		}

		public virtual bool Valid { get { return true; } } //Subclasses may performm additional checks

		/// <summary>
		/// Returns a trait in part units for step building. A value in the override map is taken as
		/// already converted and is not scaled; otherwise the hole's own value is multiplied by
		/// assmToPartUnitsScale. Example: Diam 10 with scale 0.1 gives 1.0, but a map entry of 2.5
		/// for Diam gives 2.5. Map entries must be boxed doubles for the casts to succeed.
		/// </summary>
		protected double getDoubleTraitValueForCompute(DoubleTrait eTargetTrait, double assmToPartUnitsScale, Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap)
		{
			double traitValue = 0;

			// Boundary depth has no slot, so it comes from the boundary condition's actual depth
			// rather than from the trait getters.
			if (eTargetTrait == DoubleTrait.BoundaryConditionDepth)
			{
				object traitValueObj = null;
				if ((doubleTraitToAssmFeatureParamValueMap != null) && doubleTraitToAssmFeatureParamValueMap.TryGetValue(DoubleTrait.BoundaryConditionDepth, out traitValueObj))
				{
					traitValue = (double)traitValueObj;
				}
				else
				{
					// must scale here for aggregate , for detail feats already scaled by design below subclasses need to convert to tool body model units
					traitValue = (BoundaryCondition.ActualDepth * assmToPartUnitsScale);
				}
			}
			else
			{
				object traitValueObj = null;
				if ((doubleTraitToAssmFeatureParamValueMap != null) && doubleTraitToAssmFeatureParamValueMap.TryGetValue(eTargetTrait, out traitValueObj))
				{
					traitValue = (double)traitValueObj;
				}
				else
				{
					// must scale here for aggregate , for detail feats already scaled by design below subclasses need to convert to tool body model units
					traitValue = ((double)getDoubleTraitValue(eTargetTrait)) * assmToPartUnitsScale;
				}
			}
			return traitValue;
		}

		/// <summary>
		/// Angles carry no units, so the override or the stored angle is returned without scaling;
		/// a missing trait yields zero.
		/// </summary>
		protected com.renvonix.geometry.AngleUV getAngleTraitValueForCompute(AngleTrait eTargetTrait, Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			com.renvonix.geometry.AngleUV traitValue = com.renvonix.geometry.AngleUV.ZERO;

			object traitValueObj = null;
			if ((angleTraitToAssmFeatureParamValueMap != null) && angleTraitToAssmFeatureParamValueMap.TryGetValue(eTargetTrait, out traitValueObj))
			{
				traitValue = (com.renvonix.geometry.AngleUV)traitValueObj;
			}
			else
			{
				traitValue = getAngleTraitValue(eTargetTrait);
			}
			return traitValue;
		}

		/// <summary>
		/// The shaft step runs from the boundary condition's root point along its direction for the
		/// full boundary depth, at the shaft diameter, with zero taper; assmToPartTransf is not
		/// read.
		/// </summary>
		protected internal HoleStep getShaftHoleStep(double assmToPartUnitsScale, com.renvonix.geometry.TransformXYZ assmToPartTransf, Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			double depth = getDoubleTraitValueForCompute(DoubleTrait.BoundaryConditionDepth, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);
			double diam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);

			return new HoleStep(depth, diam, BoundaryCondition.Direction, BoundaryCondition.RootPointProducer, com.renvonix.geometry.AngleUV.ZERO, SHAFTHOLESTEP_ID, true);
		}

		/// <summary>
		/// A tapped hole takes its diameter from the thread, so its stored Diam slot counts as
		/// unused; overrides can report more traits.
		/// </summary>
		public virtual void getUnusedTraits(out List<DoubleTrait> unusedDoubleTraits, out List<AngleTrait> unusedAngleTraits)
		{
			unusedDoubleTraits = new List<DoubleTrait>();
			unusedAngleTraits = new List<AngleTrait>();
			if (TappedThread != null)
			{
				unusedDoubleTraits.Add(DoubleTrait.Diam);
			}
		}

		/// <summary>
		/// Copies in place: no target workspace, identity transform, no scale factor and no
		/// parameter map.
		/// </summary>
		public virtual Hole copy()
		{
			return copyTransform(null, com.renvonix.geometry.TransformXYZ.IDENTITY_TRANSFORM, false, null, null);
		}

		/// <summary>
		/// Multiplies only the distance slots 0–2 that hold a value and leaves angle slots 3 and 4
		/// as they are; for example, Diam 5 with factor 2 becomes 10. It reads definingValues, so
		/// it applies only to value-defined holes.
		/// </summary>
		public void applyScaleToDistanceValues(double scaleFactor)
		{
			for (int i = 0; i < definingValues.Count; i++)
			{
				double? oldValue = definingValues[i];
				//Only applies to double traits that have a value
				if (oldValue.HasValue && Enum.IsDefined(typeof(DoubleTrait), i))
				{
					definingValues[i] = oldValue.Value * scaleFactor; ;
				}
			}
		}

		#region Object Members

		/// <summary>
		/// This is an overload of ICloneable's clone() usable only internal to Renvonix Design.
		/// </summary>
		/// <returns>A clone of this object.</returns>
		public virtual object Clone()
		{
			try
			{
				// MemberwiseClone shares the lists with the original, so each is replaced by a new
				// list. The parameter objects, thread and boundary condition stay shared between
				// the two holes.
				Hole holeClone = (Hole)this.MemberwiseClone();
				//Handle deep copy of containers
				if (holeClone.definingParameters != null)
				{
					holeClone.definingParameters = new List<com.renvonix.parametrics.IParameter>(this.definingParameters);
				}
				if (holeClone.definingValues != null)
				{
					holeClone.definingValues = new List<double?>(this.definingValues);
				}
				return holeClone;
			}
			catch (Exception e)
			{
				// On failure the exception is reported and the caller receives null.
				com.renvonix.utils.ApplicationContext.Singleton.ProblemReporter.report(e);
			}
			return null;
		}

		public virtual void debugDump()
		{
			System.Console.WriteLine("  ---HoleOperation.hole = " + this.GetType().FullName);
			System.Console.WriteLine("                 Hole.diameter = " + getDoubleTraitValue(DoubleTrait.Diam).ToString());

			string threadDiameterSourceString = "UNKNOWN";
			// Any source outside the four constants prints UNKNOWN.
			switch (threadDiameterSource)
			{
				case MINOR: threadDiameterSourceString = "MINOR"; break;
				case PITCH: threadDiameterSourceString = "PITCH"; break;
				case MAJOR: threadDiameterSourceString = "MAJOR"; break;
				case TAPDRILL: threadDiameterSourceString = "TAPDRILL"; break;
			}

			System.Console.WriteLine("                 Hole.threadDiameterSource = " + threadDiameterSourceString);
			System.Console.WriteLine("                 Hole.thread = " + (thread != null ? thread.ToString() : null));

			if (this.thread != null)
			{
				this.thread.debugDump();
			}
			System.Console.WriteLine("                 Hole.boundaryCondition = " + (boundaryCondition != null ? boundaryCondition.ToString() : null));
		}

		#endregion

		public com.renvonix.geometry.AngleUV getCounterSinkAngle()
		{
			// CDrillAngle and CSunkAngle share slot 4, so this reads either one.
			return getAngleTraitValue(AngleTrait.CDrillAngle);
		}

		public double getCBoreDepth()
		{
			return getDoubleTraitValue(DoubleTrait.CBoreDepth);
		}

		/// <summary>
		/// Builds the callout as a flat sequence of integer codes. A hole count prefix is added
		/// only for more than one hole. Thread data follows when a valid thread is set, nominal
		/// diameter data otherwise, then angle data when drill angle slot 3 is filled.
		/// </summary>
		public virtual com.objectspace.jgl.Sequence getDefaultCalloutStructure(int numberOfHoles, com.renvonix.engineering.AnnotationOptions annotationOptions)
		{
			com.objectspace.jgl.Array callOutStructure = new com.objectspace.jgl.Array();

			if (numberOfHoles > 1)
			{
				addNumberOfHolesToStructure(callOutStructure, annotationOptions);
			}

			if (TappedThread != null && TappedThread.ValidThread)
			{
				addThreadDataToStructure(callOutStructure);
			}
			else
			{
				addNominalDataToStructure(callOutStructure);
			}

			// This reads the drill angle slot from whichever form defines the hole.
			if (IsDefinedByParameters ? (definingParameters[(int)AngleTrait.DrillAngle] != null) : definingValues[(int)AngleTrait.DrillAngle].HasValue)
			{
				addDrilledAngleDataToStructure(callOutStructure);
			}

			return callOutStructure;
		}
		protected internal virtual void addCarriageReturnToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(2014);//__carriage return__
		}

		//stepDepth is the distance from the boundary condition point to the depth at which stepDiameter is to be applied
		//The type and depth features of the boundary condition determine the actual depth of the bottom of the hole's base
		protected internal virtual HoleStep getBaseBlindHoleStep(double stepDiameter, double stepDepth)
		{
			com.renvonix.geometry.VectorXYZ direction = BoundaryCondition.Direction;
			return new HoleStep(stepDepth, stepDiameter, direction, BoundaryCondition.RootPointProducer, com.renvonix.geometry.AngleUV.ZERO, BASEBLINDHOLESTEP_ID, false);
		}

		//Note that drillDepth is specified in absolute terms as opposed to base blind hole step which is specified as actual distance from the boundary condition point
		protected internal HoleStep getDrillTipHoleStep(double drillDepth, double drillDiameter, com.renvonix.geometry.AngleUV drillAngle, double assmToPartUnitsScale, com.renvonix.geometry.TransformXYZ assmToPartTransf, Dictionary<DoubleTrait, object> doubleTraitToAssmFeatureParamValueMap, Dictionary<AngleTrait, object> angleTraitToAssmFeatureParamValueMap)
		{
			// The cone starts drillDepth along the unit direction from the root point. Its taper
			// is minus half the drill angle, and its length is the radial step divided by the
			// tangent of that half angle.
			com.renvonix.geometry.VectorXYZ direction = BoundaryCondition.Direction;
			com.renvonix.geometry.VectorXYZ drillDepthUnitVector = direction.normalize();
			com.renvonix.geometry.VectorXYZ drillDepthOffset = drillDepthUnitVector.scale(drillDepth);
			com.renvonix.geometry.PointXYZ drillDepthPoint = BoundaryCondition.RootPoint.add(drillDepthOffset.asPoint());
			com.renvonix.geometry.AngleUV rootTolerance = com.renvonix.geometry.AngleUV.fromRadians(-drillAngle.Radians / 2);

			double diam = getDoubleTraitValueForCompute(DoubleTrait.Diam, assmToPartUnitsScale, doubleTraitToAssmFeatureParamValueMap);

			// Half the difference of the two diameters, the radial shoulder between the drill and
			// the hole.
			double rootHoleDiameter = (drillDiameter - diam) / 2;

			// check for when hole and drill bit are exact same diameter
			if (rootHoleDiameter < 1e-6)
			{
				// A drill narrower than the hole also lands here, since the difference is then
				// negative; the full drill radius is used, so the cone closes to a point.
				rootHoleDiameter = drillDiameter / 2;
			}

			// Dividing by minus the tangent of the negative half angle makes stepDepth positive.
			// With drill and hole both 10 and a 118 degree drill angle, the radius 5 over tan 59
			// degrees (about 1.664) gives about 3.0.
			double stepDepth = rootHoleDiameter / -rootTolerance.Tangent;
			return new HoleStep(stepDepth, drillDiameter, direction, new com.renvonix.geometry.PointHolderXYZ(drillDepthPoint), rootTolerance, DRILLTIPHOLESTEP_ID, false);
		}

		/// <summary>
		/// Builds a cone from startDepth to endDepth along the direction, beginning at
		/// startDiameter; the scale and transform arguments are not read. The taper is the angle
		/// whose tangent is the radial change per unit depth, negative when the hole narrows.
		/// Example: start 10 and end 8 over depths 0 to 20 gives a tangent of -1/20, about -2.86
		/// degrees.
		/// </summary>
		protected internal virtual HoleStep getTaperedHoleStep(double startDepth, double startDiameter, double endDepth, double endDiameter, double assmToPartUnitsScale, com.renvonix.geometry.TransformXYZ assmToPartTransf)
		{
			com.renvonix.geometry.VectorXYZ direction = BoundaryCondition.Direction;
			com.renvonix.geometry.VectorXYZ startDepthUnitVector = direction.normalize();
			com.renvonix.geometry.VectorXYZ startDepthOffset = startDepthUnitVector.scale(startDepth);
			com.renvonix.geometry.PointXYZ startDepthPoint = BoundaryCondition.RootPoint.add(startDepthOffset.asPoint());
			double diameterDelta = (startDiameter - endDiameter) / 2;
			double depthDelta = endDepth - startDepth;
			com.renvonix.geometry.AngleUV taper = com.renvonix.geometry.AngleUV.fromTangent(-diameterDelta / depthDelta);
			// The step length is the depth difference, measured from the start point rather than
			// from the root point.
			return new HoleStep(depthDelta, startDiameter, direction, new com.renvonix.geometry.PointHolderXYZ(startDepthPoint), taper, TAPEREDHOLESTEP_ID, false);
		}

		private void addDrilledAngleDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(2004);//{ degree symbol
			structureArray.add(15); //ANGLE
		}

		/// <summary>
		/// Used when no valid thread is set; the diameter code comes last.
		/// </summary>
		private void addNominalDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(2008);//{ text note __nominal_letter__ letter
			structureArray.add(8);//NOMINAL_LETTER
			structureArray.add(2011);//{ space
			structureArray.add(2007);//{ plus or minus
			structureArray.add(2011);//{ space
			structureArray.add(6);//DIAMETER
		}

		/// <summary>
		/// annotationOptions is dereferenced here, so it must be non-null whenever numberOfHoles
		/// exceeds 1.
		/// </summary>
		private void addNumberOfHolesToStructure(com.objectspace.jgl.Sequence structureArray, com.renvonix.engineering.AnnotationOptions annotationOptions)
		{
			structureArray.add(7);//HOLE_COUNT_XTIMES
			// Lower-case x gives LOWERCASE_X (2013); any other format gives UPPERCASE_X (2012).
			if (annotationOptions.eHoleCalloutXFormat == com.renvonix.engineering.AnnotationOptions.HoleCalloutXFormat.LowerCaseX)
			{
				structureArray.add(2013);//{ __x4__ times
			}
			else// Must be UpperCaseX
			{
				structureArray.add(2012);//{ __4x__ times
			}
			structureArray.add(2011);//{ space
		}

		/// <summary>
		/// Used in place of the nominal data when the thread is valid.
		/// </summary>
		private void addThreadDataToStructure(com.objectspace.jgl.Sequence structureArray)
		{
			structureArray.add(4);//__thread__
			structureArray.add(2011);//{ space
			structureArray.add(2007);//{ plus or minus
			structureArray.add(2011);//{ space
			structureArray.add(2);//THREAD_TOLERANCE_IF_AVAILABLE
		}

		/// <summary>
		/// For a value-defined hole, returns every filled slot as a trait pair ready for the value
		/// constructor. Distances are multiplied by the scale magnitude (1.0 when null), and angles
		/// are rebuilt from radians without scaling. A parameter-defined hole gets false and two
		/// null lists. A shared slot comes back keyed by its shared numeric value.
		/// </summary>
		public bool getCopyTransformedValues(com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, out List<KeyValuePair<DoubleTrait, double>> doubleValues, out List<KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV>> angleValues)
		{
			doubleValues = null;
			angleValues = null;
			if (definingValues == null)
			{
				return false;
			}

			doubleValues = new List<KeyValuePair<DoubleTrait, double>>();
			angleValues = new List<KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV>>();
			double scaleFactor = (fromOldToNewScaleFactor == null) ? 1.0 : fromOldToNewScaleFactor.magnitude;
			for (int i = 0; i < MAX_NUM_DEFINING_TRAITS; i++)
			{
				if (definingValues[i].HasValue)
				{
					if (Enum.IsDefined(typeof(DoubleTrait), i))
					{
						double scaledDoubleValue = definingValues[i].Value * scaleFactor;
						doubleValues.Add(new KeyValuePair<DoubleTrait, double>((DoubleTrait)Enum.ToObject(typeof(DoubleTrait), i), scaledDoubleValue));
					}
					else
					{
						com.renvonix.geometry.AngleUV angleValue = com.renvonix.geometry.AngleUV.fromRadians(definingValues[i].Value);
						KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV> pair = new KeyValuePair<AngleTrait, com.renvonix.geometry.AngleUV>((AngleTrait)Enum.ToObject(typeof(AngleTrait), i), angleValue);
						angleValues.Add(pair);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Exports the parameter form as trait-keyed maps, unscaled and unmapped. The optional
		/// thread length and blind depth entries use the negative keys, which never clash with slot
		/// keys, so Add cannot throw. A value-defined hole gets false and null maps.
		/// </summary>
		public bool getParameters(out Dictionary<DoubleTrait, com.renvonix.parametrics.IDoubleParameter> doubleParamsMap, out Dictionary<AngleTrait, com.renvonix.parametrics.IAngleParameter> angleParamsMap, bool bIncludeThreadLengthParam, bool bIncludeBlindDepth)
		{
			doubleParamsMap = null;
			angleParamsMap = null;

			List<KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams;
			List<KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams;
			if (getCopyTransformedParameters(null, null, out doubleParams, out angleParams))
			{
				doubleParamsMap = new Dictionary<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>();
				foreach (KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter> doubleParamKvp in doubleParams)
				{
					doubleParamsMap.Add(doubleParamKvp.Key, doubleParamKvp.Value);
				}
				angleParamsMap = new Dictionary<AngleTrait, com.renvonix.parametrics.IAngleParameter>();
				foreach (KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter> angleParamKvp in angleParams)
				{
					angleParamsMap.Add(angleParamKvp.Key, angleParamKvp.Value);
				}

				// Thread length is added only when the thread does not report IsHoleLegth, and the
				// added parameter may itself be null.
				if (bIncludeThreadLengthParam && (thread != null) && (!thread.IsHoleLegth))
				{
					com.renvonix.parametrics.IDoubleParameter threadLengthParam = thread.getThreadLengthParameter();
					doubleParamsMap.Add(DoubleTrait.TappedThreadLength, threadLengthParam);
				}

				if (bIncludeBlindDepth && (BoundaryCondition is IBlindEndCondition))
				{
					com.renvonix.parametrics.IDoubleParameter blindDepthParam = ((IBlindEndCondition)BoundaryCondition).Depth;
					doubleParamsMap.Add(DoubleTrait.BoundaryConditionDepth, blindDepthParam);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// For each filled slot, takes the parameter's counterpart from parameterMap when one is
		/// given, else the parameter itself. With a scale magnitude other than 1.0, the new value
		/// is written into that chosen parameter, so without a map the hole's own parameters
		/// change. Angle parameters are never scaled.
		/// </summary>
		protected bool getCopyTransformedParameters(com.renvonix.geometry.ScaleFactor fromOldToNewScaleFactor, com.objectspace.jgl.HashMap parameterMap,
			out List<KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleValues, out List<KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleValues)
		{
			doubleValues = null;
			angleValues = null;
			if (definingParameters == null)
			{
				return false;
			}

			doubleValues = new List<KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>>();
			angleValues = new List<KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>>();
			for (int i = 0; i < MAX_NUM_DEFINING_TRAITS; i++)
			{
				if (definingParameters[i] != null)
				{
					com.renvonix.parametrics.IParameter copyDefiningParam = definingParameters[i];
					if (parameterMap != null)
					{
						copyDefiningParam = (com.renvonix.parametrics.IParameter)parameterMap.get(definingParameters[i]);
					}
					if (Enum.IsDefined(typeof(DoubleTrait), i))
					{
						com.renvonix.parametrics.IDoubleParameter doubleParam = copyDefiningParam as com.renvonix.parametrics.IDoubleParameter;

						if ((fromOldToNewScaleFactor != null) && fromOldToNewScaleFactor.magnitude != 1.0)
						{
							doubleParam.Value = doubleParam.DoubleValue * fromOldToNewScaleFactor.magnitude;
						}

						doubleValues.Add(new KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>((DoubleTrait)Enum.ToObject(typeof(DoubleTrait), i), doubleParam));
					}
					else
					{
						com.renvonix.parametrics.IAngleParameter angleParam = copyDefiningParam as com.renvonix.parametrics.IAngleParameter;
						KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter> pair = new KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>((AngleTrait)Enum.ToObject(typeof(AngleTrait), i), angleParam);
						angleValues.Add(pair);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the slots that getUnusedTraits reports, in whichever form defines the hole; the
		/// other form's container is null and left untouched.
		/// </summary>
		public void removeUnusedTraits()
		{
			List<DoubleTrait> unusedDoubleTraits;
			List<AngleTrait> unusedAngleTraits;
			getUnusedTraits(out unusedDoubleTraits, out unusedAngleTraits);
			if (IsDefinedByParameters)
			{
				removeUnusedParameters(unusedDoubleTraits, unusedAngleTraits);
			}
			else
			{
				removeUnusedValues(unusedDoubleTraits, unusedAngleTraits);
			}
		}

		/// <summary>
		/// Requires a parameter-defined hole, and each trait is used directly as the slot index.
		/// </summary>
		public void removeUnusedParameters(List<DoubleTrait> unusedDoubleTraits, List<com.renvonix.design.Hole.AngleTrait> unusedAngleTraits)
		{
			foreach (DoubleTrait doubleTrait in unusedDoubleTraits)
			{
				definingParameters[(int)doubleTrait] = null;
			}
			foreach (com.renvonix.design.Hole.AngleTrait angleTrait in unusedAngleTraits)
			{
				definingParameters[(int)angleTrait] = null;
			}
		}

		/// <summary>
		/// Requires a value-defined hole, with the same slot indexing.
		/// </summary>
		public void removeUnusedValues(List<DoubleTrait> unusedDoubleTraits, List<com.renvonix.design.Hole.AngleTrait> unusedAngleTraits)
		{
			foreach (DoubleTrait doubleTrait in unusedDoubleTraits)
			{
				definingValues[(int)doubleTrait] = null;
			}
			foreach (com.renvonix.design.Hole.AngleTrait angleTrait in unusedAngleTraits)
			{
				definingValues[(int)angleTrait] = null;
			}
		}

		/// <summary>
		/// The constructors and the two conversion methods leave exactly one container non-null, so
		/// these two properties are complementary.
		/// </summary>
		public bool IsDefinedByParameters { get { return (definingParameters != null); } }

		public bool IsDefinedByValues { get { return (definingValues != null); } }

		/// <summary>
		/// Diam on a tapped hole reads the thread. Without a factor the thread reports model units
		/// directly; with one, the internal-units diameter is turned into millimetres (times 25.4
		/// for an English thread) and divided by the factor. Example: an English 0.25 becomes 6.35
		/// mm, and a factor of 10 yields 0.635. Otherwise the slot at the trait's value is read
		/// from whichever form exists, returning false and 0 when it is empty.
		/// </summary>
		public bool tryGetDoubleTraitValue(DoubleTrait eDoubleTrait, out double traitValue, double? internalUnitsToMMFactor = null)
		{
			if ((thread != null) && (eDoubleTrait == DoubleTrait.Diam)) //If tapping we want the thread diameter
			{
				if (internalUnitsToMMFactor == null)
				{
					double diameter = thread.threadSourceDiameterInModelUnits(threadDiameterSource);
					traitValue = diameter;
					return true;
				}
				double threadDiameterInternal = thread.threadSourceDiameterInInternalUnits(threadDiameterSource);
				double threadDiameterInMM = 0;
				if (thread.English)
				{
					threadDiameterInMM = threadDiameterInternal * 25.4;
				}
				else
				{
					threadDiameterInMM = threadDiameterInternal;
				}
				double threadDiameterInMMInInternalUnits = threadDiameterInMM / (double)internalUnitsToMMFactor;
				traitValue = threadDiameterInMMInInternalUnits;
				return true;
			}
			if (definingParameters != null)
			{
				// An angle parameter in the slot fails this cast and reads as missing.
				com.renvonix.parametrics.IDoubleParameter doubleParam = definingParameters[(int)eDoubleTrait] as com.renvonix.parametrics.IDoubleParameter;
				if (doubleParam == null)
				{
					traitValue = 0;
					return false;
				}
				traitValue = doubleParam.DoubleValue;
				return true;
			}
			if (definingValues[(int)eDoubleTrait].HasValue)
			{
				traitValue = definingValues[(int)eDoubleTrait].Value;
				return true;
			}
			traitValue = 0;
			return false;
		}

		/// <summary>
		/// A missing trait and a stored zero both return 0; tryGetDoubleTraitValue tells them
		/// apart.
		/// </summary>
		public double getDoubleTraitValue(DoubleTrait eDoubleTrait, double? internalUnitsToMMFactor = null)
		{
			double returnVal = 0;
			tryGetDoubleTraitValue(eDoubleTrait, out returnVal, internalUnitsToMMFactor);
			return returnVal;
		}

		/// <summary>
		/// Value slots hold radians; a missing angle gives zero and false.
		/// </summary>
		public bool tryGetAngleTraitValue(AngleTrait eAngleTrait, out com.renvonix.geometry.AngleUV traitValue)
		{
			if (definingParameters != null)
			{
				com.renvonix.parametrics.IAngleParameter angleParam = definingParameters[(int)eAngleTrait] as com.renvonix.parametrics.IAngleParameter;
				if (angleParam == null)
				{
					traitValue = com.renvonix.geometry.AngleUV.fromRadians(0);
					return false;
				}
				traitValue = angleParam.Angle;
				return true;
			}
			if (definingValues[(int)eAngleTrait].HasValue)
			{
				double radians = definingValues[(int)eAngleTrait].Value;
				traitValue = com.renvonix.geometry.AngleUV.fromRadians(radians);
				return true;
			}
			traitValue = com.renvonix.geometry.AngleUV.fromRadians(0);
			return false;
		}

		public com.renvonix.geometry.AngleUV getAngleTraitValue(AngleTrait eAngleTrait)
		{
			com.renvonix.geometry.AngleUV returnVal = com.renvonix.geometry.AngleUV.ZERO;
			tryGetAngleTraitValue(eAngleTrait, out returnVal);
			return returnVal;
		}

		//==================================================================================
		// SETTERS
		//==================================================================================

		private void instantiateDefiningParameters()
		{
			// Does nothing when the list already exists, so filled slots survive; the five nulls
			// give one slot per trait index.
			if (definingParameters == null)
			{
				definingParameters = new List<com.renvonix.parametrics.IParameter> { null, null, null, null, null };
			}
		}

		private void instantiateDefiningValues()
		{
			if (definingValues == null)
			{ definingValues = new List<double?> { null, null, null, null, null }; }
		}

		/// <summary>
		/// Each of the four setters creates its container on demand and overwrites the slot; only
		/// slot traits (0 to 4) can be stored.
		/// </summary>
		private void setDoubleTrait(DoubleTrait eDoubleTrait, com.renvonix.parametrics.IDoubleParameter doubleParam)
		{
			if (definingParameters == null) { instantiateDefiningParameters(); }
			definingParameters[(int)eDoubleTrait] = doubleParam;
		}

		private void setAngleTrait(AngleTrait eAngleTrait, com.renvonix.parametrics.IAngleParameter angleParam)
		{
			if (definingParameters == null) { instantiateDefiningParameters(); }
			definingParameters[(int)eAngleTrait] = angleParam;
		}

		private void setDoubleTrait(DoubleTrait eDoubleTrait, double doubleVal)
		{
			if (definingValues == null) { instantiateDefiningValues(); }
			definingValues[(int)eDoubleTrait] = doubleVal;
		}

		private void setAngleTrait(AngleTrait eAngleTrait, com.renvonix.geometry.AngleUV angleUV)
		{
			if (definingValues == null) { instantiateDefiningValues(); }
			// Angles are kept as radians, matching how the readers rebuild them with fromRadians.
			definingValues[(int)eAngleTrait] = angleUV.radians;
		}

		/// <summary>
		/// A value-defined hole is converted: its values are discarded and an empty parameter list
		/// is created, so any slot not supplied ends up empty. A hole that is already
		/// parameter-defined keeps the slots missing from the lists. Both lists must be non-null.
		/// The thread length parameter goes to the current thread and is ignored when there is
		/// none.
		/// </summary>
		public void setDefiningParameters(List<KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter>> doubleParams, List<KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter>> angleParams, com.renvonix.parametrics.IDoubleParameter threadLengthParameter)
		{
			//Clear out defining values so overwrite with parameters
			if (!IsDefinedByParameters)
			{
				definingValues = null;
				instantiateDefiningParameters();
			}

			foreach (KeyValuePair<DoubleTrait, com.renvonix.parametrics.IDoubleParameter> doubleParamKvp in doubleParams)
			{
				definingParameters[(int)doubleParamKvp.Key] = doubleParamKvp.Value;
			}

			foreach (KeyValuePair<AngleTrait, com.renvonix.parametrics.IAngleParameter> angleParamKvp in angleParams)
			{
				definingParameters[(int)angleParamKvp.Key] = angleParamKvp.Value;
			}

			if (thread != null)
			{
				thread.setThreadLengthParameter(threadLengthParameter);
			}
		}
	}
}
