namespace com.renvonix.utils
{

    /// <summary>
    /// Update passes only notifications that come from a Selection on to updateSelectionObserver.
    /// The Selection constructor registers this observer. reset does nothing unless it is
    /// overridden.
    /// </summary>
    public abstract class SelectionObserver : global::SupportClass.IObserver
    {
        public abstract void updateSelectionObserver(Selection selection, object argument);

        public SelectionObserver()
        {
        }

        public SelectionObserver(Selection selection)
        {
            selection.AddObserver(this);
        }

        public virtual void reset(Selection selection)
        {
        }

        public virtual void Update(global::SupportClass.Observable observedObject, object argument)
        {
            if (observedObject is Selection)
            {
                updateSelectionObserver((Selection)observedObject, argument);
            }
        }
    }
}
