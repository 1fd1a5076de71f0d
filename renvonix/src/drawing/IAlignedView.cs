/*
 * Drawing view contract that can also be dragged and produce a plane, and adds an alignment flag
 * and transform.
 */
namespace com.renvonix.drawing
{
    public interface IAlignedView :
        IDrawingView,
        com.renvonix.engineering.IDragItem,
        com.renvonix.geometry.IPlaneProducerXYZ
    {
        bool Aligned { get; }
        com.renvonix.geometry.TransformXYZ AlignedViewTransform { get; }
    }
}
