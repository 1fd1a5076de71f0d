/*
 * Read-only summary of how many topology objects of each kind exist. The counts are copied from a
 * 32-entry array that is indexed by the ITopologyObject_Fields type codes, and each getter returns
 * one slot.
 */
using System;

namespace com.renvonix.topology
{
	public class TopologySummary
	{
		/// <summary>
		/// Bit-valued constants. Some combine two bits: TCOEDGE_ID is 4096 + 256 = 4352, TEDGE_ID
		/// is 1024 + 16 = 1040, and TVERTEX_ID is 2 + 1 = 3.
		/// </summary>
		public const int BODY_ID = (1 << 28);
		public const int LUMP_ID = (1 << 26);
		public const int SHELL_ID = (1 << 25);
		public const int FACE_ID = (1 << 23);
		public const int LOOP_ID = (1 << 14);
		public const int WIRE_ID = (1 << 13);
		public const int COEDGE_ID = (1 << 12);
		public const int TCOEDGE_ID = (1 << 12) + (1 << 8);
		public const int EDGE_ID = (1 << 10);
		public const int TEDGE_ID = (1 << 10) + (1 << 4);
		public const int VERTEX_ID = (1 << 1);
		public const int TVERTEX_ID = (1 << 1) + 1;

		/// <summary>
		/// Allocated at 32 zeros, so any slot not copied in reads as zero. Only slots 0 to 11 are
		/// read by the getters.
		/// </summary>
		private int[] topologyCounts = new int[32];

		public TopologySummary(int[] topologyCounts)
		{
			// Only an array of exactly 32 entries is copied. For example, a 12-entry array is
			// ignored and every count stays 0. A null array throws on the Length check.
			if (topologyCounts.Length == 32)
			{
				// The values are copied rather than the reference kept, so later changes to the
				// caller's array do not show here.
				Array.Copy(topologyCounts, 0, this.topologyCounts, 0, 32);
			}
		}

		public virtual int BodyCount
		{
			get
			{
				// Looks up the slot numbered by the type code; the body code is 0, so the count
				// comes from slot 0.
				return topologyCounts[ITopologyObject_Fields.BodyTopologyType];
			}
		}

		public virtual int LumpCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.LumpTopologyType];
			}
		}

		public virtual int ShellCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.ShellTopologyType];
			}
		}

		public virtual int FaceCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.FaceTopologyType];
			}
		}

		public virtual int LoopCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.LoopTopologyType];
			}
		}

		public virtual int WireCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.WireTopologyType];
			}
		}

		public virtual int CoedgeCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.CoedgeTopologyType];
			}
		}

		public virtual int TCoedgeCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.TCoedgeTopologyType];
			}
		}

		public virtual int EdgeCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.EdgeTopologyType];
			}
		}

		public virtual int TEdgeCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.TEdgeTopologyType];
			}
		}

		public virtual int VertexCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.VertexTopologyType];
			}
		}

		public virtual int TVertexCount
		{
			get
			{
				return topologyCounts[ITopologyObject_Fields.TVertexTopologyType];
			}
		}

	}

}
