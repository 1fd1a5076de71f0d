/*
 * Holds one property of an engineering entity: an ID, a data type code, a property type bit, a
 * display name and an untyped value. Equality and hashing use only the ID, so a hashed collection
 * keeps at most one property per ID whatever its value. The static isValidPropertyValue overloads
 * check a string against a data type code by parsing it. debugDump prints one row aligned under
 * the header from getDebugDumpColumHeader.
 */
using System;
using com.renvonix.utils;


namespace com.renvonix.engineering
{
	
	public class EngineeringProperty : System.ICloneable
	{
		/// <summary>
		/// PropertyType values, the TYPE_* bits of IEngineeringProperties: optional (ordinary),
		/// core (system properties such as name and number, which are mandatory) and computed
		/// (mass, volume ...) properties; custom properties defined in the vault
		/// (RENVONIX_PROPERTY_TYPE) or by the user outside the vault (CUSTOM_USER_PROPERTY_TYPE).
		/// </summary>
		public const int PROPERTY_OPTIONAL = IEngineeringProperties.TYPE_ORDINARY;
		public const int PROPERTY_CORE = IEngineeringProperties.TYPE_CORE;
		/// <summary>
		/// This has the same value as PROPERTY_CORE, so the two cannot be told apart at run time.
		/// </summary>
		public const int PROPERTY_MANDATORY = IEngineeringProperties.TYPE_CORE;
		public const int PROPERTY_COMPUTED = IEngineeringProperties.TYPE_COMPUTED;
		public const int RENVONIX_PROPERTY_TYPE = IEngineeringProperties.TYPE_CUSTOM_VAULT;
		public const int CUSTOM_USER_PROPERTY_TYPE = IEngineeringProperties.TYPE_CUSTOM_NON_VAULT;

		/// <summary>
		/// Separates id, data type and display name in a custom property key: "id~type~name".
		/// </summary>
		public const string SEPARATOR = "~";

		public virtual string DisplayName
		{
			get
			{
				return displayName;
			}
			
			set
			{
				displayName = value;
			}
			
		}
		public virtual string ID
		{
			get
			{
				return uniqueID;
			}
		}
		public virtual int DataType
		{
			get
			{
				return dataType;
			}
		}
		virtual public int PropertyType
		{
			get
			{
				return propertyType;
			}
		}
		virtual public System.Object Value
		{
			get
			{
				return valueInternal;
			}
			
			set
			{
				valueInternal = value;
			}
			
		}
		private string displayName;
		private string uniqueID;
		private System.Object valueInternal;
		private int dataType;
		private int propertyType;
		
		public EngineeringProperty(string uniqueID, int dataType, int propertyType)
		{
			this.uniqueID = uniqueID;
			this.dataType = dataType;
			this.propertyType = propertyType;
			// A new property starts with a null value and a null display name until they are set.
			this.valueInternal = null;
		}
		
		public virtual System.Object Clone()
		{
			// Only the ID, data type and property type are carried over. The copy has a null value
			// and a null display name.
			return new EngineeringProperty(uniqueID, dataType, propertyType);
		}
		
		public override bool Equals(System.Object that)
		{
			if ((System.Object) (that as EngineeringProperty) == null)
			{
				return false;
			}
			// Only the IDs are compared; value, display name and types are ignored. The other
			// object's ID must be non-null, and GetHashCode needs this object's ID to be non-null
			// too.
			return ((EngineeringProperty) that).uniqueID.Equals(this.uniqueID);
		}
		
		public override int GetHashCode()
		{
			return this.uniqueID.GetHashCode();
		}
		
		public virtual bool isValueEqual(System.Object otherValue)
		{
			// Equals is called on the argument, so a null otherValue throws NullReferenceException
			// instead of returning false.
			return otherValue.Equals(this.valueInternal);
		}
		
		public virtual void  debugDump(System.String prefix)
		{
			if (prefix == null)
				prefix = "";
			// The fields are padded to 15, 40, 10 and 12 characters to line up with the dashes of
			// the header. A null value is concatenated as an empty string.
			System.Console.Out.WriteLine((prefix + ApplicationContext.padString((System.Object) displayName, 15)) + " " + ApplicationContext.padString((System.Object) this.uniqueID, 40) + " " + ApplicationContext.padString((System.Object) this.dataType, 10) + " " + ApplicationContext.padString((System.Object) this.propertyType, 12) + " " + (this.valueInternal != null?this.valueInternal.ToString():(System.String) null));
		}
		
		public static string getDebugDumpColumHeader(string prefix)
		{
			if (prefix == null)
				prefix = "";
			return (prefix + "  displayName                    uniqueID                 dataType  propertyType       value\n" + prefix + "--------------- ---------------------------------------- ---------- ------------ -------------------------");
		}
		
		// run through tests to validate that a value will work with a property
		public static bool isValidPropertyValue(EngineeringProperty property, System.String value)
		{
			bool valueGood = false;
			if (property != null)
			{
				// A null property is reported as invalid.
				valueGood = isValidPropertyValue(property.DataType, value);
			}
			
			return valueGood;
		}
		
		public static bool isValidPropertyValue(int dataType, System.String value)
		{
			bool valueGood = false;
			switch (dataType)
			{
				
				// Every exception is caught here, so null, non-numeric and out-of-range strings
				// all give false; for example "2147483648" overflows int and is rejected.
				case 4: 
					try
					{
						// int.Parse throws ArgumentNullException on null and OverflowException
						// when out of range; these and FormatException are all turned into
						// false.
						int test = int.Parse(value);
						valueGood = true;
					}
					catch (System.Exception e)
					{
						System.Console.Out.WriteLine(e.ToString());
					}
					break;
				
				case 0: 
					try
					{
						// Only FormatException is caught for this case and the double case. Other
						// exceptions, such as ArgumentNullException on a null string, reach the
						// caller.
						float test = float.Parse(value);
						valueGood = true;
					}
					catch (System.FormatException e)
					{
						System.Console.Out.WriteLine(e.ToString());
					}
					break;
				
				case 5: 
					try
					{
						double test = double.Parse(value);
						valueGood = true;
					}
					catch (System.FormatException e)
					{
						System.Console.Out.WriteLine(e.ToString());
					}
					break;
				
				
				case 2: 
					if (value != null)
					{
						// string format: 2000-01-12T00:00:00.0000000Z
						DateTime test;
						bool dateParseOK = DateTime.TryParse(value, out test);
						// When the text does not parse as a date, the fallback below accepts a
						// whole number if it lies within the DateTime tick range, from
						// MinValue.Ticks (0) to MaxValue.Ticks.
						if (dateParseOK && test.Ticks >= System.DateTime.MinValue.Ticks && test.Ticks <= System.DateTime.MaxValue.Ticks)
						{
							valueGood = true;
						}
						else
						{
							long parsed;
							dateParseOK = Int64.TryParse(value, out parsed);
							if (dateParseOK && parsed >= System.DateTime.MinValue.Ticks && parsed <= System.DateTime.MaxValue.Ticks)
							{
								valueGood = true;
							}
						}
					}
					break;
				
				case 1: 
				case 3: 
				case 13: 
				case 15: 
				case 16: 
					// These codes accept any string without checking it, null included.
					valueGood = true;
					break;
				}
			// Any code not listed in the switch gives false.
			return valueGood;
		}
	}
}
