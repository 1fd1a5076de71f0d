namespace com.renvonix.repository
{
	/// <summary>
	/// Marks a class that uses the primitive type codes; the codes are in ITypeInfoConstants_Fields.
	/// </summary>
	public interface ITypeInfoConstants
	{
	}
}
