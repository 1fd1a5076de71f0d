/*
 * Remote reference to another drawing, with a map of overrides and a bool hasOverrides check.
 */
#region

using com.objectspace.jgl;
using com.renvonix.net;

#endregion

namespace com.renvonix.drawing
{
    public interface IDrawingReference : IRemote
    {
        Map Overrides { get; }
        IDrawing ReferencedDrawing { get; }
        bool hasOverrides();
    }
}
