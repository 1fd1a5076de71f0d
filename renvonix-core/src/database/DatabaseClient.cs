using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	/// <summary> This abstract class represents a class requiring a connection object rather than a
	/// mere database handler.  The database caching subsystem maintains and removes
	/// its database objects based off of connections to those objects, however this
	/// abstract class is intended to hold information that requires a connection behind it.
	///
	/// </summary>
	/// <version>  4/13/2010
	/// </version>
	public abstract class DatabaseClient
	{
		
		/// <summary> Get the data associated with a given user transaction identifier.
		///
		/// </summary>
		/// <param name="identifier">the identifier that you're having an issue with.
		/// </param>
		internal virtual object getTransactionData(int identifier)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        /// <summary> Determine if this ExtendedObservable's connection is associated
        /// with an on-going database 'transaction'.  This fieldless definition
        /// exists because <seealso cref="Database"/> s do not currently exist as a hierarchcal implementation
        /// this does not do anything.
        ///
        /// </summary>
        /// <returns> true if connection is part of current transaction, false otherwise
        /// </returns>
        public virtual bool inTransaction()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        /// <summary> Associate transient state information with a given identifier
        /// for this class at hand.  <b>Note</b>:  this is really only a holding
        /// pen at present, there is no actual understanding of the behaviour or capability
        /// of this mgmt.
        ///
        /// </summary>
        /// <param name="identifier"> a user ID
        /// </param>
        /// <param name="data"> a generic reference stored on a per instance basis,
        /// this is just used to store transient state.
        /// </param>
        internal virtual void  setTransactionData(int identifier, System.Object data)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }
    }
}
