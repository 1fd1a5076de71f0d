namespace com.renvonix.utils
{

    public class SelectionRebroadcaster : BaseSelectionRebroadcaster
    {

        public SelectionRebroadcaster(Notable rebroadcastingHost, bool bDebug = false) : base(rebroadcastingHost, bDebug)
        {
        }

        /// <summary>
        /// The base accepts every candidate; derived classes narrow it.
        /// </summary>
        public virtual bool canRebroadcast(object candidate)
        {
            return true;
        }

        /// <summary>
        /// The dervied class must return the object that actually needs to be superseded 
        /// by the candidate object that was added/removed.
        /// </summary>
        /// <param name="candidate"> </param>
        /// <returns> object to dethrone </returns>
        public override object rebroadcastObject(object candidate)
        {
            // Null means "do not rebroadcast".
            if (!canRebroadcast(candidate))
            {
                return null;
            }
            return candidate;
        }
    }
}
