/*
 * Read-only tapped thread sizes: length, major, minor, pitch and tap drill diameters, an internal
 * flag, and diameters in model units that depend on a settable conversion factor.
 */
namespace com.renvonix.geometry
{
    public interface ITappedThread
	{
		double ThreadLength
		{
			get;
		}
		double MajorDiameter
		{
			get;
		}
		double MajorDiameterInModelUnits
		{
			get;
		}
		double MinorDiameterInModelUnits
		{
			get;
		}
		double MinorDiameter
		{
			get;
		}
		double PitchDiameter
		{
			get;
		}
		double TapDrillDiameter
		{
			get;
		}
		bool Internal
		{
			get;
		}
		double ModelUnitsConversionFactor
		{
			set;
		}
		
	}
}
