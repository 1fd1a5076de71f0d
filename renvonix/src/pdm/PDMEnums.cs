using com.renvonix.pdm;

namespace com.renvonix.pdm
{
	/// <summary>
	/// Specifies the state of the PDM Server Database Connection.
	/// </summary>
	public enum SafeState
	{
		/// <summary>
		/// No explicit values are given, so Active is 0 and is the enum's default.
		/// </summary>
		Active,
		InActive,
	}

    /// <summary>
    /// Specifies the state of the Server Check-in operation
    /// </summary>
    public enum PDMCheckinStatus
    {
        /// <summary>
        /// None is 0 and so is the default before any check-in step.
        /// </summary>
        None,
        Packaging,
        Uploading,
        Updating,
        Completed,
        Error
    }
}
