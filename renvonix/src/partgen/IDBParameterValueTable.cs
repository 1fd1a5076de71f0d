/*
 * Table of recordable values for one parameter, with driving parameters, applicable features, a
 * validity flag, and the rows also grouped by value set.
 */
using System;
using System.Collections.Generic;

namespace com.renvonix.partgen
{
	public interface IDBParameterValueTable
	{
		List<IDBFeature> ApplicableFeatures { get; }
		IEnumerable<IDBParameter> DrivingParameters { get; }
		Boolean IsValid { get; }
		List<IDBRecordableParameterValue> Rows { get; }
		IDBParameter Parameter { get; }
		List<IDBRecordableParameterValue> RowsGroupedByValueSet { get; }
	} // IDBParameterValueTable
} // com.renvonix.partgen
