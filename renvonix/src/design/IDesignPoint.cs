/*
 * Defines a design point that is both a remote XYZ point producer and reference geometry.
 */
using System;
using com.objectspace.jgl;
using com.objectspace.jlo;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.constraint ;
using com.renvonix.engineering;
using com.renvonix.admin;
using com.renvonix.topology;

namespace com.renvonix.design {
	public interface IDesignPoint : IRemotePointProducerXYZ, IDesignReferenceGeometry{
		/// <summary>
		/// Takes a nullable configuration ID, so callers may pass none.
		/// </summary>
		PointXYZ getPoint(Nullable<int> configurationID);
	}
}
