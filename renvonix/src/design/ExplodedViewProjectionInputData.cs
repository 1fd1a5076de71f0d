/*
 * Bundles an exploded view identifier with a flag and a distance; the constructor copies the three
 * arguments into public, mutable fields without checking or converting them.
 */
namespace com.renvonix.design
{
    public class ExplodedViewProjectionInputData
    {
        public ExplodedViewProjectionInputData(com.renvonix.utils.Guid targetExplodedViewID, bool targetIsPreV5, double targetPreV5ExplodeDistance)
        {
            explodedViewID = targetExplodedViewID;
            isPreV5 = targetIsPreV5;
            preV5ExplodeDistance = targetPreV5ExplodeDistance;
        }

        public com.renvonix.utils.Guid explodedViewID;
        public bool isPreV5;
        public double preV5ExplodeDistance;
    }
}
