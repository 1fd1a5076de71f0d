/*
 * Thread definition that links a TappedThread to a settable integer ID.
 */
using com.renvonix.engineering;

namespace com.renvonix.partgen
{
	public interface IDBThreadDefinition
	{
		TappedThread TappedThread { get; }
		int ThreadDefnID { get; set; }
	} // IDBThreadDefinition
} // com.renvonix.partgen
