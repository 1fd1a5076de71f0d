/*
 * 3D path evaluated at a percent along it, giving parameter, point, tangent and an end-point flag.
 */
using System;

namespace com.renvonix.geometry
{
    public interface IDataAlongPathXYZ
    {
        double TotalLength
        {
            get;
        }

        bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt, out VectorXYZ tangentAt, out System.Nullable<bool> bIsAtTerminalPoint);
    }
}
