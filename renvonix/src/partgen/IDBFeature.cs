/*
 * Keyed feature with a settable integer ID and a read-only name.
 */
using System;

namespace com.renvonix.partgen
{
	public interface IDBFeature : IDBKeyed
	{
		#region Public Properties
		int FeatureID { get; set; }
		String FeatureName { get; }
		#endregion
	} // IDBFeature
} // com.renvonix.partgen
