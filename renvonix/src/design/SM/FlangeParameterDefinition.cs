/*
 * Holds one set of flange parameters in which any value may be left unset. Each field is an object
 * that starts as null, and each property casts it back to a nullable or reference type.
 * SMFlangeInfo keeps one of these as a local set and one as a global set. Its getters read the
 * local value when it is not null and otherwise fall back to the global one.
 */
using System;
using com.renvonix.geometry;

using com.renvonix.parametrics;

namespace com.renvonix.design.SM
{
	public class FlangeParameterDefinition
	{
        /// <summary>
        /// Sets each field to null even though object fields already start null, so a fresh
        /// definition visibly has every parameter unset. useUnfoldLength is not listed here but
        /// also starts null.
        /// </summary>
        public FlangeParameterDefinition()
        {
            this.radius = null;
            this.angle = null;
            this.legLength = null;
            this.alignment = null;
            this.lengthType = null;
            this.bendOnly = null;
            this.reverseBend = null;

            this.reliefType = null;
            this.reliefWidth = null;
            this.reliefDepth = null;
            this.matchTaper = null;
            this.trimSideBends = null;

            this.kFactor = null;

            this.unfoldLength = null;

            this.offset1 = null;
            this.offset2 = null;

            this.bendCornerType1 = null;
            this.bendCornerType2 = null;
        }

        /// <summary>
        /// The setter boxes the int?, and a null value stays null. This field is written only here
        /// and in the constructor, so the getter's cast to Nullable&lt;int&gt; always matches what
        /// was stored.
        /// </summary>
        public int? Alignment
        {
            get { return (Nullable<int>)this.alignment; }
            set { this.alignment = value; }
        }
        /// <summary>
        /// This is a reference cast, so an unset angle comes back as null, and SMFlangeInfo.Angle
        /// treats null as unset.
        /// </summary>
        public AngleUV Angle
        {
            get { return (AngleUV)this.angle; }
            set { this.angle = value; }
        }
        public bool? BendOnly
        {
            get { return (Nullable<bool>)this.bendOnly; }
            set { this.bendOnly = value; }
        }
        public double? KFactor
        {
            get { return (Nullable<double>)this.kFactor; }
            set { this.kFactor = value; }
        }
        public double? LegLength
        {
            get { return (Nullable<double>)this.legLength; }
            set { this.legLength = value; }
        }
        public int? LengthType
        {
            get { return (Nullable<int>)this.lengthType; }
            set { this.lengthType = value; }
        }
        public bool? MatchTaper
        {
            get { return (Nullable<bool>)this.matchTaper; }
            set { this.matchTaper = value; }
        }
        /// <summary>
        /// Kept as object rather than double?. SMFlangeInfo.Radius accepts either a boxed double or
        /// an IDoubleParameter here, and reads DoubleValue from the latter.
        /// </summary>
        public object Radius
        {
            get { return this.radius; }
            set { this.radius = value; }
        }
        public double? ReliefDepth
        {
            get { return (Nullable<double>)this.reliefDepth; }
            set { this.reliefDepth = value; }
        }
        public int? ReliefType
        {
            get { return (Nullable<int>)this.reliefType; }
            set { this.reliefType = value; }
        }
        public double? ReliefWidth
        {
            get { return (Nullable<double>)this.reliefWidth; }
            set { this.reliefWidth = value; }
        }
        public bool? ReverseBend
        {
            get { return (Nullable<bool>)this.reverseBend; }
            set { this.reverseBend = value; }
        }
        public bool? TrimSideBends
        {
            get { return (Nullable<bool>)this.trimSideBends; }
            set { this.trimSideBends = value; }
        }

        /// <summary>
        /// Stored separately from UnfoldLength, so each one can be set or left unset independently
        /// in the local and global sets.
        /// </summary>
        public bool? UseUnfoldLength
        {
            get { return (Nullable<bool>) this.useUnfoldLength; }
            set { this.useUnfoldLength = value; }
        }

        public double? UnfoldLength
        {
            get { return (Nullable<double>)this.unfoldLength; }
            set { this.unfoldLength = value; }
        }

        /// <summary>
        /// Unlike the other parameters, SMFlangeInfo returns 0.0 for the offsets when both the
        /// local and the global value are null, instead of casting a null.
        /// </summary>
        public double? Offset1
        {
            get { return (Nullable<double>)this.offset1; }
            set { this.offset1 = value; }
        }

        public double? Offset2
        {
            get { return (Nullable<double>)this.offset2; }
            set { this.offset2 = value; }
        }

        public int? BendCornerType1
        {
            get { return (Nullable<int>)this.bendCornerType1; }
            set { this.bendCornerType1 = value; }
        }

        public int? BendCornerType2
        {
            get { return (Nullable<int>)this.bendCornerType2; }
            set { this.bendCornerType2 = value; }
        }

        // radius
        private object radius;
        // angle
        private object angle;
        // leg length
        private object legLength;
        // alignment
        private object alignment;
        // length type
        private object lengthType;
        // bend only
        private object bendOnly;
        // reverse bend
        private object reverseBend;
        // relief type
        private object reliefType;
        // relief width
        private object reliefWidth;
        // relief depth
        private object reliefDepth;
        // match taper
        private object matchTaper;
        // trim side bends
        private object trimSideBends;
        // kFactor
        private object kFactor;
        // unfoldLength
        private object useUnfoldLength;
        private object unfoldLength;

        // offset 1
        private object offset1;
        // offset 2
        private object offset2;

        // bendCornerType 1
        private object bendCornerType1;
        // bendCornerType 2
        private object bendCornerType2;

	}
}
