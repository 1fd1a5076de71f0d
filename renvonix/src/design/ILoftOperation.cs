/*
 * Describes a loft with guide curves, take-off values, tangency flags and several shape options;
 * the struct holds three tangency codes numbered 0 to 2.
 */
using System.Collections.Generic;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
	public interface ILoftOperation:ITopologyOperation,IBooleanProducer
	{
		bool MinimizeCurvature
		{
			get;
		}

		/// <summary>
		/// This is a list of pairs rather than a dictionary, so order is kept and equal keys may
		/// repeat.
		/// </summary>
		List<KeyValuePair<double,double>> TakeOffFactorPairs
		{
			get;
		}

		com.objectspace.jgl.Sequence TakeOffAngles
		{
			get;
		}

		List<bool> TangnecyControlBools
		{
			get;
		}

		com.objectspace.jgl.Sequence LoftableGuideCurves
		{
			get;
		}

		LoftGuidesType GuidesType
		{
			get;
		}

		TwistMinimizationType getTwistMinimizationType();

		FaceTakeOffType getFaceTakeOffType();
		LoftGapType getLoftGapType();
		LoftEndsType getLoftEndsType();

		bool isNoNewTwistVertices();
		bool isArcLength_U_Param();
		bool isArcLength_V_Param();
		bool isRuled();
		bool useSimplified();
	}
	public struct ILoftOperation_Fields
	{
		public const int TANGENCY_NONE_CODE        = 0;
		public const int TANGENCY_TAKEOFF_CODE     = 1;
		public const int TANGENCY_TANGENCY_CODE    = 2;
	}
}
