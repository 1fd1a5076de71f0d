namespace com.renvonix.utils
{
	/// <summary>
	/// Extended <see cref="INameProducer"/> which allows changes to
	/// what it currently holds.
	/// </summary>
	public interface INameHolder : INameProducer
	{
		/// <summary>
		/// Sets the name of whatever this instance has a reference to.
		/// </summary>
		/// <param name="name">The new name.</param>
		void setName(string name);
	}
}
