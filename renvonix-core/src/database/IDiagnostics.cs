/*
 * Single hook that writes out diagnostic state through dump.
 */
namespace com.renvonix.database
{
	public interface IDiagnostics
	{
		void dump();
	}
}
