/*
 * An abstract base for turning a template object into a WebObjectKey through makeKeyFor, which
 * each subclass must implement. Every subclass constructor chains to the protected constructor,
 * which throws ObsoleteException.
 */
using System;
using com.renvonix.objectWeb;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.objectWeb
{

    /// <summary> Class for producing instances of WebObjectKey from objects given as templates.</summary>
    public abstract class WebObjectKeyProducer                                           
    {

        #region instance count management
        static int instanceCount;
        public static int InstanceCount
        {
            get { throw new ObsoleteException(); }
        }
        #endregion

        public readonly Type keyClass;

        protected internal abstract WebObjectKey makeKeyFor(Object obj);

        protected internal WebObjectKeyProducer(Type keyClass)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Decrements the count under a lock on the base type, and since the static field lives in
        /// the base class, all subclasses share one counter.
        /// </summary>
        ~WebObjectKeyProducer()
        {
            lock (typeof(WebObjectKeyProducer))
            {
                instanceCount--;
            }
        }
    }
}
