namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// User interface classes that implement this for processing callback
    /// when the UI 
    /// </summary>
    internal interface ICultureUpdate
    {
        void AddToCultureObserver();
        void RemoveFromCultureObserver();
        bool IsPageDisposed { get; }
        void UpdateCurrentUICulture();
    }
}
