namespace com.renvonix.geometry
{
    using System;

    /// <summary>
    /// Represents a scaling operation. The scale factor is an immutable
    /// object.
    /// </summary>
    [Serializable]
    public sealed class ScaleFactor
    {
        /// <summary>
        /// ScaleFactor == 1.0
        /// </summary>
        public static readonly ScaleFactor IDENTITY_SCALEFACTOR = new ScaleFactor(1.0);

        public readonly double magnitude;

        public readonly TransformUV transformUV;

        public readonly TransformXYZ transformXYZ;

        public ScaleFactor(double magnitude)
        {
            this.magnitude = magnitude;
            this.transformUV = TransformUV.newScale(magnitude);
            this.transformXYZ = TransformXYZ.newScale(magnitude);
        }

    }
}
