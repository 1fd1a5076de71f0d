/*
 * The rights table for designs. A static constructor builds one shared array of six Right entries
 * over the RepositoryItemRights bits, and the instance constructor passes that array, the DESIGN
 * type and a localized name to SecureObjectRights. The Right constructor throws ObsoleteException,
 * so the static constructor fails and the runtime raises TypeInitializationException on first use
 * of this class. The instance constructor and getImpliedAccessRights also throw ObsoleteException.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.admin.secureObjects
{
	public class DesignRights : SecureObjectRights
	{
		private static readonly Right[] rights;
		
		/// <summary>
		/// The base arguments, including the static rights array and the localized name, are
		/// evaluated before the base constructor runs; null is passed for the child types.
		/// </summary>
		public DesignRights() : base(SecureObjectTypes.DESIGN, LString.getLocalizedString("DOM_DESIGNS"), rights, null)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override long getImpliedAccessRights(long access)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		static DesignRights()
		{
			// The entries run read, write, delete, check out, check in, admin, with masks 1, 2, 4,
			// 16, 32 and 8, which total 63. Read has no notification text, and the two check
			// entries have no access description, so those arguments are null.
			rights = new Right[]
            {
                new Right(LString.getLocalizedString("DOM_READ"),
                    LString.getLocalizedString("DOM_ALLOWS_VIEWING_OF_1"), null,
                    RepositoryItemRights.READ),
                new Right(LString.getLocalizedString("DOM_WRITE"),
                    LString.getLocalizedString("DOM_ALLOWS_CREATINGE_OF_1"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DESIGNS"),
                    RepositoryItemRights.WRITE),
                new Right(LString.getLocalizedString("DOM_DELETE"),
                    LString.getLocalizedString("DOM_ALLOWS_DELETING_OF_1"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DESIGNS_1"),
                    RepositoryItemRights.DELETE),
                new Right(LString.getLocalizedString("DOM_CHECK_OUT"), null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DESIGNS_2"),
                    RepositoryItemRights.CHECK_OUT),
                new Right(LString.getLocalizedString("DOM_CHECK_IN"), null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DESIGNS_3"),
                    RepositoryItemRights.CHECK_IN),
                new Right(LString.getLocalizedString("DOM_ADMINISTRA"),
                    LString.getLocalizedString("DOM_ALLOWS_CHANGING_OF_1"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_DESIGN"),
                    RepositoryItemRights.ADMIN)
            };
		}
	}
}
