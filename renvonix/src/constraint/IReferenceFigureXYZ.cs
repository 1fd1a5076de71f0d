/*
 * Base 3D reference figure. It offers status and flags, fix and unfix, inclusion in or removal
 * from the solution, equality, transform listeners and a debug dump with a prefix.
 */
namespace com.renvonix.constraint{
	public interface IReferenceFigureXYZ:com.renvonix.net.IRemote{
		int Status{get;}
		bool Constrained{get;}
		bool ForcedInSolution{get;}
		bool Fixed{get;}
		void fix();
		void fix(bool forceInSolution);
		void includeInSolution();
		bool isEqual(IReferenceFigureXYZ other);
		void removeFromSolution();
		void unfix();
		void addTransformListenerXYZ(geometry.ITransformListenerXYZ listener);
		void debugDump(string prefix);
	}
}
