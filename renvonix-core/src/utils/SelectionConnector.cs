namespace com.renvonix.utils
{

    /// <summary>
    /// execute activates the selection and then toggles the instance into it. It clears first when
    /// single selection is forced or the clearFirst argument is true. routeSelect is the step a
    /// subclass can override.
    /// </summary>
    public class SelectionConnector : IRouteConnector
    {
        public SelectionConnector(Selection selection, bool forceSingleSelection)
        {
            this.selection = selection;
            this.forceSingleSelection = forceSingleSelection;
        }

        public void execute(object instance, object clearFirst)
        {
            selection.activate();
            // clearFirst is unboxed to bool, so a null or a value of another type throws.
            routeSelect(selection, instance, forceSingleSelection || (((bool)clearFirst)));
        }

        private Selection selection;

        private bool forceSingleSelection;

        protected internal virtual void routeSelect(Selection selection, object instance, bool clearFirst)
        {
            selection.toggle(instance, clearFirst);
        }
    }
}
