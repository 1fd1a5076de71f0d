/*
 * Sketch event contract whose one member returns a summary of observations.
 */
namespace com.renvonix.design.sketchXYZ
{
    public interface ISketchXYZEvent
    {
        com.renvonix.utils.ObservationSummary Observations { get; }
    }
}
