/*
 * Describes a projected edge segment: its 3D end points, its original and projected 2D figures,
 * and silhouette and tangent flags. It also exposes a change check and int visibility and state
 * codes defined in IProjectedSegment_Fields.
 */
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.drawing
{
	public interface IProjectedSegment : IProjectedObject, IRemote
	{
		IProjectedEdge ProjectedEdge
		{
			get;
		}

		FigureUV Figure
		{
			get;
		}

		FigureUV ProjectedFigure
		{
			get;
		}

		int IdentifierIndex
		{
			get;
		}

		bool hasChanged();

		PointXYZ StartPoint
		{
			get;
		}

		PointXYZ EndPoint
		{
			get;
		}

		bool Silhouette
		{
			get;
		}

		bool Tangent
		{
			get;
		}

		/// <summary>
		/// The matching VISIBILITY_ constants run from 1 to 7, with no zero entry.
		/// </summary>
		int Visibility
		{
			get;
		}

		int State
		{
			get;
		}

		void debugDump(string prefix);
	}


	public struct IProjectedSegment_Fields
	{
		public const int VISIBILITY_VISIBLE = 1;

		public const int VISIBILITY_HIDDEN = 2;

		public const int VISIBILITY_OCCLUDED = 3;

		public const int VISIBILITY_UNDEFINED = 4;

		public const int VISIBILITY_TANGENT = 5;

		public const int VISIBILITY_VISIBLE_TANGENT = 6;

		public const int VISIBILITY_HIDDEN_TANGENT = 7;

		/// <summary>
		/// STATE_ codes are a separate scale that reuses small numbers, so 1 means visible as a
		/// visibility code but in as a state code.
		/// </summary>
		public const int STATE_IN = 1;

		public const int STATE_OUT = 2;
	}


}
