namespace com.renvonix.geometry
{
    /// <summary>
    /// Reads or sets whether the right-hand rule applies to a direction.
    /// </summary>
    public interface IHandedness
    {
        bool isRightHandRule();
        void setRightHandRule(bool direction);
    }
}
