/*
 * Captures a hole style as a reusable preset. The constructor snapshots a defining hole with its
 * traits held as values and its boundary and thread-length links cleared, plus boundary type,
 * depth, offset and the unit factor those distances are in. Before use in a model,
 * convertInternalDistanceValueUnits rescales every distance to that model's units and records the
 * new factor. getPersistString then flattens the preset into one comma-separated line, choosing a
 * unit code and length scale from that factor. The copy constructor carries FileIndex along, but
 * the line never includes it.
 */
using System;
namespace com.renvonix.design
{
	
	// Defines a preset style for a hole.
	public class HolePreset
	{
		private System.String name;
		private Hole definingHole;
		private int boundaryConditionType;
		private double depth;
		private double boundaryOffset;
		/// <summary>
		/// An empty culture name gives the invariant culture, so every number in the persisted line
		/// uses '.' as its decimal mark and never a comma that would split a column.
		/// </summary>
		private static System.Globalization.CultureInfo invariantCultureInfo = new System.Globalization.CultureInfo("");
		/// <summary>
		/// getPersistString doesn't write this value; the copy constructor carries it over and
		/// callers read and set it through FileIndex.
		/// </summary>
		private int fileIndex = 0; // Used for persisting
		
		// This member represents the scale factor of the units in the internal model
		// document based on the previous scaling factors being applied.  It is a
		// divisor based on being equal to mmToUserUnitScaleFactor.  For example, suppose
		// we create a preset in a model that uses centimeters as the distance unit.
		// The internalUnitsToMM factor would be 10.  When we make this preset available
		//  in a non-centimeter model, we would multiply all distance values by 10 to convert
		// the values to match in the expectations for the now active units.  Likewise, we 
		// would  update internalUnitsToMM factor to 1.0 to match the new active units.
		// So internalUnitsToMM will ALWAYS represent the conversion factor to millimeters.
		private double internalUnitsToMMFactor;
		
		public const int BOUNDARY_TYPE_BLIND = 0;
		public const int BOUNDARY_TYPE_OFFSET_FROM_TOPOLOGY = 1;
		public const int BOUNDARY_TYPE_THROUGH_ALL = 2;
		
		/// <summary>
		/// Works on a clone rather than keeping the caller's hole: the clone's defining traits
		/// become plain values copied from the source, unused traits are dropped, and the boundary
		/// condition is cleared because the preset keeps its own boundary type, depth and offset.
		/// targetInternalUnitsToMMFactor must describe the units of depth, offset and hole
		/// distances, since conversion and persisting both scale from it.
		/// </summary>
		public HolePreset(System.String targetName, Hole targetDefiningHole, int targetBoundaryConditionType, double targetDepth, double targetBoundaryOffset, double targetInternalUnitsToMMFactor)
		{
			name = targetName;
			definingHole = (Hole) targetDefiningHole.Clone();
			definingHole.copyDefiningTraitsAsValues(targetDefiningHole);
			definingHole.removeUnusedTraits();
			definingHole.setBoundaryCondition(null);
			
			// A threaded hole has its thread replaced by what copy() returns before the
			// thread-length parameter is cleared, so the clearing acts on that returned object
			// rather than on whatever thread the clone held.
			if (definingHole.TappedThread != null)
			{
				definingHole.TappedThread = definingHole.TappedThread.copy();
				definingHole.TappedThread.setThreadLengthParameter(null);
			}
			
			boundaryConditionType = targetBoundaryConditionType;
			depth = targetDepth;
			boundaryOffset = targetBoundaryOffset;
			internalUnitsToMMFactor = targetInternalUnitsToMMFactor;
		}
		
		//Copy Constructor
		public HolePreset(HolePreset sourceHolePreset)
		{
			// Copies field by field, taking the hole through copy() without re-running the trait
			// flattening the source preset already did; fileIndex and the unit factor come over
			// too, so the copy persists and converts from the same units.
			name = sourceHolePreset.name;
			definingHole = sourceHolePreset.definingHole.copy();
			this.boundaryConditionType = sourceHolePreset.boundaryConditionType;
			this.depth = sourceHolePreset.depth;
			this.boundaryOffset = sourceHolePreset.boundaryOffset;
			this.fileIndex = sourceHolePreset.fileIndex;
			this.internalUnitsToMMFactor = sourceHolePreset.internalUnitsToMMFactor;
		}
		
		public Hole DefiningHole
		{
			get
			{
				return definingHole;
			}
			
		}
		
		public System.String Name
		{
			get
			{
				return name;
			}
			
		}
		
		public int BoundaryConditionType
		{
			get
			{
				return boundaryConditionType;
			}
			
		}
		
		
		// Converts the distance values in this class from the internal model document
		// units to those used by the targetModelUnitsToMMFactor
		// (what is passed in as are the active user units at the instant this
		// preset is about to be used).
		public void  convertInternalDistanceValueUnits(double targetModelUnitsToMMFactor)
		{
			// No conversion required if the units are the same.
			if (targetModelUnitsToMMFactor == internalUnitsToMMFactor)
				return ;
			
			// Get the scaling factor.
			double scaleFactor = internalUnitsToMMFactor / targetModelUnitsToMMFactor;
			
			// Update the distance values in this instance.
			depth = depth * scaleFactor;
			// Worked example: a preset stored with factor 10 used in a model with factor 1 gives
			// scaleFactor 10 / 1 = 10, so a depth of 2 becomes 20 and an offset of 0.5 becomes 5.
			boundaryOffset = boundaryOffset * scaleFactor;
			// The hole's own distances take the same factor so they stay consistent with depth and
			// offset; factors are compared exactly, so two that differ only by rounding still
			// cause a rescale by nearly 1.
			definingHole.applyScaleToDistanceValues(scaleFactor);
			
			// Finally, update our internal member so we know we've done a conversion.
			internalUnitsToMMFactor = targetModelUnitsToMMFactor;
		}
		
		
		/// <summary>
		/// Returned in whatever units internalUnitsToMMFactor currently names, so the value changes
		/// after convertInternalDistanceValueUnits.
		/// </summary>
		public double getDepth()
		{
			return depth;
		}
		
		public double getBoundaryOffset()
		{
			return boundaryOffset;
		}
		
		public int FileIndex
		{
			get
			{
				return fileIndex;
			}
			set
			{
				fileIndex = value;
			}			
		}
		
		/// <summary>
		/// Columns in order: name, unit code, hole type, boundary type, depth, offset, five
		/// hole-geometry columns, then thread columns; each field is followed by a comma, lengths
		/// are multiplied by lengthFactor and angles are written in degrees without scaling.
		/// </summary>
		public System.String getPersistString()
		{
			System.String persistString = "";
			persistString = persistString + name + ",";
			
			int lengthUnit = 0;
			double lengthFactor = 1.0;
			// The stored factor picks the unit code within a 1e-6 tolerance: 25.4 gives code 1 and
			// 1.0 gives code 2, both unscaled. Any other factor is written as code 1 after
			// rescaling to the 25.4 factor, so factor 10 gives lengthFactor 10 / 25.4 ≈ 0.3937 and
			// a depth of 2 is written as about 0.787.
			if (Math.Abs(internalUnitsToMMFactor - 25.4) < 1.0E-06)
			{
				lengthUnit = 1;
				lengthFactor = 1.0;
			}
			else if (Math.Abs(internalUnitsToMMFactor - 1.0) < 1.0E-06)
			{
				lengthUnit = 2;
				lengthFactor = 1.0;
			}
			else
			{
				lengthUnit = 1;
				lengthFactor = internalUnitsToMMFactor / 25.4;
			}
			persistString = persistString + lengthUnit.ToString(invariantCultureInfo) + ",";
			
			int holeType = 0;
			
			// The type checks run in order and the first match wins; a hole matching none of them
			// is coded 10, and case 10 then casts it to TaperedDrilledHole, so that fallback
			// relies on the hole being that type.
			if (definingHole is SimpleHole)
			{
				holeType = 1;
			}
			else if (definingHole is SimpleDrilledHole)
			{
				holeType = 2;
			}
			else if (definingHole is CounterBoredHole)
			{
				holeType = 3;
			}
			else if (definingHole is CounterBoredDrilledHole)
			{
				holeType = 4;
			}
			else if (definingHole is CounterDrilledHole)
			{
				holeType = 5;
			}
			else if (definingHole is CounterDrilledDrilledHole)
			{
				holeType = 6;
			}
			else if (definingHole is CounterSunkHole)
			{
				holeType = 7;
			}
			else if (definingHole is CounterSunkDrilledHole)
			{
				holeType = 8;
			}
			else if (definingHole is TaperedHole)
			{
				holeType = 9;
			}
			else
			{
				holeType = 10; // Tapered Drilled Hole
			}
			persistString = persistString + holeType.ToString(invariantCultureInfo) + ",";
			// Boundary codes are shifted up by one here, so blind is stored as 1,
			// offset-from-topology as 2 and through-all as 3.
			persistString = persistString + (BoundaryConditionType + 1).ToString(invariantCultureInfo) + ",";
			persistString = persistString + ((depth * lengthFactor).ToString(invariantCultureInfo)) + ",";
			
			// The offset column is written for every type, including offset-from-topology, the
			// type that uses an offset.
			persistString = persistString + ((boundaryOffset * lengthFactor).ToString(invariantCultureInfo)) + ",";
			
			double diameterValue;
			double boreDiameterValue;
			double boreDepthValue;
			double drillAngle;
			double counterDepthValue;
			double cDrillAngle;
			double counterDiameterValue;
			// Every case writes five geometry columns, left blank where a hole type has no such
			// value: diameter, second diameter (counterbore, counter or taper), counter depth,
			// drill angle, then counter-drill or countersink angle; a counterbored hole, for
			// example, writes diameter, bore diameter and bore depth followed by two blanks.
			switch (holeType)
			{
				
				case 1:  
					// Only the main diameter is read with the unit factor passed in; the other
					// lengths come from trait values or getters that take no factor, and every
					// length is then multiplied by lengthFactor.
					diameterValue = ((SimpleHole) definingHole).getDiameter(internalUnitsToMMFactor);
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + ", , , , ,";
					break;
				
				
				
				case 2: 
					diameterValue = ((SimpleDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					drillAngle = ((SimpleDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + ", , ," + drillAngle.ToString(invariantCultureInfo) + ", ,";
					break;
				
				
				
				
				case 3: 
					diameterValue = ((CounterBoredHole) definingHole).getDiameter(internalUnitsToMMFactor);
					boreDiameterValue = ((CounterBoredHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDiam);
					boreDepthValue = ((CounterBoredHole) definingHole).getCBoreDepth();
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDiameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDepthValue * lengthFactor).ToString(invariantCultureInfo) + ", , ,";
					break;
				
				
				
				
				case 4:  
					diameterValue = ((CounterBoredDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					boreDiameterValue = ((CounterBoredDrilledHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDiam);
					boreDepthValue = ((CounterBoredDrilledHole) definingHole).getCBoreDepth();
					drillAngle = ((CounterBoredDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDiameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDepthValue * lengthFactor).ToString(invariantCultureInfo) + "," + drillAngle.ToString(invariantCultureInfo) + ", ,";
					break;
				
				
				case 5:  
					diameterValue = ((CounterDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					// A counter-drilled hole keeps its counter depth under the CBoreDepth trait,
					// so it lands in the same third column as a counterbore depth.
					counterDepthValue = ((CounterDrilledHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDepth);
					cDrillAngle = ((CounterDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.CDrillAngle).Degrees;
					counterDiameterValue = ((CounterDrilledHole) definingHole).CounterDiameter;
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDiameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDepthValue * lengthFactor).ToString(invariantCultureInfo) + ", ," + cDrillAngle.ToString(invariantCultureInfo) + ",";
					
					break;
				
				
				
				case 6:  
					diameterValue = ((CounterDrilledDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					counterDepthValue = ((CounterDrilledDrilledHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDepth);
					cDrillAngle = ((CounterDrilledDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.CDrillAngle).Degrees;
					drillAngle = ((CounterDrilledDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees;
					counterDiameterValue = ((CounterDrilledDrilledHole) definingHole).CounterDiameter;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDiameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDepthValue * lengthFactor).ToString(invariantCultureInfo) + "," + drillAngle.ToString(invariantCultureInfo) + "," + cDrillAngle.ToString(invariantCultureInfo) + ",";
					break;
				
				
				case 7:  
					diameterValue = ((CounterSunkHole) definingHole).getDiameter(internalUnitsToMMFactor);
					counterDiameterValue = ((CounterSunkHole) definingHole).CounterDiameter;
					double counterSunkAngle = ((CounterSunkHole) definingHole).getCounterSinkAngle().Degrees;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDiameterValue * lengthFactor).ToString(invariantCultureInfo) + ", , ," + counterSunkAngle.ToString(invariantCultureInfo) + ",";
					break;
				
				
				case 8:  
					diameterValue = ((CounterSunkDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					counterDiameterValue = ((CounterSunkDrilledHole) definingHole).CounterDiameter;
					drillAngle = ((CounterSunkDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees;
					counterSunkAngle = ((CounterSunkDrilledHole) definingHole).getCounterSinkAngle().Degrees;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (counterDiameterValue * lengthFactor).ToString(invariantCultureInfo) + ", ," + drillAngle.ToString(invariantCultureInfo) + "," + counterSunkAngle.ToString(invariantCultureInfo) + ",";
					break;
				
				
				
				case 9:  
					diameterValue = ((TaperedHole) definingHole).getDiameter(internalUnitsToMMFactor);
					boreDiameterValue = ((TaperedHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDiam);
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDiameterValue * lengthFactor).ToString(invariantCultureInfo) + ", , , ,";
					break;
				
				
				
				
				case 10: 
					
					diameterValue = ((TaperedDrilledHole) definingHole).getDiameter(internalUnitsToMMFactor);
					boreDiameterValue = ((TaperedDrilledHole) definingHole).getDoubleTraitValue(Hole.DoubleTrait.CBoreDiam);
					drillAngle = ((TaperedDrilledHole) definingHole).getAngleTraitValue(Hole.AngleTrait.DrillAngle).Degrees;
					
					persistString = persistString + (diameterValue * lengthFactor).ToString(invariantCultureInfo) + "," + (boreDiameterValue * lengthFactor).ToString(invariantCultureInfo) + ", ," + drillAngle.ToString(invariantCultureInfo) + ", ,";
					break;
				
				
				
				default: 
					break;
				
			}
			
			
			
			// A hole without a thread gets blank thread columns; otherwise name, class, type,
			// length, diameter source and type name follow in that order.
			com.renvonix.engineering.TappedThread thread = definingHole.TappedThread;
			if (thread == null)
			{
				persistString = persistString + " , , , , ,";
			}
			else
			{
				int threadDiameterSource;
				persistString = persistString + thread.Name + ",";
				persistString = persistString + thread.ThreadClass + ",";
				persistString = persistString + thread.ThreadType.ToString(invariantCultureInfo) + ",";
				
				// A negative thread length is written as the literal -1 in every unit system, so
				// it is never rescaled.
				if (thread.ThreadLength < 0)
				{
					persistString = persistString + "-1,";
				}
				else
				{
					// The thread length passes through 10 / internalUnitsToMMFactor as well as
					// lengthFactor: factor 1 multiplies it by 10, while factors 10 and 25.4 both
					// multiply it by about 0.3937.
					double mmToUserUnitScaleFactor = 10.0 / internalUnitsToMMFactor;
					persistString = persistString + (thread.ThreadLength * mmToUserUnitScaleFactor * lengthFactor).ToString(invariantCultureInfo) + ",";
				}
				
				
				threadDiameterSource = definingHole.ThreadDiameterSource;
				
				//Increment the threadDiameterSource by 1 to use it as a classifier elsewhere, later decrement it when we actually use the number
				// as is needed.
				threadDiameterSource = threadDiameterSource + 1;
				
				persistString = persistString + threadDiameterSource.ToString(invariantCultureInfo) + ",";
				persistString = persistString + thread.ThreadTypeName.ToString(invariantCultureInfo) + ",";
			}
			return persistString;
		}
	}
}
