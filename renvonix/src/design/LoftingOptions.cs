/*
 * Holds the settings for a loft as three enums and eight booleans, all public and mutable.
 * getAsInt packs them into one integer with one bit per flag, and the int constructor unpacks such
 * an integer back into fields. An enum at its default value (None, SkinDirection, Extend) gets no
 * bit, so every value it can take maps to a distinct combination of bits. Stored integers depend
 * on the bit constants at the end, so changing a bit value changes how existing integers decode.
 */
namespace com.renvonix.design
{
    public class LoftingOptions
    {
        /// <summary>
        /// Starts from setDefaults, under which only V arc-length parameterisation is on.
        /// </summary>
        public LoftingOptions()
        {
            setDefaults();
        }
        /// <summary>
        /// Copies all eleven fields; every one is an enum or a bool, so the new object shares
        /// nothing with that. A null argument throws on the first field read.
        /// </summary>
        public LoftingOptions(LoftingOptions that)
        {
            eTwistMinimization = that.eTwistMinimization;
            eFaceTakeOffType = that.eFaceTakeOffType;
            eLoftGapType = that.eLoftGapType;
            bIsSimplified = that.bIsSimplified;
            bIsClosed = that.bIsClosed;
            bIsPeriodic = that.bIsPeriodic;
            bIsMinimizeCurvature = that.bIsMinimizeCurvature;
            bIsNoNewTwistVertices = that.bIsNoNewTwistVertices;
            bIsArcLength_U_Param = that.bIsArcLength_U_Param;
            bIsArcLength_V_Param = that.bIsArcLength_V_Param;
            bIsRuled = that.bIsRuled;
        }
        public LoftingOptions(int sourceInt)
        {
            // setFromInt sets most flags only to true, so the defaults must be applied first. V
            // arc-length parameterisation, which defaults to true, is taken from its bit either
            // way.
            setDefaults();
            setFromInt(sourceInt);
        }
        /// <summary>
        /// The enum defaults chosen here are the values that have no bit, which is why an integer
        /// of 0 decodes to exactly these settings, apart from V parameterisation, which is decoded
        /// from its bit.
        /// </summary>
        private void setDefaults()
        {
            eTwistMinimization = TwistMinimizationType.None;
            eFaceTakeOffType = FaceTakeOffType.SkinDirection;
            eLoftGapType = LoftGapType.Extend;
            bIsSimplified = false;
            bIsClosed = false;
            bIsMinimizeCurvature = false;
            bIsPeriodic = false;
            bIsNoNewTwistVertices = false;
            bIsArcLength_V_Param = true;
            bIsArcLength_U_Param = false;
            bIsRuled = false;
        }
        /// <summary>
        /// Example: closed, Angle twist, Round gap and the default V parameterisation give 2 + 32 +
        /// 8192 + 2048 = 10274, and passing 10274 to the int constructor restores the same
        /// settings.
        /// </summary>
        public int getAsInt()
        {
            int retVal = 0;
            if (bIsSimplified)
            {
                retVal |= isSimplified_Bit;
            }
            if (bIsClosed)
            {
                retVal |= isClosed_Bit;
            }
            if (bIsPeriodic)
            {
                retVal |= isPeriodic_Bit;
            }
            if (bIsMinimizeCurvature)
            {
                retVal |= isMinimizeCurvature_Bit;
            }
            if (bIsNoNewTwistVertices)
            {
                retVal |= isNoNewTwistVertics_Bit;
            }
			if (bIsArcLength_U_Param)
            {
                retVal |= isArcLength_U_Param_Bit;
            }
			if (bIsArcLength_V_Param)
            {
                retVal |= isArcLength_V_Param_Bit;
            }
			if(bIsRuled)
            {
                retVal |= isRuled_Bit;
            }
            // None and any other unlisted value fall through without a case and add no bit, so
            // they read back as None.
            switch (eTwistMinimization)
            {
                case TwistMinimizationType.CenterOfGravity:
                    retVal |= centerOfGravityTwistMinimization_Bit;
                    break;
                case TwistMinimizationType.Distance:
                    retVal |= distanceTwisMinimization_Bit;
                    break;
                case TwistMinimizationType.Angle:
                    retVal |= angleTwistMinimization_Bit;
                    break;
			}
			switch (eFaceTakeOffType)
            {
                case FaceTakeOffType.Perpendicular:
                    retVal |= perpendicularFaceTakeOff_Bit;
                    break;
                case FaceTakeOffType.Interpolate:
                    retVal |= interpolateFaceTakeOff_Bit;
                    break;
			}
			switch (eLoftGapType)
            {
                case LoftGapType.Chamfer:
                    retVal |= chamferGapType_Bit;
                    break;
                case LoftGapType.Round:
                    retVal |= roundGapType_Bit;
                    break;
			}
			return retVal;
        }
        /// <summary>
        /// Where more than one bit of an enum group is set, the first match wins: centre of gravity
        /// over distance over angle, perpendicular over interpolate, and chamfer over round. For
        /// example, 8 + 16 = 24 decodes to CenterOfGravity.
        /// </summary>
        private void setFromInt(int optionsAsInt)
        {
            if ((optionsAsInt & isSimplified_Bit) > 0)
            {
                bIsSimplified = true;
            }
            if ((optionsAsInt & isClosed_Bit) > 0)
            {
                bIsClosed = true;
            }
            if ((optionsAsInt & isPeriodic_Bit) > 0)
            {
                bIsPeriodic = true;
            }
            if ((optionsAsInt & isMinimizeCurvature_Bit) > 0)
            {
                bIsMinimizeCurvature = true;
            }
            if ((optionsAsInt & isNoNewTwistVertics_Bit) > 0)
            {
                bIsNoNewTwistVertices = true;
            }
            if ((optionsAsInt & isArcLength_U_Param_Bit) > 0)
            {
                bIsArcLength_U_Param = true;
            }
            // Assigned in both directions, so a missing bit clears the default of true and an
            // integer of 0 turns V parameterisation off.
            bIsArcLength_V_Param = (optionsAsInt & isArcLength_V_Param_Bit) > 0;
            if ((optionsAsInt & isRuled_Bit) > 0)
            {
                bIsRuled = true;
            }
            // All bits lie between 1 and 16384 and never touch the sign bit, so each test against
            // 0 with > behaves the same as a test with !=.
            bool bCenterOfGravityTwistMinimization
                        = ((optionsAsInt & centerOfGravityTwistMinimization_Bit) > 0);
            bool bDistanceTwisMinimization_Bit
                        = ((optionsAsInt & distanceTwisMinimization_Bit) > 0);
            bool bAngleTwistMinimization
                        = ((optionsAsInt & angleTwistMinimization_Bit) > 0);
            if (bCenterOfGravityTwistMinimization)
            {
                eTwistMinimization = TwistMinimizationType.CenterOfGravity;
            }
            else if (bDistanceTwisMinimization_Bit)
            {
                eTwistMinimization = TwistMinimizationType.Distance;
            }
            else if (bAngleTwistMinimization)
            {
                eTwistMinimization = TwistMinimizationType.Angle;
            }
            else
            {
                eTwistMinimization = TwistMinimizationType.None;
            }
            bool bPerpendicularFaceTakeOff
                        = (optionsAsInt & perpendicularFaceTakeOff_Bit) > 0;
            bool bInterpolateFaceTakeOff
                        = (optionsAsInt & interpolateFaceTakeOff_Bit) > 0;
            if (bPerpendicularFaceTakeOff)
            {
                eFaceTakeOffType = FaceTakeOffType.Perpendicular;
            }
            else if (bInterpolateFaceTakeOff)
            {
                eFaceTakeOffType = FaceTakeOffType.Interpolate;
            }
            else
            {
                eFaceTakeOffType = FaceTakeOffType.SkinDirection;
            }
            bool bChamferGapType = (optionsAsInt & chamferGapType_Bit) > 0;
            bool bRoundGapType = (optionsAsInt & roundGapType_Bit) > 0;
            if (bChamferGapType)
            {
                eLoftGapType = LoftGapType.Chamfer;
            }
            else if (bRoundGapType)
            {
                eLoftGapType = LoftGapType.Round;
            }
            else
            {
                eLoftGapType = LoftGapType.Extend;
            }
        }
        /// <summary>
        /// These fields can be changed at any time after construction; getAsInt reads them as they
        /// stand when it is called.
        /// </summary>
        public TwistMinimizationType eTwistMinimization;
        public FaceTakeOffType eFaceTakeOffType;
        public LoftGapType eLoftGapType;
        public bool bIsSimplified;
        public bool bIsClosed;
        public bool bIsPeriodic;
        public bool bIsMinimizeCurvature;
        public bool bIsNoNewTwistVertices;
        public bool bIsArcLength_V_Param;
        public bool bIsArcLength_U_Param;
        public bool bIsRuled;

        /// <summary>
        /// Each constant is a distinct power of two, filling bits 0 to 14 in an order that differs
        /// from the field order, so a new flag needs an unused value such as 32768.
        /// </summary>
        private const int isSimplified_Bit = 1;
        private const int isClosed_Bit = 2;
        private const int isMinimizeCurvature_Bit = 4;  
        private const int centerOfGravityTwistMinimization_Bit = 8;
        private const int distanceTwisMinimization_Bit = 16;
        private const int angleTwistMinimization_Bit = 32;
        private const int isPeriodic_Bit = 64;
        private const int isNoNewTwistVertics_Bit = 128;
        private const int perpendicularFaceTakeOff_Bit = 256;
        private const int interpolateFaceTakeOff_Bit = 512;
        private const int isArcLength_U_Param_Bit = 1024;
        private const int isArcLength_V_Param_Bit = 2048;
        private const int chamferGapType_Bit = 4096;
        private const int roundGapType_Bit = 8192;
        private const int isRuled_Bit = 16384;
    }
}
