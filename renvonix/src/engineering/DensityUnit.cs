/*
 * Two unit parts, distance and mass, with implicit values 0 and 1.
 */
namespace com.renvonix.engineering
{
	public enum DensityUnit
	{
		Distance, 
		Mass
	}
}
