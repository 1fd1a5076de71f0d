using com.renvonix.net;
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	/// <summary>
	/// Ends a feature at the Depth parameter from the root point along the direction.
	/// </summary>
	public interface IBlindEndCondition : IBoundaryCondition
	{
	}

	/// <summary>
	/// Spreads the Depth evenly on both sides of the root point.
	/// </summary>
	public interface IMidPlaneCondition : IBoundaryCondition
	{
	}

	/// <summary>
	/// Ends a revolve at its Angle on one side of the sketch plane.
	/// </summary>
	public interface IBlindAngleEndCondition : IRevolveBoundaryCondition
	{
	}

	/// <summary>
	/// Spreads the revolve Angle evenly on both sides of the sketch plane.
	/// </summary>
	public interface IMidPlaneAngleCondition : IRevolveBoundaryCondition
	{
	}

	/// <summary>
	/// Revolves by Angle on one side and ReverseAngle on the other.
	/// </summary>
	public interface IUnequalAngleCondition : IRevolveBoundaryCondition
	{
	}

	/// <summary>
	/// How a sweep ends; ISweepToGeometryCondition ends it at a piece of geometry.
	/// </summary>
	public interface ISweepTerminationCondition : IDesignComponent, IRemote
	{
	}
}
