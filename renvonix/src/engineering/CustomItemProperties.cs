/*
 * Keeps a per-item set of engineering properties keyed by ID. The set is loaded either from a
 * Profile of encoded keys or from an enumerator of existing properties, and toProfile writes it
 * back out. Profile keys pack ID, data type and display name together: makeProfileKey builds them
 * and makeCustomProperty parses them, so the two round-trip. Property definitions live in the
 * shared CustomNonVaultPropDefs.Singleton object rather than here: newDefinition registers one
 * there, and setProperty consults it to create a value entry on first assignment. Lookups by
 * display name rebuild the ID by prefixing NON_VAULT_PROP_ID_PREFIX.
 */
using System;
using System.Collections.Generic;
using jgl = com.objectspace.jgl;

using com.renvonix.utils;
using com.renvonix.repository;
using System.Collections;
using com.renvonix.parametrics;


namespace com.renvonix.engineering
{
    public class CustomItemProperties
    {
        /// <summary>
        /// Maps property ID to its EngineeringProperty; getProperties and toProfile walk it in the
        /// map's own iteration order.
        /// </summary>
        protected internal jgl.HashMap   properties;
        /// <summary>
        /// Definitions come from one shared object, so a definition added through any instance is
        /// seen by doesPropertyDefExist, getDefinitionByDisplayName and setProperty on every
        /// instance.
        /// </summary>
        CustomNonVaultPropDefs customNVpropDefs = CustomNonVaultPropDefs.Singleton;

        /// <summary>
        /// A non-blank vaultName lets RENVONIX-type keys through when the vault lists them;
        /// extractPropertiesFromProfile applies that filter.
        /// </summary>
        public CustomItemProperties(Profile customItemProperties, string vaultName = null)
        {
            this.properties = new jgl.HashMap();
            this.extractPropertiesFromProfile(customItemProperties, vaultName);
        }

        public CustomItemProperties(IEnumerator customItemProperties)
        {
            this.properties = new jgl.HashMap();

            // Only RENVONIX and custom-user types are kept, and other types are dropped; every
            // element must be an EngineeringProperty or the cast throws.
            while (customItemProperties.MoveNext())
            {
                EngineeringProperty property = (EngineeringProperty)customItemProperties.Current;
                if (property.PropertyType == EngineeringProperty.RENVONIX_PROPERTY_TYPE || property.PropertyType == EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE)
                {
                    this.properties.add(property.ID, property);
                }
            }
        }

        public virtual bool doesPropertyExist(string uniqueID)
        {
            return properties.get(uniqueID) != null;
        }

        public virtual bool doesPropertyDefExist(string uniqueID)
        {
            return customNVpropDefs.getPropertyDef(uniqueID) != null;
        }

        public virtual EngineeringProperty getProperty(string uniqueID)
        {
            return (EngineeringProperty)properties.get(uniqueID);
        }

        /// <summary>
        /// The map key is the prefix followed by the display name, so "Weight" is looked up as
        /// NON_VAULT_PROP_ID_PREFIX + "Weight"; only entries stored under such IDs are found.
        /// </summary>
        public virtual EngineeringProperty getNVPropertyByDisplayName(string displayName)
        {

            string key = CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + displayName;

            return (EngineeringProperty)properties.get(key);
        }

        /// <summary>
        /// Looks in the shared definitions, not in this item's values, so it can return a
        /// definition this item holds no value for.
        /// </summary>
        public virtual EngineeringProperty getDefinitionByDisplayName(string displayName)
        {
            string key = CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + displayName;
            return customNVpropDefs.getPropertyDef(key);
        }

        public IEnumerator getDefinitions()
        {
            return customNVpropDefs.getPropertyDefs();
        }

        /// <summary>
        /// Returns a new array of the map's values, so adding to or removing from the array leaves
        /// the map as it was, while the property objects in it are the ones the map holds.
        /// </summary>
        public virtual jgl.Sequence getProperties()
        {
            jgl.Array propList = new jgl.Array();

            jgl.ForwardIterator i = this.properties.start();

            while (!i.atEnd())
            {
                jgl.Pair keyValueStore = (jgl.Pair)i.nextElement();
                propList.add(keyValueStore.second);
            }

            return propList;
        }
        public virtual jgl.Sequence getPropertiesSorted()
        {
            jgl.Array propList = new jgl.Array();

            jgl.ForwardIterator i = this.properties.start();

            while (!i.atEnd())
            {
                jgl.Pair keyValueStore = (jgl.Pair)i.nextElement();
                propList.add(keyValueStore.second);
            }
            // Sorting is skipped on an empty list.
            if (!propList.isEmpty())
                jgl.algorithms.Sorting.sort(propList, new StringSortPredicate());

            return propList;
        }

        /// <summary>
        /// Answers whether first goes before second. For example, a RENVONIX property "Zeta"
        /// against a custom-user "Alpha" returns true, so "Zeta" comes first; two custom-user
        /// properties "Beta" and "Alpha" return false, so "Alpha" comes first.
        /// </summary>
        public class StringSortPredicate : jgl.BinaryPredicate
        {

            public bool execute(object first, object second)
            {
                EngineeringProperty fVal = (EngineeringProperty)first;
                EngineeringProperty sVal = (EngineeringProperty)second;
                if ((fVal.PropertyType == EngineeringProperty.RENVONIX_PROPERTY_TYPE && sVal.PropertyType == EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE) ||
                    (sVal.PropertyType == EngineeringProperty.RENVONIX_PROPERTY_TYPE && fVal.PropertyType == EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE))
                {
                    if (fVal.PropertyType == EngineeringProperty.RENVONIX_PROPERTY_TYPE)
                        return true;
                    return false;
                }
                // Pairs of the same type, or any pair involving another type, fall through to a
                // string CompareTo of the display names.
                return (fVal.DisplayName.CompareTo(sVal.DisplayName) < 0);
            }

        }

        /// <summary>
        /// Only registers the definition in the shared store and returns that result; no value
        /// entry is added here, and setProperty creates one when first given a non-null value.
        /// </summary>
        public virtual bool newDefinition(string displayName, int dataType)
        {
            EngineeringProperty property = new EngineeringProperty(CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + displayName, dataType, EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE);
            property.DisplayName = displayName;

            return customNVpropDefs.addDefinition(property);
        }

        /// <summary>
        /// Removes only when an entry exists under the prefixed display name and its data type
        /// equals dataType; a type mismatch leaves it in place and returns false.
        /// </summary>
        public virtual bool deleteProperty(string displayName, int dataType)
        {
            string key = CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX + displayName;
            EngineeringProperty ep = (EngineeringProperty)properties.get(key);

            if(ep != null && ep.DataType == dataType)
            {
                if (this.properties.remove(key) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the map or a stored value changed.
        /// </summary>
        public virtual bool setProperty(string uniqueID, object value)
        {
            EngineeringProperty property = (EngineeringProperty)properties.get(uniqueID);

            // An existing custom-user entry is updated in place. Setting null over null, or a
            // value equal to the current one, reports false; replacing a non-null value with null
            // stores it and reports true.
            if (property != null && property.PropertyType == EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE) //it exits so simply modify it
            {
                if (property.Value == null && value == null)
                    return false;

                if (property.Value != null &&
                    property.Value.Equals(value))
                    return false;

                property.Value = value;
                return true;
            }
            else
            {
                //If we're here, then we're a non-current property without the proper custom represntation.  
                //So first we check if we're user define and if so create the property and add it.
                if (value != null)
                {
                    EngineeringProperty propertyDefinition = this.customNVpropDefs.getPropertyDef(uniqueID);
                    if (propertyDefinition != null)
                    {
                        property = new EngineeringProperty(uniqueID, propertyDefinition.DataType, EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE);
                        property.DisplayName = propertyDefinition.DisplayName;
                        property.Value = value;
                        properties.add(uniqueID, property);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Writes each entry with a non-null value as makeProfileKey(property) mapped to the value;
        /// with NVPropsOnly true, RENVONIX-type entries are left out.
        /// </summary>
        public virtual Profile toProfile(bool NVPropsOnly = false)
        {
            Profile ep = new Profile();

            try
            {
                jgl.ForwardIterator i = this.properties.start();

                while (!i.atEnd())
                {
                    jgl.Pair keyValueStore = (jgl.Pair)i.nextElement();
                    EngineeringProperty property = (EngineeringProperty)keyValueStore.second;

                    if(property !=null && property.Value != null)
                    {
                        if(!NVPropsOnly || property.PropertyType != EngineeringProperty.RENVONIX_PROPERTY_TYPE)
                        {
                            string profileKey = makeProfileKey(property);
                            // Values are cast to string, so a non-string value throws; the catch
                            // below then ends the whole loop, and the entries written so far are
                            // returned.
                            string value = (string)property.Value;
                            ep.setValue(profileKey, value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationContext.log("Execption: " + e.Message + " - in CustomItemProperties.toProfile");
            }
            return ep;
        }

        /// <summary>
        /// Splits a key made of ID, SEPARATOR, data type, SEPARATOR and display name. It returns
        /// null when the ID is empty, the second separator is missing, or nothing follows it; a
        /// non-numeric data type throws from int.Parse.
        /// </summary>
        public static EngineeringProperty makeCustomProperty(string profileKey)
        {
            EngineeringProperty to_return = null;
            int length = profileKey.Length;

            int firstChar = profileKey.IndexOf(EngineeringProperty.SEPARATOR);
            // The first separator after the ID is used, so neither the ID nor the data-type
            // segment may contain the separator, while the display name may.
            int secondChar = profileKey.IndexOf(EngineeringProperty.SEPARATOR, firstChar + 1);

            if (firstChar > 0 &&  //must have an ID
                secondChar > firstChar &&
                length > (secondChar + 1))
            {
                string id = profileKey.Substring(0, firstChar);
                string dataTypeString = profileKey.Substring(firstChar + 1, (secondChar - (firstChar + 1)));
                string displayName = profileKey.Substring(secondChar + 1, (length - (secondChar + 1)));

                int dataType = int.Parse(dataTypeString.Trim());
                // An ID that contains NON_VAULT_PROP_ID_PREFIX anywhere becomes
                // CUSTOM_USER_PROPERTY_TYPE, and every other ID becomes RENVONIX_PROPERTY_TYPE.
                bool isNVproperty = true;
                if(id.IndexOf(CustomNonVaultPropDefs.NON_VAULT_PROP_ID_PREFIX) >= 0)
                {
                    isNVproperty = false;
                }
                to_return = new EngineeringProperty(id, dataType, isNVproperty ? EngineeringProperty.RENVONIX_PROPERTY_TYPE : EngineeringProperty.CUSTOM_USER_PROPERTY_TYPE);
                to_return.DisplayName = displayName;
            }
            return to_return;
        }
        /// <summary>
        /// Example: ID "P", data type 3 and display name "Mass" give "P" + SEPARATOR + "3" +
        /// SEPARATOR + "Mass". makeCustomProperty can parse it back only if the ID is non-empty
        /// without the separator and the display name is non-empty.
        /// </summary>
        public static string makeProfileKey(EngineeringProperty customEngProp)
        {
            int dataType = customEngProp.DataType;
            return (customEngProp.ID + EngineeringProperty.SEPARATOR + dataType.ToString() + EngineeringProperty.SEPARATOR + customEngProp.DisplayName);
        }

        /// <summary>
        /// Each key with a non-null value is parsed into a property whose Value is the profile
        /// value; keys that parse to null are skipped.
        /// </summary>
        private void extractPropertiesFromProfile(Profile customItemProperies, string vaultName)
        {
            jgl.HashSet customVaultProps = new jgl.HashSet();

            // Without a vault name the lookup set stays the new empty HashSet.
            if (!string.IsNullOrWhiteSpace(vaultName))
            {
                customVaultProps = VaultManager.Singleton.getCustomDesignProperties(vaultName);
            }

            IEnumerator keys = customItemProperies.getKeys();

            while (keys.MoveNext())
            {
                // Any exception for one key, such as a failed cast or int.Parse, is swallowed so
                // the remaining keys still load.
                try
                {
                    string profileKey = (string)keys.Current;
                    string value = (string)customItemProperies.getValue(profileKey);
                    if (value != null)
                    {
                        EngineeringProperty property = makeCustomProperty(profileKey);
                        if (property != null)
                        {
                            // RENVONIX-type keys are kept only when the vault's custom design
                            // property set returns an entry for them; custom-user keys are always
                            // kept.
                            if (property.PropertyType == EngineeringProperty.RENVONIX_PROPERTY_TYPE && customVaultProps.get(property) == null) //If we are dealing with a custom prop then it must exist in the vault
                                continue;

                            property.Value = value;
                            this.properties.add(property.ID, property);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
