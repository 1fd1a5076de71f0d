/*
 * Writable parts database built on the read-only contract: it adds categories at standard, generic
 * and specific depth, parts, parameters and values, and it deletes and renames, with calls to
 * begin, cancel and end a transaction.
 */
using System.Collections.Generic;

namespace com.renvonix.partgen
{
	public interface IDBPartsEntities : IDBKeyed, IDBReadablePartsEntities
	{
		IDBStandard addCategory(string standardName);
		IDBGeneric addCategory(string standardName, string genericName);
		IDBSpecific addCategory(string standardName, string genericName, string specificName);
		/// <summary>
		/// This overload takes an explicit key for the new specific category.
		/// </summary>
		IDBSpecific addCategory(IDBKey key, string standardName, string genericName, string specificName);
		int addPart(IDBPart part);
		void addParameterValues(IDBParameterValueTable values);
		/// <summary>
		/// Returns a dictionary keyed by int for the added parameters.
		/// </summary>
		Dictionary<int, IDBParameter> addParameters(IEnumerable<IDBParameter> parameters);
		void addPrimaryParameter(IDBPart part, IDBParameter primaryParameter);
		/// <summary>
		/// beginTransaction opens a transaction, and cancelTransaction or endTransaction closes it;
		/// endTransaction returns a bool.
		/// </summary>
		void beginTransaction();
		void cancelTransaction();
		void deleteGeneric(IDBGeneric generic);
		void deletePart(IDBPart part);
		void deleteSpecific(string standard, string generic, string specific);
		void deleteStandard(IDBStandard standard);
		bool endTransaction();
		void rename(string standardName, string newStandardName);
		void rename(string standardName, string genericName, string newGenericName);
		void rename(string standardName, string genericName, string specificName, string newSpecificName);
		void rename(IDBPart part, string newPartName);
	} // IDBPartsEntities
} // com.renvonix.partgen
