/*
 * The rights table for symbols, built like the design and drawing tables. A static constructor
 * creates one shared array of six Right entries over the RepositoryItemRights bits, and the
 * instance constructor passes it with the SYMBOL type and a localized name to SecureObjectRights.
 * Because each Right constructor call throws ObsoleteException, the static constructor fails and
 * the first use of this class raises TypeInitializationException. The instance constructor and
 * getImpliedAccessRights also throw ObsoleteException.
 */
using com.renvonix.executive.locale;

namespace com.renvonix.admin.secureObjects
{
	public class SymbolRights : SecureObjectRights
	{
		private static readonly Right[] rights;
		
		/// <summary>
		/// The base arguments are evaluated before the base constructor runs, and the child types
		/// are passed as null.
		/// </summary>
		public SymbolRights() : base(SecureObjectTypes.SYMBOL, LString.getLocalizedString("DOM_SYMBOLS"), rights, null)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override long getImpliedAccessRights(long access)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		static SymbolRights()
		{
			// The entries are read, write, delete, check out, check in and admin, with masks 1, 2,
			// 4, 16, 32 and 8, totalling 63. Read has a null notification text, and the two check
			// entries have a null access description.
			rights = new Right[]
            {
                new Right(LString.getLocalizedString("DOM_READ"),
                    LString.getLocalizedString("DOM_ALLOWS_VIEWING_OF_5"), null,
                    RepositoryItemRights.READ),
                new Right(LString.getLocalizedString("DOM_WRITE"),
                    LString.getLocalizedString("DOM_ALLOWS_CREATINGE_OF_4"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_SYMBOLS"),
                    RepositoryItemRights.WRITE),
                new Right(LString.getLocalizedString("DOM_DELETE"),
                    LString.getLocalizedString("DOM_ALLOWS_DELETING_OF_5"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_SYMBOLS_1"),
                    RepositoryItemRights.DELETE),
                new Right(LString.getLocalizedString("DOM_CHECK_OUT"),
                    null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_SYMBOLS_2"),
                    RepositoryItemRights.CHECK_OUT),
                new Right(LString.getLocalizedString("DOM_CHECK_IN"),
                    null,
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_SYMBOLS_3"),
                    RepositoryItemRights.CHECK_IN),
                new Right(LString.getLocalizedString("DOM_ADMINISTRA"),
                    LString.getLocalizedString("DOM_ALLOWS_CHANGING_OF_5"),
                    LString.getLocalizedString("DOM_NOTIFIES_WHEN_SYMBOL"),
                    RepositoryItemRights.ADMIN)
            };
		}
	}
}
