using com.renvonix.net;
using com.renvonix.geometry;

namespace com.renvonix.parametrics
{
	/// <summary>
	/// Interface for  remote angle parameters.</summary>
	public interface  IAngleParameter : IParameter
	{
		AngleUV Angle { get; }
	} // IAngleParameter
} // com.renvonix.parametrics
