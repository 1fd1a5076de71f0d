/*
 * Sketch member contract: it gives its geometric figure and finds its line style through the layer
 * manager passed in.
 */
namespace com.renvonix.design.sketchXYZ
{
    public interface ISketchXYZComponent : com.renvonix.net.IRemote
    {
        com.renvonix.geometry.FigureXYZ Figure { get; }
        com.renvonix.geometry.LineStyle getLineStyle(com.renvonix.engineering.EntityLayerManager layerManager);
    }
}
