/*
 * Line pattern with an id, a name, a total pattern length, visibility and continuity flags, and
 * its segment lengths. getEndSegment and getEndSegmentPercentage take a length and a scale factor
 * and report on the segment where the pattern ends.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
    public interface ILinePattern
    {
        String getID();

        String getName();

        int HashCode
        {
            get;
        }

        double PatternLength
        {
            get;
        }

        bool IsContinuous
        {
            get;
        }

        bool IsVisible
        {
            get;
        }

        Sequence LengthSegments
        {
            get;
        }

        int getEndSegment(double length, double scaleFactor);

        double getEndSegmentPercentage(double length, double scaleFactor);
    }
}
