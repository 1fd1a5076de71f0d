using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary>
	/// Extrudes a sketch (boss or cut, solid or thin).
	/// </summary>
	public interface IExtrudeSketchOperation : ITopologyOperation, IExtrudeSketchProducer
	{
	}

	/// <summary>
	/// Revolves a sketch about an axis (boss or cut, solid or thin).
	/// </summary>
	public interface IRevolveSketchOperation : ITopologyOperation, IRevolveSketchProducer
	{
	}

	/// <summary>
	/// Places a catalogue feature.
	/// </summary>
	public interface IBaseCatalogFeatureOperation : ITopologyOperation
	{
	}

	/// <summary>
	/// Deletes faces and heals the body.
	/// </summary>
	public interface IDeleteFaceOperation : ITopologyOperation
	{
	}

	/// <summary>
	/// Removes faces and leaves the body open.
	/// </summary>
	public interface IRemoveFaceOperation : ITopologyOperation
	{
	}

	/// <summary>
	/// A feature state of an assembly.
	/// </summary>
	public interface IDesignAssemblyState : IDesignState
	{
	}

	/// <summary>
	/// A mating made by a design mate operation.
	/// </summary>
	public interface IDesignMating : IMating
	{
	}

	/// <summary>
	/// Rack and pinion mate.
	/// </summary>
	public interface IRackMateOperation : IMateOperation
	{
	}

	/// <summary>
	/// Screw mate.
	/// </summary>
	public interface IScrewMateOperation : IMateOperation
	{
	}
}
