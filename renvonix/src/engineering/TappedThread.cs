/*
 * Holds the dimensions and classification of one thread (pitch, tap drill, major, minor and pitch
 * diameters, class, type code, series unit and length) and converts them to model units or to
 * other pitch forms when asked. Diameters are stored in the units they arrive in, and the English
 * property, chosen from the type code or else the series unit, decides whether a factor of 25.4 is
 * applied before the mm-to-model multiplier. The shown convenience constructors all chain into the
 * 17-argument one, which works out the pitch-definition type only after the type code and series
 * unit are set. The length comes from an attached parameter when there is one and from a stored
 * value otherwise. Equality and hashing ignore case and look only at name and thread class.
 */
using System;
using System.IO;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.engineering {
    /// <summary>
    /// A class the describes a Tapped Thread.
    /// </summary>
    [Serializable]
    public class TappedThread : ITappedThread {
        /// <summary>
        /// Type codes stored in threadType; the English property maps 1 to 4, 9 and 1000 to inch
        /// threads and 5 to 7 and 2000 to metric ones.
        /// </summary>
        public const int UNC = 1;
        public const int UNF = 2;
        public const int UNEF = 3;
        public const int UNS = 4;
        /// <summary>
        /// UN is an alias with the same code as UNS, so the two cannot be told apart once stored.
        /// </summary>
        public const int UN = UNS;

        public const int METRIC_COARSE = 5;
        public const int METRIC_FINE = 6;
        public const int METRIC_SPECIAL = 7;
        public const int NPT = 9;

        /// <summary>
        /// Generic codes sit well apart from the series codes; English still lists them explicitly,
        /// so they never fall through to the unit-string check.
        /// </summary>
        public const int GENERIC_ENGLISH = 1000;
        public const int GENERIC_METRIC = 2000;

        private String displayName = "";
        String name;
        double pitch;
        double tapDrillDiameter;

        /// <summary>
        /// Has no property setter; it changes only through the constructors, majorDiameter(double)
        /// and updateProperties.
        /// </summary>
        double majorDiameterInternal;

        double minorDiameter;
        double pitchDiameter;
        int threadType;
        private string threadClass = String.Empty;
        private bool internalThread = true;
        /// <summary>
        /// Used only while threadLengthParameter is null; the value -1 makes IsHoleLegth report
        /// true.
        /// </summary>
        double threadLength;
        private bool isCustomLength = false;

        /// <summary>
        /// Multiplier from millimetres to model units. No constructor takes it: it starts at .1 and
        /// changes through ModelUnitsConversionFactor, the copy constructor or copyTransform.
        /// </summary>
        private double mmToModelUnits = .1;

        double size;

        private string threadSeriesUnit = "";

        private string threadTypeName = "";
        /// <summary>
        /// Tells getPitchInThreadsPerInch and getPitchInInches whether Pitch holds threads per inch
        /// or a distance per thread.
        /// </summary>
        TappedThreadDefinitionType threadDefinitionType;

        /// <summary>
        /// When set, this parameter's value replaces threadLength in every length read.
        /// </summary>
        IDoubleParameter threadLengthParameter = null;

        /// <summary>
        /// Leaves name null and minorDiameter zero, so ValidThread stays false until both are
        /// assigned.
        /// </summary>
        public TappedThread() { }

        /// <summary>
        /// Creates a Thread given a thread's master external values
        /// </summary>
        /// <param name="name"></param>
        /// <param name="pitch"></param>
        /// <param name="tapDrillDiameter"></param>
        /// <param name="majorDiameter"></param>
        /// <param name="minorDiameter"></param>
        /// <param name="pitchDiameter"></param>
        /// <param name="threadType"></param>
        /// <param name="threadClass"></param>
        public TappedThread(String name, double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass,
                            bool internalThread)
            : this(name, pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass, internalThread, 0, false, null) { }

        /// <summary>
        /// Chains with threadLength 0, no custom length and no parameter. The definition-type
        /// string is resolved by GetThreadDefinitionType in the full constructor.
        /// </summary>
        public TappedThread(String name, double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass,
                            bool internalThread,
                            double size,
                            string displayName,
                            string threadTypeName,
                            string threadSeriesUnit,
                            string threadDefinitionType
                            )
            : this(name, pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass, internalThread, size, displayName, threadTypeName, threadSeriesUnit, threadDefinitionType, 0, false, null) {
        }


        /// <summary>
        /// Passes size 0 and empty display name, type name, series unit and definition type.
        /// Because the definition string is empty, the definition type falls back to TPI or Pitch
        /// by the English test on threadType alone. For example, type 6 gives Pitch.
        /// </summary>
        public TappedThread(String name, double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass,
                            bool internalThread,
                            double threadLength,
                            bool isCustomLength = false,
                            IDoubleParameter threadLengthParameter = null)
            : this(name, pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass, internalThread, 0, "", "", "", "", threadLength, isCustomLength, threadLengthParameter) {
        }
        /// <summary>
        /// Same as the previous overload, but the caller supplies the type name, series unit and
        /// definition string, so an unknown type code can still be classed by its unit.
        /// </summary>
        public TappedThread(String name, double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass,
                            bool internalThread,
                            double threadLength,
                            string threadTypeName,
                            string threadSeriesUnit,
                            string threadDefinitionType,
                            bool isCustomLength = false,
                            IDoubleParameter threadLengthParameter = null)
            : this(name, pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass, internalThread, 0, "", threadTypeName, threadSeriesUnit, threadDefinitionType, threadLength, isCustomLength, threadLengthParameter) {
        }


        /// <summary>
        /// The field order matters: threadType and threadSeriesUnit must be assigned before
        /// GetThreadDefinitionType runs, because its fallback reads English, which reads both of
        /// those fields.
        /// </summary>
        public TappedThread(String name, double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass,
                            bool internalThread,
                            double size,
                            string displayName,
                            string threadTypeName,
                            string threadSeriesUnit,
                            string threadDefinitionType,
                            double threadLength,
                            bool isCustomLength = false,
                            IDoubleParameter threadLengthParameter = null ) {
            this.name = name;
            this.pitch = pitch;
            this.tapDrillDiameter = tapDrillDiameter;
            this.majorDiameterInternal = majorDiameter;
            this.minorDiameter = minorDiameter;
            this.pitchDiameter = pitchDiameter;
            this.threadType = threadType;
            this.threadClass = threadClass;
            this.internalThread = internalThread;
            this.size = size;
            this.displayName = displayName;
            this.threadTypeName = threadTypeName;
            this.threadSeriesUnit = threadSeriesUnit;
            this.threadDefinitionType = GetThreadDefinitionType(threadDefinitionType);
            this.threadLength = threadLength;
            this.isCustomLength = isCustomLength;
            this.threadLengthParameter = threadLengthParameter;
        }

        /// <summary>
        /// Backs copy(). It also carries mmToModelUnits, which no public constructor sets.
        /// threadLengthParameter is a reference field, so the copy and the source hold the same
        /// parameter object.
        /// </summary>
        private TappedThread(TappedThread sourceThread) {
            this.name = sourceThread.name;
            this.pitch = sourceThread.pitch;
            this.tapDrillDiameter = sourceThread.tapDrillDiameter;
            this.majorDiameterInternal = sourceThread.majorDiameterInternal;
            this.minorDiameter = sourceThread.minorDiameter;
            this.pitchDiameter = sourceThread.pitchDiameter;
            this.threadType = sourceThread.threadType;
            this.threadClass = sourceThread.threadClass;
            this.internalThread = sourceThread.internalThread;
            this.threadLength = sourceThread.threadLength;
            this.isCustomLength = sourceThread.isCustomLength;
            this.mmToModelUnits = sourceThread.mmToModelUnits;
            this.threadLengthParameter = sourceThread.threadLengthParameter;
            this.displayName = sourceThread.displayName;
            this.size = sourceThread.size;
            this.threadSeriesUnit = sourceThread.threadSeriesUnit;
            this.threadTypeName = sourceThread.threadTypeName;
            this.threadDefinitionType = sourceThread.threadDefinitionType;
        }

        /// <summary>
        /// If this Thread was created by the UI
        /// </summary>
        public virtual bool IsCustomLength {
            get {
                return isCustomLength;
            }
            set {
                isCustomLength = value;
            }
        }

        /// <summary>
        /// If this thread is specified by the thread depth or THD is parameter
        /// </summary>
        public virtual bool IsHoleLegth {
            // Reads through ThreadLength, so an attached parameter whose value is exactly -1 also
            // counts as a hole length.
            get {
                return ThreadLength == -1;
            }
        }

        /// <summary>
        /// Get the Length of the Thread
        /// </summary>
        /// <returns></returns>
        public IDoubleParameter getThreadLengthParameter() {
            return threadLengthParameter;
        }

        public void setThreadLengthParameter(IDoubleParameter targetParam) {
            // On detaching an attached parameter, its current value is written into threadLength
            // first, so ThreadLength keeps returning the same number. For example, a parameter at
            // 12.5 becomes a stored length of 12.5. Replacing one parameter with another does not
            // snapshot the old value.
            if (targetParam == null && threadLengthParameter != null)
                threadLength = threadLengthParameter.DoubleValue;
            threadLengthParameter = targetParam;
        }

        public double ThreadLength {
            get {
                // The parameter takes precedence over the stored field.
                if (threadLengthParameter != null)
                    return threadLengthParameter.DoubleValue;
                return threadLength;
            }
        }

        /// <summary>
        /// Writes only the stored field, which ThreadLength ignores while a parameter is attached.
        /// </summary>
        public void setThreadLengthValue(double value) {
            threadLength = value;
        }

        /// <summary>
        /// Returns the Major Diameter of the Thread. This was the selected external diameter from the table in cio
        /// </summary>
        public virtual double MajorDiameter {
            get {
                return this.majorDiameterInternal;
            }
        }

        /// <summary>
        /// Returns the Major Diameter of the Thread in model units.
        /// </summary>
        public virtual double MajorDiameterInModelUnits {

            get {
                // Major diameter times the conversion factor. For an English thread of 0.25 with
                // the default .1, that gives 0.25 × 25.4 × .1 = 0.635.
                return MajorDiameter * getModelUnitsConversionFactor();
            }
        }

        /// <summary>
        /// Returns the Minor Diameter of the Thread
        /// </summary>
        public virtual double MinorDiameter {
            get {
                return this.minorDiameter;
            }

            set {
                this.minorDiameter = value;
            }
        }

        /// <summary>
        /// Returns the Minor Diameter of the Thread in model units.
        /// </summary>
        public virtual double MinorDiameterInModelUnits {

            get {
                // Same conversion as the major diameter. For a metric minor diameter of 4.134 with
                // factor .1, the result is 0.4134.
                return MinorDiameter * getModelUnitsConversionFactor();
            }
        }

        /// <summary>
        /// Returns the Pitch Diameter of the Thread
        /// </summary>
        public virtual double PitchDiameter {
            get {
                return this.pitchDiameter;
            }

            set {
                this.pitchDiameter = value;
            }
        }

        /// <summary>
        /// Returns the Pitch Diameter of the Thread in model units.
        /// </summary>
        public virtual double PitchDiameterInModelUnits {
            get {
                // Reads the field rather than the PitchDiameter property; the factor is the same
                // as for the other diameters.
                return pitchDiameter * getModelUnitsConversionFactor();
            }
        }

        /// <summary>
        /// Returns the pitch of this thread (in threads per inch). Fractional threads have fractional per-inch, or Pitch, values when you call Pitch, e.g. (1/2 - 20 UNF - 2A) has Pitch = 20.0
        /// </summary>
        public virtual double Pitch {
            get {
                return this.pitch;
            }

            set {
                this.pitch = value;
            }
        }

        /// <summary>
        /// Returns the tapDrillDiameter of this thread
        /// </summary>
        public virtual double TapDrillDiameter {
            get {
                return this.tapDrillDiameter;
            }

            set {
                this.tapDrillDiameter = value;
            }

        }

        /// <summary>
        /// Returns the TapDrillDiameter of the Thread in model units.
        /// </summary>
        public virtual double TapDrillDiameterInModelUnits {

            get {
                // A tap drill of 0.201 on an English thread with the default factor gives 0.201 ×
                // 2.54 = 0.51054.
                return tapDrillDiameter * getModelUnitsConversionFactor();
            }
        }

        /// <summary>
        /// Returns the threadClass of this thread. The class might be 3B, 2A...
        /// </summary>
        public virtual string ThreadClass {
            get {
                return this.threadClass;
            }

            set {
                this.threadClass = value;
            }
        }

        /// <summary>
        /// Returns the type of this thread.
        /// </summary>
        public virtual int ThreadType {
            get {
                return this.threadType;
            }

            set {
                this.threadType = value;
            }
        }

        /// <summary>
        /// Returns the base thread name if this thread
        /// Thread Name   - DisplayName
        /// #10             10(.190)-32 x 3/4UNC-2A
        /// 1/4-20 UNC      0.2500 x 20 UNC-2A
        /// 2MM             M2 x .40
        /// M5              M5 x 0.8 - 6H
        /// </summary>
        public virtual string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }



        public virtual bool Internal {
            get {
                return this.internalThread;
            }
        }

        public virtual bool ValidThread {
            get {
                // Valid needs a non-empty name, a positive minor diameter and a name other than
                // "NONE" in any case. For example, "None" with minor 0.19 is invalid.
                return name != null && !name.Equals("") && minorDiameter > 0 && !name.ToUpper().Equals("NONE".ToUpper());
            }
        }

        public bool compareSize(double size) {
            // Exact floating-point equality, so sizes produced by different arithmetic may not
            // match.
            if (size == this.size)
                return true;
            return false;
        }

        public double Size {
            get {
                return size;
            }

            set {
                size = value;
            }
        }

        public virtual bool English {
            get {
                // Known type codes decide the result directly; any other code, such as 0 or 8,
                // falls through to the series-unit check below.
                switch (this.threadType) {
                    case 1:
                    case 2: // UNF_THREAD
                    case 3: // UNEF_THREAD
                    case 4: // UNS_THREAD
                    case 9: // NPT_THREAD
                    case 1000: // GENERIC_ENGLISH_THREAD
                        return true;
                    case 5:
                    case 6:  // METRIC_FINE
                    case 7: // METRIC_SPECIAL
                    case 2000: // GENERIC_METRIC_THREAD
                        return false;
                }

                // Reached only for type codes outside the listed cases.
                return isEnglishUnit();
            }
        }
        public bool isEnglishUnit() {

            // A blank or missing unit counts as inch.
            if (string.IsNullOrWhiteSpace(ThreadSeriesUnit)) {
                return true;
            }
            // Matching ignores case, so "MM" means metric. Any unrecognised unit, such as "cm",
            // falls to the default and counts as inch.
            switch (ThreadSeriesUnit.ToLower()) {
                case "in":
                case "inch":
                case "inches":
                    return true;
                case "mm":
                case "millimeter":
                case "millimeters":
                    return false;
                default:
                    return true;
            }
        }


        public string ThreadSeriesUnit {
            get {
                return threadSeriesUnit;
            }

            set {
                threadSeriesUnit = value;
            }
        }

        public string ThreadTypeName {
            get {
                return threadTypeName;
            }

            set {
                threadTypeName = value;
            }
        }

        public TappedThreadDefinitionType ThreadDefinitionType {
            get {
                return this.threadDefinitionType;
            }

            set {
                this.threadDefinitionType = value;
            }
        }

        public double threadSourceDiameterInModelUnits(int threadDiameterSource) {
            // The nullable only records whether a case matched; an unrecognised source code
            // returns 0.0 rather than throwing.
            double? threadSourceDiameter = null;
            switch (threadDiameterSource) {
                // Each case reads the model-unit property, so English diameters get the 25.4
                // factor and all diameters get mmToModelUnits.
                case (int)TappedThreadManager.DiameterSource.PITCH:
                    threadSourceDiameter = PitchDiameterInModelUnits;
                    break;
                case (int)TappedThreadManager.DiameterSource.MAJOR:
                    threadSourceDiameter = MajorDiameterInModelUnits;
                    break;
                case (int)TappedThreadManager.DiameterSource.TAPDRILL:
                    threadSourceDiameter = TapDrillDiameterInModelUnits;
                    break;
                case (int)TappedThreadManager.DiameterSource.MINOR:
                    threadSourceDiameter = MinorDiameterInModelUnits;
                    break;
            }
            if (threadSourceDiameter.HasValue)
                return threadSourceDiameter.Value;
            return 0.0;
        }

        public double threadSourceDiameterInInternalUnits(int threadDiameterSource) {
            // Same selection as threadSourceDiameterInModelUnits, but it returns the stored values
            // unconverted; an unknown source gives 0.0.
            double? threadSourceDiameter = null;
            switch (threadDiameterSource) {
                case (int)TappedThreadManager.DiameterSource.PITCH:
                    threadSourceDiameter = PitchDiameter;
                    break;
                case (int)TappedThreadManager.DiameterSource.MAJOR:
                    threadSourceDiameter = MajorDiameter;
                    break;
                case (int)TappedThreadManager.DiameterSource.TAPDRILL:
                    threadSourceDiameter = TapDrillDiameter;
                    break;
                case (int)TappedThreadManager.DiameterSource.MINOR:
                    threadSourceDiameter = MinorDiameter;
                    break;
            }
            if (threadSourceDiameter.HasValue)
                return threadSourceDiameter.Value;
            return 0.0;
        }

        public virtual TappedThread copy() {
            // The copy keeps this thread's conversion factor and shares its length parameter
            // object.
            return new TappedThread(this);
        }

        public TappedThread copyTransform(ScaleFactor fromOldToNewScaleFactor, HashMap parameterMap) {

            // Scaling is applied to the copy's conversion factor, so this thread's own factor is
            // unchanged. A magnitude of 10 turns the default .1 into 1.0.
            TappedThread newThread = this.copy();

            if (fromOldToNewScaleFactor != null && fromOldToNewScaleFactor.magnitude != 1.0) {
                newThread.mmToModelUnits *= fromOldToNewScaleFactor.magnitude;
            }

            // Only a parameter-driven length is rescaled; a plain threadLength is copied as is.
            if (newThread.threadLengthParameter != null) {
                IDoubleParameter newParam = newThread.threadLengthParameter;
                // With a map, the copy gets the mapped counterpart of the parameter. Without one,
                // newParam stays the object this thread also holds, so the rescale below changes
                // the length this thread reports as well.
                if (parameterMap != null)
                    newParam = (IDoubleParameter)parameterMap.get(newThread.threadLengthParameter);
                if (fromOldToNewScaleFactor != null && fromOldToNewScaleFactor.magnitude != 1.0) {
                    // Multiplies the parameter's current value, so a length of 5 with magnitude 2
                    // becomes 10. A magnitude of exactly 1.0 skips this step.
                    newParam.Value = newParam.DoubleValue * fromOldToNewScaleFactor.magnitude;
                }
                newThread.threadLengthParameter = newParam;
            }

            return newThread;

        }

        /// <summary>
        /// TappedThreads are equal if their name and threadClass are equal.
        /// </summary>
        /// <param name="that"></param>
        /// <returns></returns>
        public override bool Equals(Object that) {
            // Compares name and class without regard to case, so "m5" with "6h" equals "M5" with
            // "6H". Length, diameters and type code play no part.
            return ((that is TappedThread) &&
                     name.ToUpper().Equals(((TappedThread)that).name.ToUpper()) &&
                     this.threadClass.ToUpper().Equals(((TappedThread)that).threadClass.ToUpper()));
        }

        public virtual double ModelUnitsConversionFactor {
            // Write-only; the value is read back through getMMtoModelUnitsConversionFactor.
            set {
                mmToModelUnits = value;
            }
        }

        public double getMMtoModelUnitsConversionFactor() {
            return mmToModelUnits;
        }

        /// <summary>
        /// The only way to change the major diameter without also rewriting the other dimensions
        /// through updateProperties.
        /// </summary>
        public virtual void majorDiameter(double majorDiameter) {

            majorDiameterInternal = majorDiameter;
        }

        public override string ToString() {
            // The class is appended only when it has non-whitespace text. For example, "1/4-20
            // UNC" with "2B" gives "1/4-20 UNC-2B", and an empty class leaves the name alone.
            if (threadClass != null && threadClass.Trim().Length != 0 && !threadClass.Equals(" ")) {
                return name + "-" + threadClass;
            } else {
                return name;
            }
        }

        public string DisplayName {
            get {
                // An empty display name falls back to Name, so threads built by the shorter
                // constructors show their name.
                if (!displayName.Equals(""))
                    return displayName;
                return this.Name;
            }
        }

        public virtual void debugDump() {
            // base.ToString() here is object's default, which prints the type name; length, size
            // and unit fields are not printed.
            Console.WriteLine(base.ToString());
            Console.WriteLine("   .name = " + name);
            Console.WriteLine("   .threadClass = " + threadClass);
            Console.WriteLine("   .threadType = " + threadType);
            Console.WriteLine("   .mmToModelUnits = " + mmToModelUnits);
            Console.WriteLine("   .tapDrillDiameter = " + tapDrillDiameter);
            Console.WriteLine("   .majorDiameter = " + majorDiameterInternal);
            Console.WriteLine("   .minorDiameter = " + minorDiameter);
            Console.WriteLine("   .pitchDiameter = " + pitchDiameter);
            Console.WriteLine("   .internal = " + internalThread);

        }

        /// <summary>
        /// 9/18/09 Non English units are now preserved fm threads xls file
        /// </summary>
        /// <param name="pitch"></param>
        /// <param name="tapDrillDiameter"></param>
        /// <param name="majorDiameter"></param>
        /// <param name="minorDiameter"></param>
        /// <param name="pitchDiameter"></param>
        /// <param name="threadType"></param>
        /// <param name="threadClass"></param>
        public virtual void updateProperties(double pitch,
                            double tapDrillDiameter,
                            double majorDiameter,
                            double minorDiameter,
                            double pitchDiameter,
                            int threadType,
                            String threadClass) {
            // Replaces the table-derived dimensions, type code and class; name, internal flag,
            // length, display name, size, series unit and definition type are kept.
            this.pitch = pitch;
            this.tapDrillDiameter = tapDrillDiameter;
            this.majorDiameterInternal = majorDiameter;
            this.minorDiameter = minorDiameter;
            this.pitchDiameter = pitchDiameter;
            this.threadType = threadType;
            this.threadClass = threadClass;
        }

        public virtual void updateProperties(double pitch,
                                        double tapDrillDiameter,
                                        double majorDiameter,
                                        double minorDiameter,
                                        double pitchDiameter,
                                        int threadType,
                                        String threadClass,
                                        String threadDisplayName,
                                        double size,
                                      string threadDefinitionType) {
            // As the shorter overload, but it also replaces display name and size and re-derives
            // the definition type.
            this.pitch = pitch;
            this.tapDrillDiameter = tapDrillDiameter;
            this.majorDiameterInternal = majorDiameter;
            this.minorDiameter = minorDiameter;
            this.pitchDiameter = pitchDiameter;
            this.threadType = threadType;
            this.threadClass = threadClass;
            this.displayName = threadDisplayName;
            this.size = size;
            // Runs after threadType is updated, so the English fallback uses the new type code
            // with the unchanged series unit.
            this.threadDefinitionType = GetThreadDefinitionType(threadDefinitionType);
        }

        public virtual double getPitchInThreadsPerInch() {
            double value = 0.0;
            // Converts Pitch to threads per inch according to what the stored value means.
            switch (threadDefinitionType) {
                // Pitch already holds threads per inch, so it is returned unchanged.
                case TappedThreadDefinitionType.TPI:
                    value = Pitch;
                    break;
                case TappedThreadDefinitionType.Pitch:
                    // Here Pitch is a distance per thread: inches for English threads and
                    // millimetres otherwise. A metric 1.25 gives 25.4 / 1.25 = 20.32, and an
                    // English 0.05 gives 20. A zero Pitch yields infinity, since this is double
                    // division.
                    if (English)
                        value = 1.0 / Pitch;
                    else
                        value = 25.4 / Pitch;
                    break;
                // Any other definition value treats Pitch as threads per inch.
                default:
                    value = Pitch;
                    break;
            }
            return value;
        }

        public virtual double getPitchInInches() {
            double value = 0.0;
            // The inverse view: the distance one thread advances, in inches.
            switch (threadDefinitionType) {
                // A TPI of 20 gives 1 / 20 = 0.05 inch.
                case TappedThreadDefinitionType.TPI:
                    value = 1.0 / Pitch;
                    break;
                case TappedThreadDefinitionType.Pitch:
                    // A metric pitch of 1.25 mm gives 1.25 / 25.4 ≈ 0.0492 inch; an English
                    // distance is already in inches.
                    if (English)
                        value = Pitch;
                    else
                        value = Pitch / 25.4;
                    break;
                default:
                    value = 1.0 / Pitch;
                    break;
            }

            return value;
        }


        /// <summary>
        /// Converts from the units we get out of the CIO Xml File to model units
        /// </summary>
        /// <returns></returns>
        private double getModelUnitsConversionFactor() {
            // if English, then convert from inches back to mm
            if (English) {
                // English values are in inches, so they are turned into millimetres before the
                // mm-to-model multiplier. With the default .1, the factor is 2.54.
                return 25.4 * mmToModelUnits;
            } else {
                return mmToModelUnits;
            }
        }



        public override int GetHashCode() {
            // Uppercases both parts, as Equals does, so threads that are equal regardless of case
            // hash alike. A null part adds 0, and unchecked lets the multiply by 31 wrap instead
            // of throwing.
            return unchecked((name == null ? 0 : name.ToUpper().GetHashCode()) * 31 + (threadClass == null ? 0 : threadClass.ToUpper().GetHashCode()));
        }

        private TappedThreadDefinitionType GetThreadDefinitionType(string definitionType) {
            // Null is treated as empty, so it takes the default path below.
            if (definitionType == null)
                definitionType = "";
            // Matching ignores case: "TPI" and "Pitch" are both recognised.
            switch (definitionType.ToLower()) {
                case "tpi":
                    return TappedThreadDefinitionType.TPI;
                case "pitch":
                    return TappedThreadDefinitionType.Pitch;
                default:
                    // Unrecognised or empty strings fall back on the unit system: English gives
                    // TPI, and metric gives Pitch, meaning a millimetre distance.
                    if (English)
                        return TappedThreadDefinitionType.TPI;
                    else
                        return TappedThreadDefinitionType.Pitch;
            }
        }
    }
}
