/*
 * Activity states of a safe; Active is zero, so it is the default value.
 */
namespace BriroNo.com.renvonix.pdm
{
    public enum SafeState
    {
        Active = 0,
        InActive
    }
}
