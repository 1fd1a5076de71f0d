/*
 * Integer codes for each kind of topology object, from body through the T variants of edge, vertex
 * and coedge.
 */
namespace com.renvonix.topology
{
	using com.renvonix.design;
	using PointXYZ = com.renvonix.geometry.PointXYZ;

	public struct ITopologyObject_Fields
	{
		/// <summary>
		/// The codes run without gaps from 0 to 11. TopologySummary uses them as indexes into its
		/// 32-slot count array, so every code must stay below 32.
		/// </summary>
		public static readonly int BodyTopologyType = 0;
		public static readonly int LumpTopologyType = 1;
		public static readonly int ShellTopologyType = 2;
		public static readonly int FaceTopologyType = 3;
		public static readonly int EdgeTopologyType = 4;
		public static readonly int VertexTopologyType = 5;
		public static readonly int CoedgeTopologyType = 6;
		public static readonly int WireTopologyType = 7;
		public static readonly int LoopTopologyType = 8;
		public static readonly int TEdgeTopologyType = 9;
		public static readonly int TVertexTopologyType = 10;
		public static readonly int TCoedgeTopologyType = 11;
	}
}
