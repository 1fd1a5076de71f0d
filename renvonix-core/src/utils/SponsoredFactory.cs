using System;


namespace com.renvonix.utils
{
    using LRuntimeException           = com.renvonix.executive.locale.LRuntimeException;

    /// <summary>
    /// Creates objects by handing the work to a FactorySponsor chosen by the argument's runtime
    /// type. Sponsors are kept in a LinearMap whose key comparison uses IsAssignableFrom instead of
    /// equality, so a lookup can match a sponsor registered for a related type. Every public method
    /// locks the factory. lastSponsor records the sponsor most recently looked up or registered.
    /// </summary>
    public class SponsoredFactory
    {
        /// <summary>
        /// Create a new instance with a permissions assigned.
        /// </summary>
        ///
        /// <param name="argument">the object to  to use in order to obtain an instance </param>
        /// <returns> the new instance </returns>
        public virtual object newInstance(object argument)
        {
            lock (this)
            {
                // A null argument throws here, while newPossibleInstance returns null for it. When
                // no sponsor matches, SponsorNotRegisteredException is thrown.
                lastSponsor = (FactorySponsor)sponsors.get(argument.GetType());
                if (lastSponsor == null)
                {
                    throw new SponsorNotRegisteredException(argument);
                }
                // The sponsor runs while the lock is held, so other threads wait. A call back into
                // the factory on the same thread can still enter, because the lock is reentrant.
                return lastSponsor.newInstance(argument);
            }
        }

        /// <summary>
        ///   Checks for a sponsor for the argument passed in. If one is found
        ///   newInstance is called on that sponsor, otherwise null is returned.
        /// </summary>
        public virtual object newPossibleInstance(object argument)
        {
            lock (this)
            {
                if (argument == null)
                {
                    return null;
                }
                lastSponsor = (FactorySponsor)sponsors.get(argument.GetType());
                return (lastSponsor != null) ? lastSponsor.newInstance(argument) : null;
            }
        }

        public virtual void registerSponsor(FactorySponsor sponsor)
        {
            lock (this)
            {
                // The new sponsor also becomes lastSponsor.
                sponsors.add(sponsor.SponsorClass, lastSponsor = sponsor);
            }
        }

        public virtual void removeSponsor(FactorySponsor sponsor)
        {
            lock (this)
            {
                lastSponsor = null;
                System.Type inputClass = sponsor.SponsorClass;
                // The entry is removed only if the lookup returns this very sponsor. Because
                // lookup uses IsAssignableFrom, it can find a different sponsor, and then nothing
                // is removed. lastSponsor is cleared in either case.
                if (sponsors.get(inputClass) == sponsor)
                {
                    sponsors.remove(inputClass);
                }
            }
        }

        protected internal virtual FactorySponsor LastSponsor
        {
            get
            {
                return lastSponsor;
            }
        }

        protected internal FactorySponsor getSponsor(Type inputClass)
        {
            return (FactorySponsor)sponsors.get(inputClass);
        }

        public class SponsorNotRegisteredException : LRuntimeException
        {
            /// <summary>
            /// The message argument is the full name of the source object's type.
            /// </summary>
            public SponsorNotRegisteredException(object source) : base(source.GetType().FullName, false)
            {
            }
        }

        [global::System.Serializable]
        private sealed class AssignableFromBinaryPredicate : com.objectspace.jgl.BinaryPredicate
        {
            public bool execute(object first, object second)
            {
                // Both arguments must be Type instances, or the casts throw.
                return ((Type)first).IsAssignableFrom((Type)second);
            }
        }

        public SponsoredFactory()
        {
            sponsors = new LinearMap(new AssignableFromBinaryPredicate());
        }

        private FactorySponsor lastSponsor;
        private LinearMap sponsors;
    }
}
