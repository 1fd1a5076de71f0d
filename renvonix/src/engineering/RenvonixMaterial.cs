/*
 * Gives typed access to a material item's stored values: the Properties folder and its Physical,
 * Electrical and Thermal subfolders, text fields such as Description and Density, and the
 * comma-joined hatch pattern list. The numeric readers parse the stored strings and fall back to
 * IrmConstants.DOUBLE_IRM_VALUE when a value is missing, blank or unparsable. Callers therefore
 * test for that value instead of catching errors.
 */
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    public class RenvonixMaterial : RenvonixLibraryItem
    {
        public RenvonixMaterial(RenvonixLibraryItemDefinition libraryItemDefinition) : base(libraryItemDefinition)
        {

        }

        /// <summary>
        /// Expects the item to have a Properties folder; the group accessors below cast its
        /// Physical, Electrical and Thermal entries.
        /// </summary>
        public RenvonixLibraryFolder Properties
        {
            get { return (RenvonixLibraryFolder)getItemValue("Properties"); }
        }
        public RenvonixLibraryFolder PhysicalProperties { get { return (RenvonixLibraryFolder)Properties.getValue("Physical"); } }
        public RenvonixLibraryFolder ElectricalProperties { get { return (RenvonixLibraryFolder)Properties.getValue("Electrical"); } }
        public RenvonixLibraryFolder ThermalProperties { get { return (RenvonixLibraryFolder)Properties.getValue("Thermal"); } }

        public string Description
        {
            get
            {
                string description = "";
                var value = getItemValue("Description");
                return value == null ? description : (string)value;
            }
        }

        public string Source
        {
            get
            {
                string source = "";
                var value = getItemValue("Source");
                return value == null ? source : (string)value; ;
            }
        }

        /// <summary>
        /// Setting null or an empty string is ignored, keeping the stored density; the getter
        /// returns whatever string is stored, including blank placeholders.
        /// </summary>
        public string Density
        {
            set
            {
                var densityValue = value;
                if (densityValue != null && !densityValue.Equals(""))
                {
                    PhysicalProperties.setValue("Density", densityValue);
                }
            }

            get { return (string)PhysicalProperties.getValue("Density"); }
        }

        public double DensityInDouble
        {
            get {
                string densityAsDouble = this.Density;
                double density = IrmConstants.DOUBLE_IRM_VALUE;
#pragma warning disable CS0168 // The variable 'ex' is declared but never used
                try
                {
                    if (!string.IsNullOrWhiteSpace(densityAsDouble))
                    {
                        // tryParseDouble writes its out value even on failure, so it parses into a
                        // separate variable and the fallback set above is kept.
                        double parsedDensity;
                        if (StringUtil.tryParseDouble(densityAsDouble, out parsedDensity))
                            return parsedDensity;
                    }
                }
                catch (System.Exception ex)
                { 
                
                }
#pragma warning restore CS0168 // The variable 'ex' is declared but never used
                // Reached when the density is missing or blank, fails to parse, or parsing threw,
                // so every fallback is logged before the IRM value is returned.
                ApplicationContext.log(
                    "Failed to convert density " + densityAsDouble + " to numeric value"
                    );
                return density;
            }
        }

        /// <summary>
        /// Finds the key's group with getMaterialProperyGroup, then parses that group's stored
        /// string; for example "Density" reads Physical and "CTE" reads Thermal. An unknown key, a
        /// missing value, an empty string, a failed parse or an exception all give the IRM value.
        /// </summary>
        public double getMaterialPropertyValue(string materialPropertyKey)
        {
            var materialProperyGroup = getMaterialProperyGroup(materialPropertyKey);
            double DBL_IRM_Value = IrmConstants.DOUBLE_IRM_VALUE;
            if (materialProperyGroup == null)
                return DBL_IRM_Value;
            var key = materialProperyGroup.getValue(materialPropertyKey);
            if (key != null)
            {
                string valueToSet = (string)key;
                try
                {
                    // Only the exact empty string is skipped here; a " " placeholder reaches
                    // tryParseDouble, and its result decides the outcome.
                    if (!valueToSet.Equals(string.Empty))
                    {
                        double valueInSysUnits = DBL_IRM_Value;
                        if (StringUtil.tryParseDouble(valueToSet, out valueInSysUnits))
                            return valueInSysUnits;
                    } 
                }
                catch
                {
                    return DBL_IRM_Value;
                }
            }
            return DBL_IRM_Value;
        }


        /// <summary>
        /// Maps each known property key to the folder where migration and the default definition
        /// store it; any other key has no group and gets null.
        /// </summary>
        private RenvonixLibraryFolder getMaterialProperyGroup(string materialPropertyKey)
        {
            switch (materialPropertyKey)
            {
                case "Density":
                case "Hardness-Brinell":
                case "Tensile-Strength-Ultimate":
                case "Tensile-Strength-Yield":
                case "Modulus-of-Elasticity":
                case "Poissons":
                case "ShearModulus":
                case "ShearStrength":
                    return PhysicalProperties;
                case "Resistivity":
                    return ElectricalProperties;
                case "CTE":
                case "SpecificHeat":
                case "ThermalConductivity":
                    return ThermalProperties;
                default:
                    return null; 
            }
        }

        /// <summary>
        /// The migration code in LibraryXMLDataParser writes no MassUnit or DistanceUnit keys, so
        /// materials it creates return empty strings here.
        /// </summary>
        public string MassUnit
        {
            get {
              var value = PhysicalProperties.getValue("MassUnit");
              return value == null ? string.Empty : (string)value;
            }
        }

        public string DistanceUnit
        {
            get {
                var unit = (string)PhysicalProperties.getValue("DistanceUnit");
                return unit == null ? string.Empty : unit; ;
            }
        }
        
        public string Patterns
        {
            get 
            {
                var hatchPatterns = (string)getItemValue("Patterns");
                return hatchPatterns == null ? string.Empty : hatchPatterns;
            }
        }

        //Parse each hatch pattern id and add to the output
        public Sequence HatchPatternIDs
        {
            get
            {
                // Splitting an empty Patterns string yields one empty element, so a material with
                // no patterns still returns a one-entry sequence holding "".
                string[] matMeshIDs = this.Patterns.Split(',');
                Sequence hatchPatternIDs = new Array();

                foreach (string hatchPatternId in matMeshIDs)
                {
                    hatchPatternIDs.add(hatchPatternId);
                }
                return hatchPatternIDs;
            }
        }

        /// <summary>
        /// Clones the underlying definition, with new IDs by default, and wraps the clone in a new
        /// material.
        /// </summary>
        public override RenvonixLibraryItem Clone(bool generateUniqueIds = true)
        {   
            return new RenvonixMaterial(this.getLibraryItemData().Clone(generateUniqueIds) as RenvonixLibraryItemDefinition);
        }
    }
}
