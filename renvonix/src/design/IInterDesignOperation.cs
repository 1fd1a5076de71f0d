/*
 * Describes a mate that reaches another design through an inclusion guid path; the guid is fully
 * qualified because using System would make a bare Guid mean System.Guid.
 */
using System;

namespace com.renvonix.design
{
	public interface IInterDesignOperation:IDesignMateOperation
	{
		com.objectspace.jgl.Sequence InclusionGuidPathToSlaveDesign
		{
			get;
		}

		com.renvonix.utils.Guid DependantGuid
		{
			get;
		}


	}
}
