/*
 * Joins three contracts into one sketch primitive type and adds a read-only Driven flag.
 */
namespace com.renvonix.design.sketchXYZ
{
    public interface IPrimitiveXYZ :
        ISketchXYZComponent,
        com.renvonix.design.IHeaderPropertiesOwner,
        com.renvonix.design.IPlanarFigureProducer
    {
        bool Driven { get; }
    }
}
