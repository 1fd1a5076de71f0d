/*
 * Annotation holder, reachable remotely, that exposes a readable and writable Redline.
 */
namespace com.renvonix.engineering
{
	public interface IRedlineHolder : IAbstractAnnotationHolder, com.renvonix.net.IRemote
	{
		Redline Redline { get; set;}
	} // IRedlineHolder
} // com.renvonix.engineering
