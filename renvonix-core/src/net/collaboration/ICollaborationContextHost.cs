/*
 * Anything that exposes a collaboration context holder.
 */
namespace com.renvonix.net.collaboration
{
    public interface ICollaborationContextHost
    {
        CollaborationContextHolder CollaborationContextHolder
        {
            get;
        }
    }
}
