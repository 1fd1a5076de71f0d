using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	using Array = com.objectspace.jgl.Array;
	using Sequence = com.objectspace.jgl.Sequence;
	
	/// <summary> This class represents a simple, point in Cartesian space.
	/// 
	/// </summary>
	/// <seealso cref="FigureUV">
	/// </seealso>
	public class NodeUV:SimpleFigureUV
	{
		/// <summary>
		/// A single point in the plane. Start, end, centroid and reference point are all the held
		/// point, and the length is always 0.
		/// </summary>
		private OwnedPointHolderUV nodeHolder;
		
		override public PointUV Centroid
		{
			get
			{
				return nodeHolder.getPoint();
			}
			
		}
		override public PointUV End
		{
			get
			{
				return nodeHolder.getPoint();
			}
			
		}
		override public double[] ParametricRange
		{
			get
			{
				// Both ends of the parametric range are zero.
				return new double[2];
			}
			
		}
		override public PointUV ReferencePoint
		{
			get
			{
				return nodeHolder.getPoint();
			}
			
		}
		override public Sequence ReferencePoints
		{
			get
			{
				return new Array(1, Start);
			}
			
		}
		override public PointUV Start
		{
			get
			{
				return nodeHolder.getPoint();
			}
			
		}
		override public Sequence SelfIntersections
		{
			/// <summary> This method returns a simple Sequence object containing SimpleFigureUV objects
			/// that represent the curve segments inside this figure that self-intersect.  Should there be
			/// no intersections, this method will return an empty sequence.
			/// 
			/// </summary>
			/// <returns> A sequence of SimpleFigureUV objects describing the intersecting curves
			/// in the path.
			/// </returns>
			get
			{
				return new Array();
			}
			
		}
		public override bool Degenerate
		{
			get
			{
				return false;
			}
			
		}
		/// <summary> This method constructs a default zero length curve located at the origin, (0, 0)...</summary>
		public NodeUV()
		{
			InitBlock();
		}
		/// <summary> This method constructs a new node given a typical origin PointUV object, (nX, nY). </summary>
		/// <param name="node">
		/// </param>
		public NodeUV(PointUV node)
		{
			InitBlock();
			modifyNode(node);
		}
		
		private void  InitBlock()
		{
			nodeHolder = new OwnedPointHolderUV(this);
		}
		public override void  applyTransform(TransformUV transform)
		{
			modifyNode(transform.transform(nodeHolder.getPoint()));
		}
		
		public override FigureUV copy()
		{
			return new NodeUV(nodeHolder.getPoint());
		}
		
		public override Object Clone()
		{
			return copy();
		}
		
		public override double getLength()
		{
			return 0.0;
		}
		public virtual IPointHolderUV getNodeHolder()
		{
			return nodeHolder;
		}
		
		public override FigureUV getOffsetFigure(double distance, bool isOutside)
		{
			// A point has no offset figure, so this always returns null.
			return null;
		}
		
		public override double getParameterAtPoint(PointUV candidatePoint)
		{
			return 0.0;
		}
		
		public override PointUV getParametricPoint(double parameter)
		{
			// Every parameter maps to the same held point.
			return getNodeHolder().getPoint();
		}
		
		public override Sequence getPointHolders()
		{
			return new Array(1, nodeHolder);
		}
		
		public override bool isEquivalent(FigureUV thatFigure)
		{
			// Only another NodeUV can be equivalent. Two nodes are equivalent when their points
			// are Equals.
			if (!(thatFigure is NodeUV))
				return false;
			
			NodeUV node = (NodeUV) thatFigure;
			
			return Centroid.Equals(node.Centroid);
		}
		
		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			// The point is carried into 3-space through the given plane and becomes a NodeXYZ.
			return new NodeXYZ(figurePlane.mapUVtoXYZ(nodeHolder.getPoint()));
		}
		
		public override void  modifyFigure(PointUV referencePoint)
		{
			modifyNode(referencePoint);
		}
		/// <summary> This method allows the public to modify the node's location..
		/// 
		/// </summary>
		public virtual void  modifyNode(PointUV node)
		{
			nodeHolder.setPoint(node);
		}
		public virtual void  setNodeHolder(OwnedPointHolderUV nodeHolder)
		{
			this.nodeHolder = nodeHolder;
			// The new holder is re-owned by this node, so later changes through it reset this
			// node's cached data.
			nodeHolder.Owner = this;
			resetCachedData();
		}
		public virtual void  translateNode(PointUV delta)
		{
			// The translated point is stored through setPoint, so the translation also triggers a
			// reset.
			nodeHolder.setPoint(nodeHolder.getPoint().add(delta));
		}
		public override void generateMeshData()
		{
			PointUV pos = nodeHolder.getPoint();
			
			// The point is drawn as two identical vertices with z set to 0, which is the same
			// two-vertex layout a line uses.
			float[] vertexData = new float[2 * 3];
			
			vertexData[0] = (float) pos.u;
			vertexData[1] = (float) pos.v;
			vertexData[2] = 0;
			vertexData[3] = (float) pos.u;
			vertexData[4] = (float) pos.v;
			vertexData[5] = 0;
			
			buildSingleFaceMesh(vertexData);
		}
	}
}
