using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.admin;
using com.renvonix.engineering;

namespace com.renvonix.design {
/**
 * Interface for synthesized primitives.
 *<P> Primitives support the BlockComponent interface so that they may be independently
 * edited
 *<P> Primitives support IHeaderPropertiesOwner so that they may independently display the 
 * IEntityHeader object.
 *<P> An IPrimitive is an element in a sketchpointChildMap The PrimitiveUV interface extends BlockComponent,
 * Figure on the assumption that there is a case in which it is necessary to associate one
 * primitive with more than one figure, in which case it will be necessary to enumerate components
 * of the composite figure perhaps by shelf index.
 * <p>One case for the association described above is the case of a pattern which is effectively
 * a matrix definition, otherwise there should be no compelling reason to implement it.
 * <p>For the case of composite primitives such as Holes and Ordinates, owning entities use the
 * primary reference figure of the primitive.
 *
 * @version   V1.0 April. 28, 2000
 */
public interface IPrimitive : IBlockComponent, com.renvonix.net.IRemote, IHeaderPropertiesOwner, IPlanarFigureProducer
{
	/**
	* Used for debug only.
	*/
	void debugDump(string prefix);
	/// <summary>
	/// Used for debug only, like debugDump.
	/// </summary>
	void debugDumpSource(string prefix);
	bool Driven {get;}
  /**
   * Obtain our nearest AxisPointUV constraint child.
   * <p>No instances are created if there is no nearby AxisPointUV constraint.
   *
   * @param targetPoint the reference point that determines the constraint
   * @return an IReferenceAxisUV object representing the nearest AxisPointUV constraint
   * <p>Null if no nearby AxisPointUV constraint exists.
   */
	IReferenceAxisUV findNearestReferenceAxis(PointUV targetPoint);
  /**
   * Obtain our nearest ReferencePointUV constraint child.
   * <p>No instances are created if there is no nearby ReferencePointUV constraint.
   *
   * @param point the reference point that determines the constraint
   * @return an IReferencePointUV object representing the nearest ReferencePointUV constraint
   * <p>Null if no nearby ReferencePointUV constraint exists.
   */
	IReferencePointUV findNearestReferencePoint(PointUV point);
  /**
   * Obtain our nearest ReferencePointUV constraint child.
   * <p>No instances are created if there is no nearby ReferencePointUV constraint.
   *
   * @param point the reference point that determines the constraint
   * @return an IReferencePointUV object representing the nearest ReferencePointUV constraint
   * <p>Null if no nearby ReferencePointUV constraint exists.
   */
	IReferencePointUV findNearestReferencePoint(PointUV point, PointUV pickedPoint, Sequence clipperSet=null);
	/// <summary>
	/// The whole figure, not only the primary reference figure.
	/// </summary>
	FigureUV FullFigure{get;}
  /**
   * Obtain our map of reference figures data.
   *<p> The object map holds a ReferenceFiguresData object that maintains the map.
   */
	HashMap getReferenceFiguresData();
  /**
   * Obtain our nearest ReferencePointUV constraint child.
   * <p>No instances are created if there is no nearby ReferencePointUV constraint.
   *
   * @param point the reference point that determines the constraint
   * @return an IReferencePointUV object representing the nearest ReferencePointUV constraint
   * <p>Null if no nearby ReferencePointUV constraint exists.
   */
	IReferencePointUV getReferencePoint(PointUV point);
  /**
  * Primitives are always part of a Block.  When this is true, 
  * the Block maintains a map of reference figures.
  *<p> Primitives may also exist independently, in which case they manage their own
  * map of reference figures.
  */
	bool hasReferenceFigures();
	/// <summary>
	/// True for construction geometry rather than part of the design.
	/// </summary>
	bool Helper {get;}
  /**
   * Primitives are numbered starting with one so that the base
   * reference figure is the only member of the map when the sketchpointChildMap is created.
   *
   * @version   V1.0 April. 28, 2000
   */
	int ID{get;}
  /**
   * Obtain our IReferenceFigureUV object at the PRIMARY_REF_FIGURE shelf location.
   * <p>
   * @deprecated shelf access superceded by sketchpointChildMap population model.
   * @see #PRIMARY_REF_FIGURE
   */
  IReferenceFigureUV PrimaryReferenceFigure{get;}
  /**
   * Returns a sequence of maintained IReferenceFigureUV objects.<p>
   * 
   * <p>Synthesized primitives maintain different reference
   * primitives based on their display entity assignments
   * and control geometry definitions.
   * <P>This media to building synthesized primitives achieve
   * maximum flexibility in defining figures based on user
   * care-factors.
   */
	Sequence ReferenceFigures{get;}

}

/// <summary>
/// Interfaces cannot hold fields, so the shelf index sits in this companion struct.
/// </summary>
public struct IPrimitive_Fields {

  /**
   * Defined slot for primary reference figure
   *
   * @version   V1.0 April. 28, 2000
   */
  public static int PRIMARY_REF_FIGURE = 1;		  // defined position for primary reference figure
}
}
