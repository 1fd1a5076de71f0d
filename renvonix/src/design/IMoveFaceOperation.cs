/*
 * Describes moving faces by a numeric move type, with inputs for offsets, an axis, a plane, from
 * and to points, and a direct transform or vector; each geometric input also has a method that
 * takes a substitute-topology policy.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	public interface IMoveFaceOperation:ITopologyOperation
	{
		int MoveType
		{
			get;
		}
		com.objectspace.jgl.Sequence Faces
		{
			get;
		}
		com.objectspace.jgl.Sequence getFaces(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		IDoubleParameter MoveX
		{
			get;
		}

		IDoubleParameter MoveY
		{
			get;
		}

		IDoubleParameter MoveZ
		{
			get;
		}

		IRemoteAxisProducerXYZ Axis
		{
			get;
		}
		IRemoteAxisProducerXYZ getAxis(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		IDoubleParameter Offset
		{
			get;
		}

		IRemotePlaneProducerXYZ Plane
		{
			get;
		}
		IRemotePlaneProducerXYZ getPlane(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		

		IRemotePointProducerXYZ FromPoint
		{
			get;
		}

		IRemotePointProducerXYZ getFromPoint(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		IRemotePointProducerXYZ ToPoint
		{
			get;
		}
		IRemotePointProducerXYZ getToPoint(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);


		TransformXYZ DirectMoveTransform
		{
			get;
		}

		VectorXYZ DirectMoveVector
		{
			get;
		}
	}

	/// <summary>
	/// The values run from 1 to 5. AXIS_AND_OFFSET, PLANAR and COORDINATES here are each one higher
	/// than the same names in IInsertSurfaceOperation_Fields, so the two sets are not
	/// interchangeable.
	/// </summary>
	public struct IMoveFaceOperation_Fields
	{
		public const int AXIS_AND_OFFSET = 1;
		public const int PLANAR			 = 2;
		public const int COORDINATES	 = 3;
		public const int PUSH_PULL		 = 4;
		public const int DIRECT_MOVE	 = 5;
	}
}
