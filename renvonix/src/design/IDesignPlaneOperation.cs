/*
 * Adds to the design geometry operation contract a way to reach the plane that an operation works
 * on.
 */
using com.objectspace.jgl;
using com.objectspace.jlo;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.constraint ;
using com.renvonix.engineering;
using com.renvonix.parametrics;
using com.renvonix.admin;
using com.renvonix.topology ;
using com.renvonix.xml;
using com.renvonix.repository ;
using com.renvonix.net.collaboration;

namespace com.renvonix.design {
    public interface IDesignPlaneOperation : IDesignGeometryOperation{
        /// <summary>
        /// This property is read-only: implementers supply the plane, and callers cannot set it.
        /// </summary>
        IDesignPlane Plane { get;}
    }
}
