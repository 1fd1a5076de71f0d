/*
 * Integer constants for mating kinds, tangent sides and an assembly configuration lock value.
 */
namespace com.renvonix.design
{
    public struct IRenvonixMatingsConstants
    {
        /// <summary>
        /// MATE through SCREW are distinct powers of two, so several kinds can be OR-ed into one
        /// mask and tested with AND.
        /// </summary>
        public const int MATE = 1;
        public const int ORIENT = 2;
        public const int ALIGN = 4;
        public const int ANGLE = 8;
        public const int TANGENT = 16;
        public const int SYMMETRIC = 32;
        public const int CONCENTRIC_MATE = 64;
        public const int CONCENTRIC_ALIGN = 128;
        public const int GEAR = 256;
        public const int RACK = 512;
        public const int SCREW = 1024;
        /// <summary>
        /// 112 and 111 are not powers of two, so compare them by equality, not as mask bits.
        /// </summary>
        public const int LEGACY_NOT_SET = 112;
        public const int INTERDESIGN = 111;
        public const int TANGENT_FLAG_INVALID = -1;
        public const int TANGENT_CONSTRAINT_OUTSIDE = 0;
        public const int TANGENT_CONSTRAINT_INSIDE = 1;
    }

    public struct IDesignAssemblyConfiguration_Fields
    {
        public const int ALL_ASSEMBLY_CUSTOM_LOCKS = 3326;
    }
}
