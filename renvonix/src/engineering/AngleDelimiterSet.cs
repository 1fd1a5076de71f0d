/*
 * Supplies the angle units for the delimiter-based unit parser, using radians as the base unit.
 * The table maps spellings of radians, degrees, minutes, seconds, circles, grades, octants,
 * quadrants, revolutions and sextants to two things: the radian value of one unit and an internal
 * unit index. The base class gets this table through DelimiterEntries and gets a shared fallback
 * set through DefaultSet. The table is built on first access and cached in a static field, so all
 * instances share one copy. getInternalUnitIndexForUnitOptionsTerm moves option indices into the
 * same 100-and-up index range.
 */
namespace com.renvonix.engineering
{
    using LString = com.renvonix.executive.locale.LString;

    public class AngleDelimiterSet : DelimiterSet
    {
        /// <summary>
        /// These are arc minutes and seconds: RAD_PER_MIN is RADIAN_PER_DEG / 60 (π/10800) and
        /// RAD_PER_SEC is RAD_PER_MIN / 60 (π/648000); each longer name below it is an alias with
        /// the same value.
        /// </summary>
        public static readonly double RAD_PER_MIN = 0.0002908882086657216;
        public static readonly double RADIANS_PER_MIN = RAD_PER_MIN;
        public static readonly double RAD_PER_SEC = 4.84813681109536E-06d;
        public static readonly double RADIANS_PER_SEC = RAD_PER_SEC;
        public static readonly double RADIAN_PER_DEG = 0.017453292519943295d;
        public static readonly double RADIANS_PER_DEGREE = RADIAN_PER_DEG;
        /// <summary>
        /// This is the literal 2π. RADIANS_PER_REVOLUTION below is computed as 360 ×
        /// RADIAN_PER_DEG, so the two agree only up to floating-point rounding.
        /// </summary>
        public static readonly double RADIANS_PER_CIRCLE = 6.283185307179586d;
        /// <summary>
        /// A grad is 0.9 degree, because 400 grads make a full circle; for example, 100 grads = 90
        /// × 0.0174533 ≈ 1.5708 rad.
        /// </summary>
        public static readonly double RADIANS_PER_GRAD = 0.9 * RADIAN_PER_DEG;
        /// <summary>
        /// Static initializers run in the order they appear in the file, so these products need
        /// RADIAN_PER_DEG to be declared above them; if they were moved higher, they would multiply
        /// by 0.
        /// </summary>
        public static readonly double RADIANS_PER_OCTANT = 45d * RADIAN_PER_DEG;
        public static readonly double RADIANS_PER_QUADRANT = 90d * RADIAN_PER_DEG;
        public static readonly double RADIANS_PER_REVOLUTION = 360d * RADIAN_PER_DEG;
        public static readonly double RADIANS_PER_SEXTANT = 60d * RADIAN_PER_DEG;

        /// <summary>
        /// Declared after the constants, so it is built once they hold their values; null is passed
        /// as the default unit string, and resetDelimiters decides what that means.
        /// </summary>
        public static readonly AngleDelimiterSet DEFAULT_SET = new AngleDelimiterSet(null);

        /// <summary>
        /// Null until DelimiterEntries is first read. It has no initializer, so a table built while
        /// DEFAULT_SET is being constructed is not cleared afterwards.
        /// </summary>
        private static DelimiterSet.DelimiterEntry[] unitTable;

        /// <summary>
        /// Radians are passed to the base as the unit the stored values are expressed in;
        /// resetDelimiters then applies the requested default unit string.
        /// </summary>
        public AngleDelimiterSet(string defaultUnitString) : base(DelimiterSet.RADIANS_STRING)
        {
            resetDelimiters(defaultUnitString);
        }

        /// <summary>
        /// Only the default unit string is passed on, and the new instance runs resetDelimiters
        /// again from that string.
        /// </summary>
        public override DelimiterSet copy()
        {
            return new AngleDelimiterSet(DefaultUnitString);
        }

        // Handle options to the numerical unit string parser
        public static int getInternalUnitIndexForUnitOptionsTerm(int index)
        {
            // Indices below 100 are shifted into the internal range, so 3 becomes 103, the radian
            // index used in the table. An index of 100 or more is returned unchanged only if
            // isValidAngleUnits accepts it; otherwise the result is -1.
            return index >= 100 ? 
                DelimiterSet.isValidAngleUnits(index) ? 
                    index : 
                    -1 : 
                index + 100;
        }

        /// <summary>
        /// Every instance returns the same static DEFAULT_SET.
        /// </summary>
        protected internal override DelimiterSet DefaultSet
        {
            get
            {
                return DEFAULT_SET;
            }
        }

        protected internal override DelimiterSet.DelimiterEntry[] DelimiterEntries
        {
            get
            {
                // The check and the assignment are not locked, so two threads reading this for the
                // first time can each build a table, and the last assignment is kept. Localized
                // strings are read once here, so a later change of locale is not reflected in the
                // table.
                if (unitTable == null)
                {
                    // Each entry holds a spelling, the radian value of one unit, and a unit index.
                    // All spellings of one unit share the same index: 103 radians, 100 degrees,
                    // 104 minutes, 105 seconds, 106 circles, 107 grades, 108 octants, 109
                    // quadrants, 110 revolutions and turns, and 111 sextants. For example, 30 of a
                    // degree spelling is 30 × 0.0174533 ≈ 0.5236 rad.
                    unitTable = new DelimiterSet.DelimiterEntry[]
                    {
                        new DelimiterSet.DelimiterEntry(DelimiterSet.RADIANS_STRING, 1d, 103),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_RADIANS"), 1d, 103),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_RADIAN"), 1d, 103),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_RADS"), 1d, 103),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_RAD"), 1d, 103),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_RAD_1"), 1d, 103),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.STANDARD_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEGREES"), RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEGREE"), RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEGREES_1"), RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEGREE_1"), RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_DEG_1"), RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_TRADITIONAL_CHINESE_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_JAPANESE_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_SIMPLIFIED_CHINESE_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_KOREAN_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_ENGLISH_DEGREES_STRING, RADIANS_PER_DEGREE, 100),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.STANDARD_MINUTES_STRING, RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MINUTES"), RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MINUTE"), RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MIN"), RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_MIN_1"), RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_MINUTES_STRING, RADIANS_PER_MIN, 104),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.STANDARD_SECONDS_STRING, RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SECONDS"), RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SECOND"), RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SEC"), RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SEC_1"), RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(DelimiterSet.SPECIAL_SECONDS_STRING, RADIANS_PER_SEC, 105),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_CIRCLES"), RADIANS_PER_CIRCLE, 106),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_CIRCLE"), RADIANS_PER_CIRCLE, 106),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_GRADES"), RADIANS_PER_GRAD, 107),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_GRADE"), RADIANS_PER_GRAD, 107),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_OCTANTS"), RADIANS_PER_OCTANT, 108),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_OCTANT"), RADIANS_PER_OCTANT, 108),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_QUADRANTS"), RADIANS_PER_QUADRANT, 109),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_QUADRANT"), RADIANS_PER_QUADRANT, 109),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_REVOLUTION"), RADIANS_PER_REVOLUTION, 110),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_REVOLUTION_1"), RADIANS_PER_REVOLUTION, 110),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_TURNS"), RADIANS_PER_REVOLUTION, 110),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_TURN"), RADIANS_PER_REVOLUTION, 110),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SEXTANTS"), RADIANS_PER_SEXTANT, 111),
                        new DelimiterSet.DelimiterEntry(LString.getLocalizedString("DOM_SEXTANT"), RADIANS_PER_SEXTANT, 111)
                    };
                }
                // The cached array itself is returned, so every caller sees the same instance.
                return unitTable;
            }
        }
    }
}
