/*
 * Collects engineering properties whose PropertyType is 128 in a com.objectspace.jgl HashMap keyed
 * by property ID. The map is filled either from a Profile whose keys have the form
 * id~type~displayName or from an enumerator of EngineeringProperty objects. makeCustomProperty
 * decodes such a key and makeProfileKey encodes one, and toProfile uses makeProfileKey to rebuild
 * a Profile from the map.
 */
using com.renvonix.engineering;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections;

namespace com.renvonix.pdm
{
    public class PdmCustomProperties
    {
        protected internal com.objectspace.jgl.HashMap properties;

        public PdmCustomProperties(Profile customItemProperties)
        {
            properties = new com.objectspace.jgl.HashMap();

            extractPropertiesFromProfile(customItemProperties);
        }

        /// <summary>
        /// Every element must be an EngineeringProperty or the cast throws, and only elements with
        /// PropertyType 128 are kept.
        /// </summary>
        public PdmCustomProperties(IEnumerator customItemProperties)
        {
            properties = new com.objectspace.jgl.HashMap();

            while (customItemProperties.MoveNext())
            {
                EngineeringProperty ep = ((EngineeringProperty)customItemProperties.Current);
                if (ep.PropertyType == 128)
                {
                    properties.add(ep.ID, ep);
                }
            }
        }

        /// <summary>
        /// Builds a new Array of the map's values, so changing the array leaves the map alone,
        /// although the property objects themselves are shared.
        /// </summary>
        public virtual Sequence getProperties()
        {
            com.objectspace.jgl.Array customEngProps = new com.objectspace.jgl.Array();
            ForwardIterator it = properties.start();
            while (!it.atEnd())
            {
                Pair p = (Pair)it.nextElement();
                customEngProps.add(p.second);
            }

            return customEngProps;
        }

        /// <summary>
        /// The try wraps the whole loop, so a failure such as a non-string Value failing the cast
        /// is logged, and the profile is returned with the entries added so far.
        /// </summary>
        public virtual Profile toProfile()
        {
            Profile profile = new Profile();
            try
            {
                ForwardIterator it = properties.start();
                while (!it.atEnd())
                {
                    EngineeringProperty prop = (EngineeringProperty)((Pair)it.nextElement()).second;
                    if (prop != null && prop.Value != null)
                    {
                        string profileKey = makeProfileKey(prop);
                        string strValue = (string)prop.Value;
                        profile.setValue(profileKey, strValue);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.log("Execption: " + e.Message + " - in PdmCustomProperties.toProfile() method.");
            }
            return profile;
        }

        /// <summary>
        /// Each key gets its own try, so a key whose value is not a string, or whose type part will
        /// not parse, is skipped silently and the loop continues. Keys without the id~type~name
        /// shape make makeCustomProperty return null and are skipped too.
        /// </summary>
        private void extractPropertiesFromProfile(Profile customProperties)
        {
            IEnumerator it = customProperties.getKeys();
            while (it.MoveNext())
            {
                try
                {
                    string key = (string)it.Current;
                    string value = (string)customProperties.getValue(key);
                    if (value != null)
                    {
                        EngineeringProperty eProp = makeCustomProperty(key);

                        if (eProp != null)
                        {
                            if (eProp.PropertyType != 128)
                            {
                                continue;
                            }
                            eProp.Value = value;
                            properties.add(eProp.ID, eProp);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Needs at least one character before the first '~', a second '~' later on, and at least
        /// one character after the last '~'; otherwise it returns null. For example, "PDM_12~3~Part
        /// Name" gives id PDM_12, type 3 and display name "Part Name", while "a~1~2~b" puts "1~2"
        /// in the type part and Int32.Parse throws.
        /// </summary>
        public static EngineeringProperty makeCustomProperty(string profileKey)
        {
            EngineeringProperty property = null;
            var len = profileKey.Length;
            var first = profileKey.IndexOf('~');
            var last = profileKey.LastIndexOf('~');

            if (first > 0 && last > first && len > (last + 1))
            {
                string propID = profileKey.Substring(0, first);
                string type = profileKey.Substring(first + 1, last - (first + 1));
                string displayName = profileKey.Substring(last + 1, len - (last + 1));

                // Trim allows spaces around the number, as in "a~ 3 ~b"; an empty or non-numeric
                // type part throws FormatException.
                var valType = Int32.Parse(type.Trim());

                property = new EngineeringProperty(propID, valType, 128);

                property.DisplayName = displayName;
            }

            return property;
        }

        /// <summary>
        /// Builds id~type~displayName from ID, DataType and DisplayName. The key parses back
        /// through makeCustomProperty only when ID and DisplayName are both non-empty and neither
        /// contains '~'.
        /// </summary>
        public static string makeProfileKey(EngineeringProperty customEngProp)
        {
            var valType =  customEngProp.DataType;

            return customEngProp.ID + "~" + valType.ToString() + "~" + customEngProp.DisplayName;
        }

        public static string getEncodedPropertyDefName(string propDefId, string propName, string pdmValueTypeName)
        {
            int dataType = PDMHelper.GetADPropertyTypeFromPDMType(pdmValueTypeName);

            // For example, propDefId 12 and propName Weight give a key of the form
            // PDM_12~n~Weight, where n is the data type that PDMHelper returns.
            EngineeringProperty prop = new EngineeringProperty("PDM_" + propDefId, dataType, 128);
            prop.DisplayName = propName;
            return makeProfileKey(prop);
        }
    }
}
