// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System.Runtime.Serialization;

namespace com.objectspace.jgl.serialization
{
	/// <summary>Gives the surrogate selector set on BinaryFormatter when profiles are read and written.</summary>
	public sealed class SerializationContext
	{
		private static readonly SerializationContext singleton = new SerializationContext();
		private readonly SerializationSurrogateManager manager = new SerializationSurrogateManager();

		private SerializationContext() { }

		public static SerializationContext getSingleton() { return singleton; }
		public SerializationSurrogateManager getSerializationSurrogateManager() { return manager; }
	}

	/// <summary>The containers here are [Serializable] themselves, so no surrogates are registered.</summary>
	public sealed class SerializationSurrogateManager
	{
		private readonly SurrogateSelector selector = new SurrogateSelector();
		public ISurrogateSelector getSurrogateSelector() { return selector; }
	}
}
