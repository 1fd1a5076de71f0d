/*
 * Shell operation with one overall thickness plus per-face thicknesses, the faces to remove and an
 * inside-or-outside choice.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.net;
using com.objectspace.jgl;
using com.objectspace.jgl.adapters;

namespace com.renvonix.design
{
    public interface IShellOperation : ITopologyOperation
    {

                    IDoubleParameter Thickness { get; }
                    Sequence MultiThickFaces { get; }
                    /// <summary>
                    /// DoubleArray of thicknesses held alongside the MultiThickFaces Sequence.
                    /// </summary>
                    DoubleArray Thicknesses { get; }
                    Sequence RemovedFaces { get; }
		/// <summary>
		/// Policy-taking overloads of RemovedFaces and MultiThickFaces.
		/// </summary>
		Sequence getRemoveFaces(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
		Sequence getMultiThickFaces(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

        Boolean shellInside();
    }
}
