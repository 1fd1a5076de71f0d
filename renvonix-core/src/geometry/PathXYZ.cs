using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	/// <summary>  This abstract class represents a generic single-segment path figure in 3-space.  This class 
	/// immediately extends the FigureXYZ abstract class and thus provides all of the geometric and topological
	/// functionality of a basic 3D figure.
	/// 
	/// </summary>
	
	public abstract class PathXYZ:FigureXYZ
	{
		
	}
}
