using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IHandleMeshProducer.
	/// </summary>
	public interface IHandleMeshProducer : IMeshProducer
	{
		/// <summary>
		/// Native handles for the mesh and for its factory.
		/// </summary>
		IntPtr Handle { get; }
		IntPtr MeshFactoryHandle { get; }
	}
}
