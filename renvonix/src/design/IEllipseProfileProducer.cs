using com.renvonix.parametrics;

namespace com.renvonix.design
{
    /// <summary>
    /// An IEllipseProfileProducer is used to define an elliptical
    /// profile for a Boss, Cut, or Thin feature.
    /// </summary>
    public interface IEllipseProfileProducer : IOffsetAngleProfileProducer, ILoftedFlangeProfileProducer
    {
        /// <summary>
        /// Returns the first diameter of this profile.
        /// </summary>
        IDoubleParameter getDiameter1();

        /// <summary>
        /// Returns the second diameter of this profile.
        /// </summary>
        IDoubleParameter getDiameter2();

        /// <summary>
        /// The seam width can be set as a parameter or read and written as a plain double.
        /// </summary>
        IDoubleParameter getSeamWidth();
        void setSeamWidth(IDoubleParameter seamWidth);
        double SeamWidthValue { get; set; }
    }
}
