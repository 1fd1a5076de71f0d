/*
 * Describes a mirrored part taken from a source part configuration; the id is nullable and is
 * paired with a string in the config infos.
 */
using System.Collections.Generic;
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IMirrorPartOperation:IDesignBooleanBaseOperation,IBooleanProducer
	{
		int? SourcePartConfigID
		{
			get;
		}

		KeyValuePair<int?,string> SourcePartConfigInfo
		{
			get;
		}

		List<KeyValuePair<int?,string>> SourcePartConfigInfos
		{
			get;
		}
	}
}
