/*
 * Carries a property's localized name, unit label and conversion factor, which are set once in the
 * constructor and exposed through read-only getters.
 */
namespace com.renvonix.engineering
{
	public class UnitsInfo
	{
		private string localizedPropertName;
		private string unitString;
		private double unitConversionFactor;
        /// <summary>
        /// No argument is checked, so null strings and a zero factor are stored as given.
        /// </summary>
        public UnitsInfo(string localizedPropertName, string unitString, double unitConversionFactor)
		{
            this.localizedPropertName = localizedPropertName;
            this.unitString = unitString;
            this.unitConversionFactor = unitConversionFactor;
		}

        public string LocalizedPropertName
		{
            get { return localizedPropertName; }
		}

        public string UnitString
		{
            get { return unitString; }
		}

        public double UnitConversionFactor
		{
            get { return unitConversionFactor; }
		}
	}
}
