/*
 * A user-facing checkout failure that can carry the references it concerns. The default
 * constructor uses a message resource ID, while the single-string constructor treats its text as a
 * literal message.
 */
using com.objectspace.jgl;

namespace com.renvonix.repository
{

    /// <summary>
    /// Technically this should derive from RepositoryException, see CloseCoverController.
    /// </summary>
    /// <seealso cref= com.renvonix.admin.CloseCoverController </seealso>
    /// <seealso cref= com.renvonix.repository.CheckoutRequest </seealso>
    public class UnableToCheckoutException : RepositoryUserException
    {
        private Sequence references;

        public UnableToCheckoutException() : base("DOM_UNABLE_TO_CHECKOUT", true)
        {
        } // UnableToCheckoutException


        public UnableToCheckoutException(System.String message) : base(message, false)
        {
        } // UnableToCheckoutException


        public UnableToCheckoutException(System.String resourceID, System.Object postitionalArgument) : base(resourceID, postitionalArgument)
        {
        } // UnableToCheckoutException


        public virtual void addReference(RepositoryReference reference)
        {
            // The list is created on first use, so an exception with no added references allocates
            // none.
            if (references == null)
            {
                references = new SList();
            }
            references.add(reference);
        }	// addReference


        public virtual Sequence References
        {
            set
            {
                references = value;
            }
            get
            {
                // The getter never returns null: a missing list, including one set to null, is
                // replaced by a new empty one.
                if (references == null)
                {
                    references = new SList();
                }
                return references;
            }
        }


    }	// UnableToCheckoutException
}
