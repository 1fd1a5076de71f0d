/*
 * Remote equation exposing one residual call over a double array and a flag.
 */
using com.renvonix.net;

namespace com.renvonix.parametrics
{
	public interface IParameterNonlinearEquation : IRemote 
	{
		int residual(double[] res, bool during_eval);	
	} // IParameterNonlinearEquation
} // com.renvonix.parametrics
