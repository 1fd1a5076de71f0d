/*
 * Surface scale operation with a single scale factor parameter and an about-centroid flag.
 */
using System;
using com.renvonix.parametrics;
using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.design
{
    public interface IScaleSurfaceOperation : IModifySurfaceOperation
    {
        Boolean IsAboutCentroid { get; }
        IDoubleParameter ScaleFactorParameter { get; }
    }
    public struct IScaleSurfaceOperation_Fields
    {
        /// <summary>
        /// Const value 1.0, compiled into callers, so a change needs them rebuilt.
        /// </summary>
        public const System.Double DEFAULT_SCALE = 1.0;
    }
}
