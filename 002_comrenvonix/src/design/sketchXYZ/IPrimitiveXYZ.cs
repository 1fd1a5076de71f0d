namespace com.renvonix.design.sketchXYZ
{
    /// <summary>
    /// Sketch element that belongs to a 3D sketch, carries header properties and can produce a
    /// planar figure.
    /// </summary>
    public interface IPrimitiveXYZ :
        ISketchXYZComponent,
        com.renvonix.engineering.IHeaderPropertiesOwner,
        com.renvonix.engineering.IPlanarFigureProducer
    {
        bool Driven { get; }
    }
}
