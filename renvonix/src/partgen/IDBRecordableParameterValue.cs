/*
 * Parameter value that can be recorded with its driving parameter, a low and high driving range,
 * feature, option, value set, and emptiness and validity flags.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBRecordableParameterValue : IDBParameterValue
	{
		#region Public Properties
		/// <summary>
		/// DrivenID and ValueSet are nullable ints, so either may be absent.
		/// </summary>
		int? DrivenID { get; set; }
        	IDBParameter DrivingParameter { get; set; }
		object DrivingRangeLo { get; set; }
		object DrivingRangeHi { get; set; }
		String DrivingString { get; set; }
		IDBFeature Feature { get; set; }
		Boolean HasDrivingParameters { get; }
		Boolean IsEmpty { get; }
		Boolean IsValid { get; }
		IDBOption Option { get; set; }
		IDBParameter Parameter { get; set; }
		String StringValue { get; }
		string ToString();
		Object Value { get; set; }
		int? ValueSet { get; set; }
		ParameterTypes.ID ValueType { get; }
		#endregion
	} // IDBRecordableParameterValue
} // com.renvonix.partgen
