namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// A user-invokable command whose availability is checked before it runs.
    /// </summary>
    public interface ICommand
    {
        // commistion the command
        void execute ();

        // is available to use
        bool isAvailable ();        

        // was created by the system to determine availablity.
        bool Required { get; }
    }
}
