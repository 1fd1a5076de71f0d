/*
 * Holds a mesh for a mesh info holder that can always commit and hides both the angle and distance
 * fields.
 */
using com.renvonix.net;

namespace com.renvonix.design
{
    public class RemoteFileMeshInfoHolder : MeshInfoHolder
    {
        public topology.IGeometryMesh geometryMesh;
        public RemoteFileMeshInfoHolder(topology.IGeometryMesh geometryMesh)
        {
            this.geometryMesh = geometryMesh;
        }
        public override bool canCommit()
        {
            // The mesh is not checked here, so commit is allowed even when it is null.
            return true;
        }
        public override bool AngleVisible
        {	get{ return false;}	}
        public override bool DistanceVisible
        {	get{ return false;}	}
        public virtual topology.IGeometryMesh GeometryMesh
        {   get{return geometryMesh;}   }
    }
}
