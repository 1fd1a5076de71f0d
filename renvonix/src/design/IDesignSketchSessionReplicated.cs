/*
 * Declares two members under IReplicatedMethods. One builds an IDesignAssociatedGeometry from an
 * IGeometryProducer; the other gives an existing one a new producer.
 */
using com.renvonix.geometry;
using com.renvonix.net.collaboration;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.utils;

namespace com.renvonix.design
{
    public interface IDesignSketchSessionReplicated : IReplicatedMethods
    {
        IDesignAssociatedGeometry addReferenceGeometry(IGeometryProducer geometryProducer);

        void modifyReferenceGeometry(IDesignAssociatedGeometry geometry, IGeometryProducer geometryProducer);
    }
}
