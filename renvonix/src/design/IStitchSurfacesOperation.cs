/*
 * Surface stitch operation with an int StitchOption; the companion struct names the values 0 and
 * 1.
 */
using com.renvonix.parametrics;
using com.renvonix.net;
namespace com.renvonix.design
{
    public interface IStitchSurfacesOperation : IModifySurfaceOperation
    {
        int StitchOption { get; }
    }
    public struct IStitchSurfacesOperation_Fields
    {
        public const int STITCH_TO_SINGLE_SURFACE = 0;
        /// <summary>
        /// Both values are consts, compiled into callers.
        /// </summary>
        public const int STITCH_TO_SOLID = 1;
    }
}
