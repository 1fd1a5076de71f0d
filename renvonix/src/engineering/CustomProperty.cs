/*
 * Holds a named property's unit definitions, one UnitsInfo per unit system, in a map keyed by
 * MaterialPropertyDefinition.Singleton.getMapKeyForSystemUnit. addUnitForSystem fills the map.
 * getUnitInfo and getUnitConversionFactor read it back using the same key, so a unit must be added
 * for a system before lookups for that system return anything but the defaults.
 */
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class CustomProperty
    {

        private string propertyName;
        private string propertyDescription;
        private string propertyGroupName;
        /// <summary>
        /// Maps each unit-system key string to the UnitsInfo built for that system.
        /// </summary>
        private HashMap unitsInfoMap = new HashMap();

        public CustomProperty(string propertyName, string propertyDescription, string propertyGroupName)
        {
            this.propertyName = propertyName;
            this.propertyDescription = propertyDescription;
            this.propertyGroupName = propertyGroupName;
        }

        public void addUnitForSystem(RenvonixLibrarySystemUnits unitSystem, string unitString, double conversionFactor)
        {
            string unitSystemKey = MaterialPropertyDefinition.Singleton.getMapKeyForSystemUnit(unitSystem);
            UnitsInfo units = new UnitsInfo(propertyName, unitString, conversionFactor);
            unitsInfoMap.put(unitSystemKey, units);
        }
        public UnitsInfo getUnitInfo(RenvonixLibrarySystemUnits unitSystem)
        {
            string unitSystemKey = MaterialPropertyDefinition.Singleton.getMapKeyForSystemUnit(unitSystem);
            object unitInfo = unitsInfoMap.get(unitSystemKey);
            UnitsInfo result = null;
            if (unitInfo != null)
            {
                result = (UnitsInfo)unitInfo;
            }
            return result;
        }

        /// <summary>
        /// Falls back to a factor of 1 when no unit was added for the system, so a caller
        /// multiplying by it leaves the value unchanged.
        /// </summary>
        public double getUnitConversionFactor(RenvonixLibrarySystemUnits unitSystem)
        {
            string unitSystemKey = MaterialPropertyDefinition.Singleton.getMapKeyForSystemUnit(unitSystem);
            object unitInfo = getUnitInfo(unitSystem);
            double unitConvFactor = 1;
            if (unitInfo != null)
            {
                unitConvFactor = ((UnitsInfo)unitInfo).UnitConversionFactor;
            }
            return unitConvFactor;
        }

        /// <summary>
        /// Returns 0 here; a subclass that overrides it supplies the real conversion.
        /// </summary>
        virtual 
        public double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
        {

            return 0;
        }
    }
}
