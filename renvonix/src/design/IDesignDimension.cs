/*
 * Dimension contract adding a Guid to dimension production and remote access.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.net;
namespace com.renvonix.design
{
	public interface IDesignDimension:IDimensionXYZ, IDimensionProducer, IRemote
	{
		com.renvonix.utils.Guid Guid
		{
			get;
			
		}
	}
}
