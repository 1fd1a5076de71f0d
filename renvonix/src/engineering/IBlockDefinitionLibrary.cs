/*
 * Remote collection of block definitions that callers search by name or by Guid, or list in full
 * through the Definitions sequence.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.net;
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IBlockDefinitionLibrary : IRemote
	{
		IBlockDefinition findDefinitionByName(string name);

		IBlockDefinition findDefinitionByGUID(com.renvonix.utils.Guid guid);

		Sequence Definitions { get; }
	}
}
