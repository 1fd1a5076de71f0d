using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	/// <summary> This class represents a figure that is the mirror image of another figure, the "source" figure.
	/// 
	/// </summary>
	public class MirrorFigureUV : ComplexFigureUV
	{
		virtual public AxisUV Axis
		{
			/// <summary> This method is a property getter for obtaining the axis object that represents the axis that
			/// the source figure will be mirrored across.  This figure's coordinates correspond exactly to the coordinates
			/// of the source figure and the mirrored figure.
			/// 
			/// </summary>
			/// <returns> the AxisUV instance that we're hold a reference to
			/// </returns>
			get
			{
				return axis;
			}
			
			/// <summary> This method is a property setter for changing the axis object that represents the axis that
			/// the source figure will be mirrored across.  The mirrored figure will be recomputed based on the new
			/// input axis versus the old axis, since they are no longer equal. This figure's coordinates correspond
			/// exactly to the coordinates of the source figure and the mirrored figure.
			/// 
			/// </summary>
			set
			{
				// Clearing the cache makes the next read of MirroredFigure rebuild the mirror from
				// the new axis.
				axis = value;
				resetCachedData();
			}
			
		}
		virtual public FigureUV SourceFigure
		{
			/// <summary> This method is a property getter for obtaining the figure object that represents
			/// the figure that will be reflected across the MirroredFigure's axis.
			/// 
			/// </summary>
			/// <returns> the FigureUV instance representing the source figure...
			/// </returns>
			get
			{
				return sourceFigure;
			}
			
			/// <summary> This method is a property setter for changing the figure object that represents the figure that
			/// will be mirrored across the axis.  The mirrored figure will be recomputed based on the new
			/// input figure versus the old figure, since they are not the same.
			/// 
			/// </summary>
			set
			{
				sourceFigure = value;
				resetCachedData();
			}
			
		}
		
		//====GeometricEntity interface methods===============================================
		
		override public PointUV Centroid
		{
			get
			{
				return MirroredFigure.Centroid;
			}
			
		}
		
		override public PointUV End
		{
			get
			{
				return MirroredFigure.End;
			}
			
		}
		
		private AxisUV axis;
		private FigureUV sourceFigure;
		/// <summary>
		/// This is not serialized. After deserialization it is null and is rebuilt lazily on first
		/// access.
		/// </summary>
		[NonSerialized]
		private CompositeFigureUV mirroredFigure;
		
		//====MirrorFigureUV instance methods=================================================
		
		/// <summary> This method is a property getter for obtaining the mirrored figure object that represents
		/// the mirrored figure of this MirrorFigureUV instance.  The properties of this mirrored figure are always
		/// be computed from this MirrorFigureUV's source figure and the mirroring axis.  A mirrored figure is
		/// published as a component of this MirrorFigureUV and will be related back to the source figure in
		/// order to provide semantics useful for manipulation and modification.  This figure will map over
		/// precisely to the source figure 1 : 1 in the figure's unit space representation.
		/// 
		/// </summary>
		/// <returns> the FigureUV instance representing the mirror image of the source figure...
		/// </returns>
		public virtual FigureUV MirroredFigure
		{
			
			get
			{
				// A null value means the cached mirror is stale or has never been built. Every
				// reset sets it back to null.
				if (mirroredFigure == null)
				{
					TransformUV transform;
					AngleUV axisAngle;
					FigureUV workingFigure;
					
					// Compute the transform
					transform = TransformUV.IDENTITY_TRANSFORM;
					axisAngle = axis.findAngle();
					// The transform moves the axis origin to (0,0).
					transform = transform.multiply(new TransformUV(1, 0, 0, 1, - axis.origin.u, - axis.origin.v));
					// It then rotates the axis onto the u direction, negates v, rotates back and
					// moves the origin back. The order of the five multiplies is what makes the
					// reflection happen about this axis. For example, with an axis along u through
					// (0,2), a point at (1,3) maps to (1,1).
					transform = transform.multiply(new TransformUV(axisAngle.Cosine, - axisAngle.Sine, axisAngle.Sine, axisAngle.Cosine, 0, 0));
					transform = transform.multiply(new TransformUV(1, 0, 0, - 1, 0, 0));
					transform = transform.multiply(new TransformUV(axisAngle.Cosine, axisAngle.Sine, - axisAngle.Sine, axisAngle.Cosine, 0, 0));
					transform = transform.multiply(new TransformUV(1, 0, 0, 1, axis.origin.u, axis.origin.v));
					
					// Compute the mirrored figure and encapsulate it in the Mirrored figure
					workingFigure = sourceFigure.copy();
					workingFigure.applyTransform(transform);
					
					// Wrap the mirrored figure in the composite figure to support selection of mirrored components
					mirroredFigure = new CompositeFigureUV();
					
					// Add the mirrored figure to the composite
					mirroredFigure.addFigure(workingFigure);
				}
				
				return mirroredFigure;
			}
			
		}
		
		override public PointUV Start
		{
			get
			{
				return MirroredFigure.Start;
			}
			
		}
		
		public override bool Degenerate
		{
			get
			{
				// Mirroring keeps the shape, so degeneracy is taken from the source.
				return sourceFigure.Degenerate;
			}
			
		}
		/// <summary> This method constructs a new mirror figure in a Cartesian plane given a valid axis and
		/// a valid source figure in this same plane...
		/// 
		/// </summary>
		public MirrorFigureUV(AxisUV axis, FigureUV sourceFigure) : base()
		{
			// The axis is assigned again inside modifyMirror.
			this.axis = axis;
			modifyMirror(axis, sourceFigure);
		}
		
		public override void  applyTransform(TransformUV transform)
		{
			// The axis and the source are both moved, and the cache is cleared, so the mirror is
			// rebuilt from the moved inputs.
			axis = transform.transform(axis);
			sourceFigure.applyTransform(transform);
			resetCachedData();
		}
		
		public override double getLength()
		{
			// A reflection preserves length, so the length of the source is used.
			return sourceFigure.getLength();
		}
		
		public override IPointHolderUV getEndHolder()
		{
			return MirroredFigure.getEndHolder();
		}
		
		public override IPointHolderUV getStartHolder()
		{
			return MirroredFigure.getStartHolder();
		}
		
		public override FigureUV getOffsetFigure(double distance, bool isOutside)
		{
			return MirroredFigure.getOffsetFigure(distance, isOutside);
		}
		
		/// <summary> This method allows the public to change the axis and the reference figure.
		/// 
		/// </summary>
		public virtual void  modifyMirror(AxisUV axis, FigureUV sourceFigure)
		{
			this.axis = axis;
			this.sourceFigure = sourceFigure;
			resetCachedData();
		}
		
		//====EditableFigure interface========================================================
		public override void  processPrimitives(IFigureFunctionUV function)
		{
			MirroredFigure.processPrimitives(function);
		}
		
		public override void  resetCachedData()
		{
			base.resetCachedData();
			mirroredFigure = null;
		}
		public override void generateMeshData()
		{
			buildSingleFaceMesh(MirroredFigure.VertexData.get());
		}
		
		public override Object Clone()
		{
			return copy();
		}

		public override FigureUV copy()
		{
			// The result is a copy of the composite mirror, not a MirrorFigureUV, so the copy has
			// no link back to the source or the axis.
			return MirroredFigure.copy();
		}		
	}
}
