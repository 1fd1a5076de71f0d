/*
 * Enumerations for appearance kinds, assembly constraint alignment, category and type,
 * configuration kinds, axis orientation, drawing projection purpose, emboss focus, face take-off
 * and hole types.
 */
namespace com.renvonix.design
{
    public enum RenvonixAppearanceType
    {
        Color = 0,
        Texture = 1,
        PBR = 2,
        Shader = 3,
    }

    public enum AssemblyConstraintAlignment
    {
        Unknown = 0,
        Aligned = 1,
        Mated = 2,
        Unspecified = 3,
    }

    public enum AssemblyConstraintCategory
    {
        Unknown = 0,
        Standard = 1,
        Mechanical = 2,
    }

    public enum AssemblyConstraintTypes
    {
        /// <summary>
        /// Coincident through Symmetric are powers of two, but the other values are not; -1 has
        /// every bit set, so any mask test against it succeeds, so compare those by equality. The
        /// powers differ from IRenvonixMatingsConstants, for example Gear is 64 here and 256 there.
        /// </summary>
        LegacyNonDetermined = -1,
        Unknown = 0,
        Coincident = 1,
        Offset = 2,
        Coaxial = 4,
        Angle = 8,
        Tangent = 16,
        Fastener = 32,
        Gear = 64,
        Rack = 128,
        Screw = 256,
        Symmetric = 512,
        InterDesign = 111,
        CircularComponentPattern = 98,
        LinearComponentPattern = 99,
        MirrorComponentPattern = 100,
    }

    public enum AssmFeatConfigFilter
    {
        INCLUDE_CONFIGS = 0,
        EXCLUDE_CONFIGS = 1,
        EXCLUDE_ONLY_ROOT = 2,
        FROM_SEED_DESIGN_AND_BELOW = 3,
    }

    public enum DesignConfigurationType
    {
        UNKNOWN = 0,
        PART = 1,
        ASSEMBLY = 2,
        BOM = 3,
        PART_ASSEMBLY_FEATURE = 4,
    }

    public enum DirectedAxisOrientation
    {
        /// <summary>
        /// NotInitialized is 0, so a default-valued field reads as not initialized.
        /// </summary>
        NotInitialized = 0,
        NotApplicable = 1,
        Forward = 2,
        Reversed = 3,
    }

    public enum DrawingGetProjectionPurpose
    {
        PHL_VIEW_PROJECTION = 0,
        FHL_VIEW_PROJECTION = 1,
        OVERRIDEN_BODY_CREATION = 2,
    }

    public enum EmbossFocus
    {
        NearestPoint = 0,
        SketchCenter = 1,
        SketchPlane = 2,
    }

    public enum FaceTakeOffType
    {
        Perpendicular = 0,
        SkinDirection = 1,
        Interpolate = 2,
    }

    public enum HoleType
    {
        /// <summary>
        /// Each odd value is the Drilled variant of the even value just before it, for example
        /// CounterSunk 6 and CounterSunkDrilled 7.
        /// </summary>
        Simple = 0,
        SimpleDrilled = 1,
        CounterBored = 2,
        CounterBoredDrilled = 3,
        CounterDrilled = 4,
        CounterDrilledDrilled = 5,
        CounterSunk = 6,
        CounterSunkDrilled = 7,
        Tapered = 8,
        TaperedDrilled = 9,
    }
}
