/*
 * Stands in when no geometry method is chosen: it never commits, hides the angle and distance
 * inputs, reports Null as true and gives 0 for MethodName. Because the class is sealed, no
 * subclass can change these answers.
 */
namespace com.renvonix.design
{
    /// <summary>
    /// MethodName: Null
    /// </summary>
    public sealed class NullGeometryInfoHolder : GeometryInfoHolder
    {
        public override bool canCommit()
        {
            return false;
        }
        public int MethodName
        {
            get
            {
                return 0;
            }
        }
        public override bool AngleVisible
        {
            get
            {
                return false;
            }
        }
        public override bool DistanceVisible
        {
            get
            {
                return false;
            }
        }
        public override bool Null
        {
            get
            {
                return true;
            }
        }
    }
}
