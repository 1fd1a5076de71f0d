using System.Collections;

using com.objectspace.jgl;


namespace com.renvonix.geometry
{
	/// <summary>
	/// Elliptical arc running from the start point to the end point. rightHandRule sets the
	/// direction of travel and so which side of the ellipse is the arc.
	/// </summary>
	public class EllipticalArcUV : EllipticalFigureUV, IHandedness
	{
		public override PointUV Centroid
		{
			get
			{
				return this.Center;
			}
		}

		public override Sequence ClosedFigures
		{
			get
			{
				Sequence result = new Array();
				
				// An arc counts as closed only when the included angle equals exactly 2π, and is
				// open otherwise; the OpenFigures check uses the same test.
				if (this.IncludedAngle.Equals(AngleUV.TWO_PI))
				{
					((Container) result).add(this);
				}
				return result;
			}
		}
		public override PointUV End
		{
			get
			{
				return endHolder.getPoint();
			}
		}
		public virtual AngleUV EndAngle
		{
			get
			{
				// Accounting for majorAxisAngle.
				
				return Center.findAngle(End).subtract(MajorAxisAngle);
			}
		}
		public override Sequence EndPoints
		{
			get
			{
				Array result = new Array();
				result.add(Start);
				result.add(End);
				return result;
			}
		}
		public override AngleUV IncludedAngle
		{
			get
			{
				AngleUV endAngle = Center.findAngle(endHolder.getPoint());
				AngleUV startAngle = Center.findAngle(startHolder.getPoint());

				if (rightHandRule)
				{
					// Adding or subtracting 2π relies on AngleUV to wrap the result back into
					// range. The two branches give the sweep in opposite directions.
					return endAngle.subtract(startAngle).add(AngleUV.TWO_PI);
				}
				else
				{
					return endAngle.subtract(startAngle).subtract(AngleUV.TWO_PI);
				}
			}
			
		}
		public override Sequence ReferencePoints
		{
			get
			{
				Array result = new Array();
				result.add(Start);
				result.add(End);
				result.add(Center);
				return result;
			}
		}
		public override com.objectspace.jgl.Sequence OpenFigures
		{
			get
			{
				Sequence result = new Array();
				if (!IncludedAngle.Equals(AngleUV.TWO_PI))
				{
					((Container) result).add(this);
				}
				return result;
			}
		}
		public override PointUV Start
		{
			get
			{
				return startHolder.getPoint();
			}
		}
		public override AngleUV StartAngle
		{
			get
			{
				return Center.findAngle(Start).subtract(MajorAxisAngle);
			}
		}

		
		public override ExtentUV ExtentsFromAnalyticalData
		{
			get
			{
				/*
				 * The following implementation takes into account extrema on a partial ellipse, whereas previously,
				 * extrema were taken at nodes on the underlying ellipse.
				 * 
				 * Solution: search arc, rather than underlying ellipse. That is, formulate the arc extents as defined
				 * by:
				 * 
				 *     1. The start and end points on the arc
				 *     2. Any point on the arc whose major axis angle is a national extrema (0, 90, 180, 270 degrees)
				 *     
				 * Steps:
				 * 
				 *    a. get sequence of extrema points and parameter angles by sampling major axis angles at interesting
				 *       points (0, 90, 180, 270)
				 *    
				 * Then cull those that don't fall within the bounds of the arc
				*/
				 
				Sequence modifiedPointsAndParams = getBoundingPointsAndParameters();
				
				PointUV[] modifiedPoints = new PointUV[4];
				double[] modifiedParams = new double[4];
				{
					IEnumerator points = modifiedPointsAndParams.elements();
					int index = 0;
					while (points.MoveNext())
					{
						Pair newPair = (Pair) points.Current;
						modifiedParams[index] = (System.Double) newPair.first;
						modifiedPoints[index] = (PointUV) newPair.second;
						index++;
					}
				}
				
				// Start and end are converted to parameters so they compare directly with the
				// extrema parameters.
				double parameterAtStart = getParameterAtPoint(Start, false);
				
				double paramaterAtEnd = getParameterAtPoint(End, false);
				
				// work with params on the open interval [parameterAtStart... parameterAtEnd]
				
				while (paramaterAtEnd < parameterAtStart)
				{
					paramaterAtEnd += AngleUV.TWO_PI.Radians;
				}
				
				// Check for underflow.
				
				for (;(paramaterAtEnd - parameterAtStart) > AngleUV.TWO_PI.Radians;paramaterAtEnd -= AngleUV.TWO_PI.Radians)
				{
				}

				// Create sequence of valid points. Start with arc start and end points.

				Sequence validPoints = new Array();
				
				// The endpoints always bound the arc, even when no extremum falls inside it.
				validPoints.pushBack(Start);
				validPoints.pushBack(End);
				
				// eliminate points on the major axis extrema that are outside the 
				// open interval [parameterAtStart... parameterAtEnd]
				
				for (int i = 0; i < 4; i++)
				{
					double newParam = modifiedParams[i];
					
					// make sure newParam is > parameterAtStart
					
					while (newParam < parameterAtStart)
					{
						newParam += AngleUV.TWO_PI.Radians;
					}
					
					// handle underflow condition here also.
					
					for (;(newParam - parameterAtStart) > AngleUV.TWO_PI.Radians;newParam -= AngleUV.TWO_PI.Radians)
					{
					}
					
					// compare to upper bound of param interval
					
					if (newParam < paramaterAtEnd)
					{
						validPoints.pushBack(modifiedPoints[i]);
					}
				}
				
				// copy results into array
				
				PointUV[] points2 = new PointUV[validPoints.size()];
				{
					IEnumerator e = validPoints.elements();
					int index = 0;
					while (e.MoveNext())
					{
						points2[index] = (PointUV) e.Current;
						index++;
					}
				}
				// finally!
				
				return new ExtentUV(points2);
			}
		}
		
		// accessors
		
		private AngleUV ParametricEndAngle
		{
			get
			{
				return calculateParametricAngle(EndAngle);
			}
		}
		private AngleUV ParametricIncludedAngle
		{
			get
			{
				// Left-handed arcs sweep the parametric range the other way, the same rule
				// IncludedAngle uses.
				if (!rightHandRule)
				{
					return ParametricEndAngle.subtract(ParametricStartAngle).subtract(AngleUV.TWO_PI);
				}
				else
				{
					return ParametricEndAngle.subtract(ParametricStartAngle).add(AngleUV.TWO_PI);
				}
			}
		}

		private AngleUV ParametricStartAngle
		{
			get
			{
				return calculateParametricAngle(StartAngle);
			}
		}

		private bool rightHandRule = true;

		private OwnedPointHolderUV endHolder;
		private OwnedPointHolderUV startHolder;

		public EllipticalArcUV():base()
		{
			InitBlock();

		}
		
		public EllipticalArcUV(PointUV center, PointUV majorAxisPoint, PointUV minorAxisPoint, PointUV startPoint, PointUV endPoint, bool rightHandRule)
		{
			InitBlock();
			modifyEllipticalArc(center, majorAxisPoint, minorAxisPoint, startPoint, endPoint, rightHandRule);
		}
		
		public override bool isRightHandRule()
		{
			return this.rightHandRule;
		}
		
		public override bool isEquivalent(FigureUV figure)
		{
			if (!(figure is EllipticalArcUV))
			{
				return false;
			}
			
			EllipticalArcUV other = (EllipticalArcUV) figure;
			
			PointUV thisCenter = this.Center;
			PointUV thisStart = this.Start;
			PointUV thisEnd = this.End;
			
			PointUV otherCenter = other.Center;
			PointUV otherStart = other.Start;
			PointUV otherEnd = other.End;
			
			// Arcs are equivalent when center and endpoints match in either order. Axes and
			// handedness are not compared.
			return (thisCenter.Equals(otherCenter) && thisStart.Equals(otherStart) && thisEnd.Equals(otherEnd)) || (thisCenter.Equals(otherCenter) && thisStart.Equals(otherEnd) && thisEnd.Equals(otherStart));
		}
		
		
		public virtual void  setRightHandRule(bool direction)
		{
			rightHandRule = direction;
			// Cached values depend on direction, so they are cleared on every change.
			resetCachedData();
		}
		
		// Accessors to make this class a little easier to use.
		
		// FigureUv and PointUv overrides
		
		public virtual EllipseUV asEllipse()
		{
			return new EllipseUV(Center, MajorRadiusPoint, MinorRadiusPoint);
		}

		public override FigureUV copy()
		{
			return new EllipticalArcUV(Center, MajorRadiusPoint, MinorRadiusPoint, startHolder.getPoint(), endHolder.getPoint(), rightHandRule);
		}

		public override System.Object Clone()
		{
			return copy();
		}
		
		public override double getLength()
		{
			// Calculate the part of integral that is in the 'visible' part of the ellipse.
			
			double startAngle = this.StartAngle.Radians; // 0 -> 2 * pi
			
			double endAngle = this.EndAngle.Radians; // 0 -> 2 * pi
			
			// Ensures endAngle > startAngle, so the length integral runs forward across the 0/2π
			// seam.
			if (startAngle > endAngle)
			{
				endAngle = endAngle + 2 * System.Math.PI;
			}
			
			return getLength(startAngle, endAngle);
		}
		
		public override IPointHolderUV getEndHolder()
		{
			return endHolder;
		}
		public override IPointHolderUV getStartHolder()
		{
			return startHolder;
		}
		
		
		public override Sequence getPointHolders()
		{
			// The base holders come first, then start and end, keeping the order the base class
			// set up.
			Sequence points = base.getPointHolders();
			
			points.add(startHolder);
			points.add(endHolder);
			
			return points;
		}
		
		public override void  modifyFigure(PointUV referencePoint)
		{
			VectorUV major = new VectorUV(Center, MajorRadiusPoint);
			VectorUV minor = new VectorUV(Center, MinorRadiusPoint);
			VectorUV start = new VectorUV(Center, Start);
			VectorUV end = new VectorUV(Center, End);
			
			modifyEllipticalArc(referencePoint, referencePoint.offset(major), referencePoint.offset(minor), referencePoint.offset(start), referencePoint.offset(end), rightHandRule);
		}
		
		public virtual void  modifyEllipticalArc(PointUV center, PointUV majorAxisPoint, PointUV minorAxisPoint, PointUV startPoint, PointUV endPoint, bool rightHandRule)
		{
			modifyEllipticalFigure(center, majorAxisPoint, minorAxisPoint);
			startHolder.setPoint(startPoint);
			endHolder.setPoint(endPoint);
			// The assignment skips resetCachedData. Callers that change only handedness use
			// setRightHandRule instead.
			this.rightHandRule = rightHandRule;
		}
		
		public override void  reverse()
		{
			// Swap endpoints.
			
			OwnedPointHolderUV tempPHolder = this.startHolder;
			
			this.startHolder = this.endHolder;
			this.endHolder = tempPHolder;
			
			// Flip the right-hand rule.
			
			this.rightHandRule = !this.rightHandRule;
			
			resetCachedData();
			// Length data is dropped alongside the other cached values.
			this.lengthData = null;
		}
		
		public override void  generateMeshData()
		{
			// Number of mesh points in the output figure. 
			
			int nPoints = getSegmentCount() + 1;
			
			// The output figure is arranged into an Nx3 array, where there are N points making up the figure, each
			// with three coordinates (i.e. POINT.size == 3).
			
			float[] meshPoints = new float[nPoints * 3];
			
			// reusable operators
			
			double rMajor = MajorRadius;
			double rMinor = MinorRadius;
			
			PointUV middle = Center;
					
			// Work with the non-rotated, angle rather than the angle phi parameterized version. 
			
			AngleUV angle = ParametricStartAngle;
			
			// Because we need to break out a partitioned arc, each segment is a fraction of the estimated arc.
			// Here we implement an ellipse generator that is very similar to that in EllipticalArcXyz.generateMeshData
			
			AngleUV segment = AngleUV.fromRadians(ParametricIncludedAngle.Radians / getSegmentCount());
			
			// Now do the algorithm
			
			int n = 0;
			
			int vertexIndex = 0;
			while (n < nPoints)
			{
				// Initial point, perfectly symmetrical. Rotated to reflect major axis angle.

				meshPoints[vertexIndex++] = (float) (middle.u + angle.Cosine * rMajor);
				meshPoints[vertexIndex++] = (float) (middle.v + angle.Sine * rMinor);

				meshPoints[vertexIndex++] = 0.0f; 

				double xx = meshPoints[vertexIndex - 3] - middle.u;
				double yy = meshPoints[vertexIndex - 2] - middle.v;

				double xxYY = System.Math.Sqrt(xx * xx + yy * yy);
				
				AngleUV angle2;
				if (xx != 0.0)
				{
					angle2 = AngleUV.fromTangent(yy / xx);
				}
				else if (yy >= 0.0)
				{
					angle2 = AngleUV.QUADRANT_II;
				}
				else
				{
					angle2 = AngleUV.QUADRANT_IV;
				}

				if (xx < 0.0)
				{
					angle2 = angle2.add(AngleUV.PI);
				}
				else if (yy < 0.0)
				{
					angle2 = angle2.add(AngleUV.TWO_PI);
				}
				
				// Rotating by the major-axis angle puts the axis-aligned point into the ellipse's
				// actual orientation.
				angle2 = angle2.add(MajorAxisAngle);

				// Rotate proportionately around center as in the usual Mesh Equation. 
				
				meshPoints[vertexIndex - 3] = (float) (middle.u + angle2.Cosine * xxYY);
				meshPoints[vertexIndex - 2] = (float) (middle.v + angle2.Sine * xxYY);

				angle = angle.add(segment);
				
				++n;
			}

			this.buildSingleFaceMesh(meshPoints);
		}
		
		public override void  applyTransform(TransformUV transform)
		{
			base.applyTransform(transform);
			
			// A transform that keeps the orientation, such as any rotation, has a positive
			// determinant. A reflection reverses the sweep direction, so handedness flips.
			if ((transform.m00 * transform.m11 - transform.m01 * transform.m10) < 0.0)
			{
				this.rightHandRule = !rightHandRule;
			}
			
			// need to transform endpoint separately, until OwnedPointHolder is scrapped.
			
			endHolder.setPoint(transform.transform(endHolder.getPoint()));
			startHolder.setPoint(transform.transform(startHolder.getPoint()));
		}
		
		/// <summary> Given an 'inputAngle' return the parametric angle
		/// defined on an arc of this ellipse from the major and minor axis radii 
		/// </summary>
		private AngleUV calculateParametricAngle(AngleUV inputAngle)
		{
			// Common quantities.
			
			double a = MajorRadius;
			double b = MinorRadius;
			
			double tangent = System.Math.Abs(inputAngle.Tangent);
			int quadrant = inputAngle.Quadrant;
			
			// For a point at polar angle t, cos of the parametric angle equals b / √(b² +
			// a²·tan²t). With a = 2, b = 1 and t = 45°, this gives 1/√5 ≈ 0.447, about 63.4°.
			double denominator = System.Math.Sqrt(b * b + tangent * tangent * a * a);
			double tempRatio = a * b / denominator; // b * ::cos(parametricAngle)
			double ratio = tempRatio / a; // ::cos(parametricAngle)
			
			double parametricAngle = 0.0;
			
			// compute parameter angle.  acos of 1.00001, etc, yields a NAN, so need to check
			// for this condition, and supply theta = 0.
			
			double thetaRadians;
			
			// Ratios within 1E-06 of 1 are snapped to 0. Acos of a value just above 1 would return
			// NaN.
			if (System.Math.Abs(ratio - 1.0) < 1E-06)
			{
				thetaRadians = 0.0;
			}
			else
			{
				thetaRadians = System.Math.Acos(ratio);
			}
			
			// Get the correct parametric angle from the magnitudes 
			
			switch (quadrant)
			{
				case 1: 
					
					// normal 
					
					parametricAngle = thetaRadians;
					
					break;
				
				
				
				
				case 2: 
					
					// 180 - thetaRadians 
					
					parametricAngle = System.Math.PI - thetaRadians;
					
					break;
				
				
				
				
				case 3: 
					
					// 180 + thetaRadians 
					
					parametricAngle = System.Math.PI + thetaRadians;
					
					break;
				
				
				
				
				case 4: 
					
					// 360 - thetaRadians 
					
					parametricAngle = (2 * System.Math.PI) - thetaRadians;
					
					break;
				
				
				
				
				// Any other quadrant value leaves the parametric angle at 0.
				default: 
					
					break;
				
				
				
			}
			
			return AngleUV.fromRadians(parametricAngle);
		}
		
		public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
		{
			PointXYZ startXyz = figurePlane.mapUVtoXYZ(startHolder.getPoint());
			PointXYZ endXyz = figurePlane.mapUVtoXYZ(endHolder.getPoint());
			PointXYZ centerXyz = figurePlane.mapUVtoXYZ(Center);
			PointXYZ majorXyz = figurePlane.mapUVtoXYZ(getMajorRadiusHolder().getPoint());
			PointXYZ minorXyz = figurePlane.mapUVtoXYZ(getMinorRadiusHolder().getPoint());
			return new EllipticalArcXYZ(centerXyz, majorXyz, minorXyz, startXyz, endXyz, rightHandRule);
		}
		
		public virtual void  setEndHolder(OwnedPointHolderUV endHolder)
		{
			this.endHolder = endHolder;
			// set this as owner
			endHolder.Owner = this;
			resetCachedData();
		}
		public virtual void  setStartHolder(OwnedPointHolderUV startHolder)
		{
			this.startHolder = startHolder;
			// set this as owner
			startHolder.Owner = this;
			resetCachedData();
		}


		
		// used for debug
		public override void  debugDump(System.String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}

			System.Console.WriteLine(prefix + com.renvonix.utils.ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";
			debug(prefix);
				
			System.Console.WriteLine(prefix + " rightHandRule  = " + rightHandRule.ToString());
			System.Console.WriteLine(prefix + " --------------------------------------");

			// in degrees
			
			System.Console.WriteLine(prefix + " IncludedAngle  = " + IncludedAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + "    StartAngle  = " + StartAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + "    EndAngle    = " + EndAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + " --------------------------------------");
			
			System.Console.WriteLine(prefix + " ParametricIncludedAngle = " + ParametricIncludedAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + "    ParametricStartAngle = " + ParametricStartAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + "    ParametricEndAngle   = " + ParametricEndAngle.Degrees.ToString() + " (deg)");
			System.Console.WriteLine(prefix + " --------------------------------------");
			
			// in (u, v) coordinates
			
			if (startHolder != null)
			{
				System.Console.WriteLine(prefix + " startHolder.getPoint ()       = " + startHolder.getPoint().toString(10, 2));
			}
			else
			{
				System.Console.WriteLine(prefix + " startHolder                   = null");
			}
			
			if (endHolder != null)
			{
				System.Console.WriteLine(prefix + " endHolder.getPoint ()         = " + endHolder.getPoint().toString(10, 2));
			}
			else
			{
				System
						.Console.WriteLine(prefix + " endHolder                     = null");
			}
		
		}
		
		private void InitBlock()
		{
	    	// Holders are created before any geometry is set, since modifyEllipticalArc writes
	    	// into them.
	    	endHolder = new OwnedPointHolderUV(this as ICachedData);
			startHolder = new OwnedPointHolderUV(this as ICachedData);
		}
	}
}
