/*
 * Matches the plane operation contract, but for points: a geometry operation that exposes the
 * design point it works on.
 */
using com.objectspace.jgl;
using com.objectspace.jlo;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.constraint ;
using com.renvonix.engineering;
using com.renvonix.admin;
using com.renvonix.topology ;
using com.renvonix.xml;
using com.renvonix.repository ;
using com.renvonix.net.collaboration;
using com.renvonix.parametrics;

namespace com.renvonix.design {
    public interface IDesignPointOperation : IDesignGeometryOperation{
        /// <summary>
        /// This property is read-only, since the contract declares no setter.
        /// </summary>
        IDesignPoint Point { get; }
    }
}
