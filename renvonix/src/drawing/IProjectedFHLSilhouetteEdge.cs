/*
 * Read-only contract for a silhouette edge projected into a drawing view. It links the source 3D
 * silhouette edge and face, mesh handle, index values, 2D figure and design member.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.parametrics;
using com.renvonix.topology;


namespace com.renvonix.drawing
{
	public interface IProjectedFHLSilhouetteEdge : IProjectedObject, IRemote
	{
		ISilhouetteEdge SilhouetteEdge { get; }


		IFace SilhouetteFace
		{
			get;
		}


		int IdentifierIndex
		{
			get;
		}


		IntPtr MeshHandle
		{
			get;
		}


		int SilhouetteFaceIndex
		{
			get;
		}

		int PrimaryAdjacentEdgeIndex
		{
			get;
		}


		int SecondaryAdjacentEdgeIndex
		{
			get;
		}


		FigureUV Figure
		{
			get;
		}


		IDesignMember Member
		{
			get;
		}


		/// <summary>
		/// This is the only writable member here, so callers can assign a clipping region id.
		/// </summary>
		int ClippingRegionId
		{
			get;
			set;
		}
	}
}
