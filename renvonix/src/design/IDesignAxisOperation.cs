/*
 * Geometry operation contract whose result is exposed as a read-only design axis.
 */
namespace com.renvonix.design
{
	public interface IDesignAxisOperation:IDesignGeometryOperation, IDesignOperation, IDesignComponent, com.renvonix.net.IRemote, com.renvonix.engineering.ISuppressible, com.renvonix.engineering.IVisible
	{
		IDesignAxis Axis
		{
			get;
			
		}
	}
}
