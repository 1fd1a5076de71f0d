/*
 * Callbacks for parameter changes and removals, each returning a Restorer, plus a cache reset.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.parametrics
{
	public interface IParameterOwner
	{
		void resetCachedData();
		Restorer onParameterChanging(IParameter parameter, Object newValue);
		Restorer onParameterRemoved(IParameter parameter);
	} // IParameterOwner
} // com.renvonix.parametrics
