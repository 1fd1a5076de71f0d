/*
 * Unit systems with explicit values 0 to 3; the two SI variants sit at 0 and 3.
 */
namespace com.renvonix.engineering
{
	public enum RenvonixLibrarySystemUnits
	{
		SI_KPa = 0,
		English = 1,
		Metric = 2,
		SI_MPa = 3
	}
}
