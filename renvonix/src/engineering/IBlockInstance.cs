/*
 * Describes a placed block instance: its definition, position point, rotation angle, separate x
 * and y scales read through methods, and instance transform. It also covers its tagged field
 * instances with their extents and transforms, its entity layers, and flags for explodability and
 * retained definition layers.
 */
using com.renvonix.design;
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for IBlockInstance.
	/// </summary>
	public interface IBlockInstance : IBlockComponent, IHeaderPropertiesOwner
	{
		Sequence AllTaggedFieldInstances { get; }
		IBlockDefinition Definition { get; }
		HashSet EntityLayers { get; }

		bool Explodable { get; }
		
		ExtentUV Extents { get; }
		ExtentUV ExtentsForTaggedFieldInstances { get; }
		
		double getxScale();
		double getyScale();
		
		bool hasTaggedFieldInstances();

		TransformUV InstanceTransform { get; }
		  
		PointUV PositionPoint { get; }
		
		bool RetainDefinitionLayers { get; }
		AngleUV RotationAngle { get; }

		Sequence TaggedFieldInstances { get; }
		Sequence TransformsForTaggedFieldInstances { get; }
	}
}
