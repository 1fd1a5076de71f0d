/*
 * Axial thread figure made of constituent lines, looked up by ID, by end points, or as the line
 * nearest a point; the constants name the three line IDs.
 */
namespace com.renvonix.geometry
{
    public interface IThreadFigureAxialUV
    {
        int getConstituentLineID(PointUV startPt, PointUV endPt);

        LineUV getConstituentLine(int lineID);

        LineUV getNearestLine(PointUV point);
    }

    public struct IThreadFigureAxialUVConstants
    {
        public const int FIRST_LINE_ID = 0;
        public const int SECOND_LINE_ID = 1;
        public const int CLOSE_LINE_ID = 2;
    }
}
