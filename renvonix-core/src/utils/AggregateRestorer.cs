using System;
using System.Collections.Generic;

namespace com.renvonix.utils
{
    /// <summary>
    /// Collects and restores objects implementing Restorer in append order,
    /// use only when you really need the AggregateRestorer, i.e. when the
    /// restorers are not instances of IRestorer.
    /// </summary>
    public class AggregateRestorer : Restorer
    {
        private List<Restorer> restorers;

        /// <summary>
        /// Constructs a new <code>AggregateRestorer</code> with the given list of <code>Restorer</code>s.
        /// </summary>
        /// <param name="targetRestorers">a list of <code>Restorer</code>s</param>
        public AggregateRestorer(List<Restorer> targetRestorers)
        {
            // The list is kept by reference, so the caller's later changes to it take effect here.
            this.restorers = targetRestorers;
        }

        /// <summary>Constructs a new <code>AggregateRestorer</code> with an empty list of <code>Restorer</code></summary>
        public AggregateRestorer()
        {
            restorers = new List<Restorer>();
        }

        /// <summary>Adds an <code>Restorer</code> to the end of the underlying list of <code>Restorer</code></summary>
        /// <param name="restorer">the <code>Restorer</code> to add</param>
        public void addRestorer(Restorer restorer)
        {
            restorers.Add(restorer);
        }

        /// <summary>
        /// Returns a copy, so changing it does not change this object's list. The Restorer objects
        /// themselves are shared.
        /// </summary>
        public List<Restorer> Restorers { get { return new List<Restorer>(restorers); } }

        /// <summary>Runs the restore() explicitly defined by the <code>Restorer</code> abstract class
        /// on each item in the list associated with this object.</summary>
        /// <exception cref="Exception">if the restoration operation fails for any reason.</exception>
        public override void restore()
        {
            // Runs in append order. An exception skips the rest. Adding to the list during this
            // loop makes the enumerator throw InvalidOperationException.
            foreach (Restorer restorer in restorers)
            {
                restorer.restore();
            }
        }
    }
}
