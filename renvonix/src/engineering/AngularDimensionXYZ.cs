/*
 * Lifts a planar angular dimension into 3D space by keeping two axis holders and two point holders
 * in XYZ, each paired with its UV counterpart on the dimension. The full constructor maps each UV
 * axis and point through the plane. The parameterless one starts every holder at the origin or the
 * Z axis until initialize supplies real values. When no parameter drives the dimension, a nested
 * calculator is set on the UV dimension so its measurement comes from the XYZ axes. updatePlane
 * rebuilds the plane from the two axes whenever they meet, then refreshes the holders.
 */
namespace com.renvonix.engineering
{
	public class AngularDimensionXYZ : DimensionXYZ
	{
		public virtual com.renvonix.engineering.AngularDimensionUV AngularDimension
		{
			get
			{
				return (com.renvonix.engineering.AngularDimensionUV) getDimension();
			}
			
		}
		public virtual com.renvonix.geometry.IAxisHolderXYZ EndAxisHolder
		{
			get
			{
				return endAxisHolderXYZ;
			}
			
		}
		public virtual com.renvonix.geometry.IPointHolderXYZ EndHolder
		{
			get
			{
				return endHolderXYZ;
			}
			
		}
		public virtual com.renvonix.geometry.IAxisHolderXYZ StartAxisHolder
		{
			get
			{
				return startAxisHolderXYZ;
			}
			
		}
		public virtual com.renvonix.geometry.IPointHolderXYZ StartHolder
		{
			get
			{
				return startHolderXYZ;
			}
			
		}
		private DimensionXYZ.DimensionPointHolderXYZ startHolderXYZ;
		private DimensionXYZ.DimensionPointHolderXYZ endHolderXYZ;
		private DimensionXYZ.DimensionAxisHolderXYZ startAxisHolderXYZ;
		private DimensionXYZ.DimensionAxisHolderXYZ endAxisHolderXYZ;
		
		/// <summary>
		/// Holders begin at the origin and the Z axis with no UV holder linked; initialize later
		/// sets the dimension, plane, parameter and every holder.
		/// </summary>
		public AngularDimensionXYZ():base(null, null, null)
		{
			startHolderXYZ = new DimensionXYZ.DimensionPointHolderXYZ(com.renvonix.geometry.PointXYZ.ORIGIN_XYZ, null, this);
			endHolderXYZ = new DimensionXYZ.DimensionPointHolderXYZ(com.renvonix.geometry.PointXYZ.ORIGIN_XYZ, null, this);
			startAxisHolderXYZ = new DimensionXYZ.DimensionAxisHolderXYZ(com.renvonix.geometry.AxisXYZ.AXIS_Z, (com.renvonix.geometry.IAxisHolderUV) null, (DimensionXYZ) this);
			endAxisHolderXYZ = new DimensionXYZ.DimensionAxisHolderXYZ(com.renvonix.geometry.AxisXYZ.AXIS_Z, (com.renvonix.geometry.IAxisHolderUV) null, (DimensionXYZ) this);
		}
		
		public AngularDimensionXYZ(AngularDimensionUV angularDimension, com.renvonix.geometry.PlaneXYZ plane, com.renvonix.parametrics.IParameter parameter):base(angularDimension, plane, parameter)
		{
			
			// The UV geometry is converted to XYZ through the given plane, so plane and
			// angularDimension must both be non-null here.
			startAxisHolderXYZ = new DimensionXYZ.DimensionAxisHolderXYZ(plane.mapUVtoXYZ(angularDimension.StartAxisHolder.getAxis()), angularDimension.StartAxisHolder, this);
			endAxisHolderXYZ = new DimensionXYZ.DimensionAxisHolderXYZ(plane.mapUVtoXYZ(angularDimension.EndAxisHolder.getAxis()), angularDimension.EndAxisHolder, this);
			startHolderXYZ = new DimensionXYZ.DimensionPointHolderXYZ(plane.mapUVtoXYZ(angularDimension.StartPointHolder.getPoint()), angularDimension.StartPointHolder, this);
			endHolderXYZ = new DimensionXYZ.DimensionPointHolderXYZ(plane.mapUVtoXYZ(angularDimension.EndPointHolder.getPoint()), angularDimension.EndPointHolder, this);
			// Runs after the base constructor has stored the parameter, which setCalculator reads
			// to decide whether a calculator is needed.
			setCalculator();
		}
		
		virtual public void initialize(AngularDimensionUV angularDimension, com.renvonix.geometry.PlaneXYZ plane, com.renvonix.parametrics.IParameter parameter, com.renvonix.geometry.PointXYZ start, com.renvonix.geometry.PointXYZ end, com.renvonix.geometry.AxisXYZ startAxis, com.renvonix.geometry.AxisXYZ endAxis)
		{
			setDimension(angularDimension);
			setPlane(plane);
			setParameter(parameter);
			
			startAxisHolderXYZ.initialize(startAxis, angularDimension.StartAxisHolder);
			endAxisHolderXYZ.initialize(endAxis, angularDimension.EndAxisHolder);
			
			startHolderXYZ.initialize(start, angularDimension.StartPointHolder);
			endHolderXYZ.initialize(end, angularDimension.EndPointHolder);
			
			// Called last so the parameter check sees the one just passed in.
			setCalculator();
		}
		
		virtual public void modifyDimension(com.renvonix.geometry.PlaneXYZ dimensionPlane, com.renvonix.geometry.AxisXYZ startAxis, com.renvonix.geometry.AxisXYZ endAxis, com.renvonix.geometry.PointXYZ startPoint, com.renvonix.geometry.PointXYZ endPoint, com.renvonix.geometry.PointXYZ textPoint)
		{
			startAxisHolderXYZ.setAxis(startAxis);
			endAxisHolderXYZ.setAxis(endAxis);
			startHolderXYZ.setPoint(startPoint);
			endHolderXYZ.setPoint(endPoint);
			// The text point is mapped with the incoming plane, not the current one, so it stays
			// correct once setPlane switches planes below.
			com.renvonix.geometry.PointUV textPointUV = dimensionPlane.mapXYZtoUV(textPoint);
			getDimension().TextPoint = textPointUV;
			setPlane(dimensionPlane);
		}
		
		protected internal override void  updatePlane()
		{
			// The holders are null until the constructor body runs, which happens only after the
			// base constructor has finished.
			if (startAxisHolderXYZ != null && endAxisHolderXYZ != null)
			{
				com.renvonix.geometry.PlaneXYZ planeXYZ = getPlane();
				com.renvonix.geometry.AxisXYZ startAxisXYZ = startAxisHolderXYZ.getAxis();
				com.renvonix.geometry.AxisXYZ endAxisXYZ = endAxisHolderXYZ.getAxis();
				com.renvonix.geometry.PointXYZ intersection = startAxisXYZ.getIntersection(endAxisXYZ);
				// Parallel or skew axes have no intersection, and then the current plane is kept
				// unchanged.
				if (intersection != null)
				{
					// The plane sits at the intersection and uses start's direction as its
					// in-plane reference; for example, start along X and end along Y give a normal
					// along Z.
					com.renvonix.geometry.VectorXYZ normal = startAxisXYZ.direction.crossProduct(endAxisXYZ.direction);
					com.renvonix.geometry.PlaneXYZ plane = new com.renvonix.geometry.PlaneXYZ(intersection, normal, startAxisXYZ.direction);
					setPlane(plane);
					// Holders are refreshed only after setPlane, so they follow the new plane.
					startAxisHolderXYZ.updateDependentAxis();
					endAxisHolderXYZ.updateDependentAxis();
					startHolderXYZ.updateDependentPoint();
					endHolderXYZ.updateDependentPoint();
				}
			}
		}
		
		private void  setCalculator()
		{
			// A supplied parameter provides the value, so the geometric calculator is installed
			// only when none exists.
			if (getParameter() == null)
			{
				com.renvonix.engineering.AngularDimensionUV angularDimension = (com.renvonix.engineering.AngularDimensionUV) getDimension();
				angularDimension.Calculator = new MeasurementCalculatorXYZ(angularDimension, this);
			}
		}
		
		/// <summary>
		/// Computes the angle between the two XYZ axes for the UV dimension, in radians.
		/// </summary>
		private class MeasurementCalculatorXYZ : DimensionUV.MeasurementCalculator
		{
			private com.renvonix.engineering.AngularDimensionUV angularDimension;
			public MeasurementCalculatorXYZ(AngularDimensionUV angularDimension, com.renvonix.engineering.AngularDimensionXYZ enclosing_Instance)
			{
				InitBlock(angularDimension, enclosing_Instance);
			}
			private void  InitBlock(AngularDimensionUV angularDimension, com.renvonix.engineering.AngularDimensionXYZ enclosing_Instance)
			{
				this.angularDimension = angularDimension;
				this.enclosingInstance = enclosing_Instance;
			}
			
			internal override double calculate(int measurementID)
			{
				com.renvonix.geometry.AngleUV angle = com.renvonix.geometry.AngleUV.ZERO;
				com.renvonix.geometry.AxisXYZ start = Enclosing_Instance.startAxisHolderXYZ.getAxis();
				com.renvonix.geometry.AxisXYZ end = Enclosing_Instance.endAxisHolderXYZ.getAxis();
				// Axes that do not meet are measured as a straight angle of PI.
				if ((object) start.getIntersection(end) == null)
				{
					angle = com.renvonix.geometry.AngleUV.PI;
				}
				else
				{
					// Both directions are normalized so the dot product is the cosine; for
					// example, (1,0,0) and (1,1,0) give about 0.707, which is PI/4.
					angle = com.renvonix.geometry.AngleUV.fromCosine(start.direction.normalize().dotProduct(end.direction.normalize()));
					if (!angularDimension.inFirstOrThirdQuadrant())
					{
						// Outside the first and third quadrants the supplement is used, so PI/4
						// becomes 3PI/4.
						angle = com.renvonix.geometry.AngleUV.PI.subtract(angle);
					}
				}
				return angle.Radians;
			}
	private AngularDimensionXYZ enclosingInstance;
	public AngularDimensionXYZ Enclosing_Instance {
		get {
			return enclosingInstance;
		}
		
	}
		}
	}
}
