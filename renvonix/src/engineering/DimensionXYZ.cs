/*
 * Links a dimension defined in a sketch plane's 2D UV space to 3D geometry. DimensionXYZ holds a
 * DimensionUV, the PlaneXYZ that maps between the two spaces, and a parameter. It forwards driver,
 * cache and text-point calls to the UV dimension when one is set. Its nested axis and point
 * holders keep 3D values for the dimension: setting one asks the owner to recompute its plane via
 * updatePlane, but the UV value reaches the dependent holder only when updateDependentAxis or
 * updateDependentPoint is called. DistanceDelimiterSet supplies a shared table of distance unit
 * names with their size in millimetres and translates unit option indices.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.executive.locale;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    /**
     * This base class definition for a dimension in 3d space is specifically used
     * for dimension in a 2d sketching system. It is backed by a DimensionUV class.
     */
    [Serializable]
    public abstract class DimensionXYZ : IDimensionXYZ, IDimensionProducer, ICachedData
    {
         /// <summary>
         /// 3D axis belonging to a dimension, optionally stored with its direction reversed, plus
         /// an optional UV holder that is given the axis mapped into the plane.
         /// </summary>
         public class DimensionAxisHolderXYZ : OwnedAxisHolderXYZ
        {
            DimensionXYZ enclosingInstance; // Holds a reference to the prarent object (Class) instance.

            internal IAxisHolderUV dependentAxis;
            /// <summary>
            /// When true, every axis passed to setAxis is stored with its direction flipped and its
            /// origin kept; the four-argument constructor does the same.
            /// </summary>
            internal bool reverse;

            /// <summary>
            /// The flip happens before the base stores the axis, and updatePlane runs afterwards,
            /// so the owner recomputes from the axis as stored. The dependent UV axis is not
            /// touched here.
            /// </summary>
            public override void setAxis(AxisXYZ axis)
            {
                if (reverse)
                {
                    axis = new AxisXYZ(axis.origin, axis.direction.reverse());
                }
                base.setAxis(axis);
                
                enclosingInstance.updatePlane();
            
            }

            public virtual IAxisHolderUV DependentAxis
            {
                get
                {
                    return this.dependentAxis;
                }
            }

            public  DimensionXYZ Enclosing_Instance
            {
                get { return enclosingInstance; }
            }

            public DimensionAxisHolderXYZ(AxisXYZ axis, IAxisHolderUV dependentAxis, DimensionXYZ owner)
            : this(axis, dependentAxis, owner, false)
            {
 
            }

            /// <summary>
            /// Applies the reverse flag itself and stores through base.setAxis, so constructing a
            /// holder does not call the owner's updatePlane.
            /// </summary>
            public DimensionAxisHolderXYZ(AxisXYZ axis, IAxisHolderUV dependentAxis, DimensionXYZ owner, bool reverse)
                : base(owner)
            {
                enclosingInstance = owner;
                if (reverse)
                {
                    axis = new AxisXYZ(axis.origin, axis.direction.reverse());
                }
                base.setAxis(axis);
                this.dependentAxis = dependentAxis;
                this.reverse = reverse;
            }

            public virtual void initialize(AxisXYZ axis, IAxisHolderUV dependentAxis)
            {
                initialize(axis, dependentAxis, false);
            }

            /// <summary>
            /// Unlike the constructor, this stores the axis exactly as given even when reverse is
            /// true; the flag affects only later setAxis calls, and updatePlane is not called.
            /// </summary>
            public virtual void initialize(AxisXYZ axis, IAxisHolderUV dependentAxis, bool reverse)
            {
                base.setAxis(axis);
                this.dependentAxis = dependentAxis;
                this.reverse = reverse;
            }

            /// <summary>
            /// Maps the current 3D axis through the owner's plane field, read at call time, so
            /// after setPlane the next call uses the new plane. With no dependent it does nothing;
            /// if the owner's plane is null, the call on it throws a NullReferenceException.
            /// </summary>
            public virtual void updateDependentAxis()
            {
                if (dependentAxis != null)
                {
                    dependentAxis.setAxis(Enclosing_Instance.plane.mapXYZtoUV(getAxis()));
                }
            }
        }

         /// <summary>
         /// Point counterpart of the axis holder, without a reverse option.
         /// </summary>
         public class DimensionPointHolderXYZ : OwnedPointHolderXYZ
        {
        	internal IPointHolderUV dependentPoint;
            DimensionXYZ enclosingInstance; // Holds a reference to the prarent object (Class) instance.
            
            /// <summary>
            /// Stores the point through base.setPoint, so construction does not trigger
            /// updatePlane.
            /// </summary>
            public DimensionPointHolderXYZ(PointXYZ point, IPointHolderUV dependentPoint, DimensionXYZ owner)
                : base(owner)
        	{
                enclosingInstance = owner;
                base.setPoint(point);
                this.dependentPoint = dependentPoint;
        	}

            /// <summary>
            /// Stores the point first so that updatePlane sees the new value; the dependent UV
            /// point waits for updateDependentPoint.
            /// </summary>
            public override void setPoint(PointXYZ point)
            {
                base.setPoint(point);
               
                enclosingInstance.updatePlane();
            }

            public  DimensionXYZ Enclosing_Instance
            {
                get { return enclosingInstance; }
            }

        	/// <summary>
        	/// Rebinds the point and its dependent without calling updatePlane.
        	/// </summary>
        	public  virtual void initialize(PointXYZ point, IPointHolderUV dependentPoint)
        	{
                base.setPoint(point);
        		this.dependentPoint = dependentPoint;
        	}

        	/// <summary>
        	/// Goes through getPlane(), so a subclass override of getPlane decides the mapping
        	/// plane, whereas the axis holder reads the plane field directly.
        	/// </summary>
        	public  virtual void updateDependentPoint()
        	{
        		if (dependentPoint != null)
        		{
                    dependentPoint.setPoint(Enclosing_Instance.getPlane().mapXYZtoUV(getPoint()));
                    
        		}
        	}
        }
        
        /// <summary>
        /// UV dimension that driver, cache and text-point calls are forwarded to. It may be null,
        /// in which case those calls do nothing or return null.
        /// </summary>
        private DimensionUV dimension;
        /// <summary>
        /// Plane used to map 3D values into the dimension's UV space. setPlane replaces it without
        /// remapping anything already pushed to dependents.
        /// </summary>
        private PlaneXYZ plane;
        private com.renvonix.parametrics.IParameter parameter;
        
        // MODIFIER: assumption is that subclasses have an accessible axis or point holder that dependents need to be updated for
        protected internal abstract void updatePlane();

        /// <summary>
        /// Null by default, as are DependentDimensionSet and DimensionFormatter; all three are
        /// virtual so subclasses can supply values.
        /// </summary>
        public virtual IDimensionProducer BaseDimension
        {
            get
            {
                return null;
            }
        }

        public virtual Sequence DependentDimensionSet
        {
            get
            {
                return null;
            }
        }

        public virtual DimensionFormatter DimensionFormatter
        {
            get { return null; }
        }

        /// <summary>
        /// Write-only. The point is mapped into UV before the dimension is checked, so the plane
        /// must be set even when there is no dimension, and the mapped point is discarded in that
        /// case.
        /// </summary>
        public virtual PointXYZ TextPoint {
        	set {
        		PointUV uv_point = plane.mapXYZtoUV(value);
        		if (dimension != null) {
        			dimension.TextPoint = uv_point;
        		}
        	}
        }

        /// <summary>
        /// Stores all three references as given; none is checked for null here.
        /// </summary>
        public DimensionXYZ(DimensionUV dimension, PlaneXYZ plane, com.renvonix.parametrics.IParameter parameter)
        {
            this.dimension = dimension;
            this.plane = plane;
            this.parameter = parameter;
        }

        public virtual DimensionUV getDimension()
        {
            return dimension;
        }

        public virtual com.renvonix.parametrics.IParameter getParameter()
        {
            return parameter;
        }

        public virtual PlaneXYZ getPlane()
        {
            return plane;
        }

        /// <summary>
        /// Delegates the cache reset to the UV dimension; holders and plane keep their state.
        /// </summary>
        public virtual void resetCachedData()
        {
            if (dimension != null)
            {
                dimension.resetCachedData();
            }
        }

        /// <summary>
        /// Returns null both when no dimension is set and when the dimension itself reports no
        /// driver.
        /// </summary>
        public virtual object getDriver()
        {
            if (dimension != null)
            {
                return dimension.getDriver();
            }
            return null;
        }

        public virtual void setDimension(DimensionUV dimension)
        {
            this.dimension = dimension;
        }

       
        /// <summary>
        /// updateMeasurementFormat is passed through unchanged; without a dimension the driver is
        /// dropped.
        /// </summary>
        public virtual void setDriver(object driver, bool updateMeasurementFormat)
        {
            if (dimension != null)
            {
                dimension.setDriver(driver, updateMeasurementFormat);
            }
        }

        public virtual void setParameter(com.renvonix.parametrics.IParameter parameter)
        {
            this.parameter = parameter;
        }

        public virtual void setPlane(PlaneXYZ plane)
        {
            this.plane = plane;
        }    
    }

    /// <summary>
    /// Distance units for lengths, with the millimetre as the base unit in which every table
    /// multiplier is expressed.
    /// </summary>
    public class DistanceDelimiterSet : DelimiterSet
        {
            /// <summary>
            /// Shared by all instances and built on the first access to DelimiterEntries. The
            /// localized unit names are therefore read once, in whatever locale is active then, and
            /// reused afterwards.
            /// </summary>
            private static DelimiterSet.DelimiterEntry[] unitTable;

            /// <summary>
            /// Shared default instance, built with a null default unit string; DefaultSet returns
            /// it for every instance.
            /// </summary>
            public static readonly DistanceDelimiterSet DEFAULT_SET = new DistanceDelimiterSet(null);

            /// <summary>
            /// Imperial sizes follow from 25.4 mm per inch: a mil is 25.4 / 1000 = 0.0254, a foot
            /// 12 × 25.4 = 304.8, a yard 3 × 304.8 = 914.4, a furlong 660 × 304.8 = 201168 and a
            /// mile 5280 × 304.8 = 1609344.
            /// </summary>
            public const double MM_PER_MIL = 0.0254;
            public const double MM_PER_INCH = 25.4;
            public const double MM_PER_FEET = 304.8;
            public const double MM_PER_YARD = 914.4;
            public const double MM_PER_FURLONG = 201168.0;
            public const double MM_PER_MILE = 1609344.0;
            public const double MM_PER_NAUTICAL_MILE = 1852E3; // this is a fixed value

            /// <summary>
            /// Metric sizes are powers of ten of a millimetre, from 1E-6 for a nanometre to 1E6 for
            /// a kilometre, with 1E1 for a centimetre.
            /// </summary>
            public const double MM_PER_NONOMETER = 1E-6;
            public const double MM_PER_MICROMETER = 1E-3;
            public const double MM_PER_CM = 1E1;
            public const double MM_PER_DECIMETER = 1E2;
            public const double MM_PER_METER = 1E3;
            public const double MM_PER_DEKAMETER = 1E4;
            public const double MM_PER_HECTOMETER = 1E5;
            public const double MM_PER_KILOMETER = 1E6;
            
            public const double MM_PER_MM = 1.0;

            /// <summary>
            /// A point is 1/72 inch, 25.4 / 72 ≈ 0.3527778 mm, written here with nine decimal
            /// places.
            /// </summary>
            public const double MM_PER_POINT = 0.352777777;

            public const double INCHES_PER_FEET = 12.0;

            protected internal override DelimiterSet DefaultSet
            {
                get
                {
                    return DEFAULT_SET;
                }
            }

            /// <summary>
            /// Each entry pairs a unit spelling with millimetres per unit and a unit index, and
            /// several spellings share one multiplier and index. The special inch and feet strings
            /// reuse the standard inch and foot indices. A value of 3 against any feet spelling
            /// corresponds to 3 × 304.8 = 914.4 mm.
            /// </summary>
            protected internal override DelimiterSet.DelimiterEntry[] DelimiterEntries
            {
            	get
            	{
                    // Only the first call performs the localized lookups; later calls reuse the
                    // stored table.
                    if (unitTable == null)
            			unitTable = new DelimiterSet.DelimiterEntry[] {
            				// multipliers are defined in terms of millimeters

                    // We must list the localized name first, otherwise if the name is before wards localized we will never match it because of the order
                            new DelimiterSet.DelimiterEntry (DelimiterSet.MILLIMETERS_STRING, MM_PER_MM, DelimiterSet.MM_INDEX),     // millimeter
            	            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MILLIMETER"), MM_PER_MM, DelimiterSet.MM_INDEX),     // millimeter
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MILLIMETER_1"), MM_PER_MM, DelimiterSet.MM_INDEX),         // millimeter
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MM"), MM_PER_MM, DelimiterSet.MM_INDEX),            // millimeter
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MM_1"), MM_PER_MM, DelimiterSet.MM_INDEX),            // millimeter

                            new DelimiterSet.DelimiterEntry (DelimiterSet.CENTIMETERS_STRING, MM_PER_CM, DelimiterSet.CM_INDEX),    // centimeter
                           new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_CENTIMETER"), MM_PER_CM, DelimiterSet.CM_INDEX),    // centimeter
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_CENTIMETER_1"), MM_PER_CM, DelimiterSet.CM_INDEX), // centimeter
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_CM"), MM_PER_CM, DelimiterSet.CM_INDEX),       // centimeter
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_CM_1"), MM_PER_CM, DelimiterSet.CM_INDEX),       // centimeter
            				
                            new DelimiterSet.DelimiterEntry (DelimiterSet.METERS_STRING, MM_PER_METER, DelimiterSet.METERS_INDEX),        // meters

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_METERS"), MM_PER_METER, DelimiterSet.METERS_INDEX), // meters
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_METER"), MM_PER_METER, DelimiterSet.METERS_INDEX), // meters
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_METERS_2"), MM_PER_METER, DelimiterSet.METERS_INDEX), // meters
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_METERS_1"), MM_PER_METER, DelimiterSet.METERS_INDEX), // meters

                            new DelimiterSet.DelimiterEntry (DelimiterSet.STANDARD_INCHES_STRING, MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX),      // standard inches index in millimeters.
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_INCHES"), MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX), // standard inches index in millimeters.
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_INCH"), MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX), // standard inches index in millimeters.
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_INCHES_1"), MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX), // standard inches index in millimeters.
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_INCHES_2"), MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX), // standard inches index in millimeters.

                            new DelimiterSet.DelimiterEntry (DelimiterSet.SPECIAL_INCHES_STRING, MM_PER_INCH, DelimiterSet.STANDARD_INCHES_INDEX),
            				
                            new DelimiterSet.DelimiterEntry (DelimiterSet.STANDARD_FEET_STRING, MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FEET"), MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FOOT"), MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FT"), MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FT_1"), MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),

            				new DelimiterSet.DelimiterEntry (DelimiterSet.SPECIAL_FEET_STRING, MM_PER_FEET, DelimiterSet.STANDARD_FEET_INDEX),

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MILES"), MM_PER_MILE, DelimiterSet.MILES_INDEX),
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MILE"), MM_PER_MILE, DelimiterSet.MILES_INDEX),

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MILS"), MM_PER_MIL, DelimiterSet.MILS_INDEX),
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MIL"), MM_PER_MIL, DelimiterSet.MILS_INDEX),

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MICROMETER"), MM_PER_MICROMETER, DelimiterSet.MICROMETER_INDEX),      // unit microns (0.001 mm)
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_MICROMETER_1"), MM_PER_MICROMETER, DelimiterSet.MICROMETER_INDEX),     // unit microns (0.001 mm)

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DECIMETERS"), MM_PER_DECIMETER, DelimiterSet.DECIMETERS_INDEX), // 100mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DECIMETER"), MM_PER_DECIMETER, DelimiterSet.DECIMETERS_INDEX), // 100mm

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DEKAMETERS"), MM_PER_DEKAMETER, DelimiterSet.DEKAMETER_INDEX),   // 10000
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DEKAMETER"), MM_PER_DEKAMETER, DelimiterSet.DEKAMETER_INDEX),   // 10000
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DEKAMETER_1"), MM_PER_DEKAMETER, DelimiterSet.DEKAMETER_INDEX),  // 10000
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_DEKAMETER_2"), MM_PER_DEKAMETER, DelimiterSet.DEKAMETER_INDEX),   // 10000

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_HECTOMETER"), MM_PER_HECTOMETER, DelimiterSet.HECTOMETER_INDEX),   // 100000mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_HECTOMETER_1"), MM_PER_HECTOMETER, DelimiterSet.HECTOMETER_INDEX), // 100000mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_HECTOMETER_2"), MM_PER_HECTOMETER, DelimiterSet.HECTOMETER_INDEX), // 100000mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_HECTOMETERS_2"), MM_PER_HECTOMETER, DelimiterSet.HECTOMETER_INDEX), // 100000mm


                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_KILOMETERS"), MM_PER_KILOMETER, DelimiterSet.KILOMETERS_INDEX),    // 1000000mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_KILOMETER"), MM_PER_KILOMETER, DelimiterSet.KILOMETERS_INDEX),     // 1000000mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_KM"), MM_PER_KILOMETER, DelimiterSet.KILOMETERS_INDEX),             // 1000000mm
            				new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_KM_1"), MM_PER_KILOMETER, DelimiterSet.KILOMETERS_INDEX),           // 1000000mm

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_NANOMETERS"), MM_PER_NONOMETER, DelimiterSet.NONOMETERS_INDEX),     // 0.000001mm
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_NANOMETER"), MM_PER_NONOMETER, DelimiterSet.NONOMETERS_INDEX),      // 0.000001mm

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_NAUTICAL_MILES"), MM_PER_NAUTICAL_MILE, DelimiterSet.NAUTICAL_MILES_INDEX),
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_NAUTICAL_MILE"), MM_PER_NAUTICAL_MILE, DelimiterSet.NAUTICAL_MILES_INDEX),
            				
                            new DelimiterSet.DelimiterEntry (DelimiterSet.POINTS_UNIT_STRING, MM_PER_POINT, DelimiterSet.POINTS_INCHES_INDEX), // 0.3528 mm

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_YARDS"), MM_PER_YARD, DelimiterSet.YARDS_INDEX),   //  0.9144 meters
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_YARD"), MM_PER_YARD, DelimiterSet.YARDS_INDEX),   //  0.9144 meters

                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FURLONGS"), MM_PER_FURLONG, DelimiterSet.FURLONGS_INDEX),   //  201.168 meters
                            new DelimiterSet.DelimiterEntry (LString.getLocalizedString("DOM_FURLONG"), MM_PER_FURLONG, DelimiterSet.FURLONGS_INDEX)     //  201.168 meters
                        };

                    // Returns the same array on every call, not a copy.
                    return unitTable;
                }
            }

            /// <summary>
            /// The base is given the millimetre string first; resetDelimiters then applies the
            /// requested default unit string, which is null for DEFAULT_SET.
            /// </summary>
            public DistanceDelimiterSet(String defaultUnitString)
                : base(DelimiterSet.MILLIMETERS_STRING)
            {
                resetDelimiters(defaultUnitString);
            }

            /// <summary>
            /// Indices of 100 and above are returned unchanged when isValidDistanceUnits accepts
            /// them, and as -1 otherwise. Smaller values are shifted by 200 without any check, so 5
            /// becomes 205 and -3 becomes 197.
            /// </summary>
            public static Int32 getInternalUnitIndexForUnitOptionsTerm(Int32 index)
            {

                if ( index >= 100 )
                {
                    bool isValidUnitIndex = DelimiterSet.isValidDistanceUnits(index);
                    if (isValidUnitIndex == false)
                    {
                        return -1;
                    }
                    else
                    {
                        return index;
                    }
                }
                else
                {
                    return index + 200;
                }
            }

            /// <summary>
            /// The copy keeps only the default unit string; its delimiter table is the same shared
            /// static array.
            /// </summary>
            public override DelimiterSet copy()
            {
                return new DistanceDelimiterSet(DefaultUnitString);
            }
        }

}
