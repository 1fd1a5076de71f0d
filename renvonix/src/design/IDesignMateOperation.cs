/*
 * Assembly mate operation contract exposing two angle parameters and two distance parameters,
 * aligned, oriented and nonspecified flags, and its constraint and bound types.
 */
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.constraint;
namespace com.renvonix.design
{
	/// <summary> Interface definition for a Design Mate operational feature.
	/// 
	/// </summary>
	
	public interface IDesignMateOperation:IMateOperation, IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
	{
		IAngleParameter Angle
		{
			get;
		}
		IAngleParameter Angle2
		{
			get;
		}
		IDoubleParameter Distance
		{
			get;
		}
		IDoubleParameter Distance2
		{
			get;
		}
		bool Aligned
		{
			get;
		}
		bool Oriented
		{
			get;
		}
		bool Nonspecified
		{
			get;
		}
		AssemblyConstraintTypes ConstraintType
		{
			get;
		}
		ConstraintBoundTypeXYZ BoundType
		{
			get;
		}
	}
}
