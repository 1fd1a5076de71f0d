/*
 * Describes a remote plane source with offset and angle parameters and a plane calculation.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IPlaneProducer.
	/// </summary>
	public interface IPlaneProducer:IRemote
	{
		IDoubleParameter Offset{get;}
		IAngleParameter Angle{get;}
		PlaneXYZ calculatePlane();
	}
}
