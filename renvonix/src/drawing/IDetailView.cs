/*
 * Draggable, plane-producing drawing view that returns its parent views as a sequence.
 */
#region

#endregion

namespace com.renvonix.drawing
{
    public interface IDetailView :
        IDrawingView,
        com.renvonix.engineering.IDragItem,
        com.renvonix.geometry.IPlaneProducerXYZ
    {
        com.objectspace.jgl.Sequence getParentViews();
    }
}
