using System;
using System.Collections.Generic;

namespace com.renvonix.utils
{
    /// <summary>
    /// Collects and restores objects implementing IRestorer in last-in first-out order.
    /// </summary>
    public class AccumulatedRestorer : Restorer
    {
        /// <summary>
        /// Restored from last to first, so the most recently added restorer undoes its change
        /// first.
        /// </summary>
        private List<IRestorer> restorers;

        /// <summary>
        /// Constructs a new <code>AccumulatedRestorer</code> with the given list of <code>IRestorer</code>s.
        /// </summary>
        /// <param name="targetRestorers">a list of <code>IRestorer</code>s</param>
        public AccumulatedRestorer(List<IRestorer> targetRestorers)
        {
            // The list is kept by reference. Items the caller adds to it later are also restored.
            this.restorers = targetRestorers;
        }

        /// <summary>
        /// Constructs a new <code>AccumulatedRestorer</code> with an empty list of <code>IRestorer</code></summary>
        public AccumulatedRestorer()
        {
            restorers = new List<IRestorer>();
        }

        /// <summary>
        /// Adds an <code>IRestorer</code> to the end of the underlying list of <code>IRestorer</code></summary>
        /// <param name="targetRestorer">the <code>IRestorer</code> to add</param>
        public void addRestorer(IRestorer targetRestorer)
        {
            restorers.Add(targetRestorer);
        }

        /// <summary>
        /// Runs the restore() explicitly defined by the <code>IRestorer</code> interface
        /// on each item in the list associated with this object in the reverse order
        /// they were added.
        /// </summary>
        /// <exception cref="Exception">if the restoration operation fails for any reason.</exception>
        public override void restore()
        {
            // Reverse order: later changes are undone before the ones they may depend on. An
            // exception stops the loop, and earlier-added restorers are not run.
            for (int i = restorers.Count - 1; i >= 0; i--)
            {
                restorers[i].restore();
            }
        }
    }
}
