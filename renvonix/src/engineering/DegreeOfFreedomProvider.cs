namespace com.renvonix.engineering
{
	/// <summary>
	/// Status values that tell which degree of freedom of a sketch figure is still free; an
	/// ellipse reports its major or its minor radius.
	/// </summary>
	public static class DegreeOfFreedomProvider
	{
		public const int MAJOR_RADIUS_STATUS = 1;
	}
}
