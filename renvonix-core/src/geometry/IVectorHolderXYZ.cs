/*
 * Vector producer whose vector can also be replaced.
 */
namespace com.renvonix.geometry
{
    public interface IVectorHolderXYZ : IVectorProducerXYZ
	{
		void setVector(VectorXYZ vector);
	}
}
