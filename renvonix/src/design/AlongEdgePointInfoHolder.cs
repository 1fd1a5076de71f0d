/*
 * Holds the selection for placing a point along an edge at a ratio, with the ratio kept by the
 * base class and the edge and its member fixed at construction. The properties tell the picking UI
 * what can still be picked and which message to show. Only an edge can be picked, and only while
 * none is held. A held curved edge blocks commit and marks the selection invalid.
 */
using System;
using com.renvonix.topology;
using com.renvonix.utils;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    public class AlongEdgePointInfoHolder : RatioInfoHolder
    {
        public AlongEdgePointInfoHolder(IMember edgeMember, IEdge edge, double ratio):base(ratio)
        {
            this.edgeMember = edgeMember;
            this.edge = edge;
        }
        private IMember edgeMember;
        private IEdge edge;

        public override bool canCommit()
        {
            // This returns false whenever no edge has been picked, whether or not there is a
            // member.
            if (edge == null)
            {
                return false;
            }
            // Once an edge is held, commit depends only on its straightness, which agrees with
            // HasInvalidSelection.
            return edge.Straight;
        }
        public virtual IEdge Edge
        {   get{return edge;}   }
        public virtual IMember EdgeMember
        {   get{return edgeMember;} }


        public override bool CoordinateOptionVisible
        {
            get{return false;}
        }
        /// <summary>
        /// The edge is set only in the constructor, so a holder built with an edge never offers
        /// edge picking.
        /// </summary>
        public override bool CanSelectEdge
        {   get{return Edge == null;}   }

        public override bool CanSelectAxis
        {
            get{return false;}
        }
        public override bool CanSelectCurvedSurface
        {
            get{return false;}
        }
        public override bool CanSelectPlane
        {
            get{return false;}
        }
        public override bool CanSelectPoint
        {
            get{return false;}
        }
        public override String StatusMessage
        {
            get
            {
                if(CanSelectEdge)
                {
                    return LString.getLocalizedString ("MSG_SELECT_STRAIGHT_EDGE");
                }

                // This line is reached only when an edge is held, because CanSelectEdge is true
                // otherwise, so Edge is not null here.
                if(!Edge.Straight)
                {
                    return LString.getLocalizedString ("MSG_INVALID_STRAIGHT_EDGE");
                }
                return base.StatusMessage;
            }
        }
        /// <summary>
        /// A missing edge counts as incomplete, not invalid; only a held curved edge is flagged.
        /// </summary>
        public override bool HasInvalidSelection
        
        {get{return Edge != null && !Edge.Straight;}}
    }
}
