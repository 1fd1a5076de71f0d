/*
 * Read-only view of a parts database built on the general entities queries: category lookups and
 * existence checks at standard, generic and specific depth, parent and child parameter queries,
 * parameter types, parameters filtered by their flags, feature enablement, and refresh and
 * disposal.
 */
using System;
using System.Collections.Generic;

namespace com.renvonix.partgen
{
	/// <summary>
	/// Interface for database entities that can only be viewed, not written to.</summary>
	public interface IDBReadablePartsEntities : IDBEntitiesInformation
	{
		/// <summary>
		/// Declared here directly instead of through IDisposable, so a using statement cannot take
		/// this interface type.
		/// </summary>
		void Dispose();
		Boolean containsStandard(String standardName);
		Boolean containsGeneric(String standardName, String genericName);
		Boolean containsSpecific(String standardName, String genericName, String specificName);
		/// <summary>
		/// The find methods return the category itself; the contains methods only test whether it
		/// exists.
		/// </summary>
		IDBStandard findStandard(String standardName);
		IDBGeneric findGeneric(String standardName, String genericName);
		IDBSpecific findSpecific(String standardName, String genericName, String specificName);
		IEnumerable<IDBFeature> getAllRelatedFeatures(IDBParameter parameter);
		IEnumerable<IDBRecordableParameterValue> getAllValues(IDBParameter parameter);
		IEnumerable<IDBFeature> getApplicableFeatures(IDBParameter parameter);
		IEnumerable<IDBParameter> getChildParameters(IDBParameter parameter);
		IDBParameterType getDefaultParameterType();
		IEnumerable<IDBParameter> getEditableParameters(IDBPart part);
		/// <summary>
		/// Takes one parameter-and-value pair and returns the features it disables.
		/// </summary>
		IEnumerable<IDBFeature> getDisabledFeatures(KeyValuePair<IDBParameter, IDBParameterValue> parameter);
		IEnumerable<IDBGeneric> getGenerals(IDBStandard standard);
		/// <summary>
		/// The uniqueByName overloads add a flag for name-based uniqueness of the returned
		/// categories.
		/// </summary>
		IEnumerable<IDBGeneric> getGenerals(IDBStandard standard, Boolean uniqueByName);
		IEnumerable<IDBParameterType> getIndependentParameterTypes();
		IEnumerable<IDBParameterType> getIndependentAndFeatureSpecificTypes();
		int getNumberOfCategories();
		IEnumerable<IDBParameter> getOpenEditParameters(IDBPart part);
		IEnumerable<IDBParameterValue> getParameterLabels(IDBParameter parameter);
		IEnumerable<IDBParameterType> getParameterTypes();
		/// <summary>
		/// Same lookup shape as IDBParameter.getParameterValues, but here the parameter is passed
		/// in, not the entities object.
		/// </summary>
		IEnumerable<IDBParameterValue> getParameterValues(IDBParameter parameter, Dictionary<IDBParameter, IDBParameterValue> parentValues);
		IEnumerable<IDBParameter> getParentParameters(IDBParameter parameter);
		IEnumerable<IDBParameter> getPushedParameters(IDBPart part);
		IEnumerable<IDBParameter> getSelectableParameters(IDBPart part);
		/// <summary>
		/// Specifics looked up by names, with the same uniqueByName overload pattern as standards
		/// and generals.
		/// </summary>
		IEnumerable<IDBSpecific> getSpecifics(string standard_name, string generic_name, string specific_name);
		IEnumerable<IDBSpecific> getSpecifics(string standard_name, string generic_name, string specific_name,
				Boolean uniqueByName);
		IEnumerable<IDBSpecific> getSpecifics(IDBStandard standard, IDBGeneric general);
		IEnumerable<IDBSpecific> getSpecifics(IDBStandard standard, IDBGeneric general, Boolean uniqueByName);
		IEnumerable<IDBStandard> getStandards();
		IEnumerable<IDBStandard> getStandards(Boolean uniqueByName);
		IEnumerable<IDBSpecific> getUserSpecifics();
		/// <summary>
		/// Takes parent parameters paired with their values, as an enumerable of pairs.
		/// </summary>
		Boolean isParameterEnabled(IDBParameter parameter, IEnumerable<KeyValuePair<IDBParameter, IDBParameterValue>> parents);
		void refresh();
	} // IDBReadablePartsEntities
} // com.renvonix.partgen
