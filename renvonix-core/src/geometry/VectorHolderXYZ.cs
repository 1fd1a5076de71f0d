/*
 * Mutable holder of one VectorXYZ that can be swapped through setVector; copyTransform builds a
 * new holder and leaves this one unchanged.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.renvonix.geometry
{
    [Serializable]
    public class VectorHolderXYZ : IVectorHolderXYZ
    {
        private VectorXYZ vector;

        public VectorHolderXYZ(VectorXYZ vector)
        {
            this.vector = vector;
        }

        #region IVectorHolderXYZ Members

        public virtual void setVector(VectorXYZ vector)
        {
            this.vector = vector;
        }

        #endregion
        #region IVectorProducerXYZ Members

        public virtual VectorXYZ getVector()
        {
            return vector;
        }


        /// <summary>
        /// Reads through the virtual getVector, so a subclass that overrides it changes what is
        /// copied. A null transform gives a new holder pointing to the same VectorXYZ, whose fields
        /// are readonly.
        /// </summary>
        public virtual IVectorProducerXYZ copyTransform(TransformXYZ transform)
        {
            VectorXYZ tempVector = this.getVector();
            if (transform != null)
            {
                tempVector = transform.transform(tempVector);
            }
            return new VectorHolderXYZ(tempVector);
        }

        #endregion
    }
}
