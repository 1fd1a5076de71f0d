/*
 * Drawing event contract whose one member returns a summary of observations.
 */
#region

using com.renvonix.utils;

#endregion

namespace com.renvonix.drawing
{
    public interface IDrawingEvent
    {
        ObservationSummary Observations { get; }
    }
}
