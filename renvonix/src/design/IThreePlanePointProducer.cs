using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.design
{

    /** A producer of a point at the intersection of three planes
    */
    public interface IThreePlanePointProducer : IGeometryProducer
    {
		/// <summary>
		/// Each source plane is paired with the member that owns it. Three planes in general
		/// position meet in a single point, and parallel planes give none.
		/// </summary>
		IRemotePlaneProducerXYZ SourcePlane1 { get; }
		IMember PlaneMember1 { get; }
		IRemotePlaneProducerXYZ SourcePlane2 { get; }
		IMember PlaneMember2 { get; }
		IRemotePlaneProducerXYZ SourcePlane3 { get; }
		IMember PlaneMember3 { get; }
    }



}
