/*
 * Subclasses register System.Type members into a private list through addMember.
 */
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public abstract class Package
	{
		private com.objectspace.jgl.Array members = new com.objectspace.jgl.Array();

		protected internal virtual void addMember(System.Type member)
		{
			members.add(member);
		}
	}
}
