/*
 * Describes a remote configuration with a Guid, a name, a comment, a color, a line pattern and
 * default, hidden and locked flags. It holds a Sequence of inhabitants and can test whether a
 * given remote object is among them.
 */
using com.renvonix.net;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IConfiguration.
	/// </summary>
	public interface IConfiguration : IRemote
	{
		Guid ID { get; }
		string Comment { get; }
		int Color { get; }
		Sequence Inhabitants { get; }
		LinePattern LinePattern { get; }
		string Name { get; }
		bool Default { get; }
		bool Hidden { get; }
		bool Locked { get; }

		bool includesInhabitant( IRemote inhabitant );
	}
}
