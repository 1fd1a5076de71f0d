// Stands for the ADODB COM interop class RecordsetClass (an ADO recordset).
// Plain stand-in: the only caller (com.renvonix.database.ADORecordsetWrapper) just creates one.
namespace ADODB
{
	/// <summary>
	/// Plain stand-in for an ADO recordset; it holds no data and talks to no provider.
	/// </summary>
	public class RecordsetClass
	{
	}
}
