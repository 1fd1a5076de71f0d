/*
 * Keeps an edge, its member and a ratio for placing a point at an edge parameter, and allows
 * commit only while a straight edge is held; it hides the coordinate option and leaves the other
 * selection rules to RatioInfoHolder.
 */
using com.renvonix.topology;
using com.renvonix.utils;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    public class AtEdgeParameterPointInfoHolder : RatioInfoHolder
    {
        private IMember edgeMember;
        private IEdge edge;
        public AtEdgeParameterPointInfoHolder(IMember edgeMember, IEdge edge, double ratio): base(ratio)
        {
            this.edgeMember = edgeMember;
            this.edge = edge;
        }

        public override bool canCommit()
        {
            // Without an edge commit is refused, whether or not there is a member.
            if (edge == null)
            {
                return false;
            }
            // A held curved edge is refused in the same way as a missing one.
            return edge.Straight;
        }
        public virtual IEdge Edge
        {   get{return edge;}   }
        public virtual IMember EdgeMember
        {  get{return edgeMember;}  }


        #region Abstract Methods Implementation

        public override bool CoordinateOptionVisible
        {
            get{return false;}
        }
        #endregion
    }
}
