using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	using JGLVectorPhysical = com.objectspace.jgl.adapters.JGLVectorPhysical;
	using IntArray = com.objectspace.jgl.adapters.IntArray;
	using JGLFloatArray = com.objectspace.jgl.adapters.JGLFloatArray;
	using FloatArray = com.objectspace.jgl.adapters.FloatArray;
	using Array = com.objectspace.jgl.Array;
	using Container = com.objectspace.jgl.Container;
	using ForwardIterator = com.objectspace.jgl.ForwardIterator;
	using Enumeration = com.objectspace.jgl.Enumeration;
	using Sequence = com.objectspace.jgl.Sequence;
	using InputIterator = com.objectspace.jgl.InputIterator;
	
	/// <summary> This class represents a collection of non-intersecting path figures that lie on a valid plane
	/// in 3-space.
	/// 
	/// </summary>
	public class PlanarPathXYZ:PathXYZ
	{
		override public bool FigureEmpty
		{
			get
			{
				// All mesh data and emptiness are delegated to the 2D figure. The base plane does
				// not affect any of them.
				return figure.FigureEmpty;
			}
			
		}
		override public IntArray FaceData
		{
			get
			{
				return figure.FaceData;
			}
			
		}
		override public int FaceDataSize
		{
			get
			{
				return figure.FaceDataSize;
			}
			
		}
		override public int NormalCount
		{
			get
			{
				return figure.NormalCount;
			}
			
		}
		override public FloatArray NormalData
		{
			get
			{
				return figure.NormalData;
			}
			
		}
		override public int VertexCount
		{
			get
			{
				return figure.VertexCount;
			}
			
		}
		override public FloatArray VertexData
		{
			get
			{
				return figure.VertexData;
			}
			
		}
		override public PointXYZ Centroid
		{
			get
			{
				PointXYZ centroid = null;
				PointUV centroidUV = figure.Centroid;
				
				// A null 2D point gives a null 3D point. Otherwise the point is mapped from the
				// plane's UV space into 3-space.
				if (centroidUV != null)
					centroid = BasePlane.mapUVtoXYZ(centroidUV);
				return centroid;
			}
			
		}

		virtual public FigureUV Figure
		{
			get
			{
				return figure;
			}
			
		}
		virtual public PlaneXYZ BasePlane
		{
			get
			{
				return basePlane;
			}
			
			set
			{
				// Setting the plane stores it only. No cached data is reset.
				basePlane = value;
			}
			
		}
		virtual public VectorXYZ Normal
		{
			get
			{
				return BasePlane.normal;
			}
			
			set
			{
				BasePlane = new PlaneXYZ(BasePlane.origin, value);
			}
			
		}
		override public Sequence OpenFigures
		{
			get
			{
				Sequence comps = new Array();
				ForwardIterator it = figure.OpenFigures.start();
				while (!it.atEnd())
				{
					// Each component wraps a 2D piece on the same base plane object.
					PlanarPathXYZ comp = new PlanarPathXYZ((FigureUV) it.nextElement(), BasePlane);
					comps.add(comp);
				}
				
				return comps;
			}
			
		}
		override public Sequence ClosedFigures
		{
			get
			{
				Sequence comps = new Array();
				ForwardIterator it = figure.ClosedFigures.start();
				while (!it.atEnd())
				{
					PlanarPathXYZ comp = new PlanarPathXYZ((FigureUV) it.nextElement(), BasePlane);
					comps.add(comp);
				}
				
				return comps;
			}
			
		}		
		private FigureUV figure;
		private PlaneXYZ basePlane;
		
		/// <summary> This method constructs a new PlanarPathXYZ instance given a haphazard path in 2 dimensions and a plane
		/// upon which this path will exist in 3-space.
		/// 
		/// </summary>
		/// <param name="figure">a FigureUV instance describing the topology of what this PlanarPathXYZ will be
		/// </param>
		/// <param name="basePlane">a PlaneXYZ instance describing the plane upon which this path will exist
		/// </param>
		public PlanarPathXYZ(FigureUV figure, PlaneXYZ basePlane)
		{
			this.figure = figure;
			this.basePlane = basePlane;
		}
		
		public override void  generateMeshData()
		{
			figure.generateMeshData();
		}
		
		//============================Utility Methods======================================
		public override FigureXYZ mirror(PlaneXYZ plane)
		{
			PlaneXYZ transformed = basePlane.mirror(plane);
			// The mirrored result gets a copy of the 2D figure, so changes to it show only in one
			// path. Only the plane is mirrored.
			return new PlanarPathXYZ(figure.copy(), transformed);
		}
		
		/// <summary> This method is called to ask this PlanarPathXYZ to create a copy of itself and apply the specified transform to
		/// the copy.
		/// 
		/// </summary>
		/// <param name="transform">a TransformXYZ instance that is to be applied to the copy of this PlanarPathXYZ
		/// </param>
		public override FigureXYZ copyTransform(TransformXYZ transform)
		{
			if (transform == null)
				transform = TransformXYZ.IDENTITY_TRANSFORM;
			PlaneXYZ transformed = transform.transform(basePlane);
			// The 2D figure is copied, so changes to it show only in one path.
			return new PlanarPathXYZ(figure.copy(), transformed);
		}
		
		public override FigureXYZ copy()
		{
			// The 2D figure is copied here, but the plane object is shared.
			return new PlanarPathXYZ(figure.copy(), basePlane);
		}
		
		public override System.Object Clone()
		{
			return copy();
		}
		
		/// <summary> This method is called to ask this PlanarPathXYZ to apply a passed-in TransformXYZ
		/// to itself.
		/// 
		/// </summary>
		/// <param name="transform">a TransformXYZ instance that is to be applied to this PlanarPathXYZ
		/// </param>
		public override void  applyTransform(TransformXYZ transform)
		{
			if (transform == null)
				transform = TransformXYZ.IDENTITY_TRANSFORM;
			// Only the plane moves. The 2D figure keeps its own coordinates.
			basePlane = transform.transform(basePlane);
		}
		
		public override PointXYZ getEnd()
		{
			PointXYZ finish = null;
			PointUV endUV = figure.End;
			
			if (endUV != null)
				finish = BasePlane.mapUVtoXYZ(endUV);
			return finish;
		}
		
		public override PointXYZ getStart()
		{
			PointXYZ start = null;
			PointUV startUV = figure.Start;
			
			if (startUV != null)
				start = BasePlane.mapUVtoXYZ(startUV);
			return start;
		}
		
		/// <summary> This method is called to ask this PlanarPathXYZ to reverse its direction.</summary>
		public override void  reverse()
		{
			// Reversing the 2D figure swaps what getStart and getEnd return.
			figure.reverse();
		}
	}
}
