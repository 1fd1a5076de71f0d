/*
 * Geometry operation contract whose result is exposed as a read-only design mesh.
 */
using com.renvonix.net;
using com.renvonix.engineering;
namespace com.renvonix.design
{
	public interface IDesignMeshOperation:IDesignGeometryOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
	{
		IDesignMesh Mesh
		{
			get;
			
		}
	}
}
