/*
 * Path of known total length evaluated at a percent or distance along it, giving parameter, point,
 * tangent and end-point flags.
 */
using System;

namespace com.renvonix.geometry
{
	public interface IDataAlongPathUV
	{
		double TotalLength
		{
			get;
		}
		bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out System.Nullable<bool> bIsAtTerminalPoint);
		bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out System.Nullable<bool> bIsAtTerminalPoint, out System.Nullable<bool> bIsBeyondTerminalPoints);
	}
}
