/*
 * The rights table for drawings, following the same pattern as the design table. A static
 * constructor fills one shared array of six Right entries keyed by RepositoryItemRights bits, and
 * the instance constructor passes it with the DRAWING type and a localized name to
 * SecureObjectRights. Each Right constructor call throws ObsoleteException, so the static
 * constructor fails and the first use of this class raises TypeInitializationException. The
 * instance constructor and getImpliedAccessRights throw ObsoleteException as well.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.admin.secureObjects
{
	public class DrawingRights : SecureObjectRights
	{
		private static readonly Right[] rights;
		
		/// <summary>
		/// The localized name and the static array are evaluated first, then the base constructor
		/// runs with null child types.
		/// </summary>
		public DrawingRights() : base(SecureObjectTypes.DRAWING, LString.getLocalizedString("DOM_DRAWINGS"), rights, null)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override long getImpliedAccessRights(long access)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		static DrawingRights()
		{
			// The entries are read, write, delete, check out, check in and admin, whose masks 1,
			// 2, 4, 16, 32 and 8 sum to 63. Read passes a null notification text, and check out
			// and check in pass a null access description.
			rights = new Right[]
            {
                new Right(LString.getLocalizedString("DOM_READ"),
                    LString.getLocalizedString("DOM_ALLOWS_VIEWING_OF_2"), null,
                    RepositoryItemRights.READ),
                new Right(LString.getLocalizedString("DOM_WRITE"),
                    LString.getLocalizedString("DOM_ALLOWS_CREATINGE_OF_2"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DRAWINGS"),
                    RepositoryItemRights.WRITE),
                new Right(LString.getLocalizedString("DOM_DELETE"),
                    LString.getLocalizedString("DOM_ALLOWS_DELETING_OF_2"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DRAWINGS_1"),
                    RepositoryItemRights.DELETE),
                new Right(LString.getLocalizedString("DOM_CHECK_OUT"),
                    null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DRAWINGS_2"),
                    RepositoryItemRights.CHECK_OUT),
                new Right(LString.getLocalizedString("DOM_CHECK_IN"),
                    null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DRAWINGS_3"),
                    RepositoryItemRights.CHECK_IN),
                new Right(LString.getLocalizedString("DOM_ADMINISTRA"),
                    LString.getLocalizedString("DOM_ALLOWS_CHANGING_OF_2"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DRAWING"),
                    RepositoryItemRights.ADMIN)
            };
		}
	}
}
