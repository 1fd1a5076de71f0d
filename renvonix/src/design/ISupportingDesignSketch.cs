namespace com.renvonix.design
{
    /// <summary>
    /// This is used by IDesignSketchProducer's that need to have another 
    /// Design Sketch that it is based off of. The current example is
    /// sketch extrusion. The SketchPlaneProducer implements this interface
    /// to support constraining the sketch that the extrude is extruding from
    /// to remain on the original plane.
    /// </summary>
    public interface ISupportingDesignSketch
    {
        IDesignSketch SupportingDesignSketch { get; }
    }
}
