/*
 * Read queries over a parts database: membership tests, parameter lookup, and part lists narrowed
 * by standard, generic and specific names or by search text.
 */
using System;
using System.Collections.Generic;

namespace com.renvonix.partgen
{
	public interface IDBEntitiesInformation
	{
		bool containsPart(IDBPart part);
		/// <summary>
		/// This overload takes a caller-supplied equality function for comparing two parts.
		/// </summary>
		bool containsPart(IDBPart part, Func<IDBPart, IDBPart, bool> equals);
		IEnumerable<IDBParameter> getParameters(IDBPart part);
		IEnumerable<IDBPart> getParts();
		IEnumerable<IDBPart> getParts(String standard);
		IEnumerable<IDBPart> getParts(String standard, String generic);
		IEnumerable<IDBPart> getParts(String standard, String generic, String specific);
		/// <summary>
		/// The search-text overloads add standard, general and specific filters in that order.
		/// </summary>
		IEnumerable<IDBPart> getPartsLike(String searchText);
		IEnumerable<IDBPart> getPartsLike(String searchText, String standard);
		IEnumerable<IDBPart> getPartsLike(String searchText, String standard, String general);
		IEnumerable<IDBPart> getPartsLike(String searchText, String standard, String general, String specific);
		IEnumerable<IDBParameter> getPrimaryParameters(IDBPart part);
	} // IDBEntitiesInformation
} // DBEntitiesInformation
