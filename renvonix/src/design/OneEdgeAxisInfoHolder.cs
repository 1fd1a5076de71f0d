/*
 * Holds one selected edge or axis for defining an axis, and rejects curved edges. Edge and axis
 * picking are open only until something is held. After that, commit is allowed unless the held
 * remote is an IEdge that reports itself as not straight. HasInvalidSelection and the status
 * message use the same curved-edge test, so the UI flags and explains exactly the cases that block
 * commit.
 */
using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class OneEdgeAxisInfoHolder : AxisInfoHolder
	{
		public OneEdgeAxisInfoHolder(IMember edgeMember, IRemote edge) 
		{
			this.edge = edge;
            this.edgeMember = edgeMember;
		}

		public override bool canCommit()
		{
			// Being unable to select an edge means a remote is held, so this reads as "held and
			// not curved".
			return !CanSelectEdge && !HasCurvedEdge;
		}

		public virtual IRemote Edge
		{
			get 
			{
				return edge;
			}
		}

        public virtual IMember EdgeMember 
        {
            get 
            {
                return edgeMember;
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
        public override bool CanSelectAxis 
		{
			get 
			{
				return Edge == null;
			}
		}

		public override bool CanSelectEdge 
		{
			get 
			{
				return Edge == null;
			}
		}

        public override bool CanSelectPlane 
		{
			get 
			{
				return false;
			}
		}

        public override bool CanSelectCurvedSurface 
		{
			get 
			{
				return false;
			}
		}

        public override bool CanSelectPoint 
		{
			get 
			{
				return false;
			}
		}

		public override bool HasInvalidSelection 
		{
			get 
			{
				return HasCurvedEdge;
			}
		}

        public override string StatusMessage 
		{
			get 
			{
				if (Edge == null) 
				{
					return LString.getLocalizedString("MSG_SELECT_STRAIGHT_EDGE_AXIS");
				} 
				else if (HasCurvedEdge) 
				{
					return LString.getLocalizedString("MSG_INVALID_STRAIGHT_EDGE");
				}
				else 
				{
					return base.StatusMessage;
				}
			}
		}

        private bool HasCurvedEdge 
		{
			get 
			{
				// Only IEdge remotes are tested; a held remote that is not an IEdge counts as
				// acceptable.
				return Edge != null && (Edge is IEdge) && !(((IEdge) edge).Straight);
			}
		}

        IMember edgeMember;
        IRemote edge;
	}
}
