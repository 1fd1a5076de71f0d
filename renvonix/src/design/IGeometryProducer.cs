/*
 * Defines a remote producer that computes geometry and exposes its parameters, its proxies, and
 * its offset, scale and angle values.
 */
using System.Collections.Generic;

using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IGeometryProducer.
	/// </summary>
	public interface IGeometryProducer:IRemote
	{
		IGeometryXYZ calculateGeometry();
		IGeometryXYZ calculateValidGeometry();
		com.renvonix.geometry.ExtentUV Extents{get;}
		LineXYZ Line{get;}
		IDoubleParameter Offset{get;}
		IDoubleParameter Scale{get;}
		com.objectspace.jgl.Sequence AllProxies{get;}
		IAngleParameter Angle{get;}
		com.objectspace.jgl.Sequence Parameters{get;}
		/// <summary>
		/// The list is passed by ref, so an implementation may replace the list object itself, and
		/// the caller then sees the replacement.
		/// </summary>
		bool hasCircularDependencies(ref List<INameHolder> upStreamDependentsChain);
	}
}
