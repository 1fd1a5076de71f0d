using System;
namespace com.renvonix.partgen
{
	/// <summary>
	/// Kinds of value a catalogue parameter holds (IDBParameterType.TypeID,
	/// IDBRecordableParameterValue.ValueType).
	/// </summary>
	public sealed class ParameterTypes
	{
		public enum ID
		{
			Unknown = 0,
			Integer,
			Double,
			Distance,
			Angle,
			String,
			Boolean
		}

		private ParameterTypes()
		{
		}
	} // ParameterTypes
} // com.renvonix.partgen
