/*
 * Defines a helix operation that is also a sketch and boolean producer, with pitch, height,
 * revolution, taper and end-condition values; the struct below holds integer codes in three
 * groups.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.constraint;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
    public interface IHelixOperation:ITopologyOperation,IDesignSketchProducer,IBooleanProducer
    {
        IRemoteAxisProducerXYZ AxisProducer
        {
            get;
        }

        /// <summary>
        /// This overload of AxisProducer takes a substitute-topology policy.
        /// </summary>
        IRemoteAxisProducerXYZ getAxisProducer(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

        bool Clockwise
        {
            get;
        }

        int EndConditionType
        {
            get;
        }

        IAngleParameter EndFlatAngle
        {
            get;
        }

        IAngleParameter EndTransitionAngle
        {
            get;
        }

        IDoubleParameter Height
        {
            get;
        }

        int HelixType
        {
            get;
        }

        bool ParallelOrientation
        {
            get;
        }

        IDoubleParameter Pitch
        {
            get;
        }

        IDoubleParameter PitchEnd
        {
            get;
        }

        IDoubleParameter PitchRatio
        {
            get;
        }

        int PitchType
        {
            get;
        }

        bool Reverse
        {
            get;
        }

        IDoubleParameter Revolutions
        {
            get;
        }

        int StartConditionType
        {
            get;
        }

        IAngleParameter StartFlatAngle
        {
            get;
        }

        IAngleParameter StartTransitionAngle
        {
            get;
        }

        IAngleParameter Taper
        {
            get;
        }
    }

    /// <summary>
    /// Holds only constants, so they are read as IHelixOperation_Fields.NAME without any instance.
    /// </summary>
    public struct IHelixOperation_Fields
    {
        /// <summary>
        /// This is the input-type group, numbered 0 to 3.
        /// </summary>
        public const int HELIX_INPUTTYPE_HEIGHT_REVOLUTIONS = 0;
        public const int HELIX_INPUTTYPE_HEIGHT_PITCH       = 1;
        public const int HELIX_INPUTTYPE_REVOLUTIONS_PITCH  = 2;
        public const int HELIX_INPUTTYPE_SPIRAL             = 3;

        /// <summary>
        /// This is the pitch-type group, numbered 0 to 2. Each group restarts at 0, so
        /// HELIX_PITCHTYPE_CONSTANT, HELIX_INPUTTYPE_HEIGHT_REVOLUTIONS and
        /// HELIX_TERMINATE_CONDITION_NATURAL are all 0, and a code checked against the wrong group
        /// still matches.
        /// </summary>
        public const int HELIX_PITCHTYPE_CONSTANT       = 0;
        public const int HELIX_PITCHTYPE_VARIABLE_RATIO = 1;
        public const int HELIX_PITCHTYPE_VARIABLE_END   = 2;

        /// <summary>
        /// This is the termination group, either 0 or 1.
        /// </summary>
        public const int HELIX_TERMINATE_CONDITION_NATURAL  = 0;
        public const int HELIX_TERMINATE_CONDITION_FLAT     = 1;
    }
}
