/*
 * Answers whether an int state ID is among the provider's targets.
 */
namespace com.renvonix.design
{
    public interface ITargetStateIDsProvider
    {
        bool targetsStateID(int candidateStateID);
    }
}
