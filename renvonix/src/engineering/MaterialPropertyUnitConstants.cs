/*
 * Holds material-property identifiers, unit labels and conversion factors for four unit systems,
 * plus localized display labels that initializeResource fills in. Each property has an invariant
 * key, a localized display name, and one unit string and one factor per unit system. All factors
 * in the SI-MPa set are 1, so that set matches the reference units. Each other factor is the
 * number of its listed unit that make one reference unit; for example, 1 MPa is 145.038 psi. The
 * static display fields keep their initial values until initializeResource is called, so it must
 * run before they are shown.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
    public class MaterialPropertyUnitConstants
    {
        /// <summary>
        /// Localized names of the four unit systems, set by initializeResource from resource keys
        /// that differ from the invariant keys below.
        /// </summary>
        public static string SI_KPaUnits = "";
        public static string EnglishUnits = "";
        public static string MetricUnits = "";
        public static string SI_MPaUnits = "";

        /// <summary>
        /// Invariant names of the unit systems, independent of the user's language.
        /// </summary>
        public const string SI_KPaUnits_Key = "SI - N/m^2 (KPa)";
        public const string EnglishUnits_Key = "English (IPS)";
        public const string MetricUnits_Key = "Metric (MKS)";
        public const string SI_MPaUnits_Key = "SI - N/mm^2 (MPa)";

        /// <summary>
        /// Localized property and group labels, each paired with an invariant constant of the same
        /// name without the DISPLAY_ prefix.
        /// </summary>
        public static string DISPLAY_DENSITY_PROPERTY = "";
        public static string DISPLAY_HARDNESS_BRINELL_PROPERTY = "";
        public static string DISPLAY_TENSILE_STRENGTH_ULTIMATE_PROPERTY = "";
        public static string DISPLAY_TENSILE_STRENGTH_YEILD_PROPERTY = "";
        public static string DISPLAY_MODULUS_OF_ELASTICITY_PROPERTY = "";
        public static string DISPLAY_POISSONS_PROPERTY = "";
        public static string DISPLAY_SHEARMODULUS_PROPERTY = "";
        public static string DISPLAY_SHEARSTRENGTH_PROPERTY = "";
        public static string DISPLAY_RESISTIVITY_PROPERTY = "";
        public static string DISPLAY_CTE_PROPERTY = "";
        public static string DISPLAY_SPECIFICHEAT_PROPERTY = "";
        public static string DISPLAY_THERMALCONDUCTIVITY_PROPERTY = "";
        public static string DISPLAY_PROPERTY_GROUP_PHYSICAL = "";
        public static string DISPLAY_PROPERTY_GROUP_ELECTRICAL = "";
        public static string DISPLAY_PROPERTY_GROUP_THERMAL = "";

        // Whenever a new property is added, new unique string constants need to be added
        // for the property as well as for the units in various unit systems and the conversion
        // factors to convert from the alernative units to the base/reference units
        public const string DENSITY_PROPERTY = "Density";
        public const string HARDNESS_BRINELL_PROPERTY = "Hardness-Brinell";
        public const string TENSILE_STRENGTH_ULTIMATE_PROPERTY = "Tensile-Strength-Ultimate";
        public const string TENSILE_STRENGTH_YEILD_PROPERTY = "Tensile-Strength-Yield";
        public const string MODULUS_OF_ELASTICITY_PROPERTY = "Modulus-of-Elasticity";
        public const string POISSONS_PROPERTY = "Poissons";
        public const string SHEARMODULUS_PROPERTY = "ShearModulus";
        public const string SHEARSTRENGTH_PROPERTY = "ShearStrength";
        public const string RESISTIVITY_PROPERTY = "Resistivity";
        public const string CTE_PROPERTY = "CTE";
        public const string SPECIFICHEAT_PROPERTY = "SpecificHeat";
        public const string THERMALCONDUCTIVITY_PROPERTY = "ThermalConductivity";
        /// <summary>
        /// Invariant names of the groups that properties are sorted into.
        /// </summary>
        public const string PROPERTY_GROUP_PHYSICAL = "Physical";
        public const string PROPERTY_GROUP_ELECTRICAL = "Electrical";
        public const string PROPERTY_GROUP_THERMAL = "Thermal";

        /// <summary>
        /// Invariant key names for materials and for their unit system.
        /// </summary>
        public const string MATERIAL_KEY = "Materials";
        public const string MATERIAL_UNITS_KEY = "Materials Unit System";

        /// <summary>
        /// Units in the SI kPa system, which differ from the SI MPa system only in giving stresses
        /// in kPa.
        /// </summary>
        public const string DENSITY_PROPERTY_UNIT_SI_KPA = "kg/m^3";
        public const string HARDNESS_BRINELL_PROPERTY_UNIT_SI_KPA = "";
        public const string TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_SI_KPA = "kPa";
        public const string TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_SI_KPA = "kPa";
        public const string MODULUS_OF_ELASTICITY_PROPERTY_UNIT_SI_KPA = "kPa";
        public const string POISSONS_PROPERTY_UNIT_SI_KPA = "";
        public const string SHEARMODULUS_PROPERTY_UNIT_SI_KPA = "kPa";
        public const string SHEARSTRENGTH_PROPERTY_UNIT_SI_KPA = "kPa";
        public const string RESISTIVITY_PROPERTY_UNIT_SI_KPA = "ohm-m";
        public const string CTE_PROPERTY_UNIT_SI_KPA = "µm/m-°C";
        public const string SPECIFICHEAT_PROPERTY_UNIT_SI_KPA = "J/g-°C";
        public const string THERMALCONDUCTIVITY_PROPERTY_UNIT_SI_KPA = "W/m-K";


        /// <summary>
        /// Stress factors are 1000 because 1 MPa is 1000 kPa; density and the non-stress properties
        /// share the reference unit and keep 1.
        /// </summary>
        public const double DENSITY_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double HARDNESS_BRINELL_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1000;
        public const double TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1000;
        public const double MODULUS_OF_ELASTICITY_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1000;
        public const double POISSONS_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double SHEARMODULUS_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1000;
        public const double SHEARSTRENGTH_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1000;
        public const double RESISTIVITY_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double CTE_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double SPECIFICHEAT_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;
        public const double THERMALCONDUCTIVITY_PROPERTY_UNIT_SI_KPA_CONV_FACTOR = 1;

        /// <summary>
        /// Units in the English system; modulus and shear properties use ksi while tensile
        /// strengths use psi.
        /// </summary>
        public const string DENSITY_PROPERTY_UNIT_ENGLISH = "lb/in^3";
        public const string HARDNESS_BRINELL_PROPERTY_UNIT_ENGLISH = "";
        public const string TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_ENGLISH = "psi";
        public const string TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_ENGLISH = "psi";
        public const string MODULUS_OF_ELASTICITY_PROPERTY_UNIT_ENGLISH = "ksi";
        public const string POISSONS_PROPERTY_UNIT_ENGLISH = "";
        public const string SHEARMODULUS_PROPERTY_UNIT_ENGLISH = "ksi";
        public const string SHEARSTRENGTH_PROPERTY_UNIT_ENGLISH = "ksi";
        public const string RESISTIVITY_PROPERTY_UNIT_ENGLISH = "ohm-cm";
        public const string CTE_PROPERTY_UNIT_ENGLISH = "µin/in-°F";
        public const string SPECIFICHEAT_PROPERTY_UNIT_ENGLISH = "BTU/lb-°F";
        public const string THERMALCONDUCTIVITY_PROPERTY_UNIT_ENGLISH = "BTU-in/hr-ft²-°F";

        /// <summary>
        /// 1 kg/m^3 is about 36.1272E-6 lb/in^3, which gives the density factor.
        /// </summary>
        public const double DENSITY_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 36.1272E-6;
        public const double HARDNESS_BRINELL_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 1;
        /// <summary>
        /// 1 MPa is 145.038 psi, so a 250 MPa tensile strength becomes about 36260 psi.
        /// </summary>
        public const double TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 145.038;
        public const double TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 145.038;
        /// <summary>
        /// In ksi the factor is a thousandth of the psi factor: 200000 MPa times 0.145038 gives
        /// about 29008 ksi.
        /// </summary>
        public const double MODULUS_OF_ELASTICITY_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 0.145038;
        public const double POISSONS_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 1;
        public const double SHEARMODULUS_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 0.145038;
        public const double SHEARSTRENGTH_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 0.145038;
        /// <summary>
        /// 1 ohm-m is 100 ohm-cm.
        /// </summary>
        public const double RESISTIVITY_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 100;
        /// <summary>
        /// A Fahrenheit degree is 5/9 of a Celsius degree, so an expansion of 10 per °C becomes
        /// about 5.56 per °F.
        /// </summary>
        public const double CTE_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 0.5555556;
        /// <summary>
        /// 1 J/g-°C is about 0.239 BTU/lb-°F.
        /// </summary>
        public const double SPECIFICHEAT_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 0.239006;
        /// <summary>
        /// 1 W/m-K is about 6.94 BTU-in/hr-ft²-°F; 50 W/m-K becomes about 347.
        /// </summary>
        public const double THERMALCONDUCTIVITY_PROPERTY_UNIT_ENGLISH_CONV_FACTOR = 6.94;

        /// <summary>
        /// Units in the metric system, which gives stresses in MPa and moduli and shear properties
        /// in GPa.
        /// </summary>
        public const string DENSITY_PROPERTY_UNIT_METRIC = "kg/m^3";
        public const string HARDNESS_BRINELL_PROPERTY_UNIT_METRIC = "";
        public const string TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_METRIC = "MPa";
        public const string TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_METRIC = "MPa";
        public const string MODULUS_OF_ELASTICITY_PROPERTY_UNIT_METRIC = "GPa";
        public const string POISSONS_PROPERTY_UNIT_METRIC = "";
        public const string SHEARMODULUS_PROPERTY_UNIT_METRIC = "GPa";
        public const string SHEARSTRENGTH_PROPERTY_UNIT_METRIC = "GPa";
        public const string RESISTIVITY_PROPERTY_UNIT_METRIC = "ohm-m";
        public const string CTE_PROPERTY_UNIT_METRIC = "µm/m-°C";
        public const string SPECIFICHEAT_PROPERTY_UNIT_METRIC = "J/g-°C";
        public const string THERMALCONDUCTIVITY_PROPERTY_UNIT_METRIC = "W/m-K";

        /// <summary>
        /// Factors of 1 mark units identical to the reference units; only the GPa entries differ.
        /// </summary>
        public const double DENSITY_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double HARDNESS_BRINELL_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        /// <summary>
        /// 1 MPa is 0.001 GPa, so 200000 MPa becomes 200 GPa.
        /// </summary>
        public const double MODULUS_OF_ELASTICITY_PROPERTY_UNIT_METRIC_CONV_FACTOR = 0.001;
        public const double POISSONS_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double SHEARMODULUS_PROPERTY_UNIT_METRIC_CONV_FACTOR = 0.001;
        public const double SHEARSTRENGTH_PROPERTY_UNIT_METRIC_CONV_FACTOR = 0.001;
        public const double RESISTIVITY_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double CTE_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double SPECIFICHEAT_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;
        public const double THERMALCONDUCTIVITY_PROPERTY_UNIT_METRIC_CONV_FACTOR = 1;

        /// <summary>
        /// Units in the SI MPa system; its factors below are all 1, so it defines the reference
        /// units used by the other systems.
        /// </summary>
        public const string DENSITY_PROPERTY_UNIT_SI_MPA = "kg/m^3";
        public const string HARDNESS_BRINELL_PROPERTY_UNIT_SI_MPA = "";
        public const string TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_SI_MPA = "MPa";
        public const string TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_SI_MPA = "MPa";
        public const string MODULUS_OF_ELASTICITY_PROPERTY_UNIT_SI_MPA = "MPa";
        public const string POISSONS_PROPERTY_UNIT_SI_MPA = "";
        public const string SHEARMODULUS_PROPERTY_UNIT_SI_MPA = "MPa";
        public const string SHEARSTRENGTH_PROPERTY_UNIT_SI_MPA = "MPa";
        public const string RESISTIVITY_PROPERTY_UNIT_SI_MPA = "ohm-m";
        public const string CTE_PROPERTY_UNIT_SI_MPA = "µm/m-°C";
        public const string SPECIFICHEAT_PROPERTY_UNIT_SI_MPA = "J/g-°C";
        public const string THERMALCONDUCTIVITY_PROPERTY_UNIT_SI_MPA = "W/m-K";

        public const double DENSITY_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double HARDNESS_BRINELL_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double TENSILE_STRENGTH_ULTIMATE_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double TENSILE_STRENGTH_YEILD_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double MODULUS_OF_ELASTICITY_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double POISSONS_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double SHEARMODULUS_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double SHEARSTRENGTH_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double RESISTIVITY_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double CTE_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double SPECIFICHEAT_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;
        public const double THERMALCONDUCTIVITY_PROPERTY_UNIT_SI_MPA_CONV_FACTOR = 1;

        /// <summary>
        /// Reassigns each localized field from LString on every call. The unit-system labels use
        /// the resource keys SI_KPA_UNITS, ENGLISH_UNITS, METRIC_UNITS and SI_MPA_UNITS; the other
        /// fields use keys spelled like the field names.
        /// </summary>
        public static void initializeResource()
        {
            SI_KPaUnits = LString.getLocalizedString("SI_KPA_UNITS");
            EnglishUnits = LString.getLocalizedString("ENGLISH_UNITS");
            MetricUnits = LString.getLocalizedString("METRIC_UNITS");
            SI_MPaUnits = LString.getLocalizedString("SI_MPA_UNITS");

            DISPLAY_DENSITY_PROPERTY = LString.getLocalizedString("DISPLAY_DENSITY_PROPERTY");
            DISPLAY_HARDNESS_BRINELL_PROPERTY = LString.getLocalizedString("DISPLAY_HARDNESS_BRINELL_PROPERTY");
            DISPLAY_TENSILE_STRENGTH_ULTIMATE_PROPERTY = LString.getLocalizedString("DISPLAY_TENSILE_STRENGTH_ULTIMATE_PROPERTY");
            DISPLAY_TENSILE_STRENGTH_YEILD_PROPERTY = LString.getLocalizedString("DISPLAY_TENSILE_STRENGTH_YEILD_PROPERTY");
            DISPLAY_MODULUS_OF_ELASTICITY_PROPERTY = LString.getLocalizedString("DISPLAY_MODULUS_OF_ELASTICITY_PROPERTY");
            DISPLAY_POISSONS_PROPERTY = LString.getLocalizedString("DISPLAY_POISSONS_PROPERTY");
            DISPLAY_SHEARMODULUS_PROPERTY = LString.getLocalizedString("DISPLAY_SHEARMODULUS_PROPERTY");
            DISPLAY_SHEARSTRENGTH_PROPERTY = LString.getLocalizedString("DISPLAY_SHEARSTRENGTH_PROPERTY");
            DISPLAY_RESISTIVITY_PROPERTY = LString.getLocalizedString("DISPLAY_RESISTIVITY_PROPERTY");
            DISPLAY_CTE_PROPERTY = LString.getLocalizedString("DISPLAY_CTE_PROPERTY");
            DISPLAY_SPECIFICHEAT_PROPERTY = LString.getLocalizedString("DISPLAY_SPECIFICHEAT_PROPERTY");
            DISPLAY_THERMALCONDUCTIVITY_PROPERTY = LString.getLocalizedString("DISPLAY_THERMALCONDUCTIVITY_PROPERTY");
            DISPLAY_PROPERTY_GROUP_PHYSICAL = LString.getLocalizedString("DISPLAY_PROPERTY_GROUP_PHYSICAL");
            DISPLAY_PROPERTY_GROUP_ELECTRICAL = LString.getLocalizedString("DISPLAY_PROPERTY_GROUP_ELECTRICAL");
            DISPLAY_PROPERTY_GROUP_THERMAL = LString.getLocalizedString("DISPLAY_PROPERTY_GROUP_THERMAL");
        }

    }
}
