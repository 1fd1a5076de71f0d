using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
	/// <summary>
	/// A design entity that may be deleted (see utils IDeletable.canDelete).
	/// </summary>
	public interface IDesignDeletable : com.renvonix.utils.IDeletable
	{
	}

	/// <summary>
	/// A profile a loft may run through: a sketch, a 3D sketch or a face.
	/// </summary>
	public interface ILoftable
	{
	}

	/// <summary>
	/// A pattern mating that mirrors its seed inclusions.
	/// </summary>
	public interface IMirrorMating : IPatternMating
	{
	}

	/// <summary>
	/// Base of the operations applied to a set of edges (fillet, chamfer, corner round, thread).
	/// </summary>
	public interface IMultipleEdgeOperation : ITopologyOperation
	{
	}

	/// <summary>
	/// Base of the operations that change existing surfaces (position, scale, stitch).
	/// </summary>
	public interface IModifySurfaceOperation : IDesignOperation
	{
	}

	/// <summary>
	/// Base of the surface position transforms.
	/// </summary>
	public interface IPositionSurfaceBase
	{
	}

	/// <summary>
	/// Raised when a watched value of a producer or transform changes.
	/// </summary>
	public delegate void ValueChangedCallback(object sender, System.EventArgs e);

	/// <summary>
	/// A configuration of a part (constants in IDesignPartConfiguration_Fields).
	/// </summary>
	public interface IDesignPartConfiguration : IDesignConfiguration
	{
	}

	/// <summary>
	/// A configuration of an assembly (constants in IDesignAssemblyConfiguration_Fields).
	/// </summary>
	public interface IDesignAssemblyConfiguration : IDesignConfiguration
	{
	}

	/// <summary>
	/// Unites, subtracts or intersects bodies (constants in IDesignBooleanOperation_Fields).
	/// </summary>
	public interface IDesignBooleanOperation : ITopologyOperation
	{
		BooleanOperator Operator { get; }
	}

	/// <summary>
	/// Gives the figure of one sketch primitive.
	/// </summary>
	public interface ISketchFigureProducer : IRemote
	{
	}

	/// <summary>
	/// A mesh producing feature reached across the Orb.
	/// </summary>
	public interface IRemoteMeshProducer : IRemote, com.renvonix.utils.IMeshProducer
	{
	}

	/// <summary>
	/// A flange on one edge with length, bend radius and bend angle.
	/// </summary>
	public interface IMockFlangeOperation : ITopologyOperation
	{
	}

	/// <summary>
	/// Combines a design mesh with the bodies.
	/// </summary>
	public interface IMeshBooleanOperation : IDesignOperation
	{
	}

	/// <summary>
	/// Turns a design mesh into a solid.
	/// </summary>
	public interface IMeshToSolidOperation : IDesignOperation
	{
	}
}
