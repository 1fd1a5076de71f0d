/*
 * Describes a surface-creating operation that inserts a surface under a transform and can rebuild
 * surface bodies; the struct holds two groups of codes, each starting at 0.
 */
using System.Collections.Generic;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.topology;

namespace com.renvonix.design
{
	public interface IInsertSurfaceOperation:ICreateSurfaceOperation
	{
		IDesignSurface Surface  { get; }
		TransformXYZ Transform  { get; }
		IEntityStringWrapper EntityWrapperObject { get; }
		/// <summary>
		/// Unlike the other members here, this flag can be set.
		/// </summary>
		bool OriginatedAsSurfaceFromFace { get; set; }

		/// <summary>
		/// No text is passed in; callers supply only the restore options and a target configuration
		/// id.
		/// </summary>
		List<ISurfaceBody> restoreSurfaceBodyFromString(bool restoreAutographTables,
														int autographOption,
														int targetConfigID);
	}
	public struct IInsertSurfaceOperation_Fields
	{
		public const int AXIS_AND_OFFSET         = 0;
		public const int PLANAR       	         = 1;
		public const int COORDINATES	         = 2;
		public const int AXIS_AND_ANGLE          = 3;

		/// <summary>
		/// Only STITCH_NONE matches a name in IImportFileOperation_Fields, and it is 2 in both.
		/// </summary>
		public const int STITCH_ADJOINING_FACES  = 0;
		public const int UNSTITCH_TO_FACES       = 1;
		public const int STITCH_NONE		     = 2;
	}
}
