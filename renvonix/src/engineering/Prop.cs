namespace com.renvonix.engineering
{
    /// <summary>
    /// Profile keys of the hatch settings that HatchOptions reads and writes; they are the hatch
    /// keys of DetailingConstants. HATCH_NAME holds the HatchPattern object itself.
    /// </summary>
    public static class Prop
    {
        public const string HATCH_NAME = DetailingConstants.HATCH_PATTERN_KEY;
        public const string CATEGORY = DetailingConstants.HATCH_CATEGORY_KEY;
        public const string HATCH_SCALE = DetailingConstants.HATCHING_SCALE_KEY;
        public const string HATCH_ANGLE = DetailingConstants.HATCHING_ANGLE_KEY;
        public const string HATCH_COLOR = DetailingConstants.HATCHING_COLOR_KEY;
        public const string HATCH_LINE_WEIGHT = DetailingConstants.HATCHING_WEIGHT_KEY;
        public const string HATCH_TWEAK = DetailingConstants.HATCHING_START_OFFSET_KEY;
    }
}
