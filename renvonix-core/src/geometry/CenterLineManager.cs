namespace com.renvonix.geometry
{
	/// <summary>
	/// Pattern operation types a centre mark can be associated with; -1 means none.
	/// </summary>
	public sealed class CenterLineManager
	{
		public const int CIRCULAR = 0;
		public const int LINEAR = 1;
	}
}
