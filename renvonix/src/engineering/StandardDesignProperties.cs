/*
 * Builds a fixed catalogue of engineering property definitions and hands out filtered or sorted
 * lists of them. The constructor fills one map, keyed by ID, and getProperty looks a single
 * definition up in it. AllProperties, getProperties and getPropertiesSorted each walk the map and
 * return a new sequence, so callers can change those sequences without touching the catalogue.
 * getProperties filters on the PROPERTY_CORE and PROPERTY_COMPUTED bits of each PropertyType.
 * getPropertiesSorted reuses it for its non-core part and orders that part by localized name
 * through StringSortPredicate. debugDump prints the whole catalogue to the console.
 */
using System;
using com.objectspace.jgl; 
using com.objectspace.jgl.algorithms;
using com.renvonix.executive.locale;
using com.renvonix.utils; 
using Array = com.objectspace.jgl.Array;


namespace com.renvonix.engineering
{
	public class StandardDesignProperties
	{
		/// <summary>
		/// Copies every map value into a fresh Array on each read; the order follows the map's
		/// iteration, which need not match the order of the constructor's add calls.
		/// </summary>
		virtual public Sequence AllProperties
		{
			get
			{
				
				Sequence retVal = new Array();
				System.Collections.IEnumerator iter = properties.elements();
				while (iter.MoveNext())
				{
					retVal.add(iter.Current);
				}
				
				return(retVal);
			}
			
		}
		
		/// <summary>
		/// Orders properties by the localized text of their IDs, for Sorting.sort in
		/// getPropertiesSorted.
		/// </summary>
		public class StringSortPredicate:BinaryPredicate
		{
			public bool execute(System.Object first, System.Object second)
			{
				EngineeringProperty firstEngProp = (EngineeringProperty) first;
				EngineeringProperty secondEngProp = (EngineeringProperty) second;
				// Returns true only when the first localized string sorts strictly before the
				// second under String.CompareTo, which is culture-sensitive; equal strings give
				// false both ways, as a strict ordering needs. Example: localized "Area" against
				// "Mass" gives true, and "Mass" against "Area" gives false.
				return(LString.getLocalizedString(firstEngProp.ID).CompareTo(LString.getLocalizedString(secondEngProp.ID)) < 0);
			}
		}
		/// <summary>
		/// Maps each ID string to the EngineeringProperty built with that same ID; getProperty, the
		/// list methods and debugDump all read it, and it is protected internal, so subclasses and
		/// code in the same assembly can reach it too.
		/// </summary>
		protected internal HashMap properties;
		
		/*
		* Constructor for the StandardDesignProperties object
		*/
		public StandardDesignProperties()
		{
			// Each key below is the same string passed as the property's ID, which getProperty
			// depends on to find a property by its own ID.
			properties = new HashMap();
			// The first four entries are created with PROPERTY_MANDATORY, the next group with
			// PROPERTY_COMPUTED and the rest with PROPERTY_OPTIONAL; the list methods filter by
			// the flags PropertyType reports.
			properties.add("name", new EngineeringProperty("name", 1, EngineeringProperty.PROPERTY_MANDATORY));
			properties.add("number", new EngineeringProperty("number", 1, EngineeringProperty.PROPERTY_MANDATORY));
			properties.add("description", new EngineeringProperty("description", 1, EngineeringProperty.PROPERTY_MANDATORY));
			properties.add("Version_Comment", new EngineeringProperty("Version_Comment", 1, EngineeringProperty.PROPERTY_MANDATORY));
			
			properties.add("ID_42B49253_FE2F_49a1_A5AF_7B2706A78B6A", new EngineeringProperty("ID_42B49253_FE2F_49a1_A5AF_7B2706A78B6A", 0, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_41B364E9_07E7_4b56_A5D6_0440AD3DC43E", new EngineeringProperty("ID_41B364E9_07E7_4b56_A5D6_0440AD3DC43E", 0, EngineeringProperty.PROPERTY_COMPUTED));

			properties.add("ID_TOTAL_WEIGHT", new EngineeringProperty("ID_TOTAL_WEIGHT", 0, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_VOLUME", new EngineeringProperty("ID_VOLUME", 0, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_SURFACE_AREA", new EngineeringProperty("ID_SURFACE_AREA", 0, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_DENSITY", new EngineeringProperty("ID_DENSITY", 0, EngineeringProperty.PROPERTY_COMPUTED));

			properties.add("ID_CONFIGURATION_NAME", new EngineeringProperty("ID_CONFIGURATION_NAME", 1, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_PART_CONFIGURATION_NAME", new EngineeringProperty("ID_PART_CONFIGURATION_NAME", 1, EngineeringProperty.PROPERTY_COMPUTED));
			properties.add("ID_PART_FILE_NAME", new EngineeringProperty("ID_PART_FILE_NAME", 1, EngineeringProperty.PROPERTY_COMPUTED));

			properties.add("ID_703E63AD_2069_4CFC_B884_E876EFCBBA62", new EngineeringProperty("ID_703E63AD_2069_4CFC_B884_E876EFCBBA62", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_E310F753_638C_4FD4_B4C1_E6E290F95FA8", new EngineeringProperty("ID_E310F753_638C_4FD4_B4C1_E6E290F95FA8", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_3C5166E4_AD01_4766_A78E_6C797A0FC039", new EngineeringProperty("ID_3C5166E4_AD01_4766_A78E_6C797A0FC039", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_B879C5D5_23A7_40ab_9B39_DC47E96AA659", new EngineeringProperty("ID_B879C5D5_23A7_40ab_9B39_DC47E96AA659", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_4CB7AABE_C9E9_4faa_8082_F9C3934B1D72", new EngineeringProperty("ID_4CB7AABE_C9E9_4faa_8082_F9C3934B1D72", 2, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_21D13FF4_60F5_4dca_8178_67E25A0865C0", new EngineeringProperty("ID_21D13FF4_60F5_4dca_8178_67E25A0865C0", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_5140E82D_BD86_4688_8FEA_B95AE66C105C", new EngineeringProperty("ID_5140E82D_BD86_4688_8FEA_B95AE66C105C", 2, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_C7A7C85C_2799_4d21_B30F_9112639A48F9", new EngineeringProperty("ID_C7A7C85C_2799_4d21_B30F_9112639A48F9", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_48BEDB45_76D6_486a_85C6_35DC4EF14B53", new EngineeringProperty("ID_48BEDB45_76D6_486a_85C6_35DC4EF14B53", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_321C9A1F_1AB2_45b1_8A32_849027F0D4D3", new EngineeringProperty("ID_321C9A1F_1AB2_45b1_8A32_849027F0D4D3", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_D6332117_4AD2_49c5_AB02_46CD4300145E", new EngineeringProperty("ID_D6332117_4AD2_49c5_AB02_46CD4300145E", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_242BA30D_CE86_4acf_B1E4_62D713F51E90", new EngineeringProperty("ID_242BA30D_CE86_4acf_B1E4_62D713F51E90", 2, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6", new EngineeringProperty("ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_75B0C521_4D1B_417c_89E6_4728FD9E4947", new EngineeringProperty("ID_75B0C521_4D1B_417c_89E6_4728FD9E4947", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_F40BEF92_8A2E_41c5_9CF1_AEE44C34F7E3", new EngineeringProperty("ID_F40BEF92_8A2E_41c5_9CF1_AEE44C34F7E3", 2, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_9E3BE6A3_4B14_4a85_AB53_902F81C9EA87", new EngineeringProperty("ID_9E3BE6A3_4B14_4a85_AB53_902F81C9EA87", 2, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_4B076A93_C9BF_4269_96AF_C29594B76B4C", new EngineeringProperty("ID_4B076A93_C9BF_4269_96AF_C29594B76B4C", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_75C0FA48_F849_468c_821F_7DCA927CD4D7", new EngineeringProperty("ID_75C0FA48_F849_468c_821F_7DCA927CD4D7", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_15A5CE98_780F_455C_9268_6E60571591E1", new EngineeringProperty("ID_15A5CE98_780F_455C_9268_6E60571591E1", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_E063E6DB_F5FB_405D_8809_814412957B9D", new EngineeringProperty("ID_E063E6DB_F5FB_405D_8809_814412957B9D", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_B10871FD_4858_4E25_9615_6A368AE53A8F", new EngineeringProperty("ID_B10871FD_4858_4E25_9615_6A368AE53A8F", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_050FB185_45EB_4fda_9DFA_2C70E6A49063", new EngineeringProperty("ID_050FB185_45EB_4fda_9DFA_2C70E6A49063", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_A048931E_476A_4AFB_B148_563BD18CDB64", new EngineeringProperty("ID_A048931E_476A_4AFB_B148_563BD18CDB64", 1, EngineeringProperty.PROPERTY_OPTIONAL));
			properties.add("ID_D2DD516E_B836_49d3_9979_23D317918408", new EngineeringProperty("ID_D2DD516E_B836_49d3_9979_23D317918408", 1, EngineeringProperty.PROPERTY_OPTIONAL));
		}
		
		/// <summary>
		/// Returns the definition stored under uniqueID, or null when the map has no such key;
		/// casting null succeeds.
		/// </summary>
		public virtual EngineeringProperty getProperty(System.String uniqueID)
		{
			return (EngineeringProperty) properties.get(uniqueID);
		}

		/// <summary>
		/// Suppress any of the following include[Core|Computed] can not be set
		/// to 'false' (hiding core or computed properties)
		/// </summary>
		/// <param name="includeCore">System properties property(ies) (e.g., 'name', 'number', etc.)</param>
		/// <param name="includeComputed">computed property(ies) (e.g., 'Mass', 'Volume', etc.)</param>
		/// <returns></returns>
		public virtual Sequence getProperties(bool includeCore, bool includeComputed)
		{
			
			Sequence tmpProperties = new Array();
			System.Collections.IEnumerator iter = properties.elements();
			while (iter.MoveNext())
			{
				EngineeringProperty tmpEngProp = (EngineeringProperty) iter.Current;
				int type = tmpEngProp.PropertyType;
				// A property is dropped only when includeCore is false and its type contains every
				// PROPERTY_CORE bit; passing true skips the test entirely, and the computed test
				// below works the same way. Example: includeCore false with includeComputed true
				// keeps optional and computed properties and drops core ones, while true and true
				// returns the whole map, as AllProperties does.
				if (includeCore || (type & EngineeringProperty.PROPERTY_CORE) != EngineeringProperty.PROPERTY_CORE)
				{
					if (includeComputed || (type & EngineeringProperty.PROPERTY_COMPUTED) != EngineeringProperty.PROPERTY_COMPUTED)
					{
						tmpProperties.add(tmpEngProp);
					}
				}
			}
			
			return (tmpProperties);
		}
		
		/// <summary>
		/// Suppress any of the following include[Core|Computed] can not be set
		/// to 'false' (hiding core or computed properties)
		/// </summary>
		/// <param name="includeCore">System properties property(ies) (e.g., 'name', 'number', etc.)</param>
		/// <param name="includeComputed">computed property(ies) (e.g., 'Mass', 'Volume', etc.)</param>
		/// <returns></returns>
		public virtual Sequence getPropertiesSorted(bool includeCore, bool includeComputed)
		{
			// Core properties go first, in map iteration order and unsorted, and they are added
			// whatever includeComputed says.
			Sequence sortedProperties = new Array();
			if (includeCore)
			{
				System.Collections.IEnumerator iter = properties.elements();
				while (iter.MoveNext())
				{
					EngineeringProperty tmpEngProp = (EngineeringProperty) iter.Current;
					if ((tmpEngProp.PropertyType & EngineeringProperty.PROPERTY_CORE) == EngineeringProperty.PROPERTY_CORE)
					{
						sortedProperties.add(tmpEngProp);
					}
				}
			}
			
			// Passing false for includeCore leaves only non-core properties, so nothing is added
			// twice; computed ones come back only when includeComputed is true.
			Sequence unSorted = getProperties(false, includeComputed);
			// Sorting.sort reorders unSorted itself, which is why the loop below reads the same
			// sequence afterwards.
			Sorting.sort(unSorted, new StandardDesignProperties.StringSortPredicate());
			foreach (System.Object element in (System.Collections.IEnumerable) unSorted)
			{
				sortedProperties.add(element);
			}

    return (sortedProperties);
		}
		
		/// <summary>
		/// Prints the short class name and hash, the map size, a column header and then each
		/// property's own dump; a null prefix is treated as empty.
		/// </summary>
		public virtual void  debugDump(System.String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			System.Console.WriteLine(com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			// Nested lines are indented three spaces beyond the given prefix, while the class-name
			// line above prints with no prefix.
			prefix += "   ";
			System.Console.WriteLine(prefix + "properties.size() = " + properties.size());
			
			System.Console.WriteLine(EngineeringProperty.getDebugDumpColumHeader(prefix));
			System.Collections.IEnumerator iter = properties.elements();
			while (iter.MoveNext())
			{
				EngineeringProperty ep = (EngineeringProperty) iter.Current;
				ep.debugDump(prefix);
			}
		}
	}
}
