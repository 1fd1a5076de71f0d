namespace com.renvonix.design
{
	public interface IExternalCosmeticThreadInfoBag
	{
		/// <summary>
		/// Pitch is given as threads per inch, not as a distance per thread.
		/// </summary>
		double getPitchInThreadsPerInch();

		double ExternalDiameter
		{
			get;
		}

		/// <summary>
		/// should translate to length of threads
		/// </summary>
		double ThreadLength
		{
			get;
		}

		com.objectspace.jgl.Sequence StartCenterRays
		{
			get;
		}

		/// <summary>
		/// Ids of the cylindrical faces the cosmetic thread is placed on.
		/// </summary>
		com.objectspace.jgl.Sequence CylidricalFaceIds
		{
			get;
		}
	}
}
