/*
 * Sweep operation combining the boolean, sketch, thin and draft-angle producer contracts. It
 * exposes the path targets, a rigid flag, a termination condition and the path as a FigureXYZ. The
 * companion struct names three int sweep types, 0 to 2, though no member here returns one.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.geometry;

namespace com.renvonix.design
{
    public interface ISweepSketchOperation : ITopologyOperation, IBooleanProducer, IDesignSketchProducer, IThinProducer, IDraftAngleProducer
    {
        com.objectspace.jgl.Sequence PathTargetObjects { get; }

        /// <summary>
        /// Policy-taking overload of PathTargetObjects, returning an untyped jgl Sequence.
        /// </summary>
        com.objectspace.jgl.Sequence getPathTargetObjects(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
        Boolean Rigid { get; }
        ISweepTerminationCondition TerminationCondition { get; }
        FigureXYZ PathFigureXYZ { get; }
    }
    public struct ISweepSketchOperation_Fields
    {
        public const int ENTIRE_PATH_SWEEP_TYPE = 0;
        public const int TO_GEOMETRY_SWEEP_TYPE = 1;
        public const int TO_NEXT_SWEEP_TYPE = 2;
    }
}
