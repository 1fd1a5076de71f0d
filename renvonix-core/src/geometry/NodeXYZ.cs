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
	public class NodeXYZ:FigureXYZ
	{
		/// <summary>
		/// A single point in 3-space. Start, end and centroid are all the held point, and the
		/// length is always 0.
		/// </summary>
		private OwnedPointHolderXYZ nodeHolder;
		
		override public PointXYZ Centroid
		{
			get
			{
				return nodeHolder.getPoint();
			}
			
		}
		virtual public double Length
		{
			get
			{
				return 0.0;
			}
			
		}
		virtual public Sequence PointHolders
		{
			get
			{
				return new Array(1, nodeHolder);
			}
			
		}
		virtual public Sequence ReferencePoints
		{
			get
			{
				return new Array(1, getStart());
			}
			
		}
		virtual public Sequence SelfIntersections
		{
			get
			{
				return new Array();
			}
			
		}
		public virtual bool Degenerate
		{
			get
			{
				return false;
			}
			
		}
		/// <summary> This method constructs a default zero length curve located at the origin, (0, 0)...</summary>
		public NodeXYZ()
		{
			InitBlock();
		}
		/// <summary> This method constructs a new node given a typical origin PointXYZ object. </summary>
		/// <param name="node">
		/// </param>
		public NodeXYZ(PointXYZ node)
		{
			InitBlock();
			modifyNode(node);
		}
		
		private void  InitBlock()
		{
			nodeHolder = new OwnedPointHolderXYZ(this);
		}
		public override void  applyTransform(TransformXYZ transform)
		{
			modifyNode(transform.transform(nodeHolder.getPoint()));
		}
		
		public override FigureXYZ copy()
		{
			return new NodeXYZ(nodeHolder.getPoint());
		}
		
		public override System.Object Clone()
		{
			return copy();
		}
		
		public override PointXYZ getEnd()
		{
			return nodeHolder.getPoint();
		}
		public virtual IPointHolderXYZ getNodeHolder()
		{
			return nodeHolder;
		}
		
		public virtual FigureXYZ getOffsetFigure(double distance, bool isOutside)
		{
			// A point has no offset figure, so this always returns null.
			return null;
		}
		
		public override PointXYZ getStart()
		{
			return nodeHolder.getPoint();
		}
		
		/// <summary> This method allows the public to modify the node's location..
		/// 
		/// </summary>
		public virtual void  modifyNode(PointXYZ node)
		{
			nodeHolder.setPoint(node);
		}
		public virtual void  setNodeHolder(OwnedPointHolderXYZ nodeHolder)
		{
			this.nodeHolder = nodeHolder;
			// The new holder is re-owned by this node, so changes made through it reset this
			// node's cached data.
			nodeHolder.Owner = this;
			resetCachedData();
		}
		public virtual void  translateNode(PointXYZ delta)
		{
			// The translated point is stored through setPoint, so the translation also triggers a
			// reset.
			nodeHolder.setPoint(nodeHolder.getPoint().add(delta));
		}
		public override void generateMeshData()
		{
			PointXYZ pos = nodeHolder.getPoint();
			
			// The point is drawn as a degenerate face of two identical vertices.
			float[] vertexData = new float[2 * 3];
			
			vertexData[0] = (float) pos.x;
			vertexData[1] = (float) pos.y;
			vertexData[2] = (float) pos.z;
			vertexData[3] = (float) pos.x;
			vertexData[4] = (float) pos.y;
			vertexData[5] = (float) pos.z;
			
			buildSingleFaceMesh(vertexData);
		}
	}
}
