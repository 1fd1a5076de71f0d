/*
 * Centre figure reporting a minimum-length state and its default extension length.
 */
namespace com.renvonix.geometry
{
    public interface ICenterFigureUV
    {
        bool isMinimumLength();

        double getDefaultExtension();
    }

    public struct ICenterFigureUVConstants
    {
        public const double MINIMUM_LENGTH = 0.254;
    }
}
