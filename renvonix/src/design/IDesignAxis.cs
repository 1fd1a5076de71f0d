/*
 * Design axis contract that produces both a line and an axis, each readable for a chosen nullable
 * configuration ID, alongside remote, suppression, deletion and naming members.
 */
using System;
namespace com.renvonix.design
{
	
	public interface IDesignAxis:com.renvonix.geometry.IRemoteAxisProducerXYZ, com.renvonix.geometry.IAxisProducerXYZ, com.renvonix.net.IRemote, IDesignReferenceGeometry, IDesignComponent, com.renvonix.engineering.ISuppressible, IDesignDeletable, com.renvonix.utils.IDeletable, com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer
	{
		com.renvonix.geometry.LineXYZ Line
		{
			get;
			
		}
		com.renvonix.geometry.LineXYZ getLine(System.Nullable<int> configurationID);
		com.renvonix.geometry.AxisXYZ getAxis(System.Nullable<int> configurationID);
	}
}
