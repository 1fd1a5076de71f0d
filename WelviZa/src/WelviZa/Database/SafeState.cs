/*
 * Two-value state: Active is 0 and InActive is 1.
 */
namespace WelviZa.Database
{
    public enum SafeState
    {
        Active = 0,
        InActive = 1
    }
}
