/*
 * Design operation contract producing reference geometry, with a write-only geometry name.
 */
using com.renvonix.net;
using com.renvonix.engineering;
namespace com.renvonix.design
{
	public interface IDesignGeometryOperation:IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
	{
		string GeometryName
		{
			set;
			
		}
		IDesignReferenceGeometry Geometry
		{
			get;
			
		}
	}
}
