/*
 * Struct holding one string constant, named as a key for drawing properties.
 */
#region

#endregion

namespace com.renvonix.drawing
{
    public struct IDrawingContext_Fields
    {
        public const string DRAWING_PROPERTIES_KEY = "Drawing Workspace";
    }
}
