/*
 * Describes a pattern along a path, with count, spacing, start point and orientation choices, plus
 * spacing and count values cached from execution.
 */
using com.renvonix.parametrics;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IPathPatternOperation:IPatternOperation
	{
		IIntegerParameter PatternNo
		{
			get;
		}
		IDoubleParameter Spacing
		{
			get;
		}
		bool Reverse
		{
			get;
		}
		bool DistributeAcrossEntirePath
		{
			get;
		}
		double SpacingCachedFromExecute
		{
			get;
		}

		/// <summary>
		/// This value is a double, whereas PatternNo is an integer parameter.
		/// </summary>
		double PatternNoCachedFromExecute
		{
			get;
		}

		com.objectspace.jgl.Sequence PathTargetObjects
		{
			get;
		}

		com.objectspace.jgl.Sequence getPathTargetObjects(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		

		PathPatternStartPointStrategy StartPointStrategy
		{
			get;
		}
		PathReferenceOrientation PathOrientation
		{
			get;
		}

		/// <summary>
		/// This differs from getStartPoint only in letter case; C# keeps them as separate members.
		/// </summary>
		IRemotePointProducerXYZ GetStartPoint
		{
			get;
		}
		IRemotePointProducerXYZ getStartPoint(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		FigureXYZ PathFigureXYZ
		{
			get;
		}
	}
}
