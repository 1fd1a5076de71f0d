/*
 * Mesh reference geometry contract exposing extents, transform and the underlying geometry mesh
 * for each configuration. It also gives per-triangle normals, ray hit testing, sampled vertex
 * normals and autosurface status.
 */
using System;
using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.engineering;
using com.renvonix.utils;
using System.Collections.Generic;
using com.renvonix.geometry;
namespace com.renvonix.design
{
	/// <summary> Interface definition for an design Mesh object, an IReferenceGeometry.
	/// 
	/// </summary>
	
	public interface IDesignMesh:IDesignReferenceGeometry, IDesignComponent, IRemote, ISuppressible, IDesignDeletable, IDeletable, IRemoteNameProducer, INameProducer
	{
		ExtentXYZ Extents
		{
			get;
			
		}
		IGeometryMesh getGeometryMesh();
		IGeometryMesh getGeometryMesh(System.Nullable<int> configurationID);
		VectorXYZ getNormal(int triIndex);
		/// <summary>
		/// Both lists are out parameters, so the method must assign them before it returns;
		/// numDesiredPoints sets the requested sample count.
		/// </summary>
		void  getRepresentativeVertexNormals(out List<PointXYZ> vertices, out List<VectorXYZ> normals, int numDesiredPoints);
		bool hasAutosurfaceFailed();
		bool isAutosurfaced();
		bool isAutosurfaceInProgress();
		TransformXYZ MeshTransform
		{
			get;
			
		}
		/// <summary>
		/// Returns the hit point and gives the index of the hit triangle through the out parameter,
		/// which matches the index that getNormal takes.
		/// </summary>
		PointXYZ nearestHitPoint(PointXYZ rayStartPoint, VectorXYZ rayDirection, out int triIndex);
	}
}
