/*
 * Radial thread figure exposed as a circular figure.
 */
namespace com.renvonix.geometry
{
    public interface IThreadFigureRadialUV
    {
        CircularFigureUV getRadialThreadFigure();
    }
}
