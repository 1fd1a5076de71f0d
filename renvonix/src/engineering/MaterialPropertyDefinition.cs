/*
 * Keeps a static registry of twelve material properties and converts values of those properties
 * between four library unit systems. Each property holds one unit label and one conversion factor
 * per system. The first read of Singleton creates the instance and fills the registry through
 * registerProperty, and the lookup methods all read that shared map. getPropertyValue finds a
 * property by key, localizes the input text, lets the property convert it, and formats the result
 * as a string. The other public methods translate between unit-system enum values, unit strings,
 * unit-map key strings and material grid row indices.
 */
using System;
using com.renvonix.parametrics;

namespace com.renvonix.engineering
{
	public class MaterialPropertyDefinition : com.renvonix.utils.IAutoSingleton
	{
		/// <summary>
		/// Shared by every instance and filled only by registerProperty. Keys are the plain names
		/// such as "Density", and values are the nested CustomProperty subclasses. selfDestruct
		/// does not clear it.
		/// </summary>
		static com.objectspace.jgl.HashMap propertyMap = new com.objectspace.jgl.HashMap();


		#region Singleton setup

		/// <summary>
		/// Stays null until initializeClass runs. ClassInitialized reports only whether this is
		/// non-null.
		/// </summary>
		static MaterialPropertyDefinition singleton;

		/// <summary>
		/// Clears the instance reference without taking the type lock. The next Singleton read
		/// builds a new instance and runs registerProperty again against the same static map, which
		/// still holds the earlier entries.
		/// </summary>
		public void selfDestruct()
		{
			if (singleton != null) singleton = null;
		}

		/// <summary>
		/// Builds an instance without registering anything. Instance methods called on it read the
		/// static map, which is empty until initializeClass has run.
		/// </summary>
		public MaterialPropertyDefinition() {}

		public static MaterialPropertyDefinition Singleton
		{
			get
			{
				// Locks on the same type object as initializeClass and ClassInitialized. Monitor
				// locks are re-entrant, so the nested locks taken on this thread do not block,
				// while other threads wait here until registration finishes.
				lock (typeof(MaterialPropertyDefinition))
				{
					initializeClass();
					return singleton;
				}
			}
		}

		static void initializeClass()
		{
			lock (typeof(MaterialPropertyDefinition))
			{
				// Registration runs once for each change of singleton from null to non-null.
				if (false == ClassInitialized)
				{
					// The instance is assigned before registerProperty runs, so ClassInitialized
					// already reports true while the map is still being filled. Only code that
					// holds the lock sees that partial state.
					singleton = new MaterialPropertyDefinition();
					registerProperty();
				}
			}
		}

		public static bool ClassInitialized
		{
			get
			{
				lock (typeof(MaterialPropertyDefinition))
				{
					return (singleton != null);
				}
			}
		}


		#endregion


		static void registerProperty()
		{
			// Called before any DISPLAY_ constant below is read.
			MaterialPropertyUnitConstants.initializeResource();

			//Physical
			DensityProperty p = new DensityProperty(MaterialPropertyUnitConstants.DISPLAY_DENSITY_PROPERTY, "Desc");
			// Every property gets one entry for each of the four systems. getValueForUnit divides
			// by the input system's factor and multiplies by the output system's factor. For
			// example, 7850 kg/m^3 in Metric (factor 1) shown in English becomes 7850 / 1 ×
			// 0.0000361272 = 0.28359852 lb/in^3.
			p.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kg/m^3", 1);
			p.addUnitForSystem(RenvonixLibrarySystemUnits.English, "lb/in^3", 0.0000361272);
			p.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "kg/m^3", 1);
			p.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "kg/m^3", 1);
			// These key strings must match the names returned by propertyNameRowIndexMap and the
			// names callers pass to getPropertyValue and getPropertyUnitInfo.
			propertyMap.put("Density", p);

			HardnessProperty h = new HardnessProperty(MaterialPropertyUnitConstants.DISPLAY_HARDNESS_BRINELL_PROPERTY, "Desc");
			// Unitless, with a factor of 1 in every system, so a Brinell value passes through
			// unchanged.
			h.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "", 1);
			h.addUnitForSystem(RenvonixLibrarySystemUnits.English, "", 1);
			h.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "", 1);
			h.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "", 1);
			propertyMap.put("Hardness-Brinell", h);

			TensileStrengthUltimateProperty tu = new TensileStrengthUltimateProperty(MaterialPropertyUnitConstants.DISPLAY_TENSILE_STRENGTH_ULTIMATE_PROPERTY, "Desc");
			// Metric and SI_MPa share MPa with factor 1. For example, "5000" entered as SI_KPa
			// becomes 5000 / 1000 × 1 = 5 MPa, and 5 MPa shown in English is 5 × 145.038 = 725.19
			// psi.
			tu.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kPa", 1000);
			tu.addUnitForSystem(RenvonixLibrarySystemUnits.English, "psi", 145.038);
			tu.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "MPa", 1);
			tu.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "MPa", 1);
			propertyMap.put("Tensile-Strength-Ultimate", tu);

			TensileStrengthYieldProperty ty = new TensileStrengthYieldProperty(MaterialPropertyUnitConstants.DISPLAY_TENSILE_STRENGTH_YEILD_PROPERTY, "Desc");
			// Uses the same labels and factors as the ultimate tensile strength entries above.
			ty.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kPa", 1000);
			ty.addUnitForSystem(RenvonixLibrarySystemUnits.English, "psi", 145.038);
			ty.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "MPa", 1);
			ty.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "MPa", 1);
			propertyMap.put("Tensile-Strength-Yield", ty);

			ModulusOfElasticityProperty me = new ModulusOfElasticityProperty(MaterialPropertyUnitConstants.DISPLAY_MODULUS_OF_ELASTICITY_PROPERTY, "Desc");
			me.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kPa", 1000);
			// Unlike tensile strength, Metric here is GPa with factor 0.001. For example, 200000
			// MPa becomes 200 GPa in Metric and 200000 × 0.145038 = 29007.6 ksi in English.
			me.addUnitForSystem(RenvonixLibrarySystemUnits.English, "ksi", 0.145038);
			me.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "GPa", 0.001);
			me.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "MPa", 1);
			propertyMap.put("Modulus-of-Elasticity", me);

			PoissonsProperty ppr = new PoissonsProperty(MaterialPropertyUnitConstants.DISPLAY_POISSONS_PROPERTY, "Desc");
			// Unitless, with every factor 1.
			ppr.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "", 1);
			ppr.addUnitForSystem(RenvonixLibrarySystemUnits.English, "", 1);
			ppr.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "", 1);
			ppr.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "", 1);
			propertyMap.put("Poissons", ppr);

			ShearModulusProperty smp = new ShearModulusProperty(MaterialPropertyUnitConstants.DISPLAY_SHEARMODULUS_PROPERTY, "Desc");
			// Uses the same labels and factors as modulus of elasticity.
			smp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kPa", 1000);
			smp.addUnitForSystem(RenvonixLibrarySystemUnits.English, "ksi", 0.145038);
			smp.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "GPa", 0.001);
			smp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "MPa", 1);
			propertyMap.put("ShearModulus", smp);

			ShearStrengthProperty shsp = new ShearStrengthProperty(MaterialPropertyUnitConstants.DISPLAY_SHEARSTRENGTH_PROPERTY, "Desc");
			// Metric uses GPa here, while the two tensile strength properties use MPa for Metric.
			shsp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "kPa", 1000);
			shsp.addUnitForSystem(RenvonixLibrarySystemUnits.English, "ksi", 0.145038);
			shsp.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "GPa", 0.001);
			shsp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "MPa", 1);
			propertyMap.put("ShearStrength", shsp);

			//Electrical
			ResistivityProperty r = new ResistivityProperty(MaterialPropertyUnitConstants.DISPLAY_RESISTIVITY_PROPERTY, "Desc");
			// ohm-m is the factor-1 unit. For example, 1.7e-8 ohm-m in English becomes 1.7e-8 ×
			// 100 = 1.7e-6 ohm-cm.
			r.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "ohm-m", 1);
			r.addUnitForSystem(RenvonixLibrarySystemUnits.English, "ohm-cm", 100);
			r.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "ohm-m", 1);
			r.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "ohm-m", 1);
			propertyMap.put("Resistivity", r);

			//Thermal
			CTEProperty cte = new CTEProperty(MaterialPropertyUnitConstants.DISPLAY_CTE_PROPERTY, "Desc");
			// For example, 18 µm/m-°C shown in English is 18 × 0.5555556 = 10.0000008. Converting
			// back divides by 0.5555556 and returns 18.
			cte.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "µm/m-°C", 1);
			cte.addUnitForSystem(RenvonixLibrarySystemUnits.English, "µin/in-°F", 0.5555556);
			cte.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "µm/m-°C", 1);
			cte.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "µm/m-°C", 1);
			propertyMap.put("CTE", cte);

			SpecificHeatProperty sphp = new SpecificHeatProperty(MaterialPropertyUnitConstants.DISPLAY_SPECIFICHEAT_PROPERTY, "Desc");
			sphp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "J/g-°C", 1);
			// The J/g-°C systems have factor 1, so 0.5 J/g-°C shown in English is 0.5 × 0.239006 =
			// 0.119503.
			sphp.addUnitForSystem(RenvonixLibrarySystemUnits.English, "BTU/lb-°F", 0.239006);
			sphp.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "J/g-°C", 1);
			sphp.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "J/g-°C", 1);
			propertyMap.put("SpecificHeat", sphp);

			ThermalConductivityProperty pt = new ThermalConductivityProperty(MaterialPropertyUnitConstants.DISPLAY_THERMALCONDUCTIVITY_PROPERTY, "Desc");
			pt.addUnitForSystem(RenvonixLibrarySystemUnits.SI_KPa, "W/m-K", 1);
			// For example, 50 W/m-K shown in English is 50 × 6.94 = 347. An English input is
			// divided by 6.94 to get back to W/m-K.
			pt.addUnitForSystem(RenvonixLibrarySystemUnits.English, "BTU-in/hr-ft²-°F", 6.94);
			pt.addUnitForSystem(RenvonixLibrarySystemUnits.Metric, "W/m-K", 1);
			pt.addUnitForSystem(RenvonixLibrarySystemUnits.SI_MPa, "W/m-K", 1);
			propertyMap.put("ThermalConductivity", pt);
		}

		/// <param name="propertyName"> must be of valid property name</param>
		/// <param name="value"> valid number in string format</param>
		public string getPropertyValue(string propertyName, string value, RenvonixLibrarySystemUnits inputValueUnit, RenvonixLibrarySystemUnits outputUnit)
		{
			// Returned unchanged when propertyName is not a registered key.
			string retVal = "";
			object oProperty = propertyMap.get(propertyName);
			if (oProperty != null)
			{
				CustomProperty cp = (CustomProperty)oProperty;
				// The text goes through ParametricsHelper.localizeEquation before the property
				// parses it with double.Parse, which reads the current culture's number format.
				string translatedValue = ParametricsHelper.localizeEquation(value);
				// A parse or lookup failure inside the property comes back as 0, not as an
				// exception.
				double convertedValue = cp.getValueForUnit(translatedValue, inputValueUnit, outputUnit);
				// formatValue turns 0 into "". A caller therefore gets "" for an unknown name, for
				// unparsable text and for a true zero value alike.
				retVal = formatValue(convertedValue);
			}
			return retVal;
		}

		private string formatValue(double value)
		{
			// This is an exact comparison, so only an exact 0.0 is blanked and tiny nonzero
			// results are still printed.
			if (value != 0)
			{
				// General format: up to 15 significant digits, e.g. 0.2835985200 shows as
				// "0.28359852", and a resistivity of 1.7e-8 as "1.7E-08".
				return string.Format("{0:G}", value);
			}
			return "";
		}

		/// <returns> Returns a structure containing UnitsInfo for the requested property and unit. 
		/// If UnitConversionFactor is 0, conversion may be implemented in property derived class. </returns>
		public UnitsInfo getPropertyUnitInfo(string propertyName, RenvonixLibrarySystemUnits selectedUnit)
		{
			// Stays null when propertyName is not registered, so callers must check for null
			// before using the result.
			UnitsInfo unitsInfo = null;
			object oProperty = propertyMap.get(propertyName);
			if (oProperty != null)
			{
				CustomProperty cp = (CustomProperty)oProperty;
				unitsInfo = cp.getUnitInfo(selectedUnit);
			}
			return unitsInfo;
		}

		/// <param name="inputUnit"> RenvonixLibrarySystemUnits</param>
		/// <returns> Returns a units string which is used as key in propertyMap </returns>
		public string getUnitStringForSystemUnit(RenvonixLibrarySystemUnits inputUnit)
		{
			// Any value outside the four named systems falls through to the SI_MPa string.
			switch (inputUnit)
			{
				case RenvonixLibrarySystemUnits.SI_KPa:
					return MaterialPropertyUnitConstants.SI_KPaUnits;
				case RenvonixLibrarySystemUnits.English:
					return MaterialPropertyUnitConstants.EnglishUnits;
				case RenvonixLibrarySystemUnits.Metric:
					return MaterialPropertyUnitConstants.MetricUnits;
				case RenvonixLibrarySystemUnits.SI_MPa:
					return MaterialPropertyUnitConstants.SI_MPaUnits;
			}
			return MaterialPropertyUnitConstants.SI_MPaUnits;
		}

		/// <param name="inputUnit"> RenvonixLibrarySystemUnits</param>
		/// <returns> Returns a units map key in python format
		///  SI - N/m^2 (KPa), SI - N/mm^2 (MPa), English (IPS), Metric (MKS), Units </returns>
		public string getMapKeyForSystemUnit(RenvonixLibrarySystemUnits inputUnit)
		{
			// Each string must match a case in getSystemUnitForMapKey exactly, so that the enum →
			// key → enum round trip returns the same system.
			switch (inputUnit)
			{
				case RenvonixLibrarySystemUnits.SI_KPa:
					return "SI - N/m^2 (KPa)";
				case RenvonixLibrarySystemUnits.English:
					return "English (IPS)";
				case RenvonixLibrarySystemUnits.Metric:
					return "Metric (MKS)";
				case RenvonixLibrarySystemUnits.SI_MPa:
					return "SI - N/mm^2 (MPa)";
			}
			return "SI - N/mm^2 (MPa)";
		}

		/// <param name="inputUnit"> Units Map key (python defined). e.g -> SI - N/m^2 (KPa), SI - N/mm^2 (MPa), English (IPS)... </param>
		/// <returns> Returns a RenvonixLibrarySystemUnits </returns>
		public RenvonixLibrarySystemUnits getSystemUnitForMapKey(string inputUnit)
		{
			// Matching is ordinal and case-sensitive. A null or unrecognized key matches no case
			// and falls back to SI_MPa.
			switch (inputUnit)
			{
				case "SI - N/m^2 (KPa)":
					return RenvonixLibrarySystemUnits.SI_KPa;
				case "English (IPS)":
					return RenvonixLibrarySystemUnits.English;
				case "Metric (MKS)":
					return RenvonixLibrarySystemUnits.Metric;
				case "SI - N/mm^2 (MPa)":
					return RenvonixLibrarySystemUnits.SI_MPa;
			}
			return RenvonixLibrarySystemUnits.SI_MPa;
		}

		/// <returns> This method is used to map the row index of MatPropGrid to mat properties. 
		/// This order is defined in LibMaterialEditorGlue.rowLabel_MaterialName </returns>
		public string propertyNameRowIndexMap(int rowIndex)
		{
			// Indices 0 to 11 give the twelve keys used in registerProperty. Any other index
			// returns "", which is not a registered key, so getPropertyValue then returns "".
			switch (rowIndex)
			{
				case 0: return "Density";                //Physical
				case 1: return "Hardness-Brinell";
				case 2: return "Tensile-Strength-Ultimate";
				case 3: return "Tensile-Strength-Yield";
				case 4: return "Modulus-of-Elasticity";
				case 5: return "Poissons";
				case 6: return "ShearModulus";
				case 7: return "ShearStrength";
				case 8: return "Resistivity";            //Electrical
				case 9: return "CTE";                    //Thermal
				case 10: return "SpecificHeat";
				case 11: return "ThermalConductivity";
			}
			return "";
		}


		/// <summary>
		/// All twelve nested classes share this same conversion body and differ only in the group
		/// constant passed to the base constructor: Physical for the first eight, Electrical for
		/// resistivity and Thermal for the last three.
		/// </summary>
		class DensityProperty : CustomProperty
		{
			public DensityProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					// Both factors come from the base class for the given systems.
					// registerProperty supplied one factor per system through addUnitForSystem.
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					// The input is first divided back to the factor-1 unit, then scaled to the
					// output system. Double division does not throw, so a zero input factor gives
					// an infinite or NaN result instead of reaching the catch.
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty. Because every factor is 1, the result is simply the
		/// parsed value.
		/// </summary>
		class HardnessProperty : CustomProperty
		{
			public HardnessProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, scaled by the MPa-based tensile factors.
		/// </summary>
		class TensileStrengthUltimateProperty : CustomProperty
		{
			public TensileStrengthUltimateProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, using the yield strength factors.
		/// </summary>
		class TensileStrengthYieldProperty : CustomProperty
		{
			public TensileStrengthYieldProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, with GPa as Metric's output.
		/// </summary>
		class ModulusOfElasticityProperty : CustomProperty
		{
			public ModulusOfElasticityProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty. Every factor is 1, so the parsed value passes
		/// through.
		/// </summary>
		class PoissonsProperty : CustomProperty
		{
			public PoissonsProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, using the shear modulus factors.
		/// </summary>
		class ShearModulusProperty : CustomProperty
		{
			public ShearModulusProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, using the shear strength factors.
		/// </summary>
		class ShearStrengthProperty : CustomProperty
		{
			public ShearStrengthProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_PHYSICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, filed under the electrical group.
		/// </summary>
		class ResistivityProperty : CustomProperty
		{
			public ResistivityProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_ELECTRICAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, filed under the thermal group.
		/// </summary>
		class CTEProperty : CustomProperty
		{
			public CTEProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_THERMAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, filed under the thermal group.
		/// </summary>
		class SpecificHeatProperty : CustomProperty
		{
			public SpecificHeatProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_THERMAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}

		/// <summary>
		/// Same conversion as DensityProperty, filed under the thermal group.
		/// </summary>
		class ThermalConductivityProperty : CustomProperty
		{
			public ThermalConductivityProperty(string propertyName, string propertyDescription)
				: base(propertyName, propertyDescription, MaterialPropertyUnitConstants.DISPLAY_PROPERTY_GROUP_THERMAL)
			{ }

			public override double getValueForUnit(string value, RenvonixLibrarySystemUnits inputUnit, RenvonixLibrarySystemUnits outputUnit)
			{
				double convertedValue = 0;
				try
				{
					double outputConversionFactor = getUnitConversionFactor(outputUnit);
					double inputConversionFactor = getUnitConversionFactor(inputUnit);
					convertedValue = (double.Parse(value) / inputConversionFactor) * outputConversionFactor;
				}
				catch (Exception)
				{
					return 0;
				}
				return convertedValue;
			}
		}
	}
}
