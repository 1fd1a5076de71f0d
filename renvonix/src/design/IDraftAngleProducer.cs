using com.renvonix.geometry;
using com.renvonix.parametrics;

namespace com.renvonix.design
{
    /// <summary>
    /// The draft angle, both as a parameter and as the value a draft actually gave.
    /// </summary>
    public interface IDraftAngleProducer
    {
        /// <summary>
        /// Get the actual AngleUV as calculated by a draft operation.
        /// </summary>
        AngleUV ActualDraftAngle { get; }

        /// <summary>
        /// Get the IAngleParameter for the draft angle.
        /// </summary>
        IAngleParameter DraftAngle { get; }
    }
}
