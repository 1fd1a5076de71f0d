namespace com.renvonix.geometry
{
    /// <summary>
    /// Cache owner with a callback for when a generic dependent UV changes.
    /// </summary>
    public interface IGenericDependentUVOwner : ICachedData
	{
		void onGenericDependentUVChanging();
	}
}
