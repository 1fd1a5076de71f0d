/*
 * Point counterpart of the null holder: canCommit always returns false and the virtual MethodName
 * returns 0.
 */
namespace com.renvonix.design
{
    /// <summary>
    /// MethodName: Null
    /// </summary>
    public class NullPointInfoHolder : PointInfoHolder
    {
        public override bool canCommit()
        {
            return false;
        }
        public virtual int MethodName
        {
            get
            {
                return 0;
            }
        }
    }
}
