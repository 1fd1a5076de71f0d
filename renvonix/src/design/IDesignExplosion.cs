/*
 * Remote explosion contract: automatic explosion, per-member transforms, and stepping parts,
 * subassemblies and axes by a distance.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.objectspace.jgl;
namespace com.renvonix.design
{
	public interface IDesignExplosion:IRemote
	{
		bool autoExplode();
		
		TransformXYZ getMemberTransform(IDesignMember member);
		
		void stepExecutedExplosion(Sequence parts, Sequence subAssemblies, Sequence axes, double distance);
	}
}
