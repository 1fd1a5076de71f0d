using System;
using com.renvonix.executive;
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.design.SM;
using com.renvonix.topology;



namespace com.renvonix.design.SM
{
    /// <summary>
    /// Flange feature whose settings are read from a local FlangeParameterDefinition first, falling
    /// back to GlobalParameterDefinition for any value left null. Both the local and the global
    /// value can be unset. Unless noted otherwise, each getter then throws: NullReferenceException
    /// if no global definition is assigned, or InvalidOperationException when the global nullable
    /// value is empty.
    /// </summary>
    public class SMFlangeInfo : SMFeatureInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SMFlangeInfo() : base()
        {
            this.localParameterDefinition = new FlangeParameterDefinition();
        }

        /// <summary>
        /// Creates an SMFlangeInfo object using the specified information.
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="angle"></param>
        /// <param name="legLength"></param>
        /// <param name="alignment"></param>
        /// <param name="lengthType"></param>
        /// <param name="bendOnly"></param>
        /// <param name="reverseBend"></param>
        public SMFlangeInfo(double radius, double angle, double legLength, int alignment, int lengthType, bool bendOnly,
            bool reverseBend)
        {
            // This constructor fills in every core bend value locally, so those values never fall
            // back to the global definition. Relief, KFactor, offsets and corners are still taken
            // from the global definition.
            this.localParameterDefinition = new FlangeParameterDefinition();
            this.localParameterDefinition.Radius = radius;
            this.localParameterDefinition.Angle = AngleUV.fromRadians(angle);
            this.localParameterDefinition.LegLength = legLength;
            this.localParameterDefinition.Alignment = alignment;
            this.localParameterDefinition.LengthType = lengthType;
            this.localParameterDefinition.BendOnly = bendOnly;
            this.localParameterDefinition.ReverseBend = reverseBend;
        }

        /**
	     * Attach a flange on this flange.
	     * 
	     * @param flange The flange to attach.
	     */
        public void attachFlange(SMFlangeInfo flange)
        {
            attachFeature(flange);
        }

        /// <summary>
        /// Same formulas as FlangeInfoHolder, but they read the resolved Radius and Angle
        /// properties, so the global defaults apply to them.
        /// </summary>
        public double calculateUnfoldLenth(double kFactor, double thickness)
        {
            double unfoldLength = 0.0;

            unfoldLength = ((kFactor * thickness + Radius) * Angle.Radians);

            return unfoldLength;
        }

        public double calculateKFactor(double unfoldLength, double thickness)
        {
            double kFactor = 0.0;

            kFactor = (((unfoldLength / Angle.Radians) - Radius) / thickness);

            return kFactor;
        }

        /// <summary>
        /// This method calculates the offset (whether the length reported by the flange to the user is inner, outer, etc)
        /// from the 'inner/fixed leg dimension'.
        /// </summary>
        /// <param name="thickness">Thickness of the material</param>
        /// <remarks>The alignment value uses a "backwards" (w.r.t. Renvonix) convention - the equations use a reversed convention:<ul>
        /// <li> 0 = inner/fixed leg</li>
        /// <li> 1 = middle/neutral</li>
        /// <li> 2 = Outer Setback</li>
        /// <li> 3 = outer</li></ul>
        /// </remarks>
        public double computeBendOffset(double thickness)
        {
            double offsetFromInner = 0.0;
            double angle = this.Angle.Radians;
            double radius = this.Radius;

            // The alignment is resolved from local or global; values other than 0, 1 and 3 give an
            // offset of 0.
            if (Alignment == 0)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - (innerRadius + mt) * tan(bendAngle/2.0);
                // correspond to new leg length, with LLT option set to 'Inside'

                //where mt = material thickness

                // Start with inside leg and compute length
                double inverseTangent = Math.Tan(Math.PI - angle);
                double tanHalf = Math.Tan(angle / 2.0);
                offsetFromInner = (radius + thickness) * tanHalf;
            }
            else if (Alignment == 3)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - (innerRadius + mt) * tan(bendAngle/2.0) + mt *(innerRadius+mt)/(-mt*cos(bendAngle)*sin(bendAngle/2.0)+mt*cos(bendAngle/2.0)*sin(bendAngle)+(innerRadius+mt) * sin(bendAngle/2.0))
                // correspond to new leg length, with LLT option set to 'Outside'

                //where mt = material thickness

                // Start with inside leg and compute length
                double inverseTangent = Math.Tan(Math.PI - angle);
                double tanHalf = Math.Tan(angle / 2.0);
                // At 90 degrees tan(pi - angle) is very large, so this offset is about (r + t) *
                // tan(angle/2). For example, r = 3 and t = 2 give about 5.
                offsetFromInner = (radius + thickness) * tanHalf - thickness / inverseTangent;
            }
            else if (Alignment == 1)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - innerRadius * tan(bendAngle/2.0)
                // correspond to new leg length, with LLT option set to 'Neutral'
                double tanHalf = Math.Tan(angle / 2.0);

                // Start with inside leg and compute length
                offsetFromInner = radius * tanHalf;
            }

            return offsetFromInner;
        }

        public double computeEffectiveLength(double thickness)
        {
            double effectiveLength = 0.0;
            // A zero or negative resolved length returns 0 before Angle and Radius are read, so
            // those values may be unset in that case.
            double lengthHolder = Length;

            // -1 is sent in with "Closed Corners" in the GUI
            if (lengthHolder <= 0.0)
            {
                return 0.0;
            }

            double angle = Angle.Radians;
            double radius = Radius;

            if (LengthType == 1)
            {
                double tanHalf = Math.Tan(angle / 2.0);

                effectiveLength = (lengthHolder - (radius + thickness) * tanHalf);
            }
            else if (LengthType == 0)
            {
                double tanHalf = Math.Tan(angle / 2.0);

                // Old Length, for conversion makes a difference
                effectiveLength = lengthHolder - radius * tanHalf;
            }
            else
            {
                // Extended Length
                effectiveLength = lengthHolder;
            }

            return effectiveLength;
        }

        #region Accessor Methods

        #region Getters_and_setters

        public FlangeParameterDefinition GlobalParameterDefinition
        {
            get { return this.globalParameterDefinition; }
            set { this.globalParameterDefinition = value; }
        }

        public IEdge Edge
        {
            get { return this.edge; }
            set { this.edge = value; }
        }


        public double UnfoldLength
        {
            get
            {
                if (this.localParameterDefinition.UnfoldLength != null)
                {
                    // Access is by local value
                    return (double)this.localParameterDefinition.UnfoldLength;
                }
                else
                {
                    // Access is by global value
                    return (double)this.GlobalParameterDefinition.UnfoldLength;
                }
            }
        }


        public bool UseUnfoldLength
        {
            get
            {
                if (this.localParameterDefinition.UseUnfoldLength != null)
                {
                    // Access is by local value
                    return (bool)this.localParameterDefinition.UseUnfoldLength;
                }
                else
                {
                    // Access is by global value
                    return (bool)this.GlobalParameterDefinition.UseUnfoldLength;
                }
            }
        }

        public bool TrimSideBends
        {
            get
            {
                if (this.localParameterDefinition.TrimSideBends != null)
                {
                    // Access is by local value
                    return (bool)this.localParameterDefinition.TrimSideBends;
                }
                else
                {
                    // Access is by global value
                    return (bool)this.GlobalParameterDefinition.TrimSideBends;
                }
            }
        }

        public int BendCornerType1
        {
            get
            {
                if (this.localParameterDefinition.BendCornerType1 != null)
                {
                    // Access is by local value
                    return (int)this.localParameterDefinition.BendCornerType1;
                }
                else
                {
                    // Access is by global value
                    return (int)this.GlobalParameterDefinition.BendCornerType1;
                }
            }
            // Only the local value is written; the global definition is never changed by this
            // setter.
            set
            {
                this.localParameterDefinition.BendCornerType1 = value;
            }
        }

        public int BendCornerType2
        {
            get
            {
                if (this.localParameterDefinition.BendCornerType2 != null)
                {
                    // Access is by local value
                    return (int)this.localParameterDefinition.BendCornerType2;
                }
                else
                {
                    // Access is by global value
                    return (int)this.GlobalParameterDefinition.BendCornerType2;
                }
            }
            set
            {
                this.localParameterDefinition.BendCornerType2 = value;
            }
        }

        public bool ReverseBend
        {
            get
            {
                // Access is by local value
                if (this.localParameterDefinition.ReverseBend != null)
                {
                    return (bool)this.localParameterDefinition.ReverseBend;
                }
                else
                {
                    return (bool)this.GlobalParameterDefinition.ReverseBend;
                }
            }
        }

        public double ReliefWidth
        {
            get
            {
                // local value
                if (this.localParameterDefinition.ReliefWidth != null)
                {
                    return (double)this.localParameterDefinition.ReliefWidth;
                }
                // global value
                else
                {
                    return (double) this.GlobalParameterDefinition.ReliefWidth;
                }
            }
        }

        public int ReliefType
        {
            get
            {
                // local value
                if (this.localParameterDefinition.ReliefType != null)
                {
                    return (int)this.localParameterDefinition.ReliefType;
                }
                // global value
                else
                {
                    return (int)this.GlobalParameterDefinition.ReliefType;
                }
            }
        }

        public double ReliefDepth
        {
            get
            {
                if (this.localParameterDefinition.ReliefDepth != null)
                {
                    // Use local value
                    return (double)this.localParameterDefinition.ReliefDepth;
                }
                else
                {
                    // Use global value
                    return (double) this.GlobalParameterDefinition.ReliefDepth;
                }
            }
        }

        /// <summary>
        /// The local radius is tried first as a live IDoubleParameter, then as a double. Any other
        /// local type, such as a boxed int, is ignored and the global radius is used.
        /// </summary>
        public double Radius
        {
            get
            {
                // can use either local or global value
                if (this.localParameterDefinition.Radius != null)
                {
                    // Access is by local value
                    if (this.localParameterDefinition.Radius is IDoubleParameter)
                    {
                        return ((IDoubleParameter)this.localParameterDefinition.Radius).DoubleValue;
                    }

                    else if (this.localParameterDefinition.Radius is double)
                    {
                        return (double)this.localParameterDefinition.Radius;
                    }
                }
                //access is by global value
                return (double)this.GlobalParameterDefinition.Radius;
            }
        }

        public bool MatchTaper
        {
            get
            {
                if (this.localParameterDefinition.MatchTaper != null)
                {
                    // Access is by local value
                    return (bool)this.localParameterDefinition.MatchTaper;
                }
                else
                {
                    // Access is by global value
                    return (bool)this.GlobalParameterDefinition.MatchTaper;
                }
            }
        }

        public int LengthType
        {
            get
            {
                if (this.localParameterDefinition.LengthType != null)
                {
                    // Access is by local value
                    return (int)this.localParameterDefinition.LengthType;
                }
                else
                {
                    // Access is by global value
                    return (int)this.GlobalParameterDefinition.LengthType;
                }
            }
        }

        public double Length
        {
            get
            {
                if (this.localParameterDefinition.LegLength != null)
                {
                    // Access is by local value
                    return (double)this.localParameterDefinition.LegLength;
                }
                else
                {
                    // Access is by global value
                    return (double)this.GlobalParameterDefinition.LegLength;
                }
            }
        }

        public double KFactor
        {
            get
            {
                if (this.localParameterDefinition.KFactor != null)
                {
                    // Access is by local value
                    return (double)this.localParameterDefinition.KFactor;
                }
                else
                {
                    // Access is by global value
                    return (double)this.GlobalParameterDefinition.KFactor;
                }
            }
        }


        public bool BendOnly
        {
            get
            {
                if (this.localParameterDefinition.BendOnly != null)
                {
                    // Access is by local value
                    return (bool)this.localParameterDefinition.BendOnly;
                }
                else
                {
                    // Access is by global value
                    return (bool)this.GlobalParameterDefinition.BendOnly;
                }
            }
        }

        public AngleUV Angle
        {
            get
            {
                // No conversion is done; if both values are null this returns null rather than
                // throwing.
                if (this.localParameterDefinition.Angle != null)
                {
                    // Access is by local value
                    return this.localParameterDefinition.Angle;
                }
                else
                {
                    // Access is by global value
                    return this.GlobalParameterDefinition.Angle;
                }
            }
        }

        public int Alignment
        {
            get
            {
                // local value
                if (this.localParameterDefinition.Alignment != null)
                {
                    return (int)this.localParameterDefinition.Alignment;

                } // global value
                else
                {
                    return (int)this.GlobalParameterDefinition.Alignment;
                }

            }
        }

        /// <summary>
        /// Unlike the other getters, this returns 0 when neither the local nor the global value is
        /// set. It still needs a global definition to be assigned.
        /// </summary>
        public double Offset1
        {
            get
            {
                if (this.localParameterDefinition.Offset1 != null)
                {
                    // Access is by local value
                    return (double)this.localParameterDefinition.Offset1;
                }
                else
                {
                    if (this.GlobalParameterDefinition.Offset1 != null)
                    {
                        return (double)this.GlobalParameterDefinition.Offset1;
                    }
                }

                return 0.0;
            }
        }

        /// <summary>
        /// Defaults to 0 in the same way as Offset1.
        /// </summary>
        public double Offset2
        {
            get
            {
                if (this.localParameterDefinition.Offset2 != null)
                {
                    // Access is by local value
                    return (double)this.localParameterDefinition.Offset2;
                }
                else
                {
                    if (this.GlobalParameterDefinition.Offset2 != null)
                    {
                        return (double)this.GlobalParameterDefinition.Offset2;
                    }
                }

                return 0.0;
            }
        }

        #endregion

        #region local_parameters

        // local UnfoldLength
        #region UnfoldLength
        public double? UnfoldLengthLocal
        {
            get { return this.localParameterDefinition.UnfoldLength; }
            set { this.localParameterDefinition.UnfoldLength = value; }
        }
        #endregion

        // local UseUnfoldLength

        public bool? UseUnfoldLengthLocal
        {
            get { return this.localParameterDefinition.UseUnfoldLength; }
            set { this.localParameterDefinition.UseUnfoldLength = value; }
        }

        // local TrimSideBends

        public bool? TrimSideBendsLocal
        {
            get { return this.localParameterDefinition.TrimSideBends; }
            set { this.localParameterDefinition.TrimSideBends = value; }
        }

        // local ReverseBend

        public bool? ReverseBendLocal
        {
            get { return this.localParameterDefinition.ReverseBend; }
            set { this.localParameterDefinition.ReverseBend = value; }
        }

        // local ReliefWidth 

        public double? ReliefWidthLocal
        {
            get { return this.localParameterDefinition.ReliefWidth; }
            set { this.localParameterDefinition.ReliefWidth = value; }
        }

        // local ReliefType

        public int? ReliefTypeLocal
        {
            get { return this.localParameterDefinition.ReliefType; }
            set { this.localParameterDefinition.ReliefType = value; }
        }

        // local ReliefDepth

        public double? ReliefDepthLocal
        {
            get { return this.localParameterDefinition.ReliefDepth; }
            set { this.localParameterDefinition.ReliefDepth = value; }
        }

        // local Radius
        #region local_Radius
        public object RadiusLocal
        {
            get { return this.localParameterDefinition.Radius; }
            set { this.localParameterDefinition.Radius = value; }
        }

        // local MatchTaper

        public bool? MatchTaperLocal
        {
            get { return this.localParameterDefinition.MatchTaper; }
            set { this.localParameterDefinition.MatchTaper = value; }
        }

        // local LengthTypeLocal

        public int? LengthTypeLocal
        {
            get { return this.localParameterDefinition.LengthType; }
            set { this.localParameterDefinition.LengthType = value; }
        }

        // local LengthLocal

        public double? LengthLocal
        {
            get { return this.localParameterDefinition.LegLength; }
            set { this.localParameterDefinition.LegLength = value; }
        }

        // local KFactor

        public double? KFactorLocal
        {
            get { return this.localParameterDefinition.KFactor; }
            set { this.localParameterDefinition.KFactor = value; }
        }

        //local Bend Only

        public bool? BendOnlyLocal
        {
            get { return this.localParameterDefinition.BendOnly; }
            set { this.localParameterDefinition.BendOnly = value; }
        }

        // local Angle

        public AngleUV AngleLocal
        {
            get { return this.localParameterDefinition.Angle; }
            set { this.localParameterDefinition.Angle = value; }
        }

        // local Alignment

        public int? AlignmentLocal
        {
            get { return this.localParameterDefinition.Alignment; }
            set { this.localParameterDefinition.Alignment = value; }
        }

        #endregion

        #endregion

        #region miterInformation

        public AxisXYZ StartMiterAxis { get; set; }

        public AxisXYZ EndMiterAxis { get; set; }

        public AxisXYZ TopMiterAxis { get; set; }

        /// <summary>
        /// True if any of the three miter axes has been set.
        /// </summary>
        public bool hasCorners()
        {
            if (StartMiterAxis != null || EndMiterAxis != null || TopMiterAxis != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The base flange has no attach edge; subclasses may override this.
        /// </summary>
        public virtual RayXYZ getAttachEdge()
        {
            return null;
        }
        #endregion
        #endregion


           #region Private Fields
        // Parameter definition
        private FlangeParameterDefinition globalParameterDefinition;
        private FlangeParameterDefinition localParameterDefinition;

        // Edge holder
        private IEdge edge;

        #endregion

        #region Private Fields
        // If the dimension is uneditable
        private bool isEditableField;
        #endregion

    }
}
