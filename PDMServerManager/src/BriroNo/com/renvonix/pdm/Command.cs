using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    /// <summary>
    /// Base of the commands made by CommandFactory: a command belongs to the page that offers it,
    /// is required (shown) unless it says otherwise, is available unless it says otherwise, and
    /// does nothing unless it says what.
    /// </summary>
    public abstract class Command : ICommand
    {
        private Form owner;

        public Command(ServerManagementPage owner)
        {
            this.owner = owner;
        }

        // the page the command acts for
        public Form Owner
        {
            get
            {
                return owner;
            }
        }

        public virtual void execute()
        {
        }

        public virtual bool isAvailable()
        {
            return true;
        }

        public virtual bool Required
        {
            get
            {
                return true;
            }
        }
    }
}
