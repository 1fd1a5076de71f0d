namespace com.renvonix.geometry
{
	using System;
	using Sequence = com.objectspace.jgl.Sequence;
	using Array = com.objectspace.jgl.Array;

	/// <summary>
	/// This class represents an Elliptical Arc in 3D space.
	/// An Elliptical Arc is like an Arc except instead of having a single
	/// radius the Elliptical Arc has two radii. So where an Arc
	/// can describe only a circular path, the Elliptical Arc can
	/// describe an elliptical path.
	/// </summary>
	public class EllipticalArcXYZ:EllipticalFigureXYZ, IHandedness
	{
		private void InitBlock()
		{
			// The holders are created with this arc as owner before the StartPoint and EndPoint
			// setters run, because those setters write into them.
			startHolder = new OwnedPointHolderXYZ(this);
			endHolder = new OwnedPointHolderXYZ(this);
		}

		/// <param name="startPt">      the starting point of the Elliptical Arc </param>
		public virtual PointXYZ StartPoint
		{
			set
			{
				startHolder.setPoint(value);
				resetCachedData();
			}
		}

		/// <param name="endPt">      the ending point of the Elliptical Arc </param>
		public virtual PointXYZ EndPoint
		{
			set
			{
				endHolder.setPoint(value);
				resetCachedData();
			}
		}

		/// <summary>
		/// Returns the starting angle of the Elliptical Arc.
		/// </summary>
		/// <returns> AngleUV object containing the starting angle of the Elliptical Arc. </returns>
		public virtual AngleUV StartAngle
		{
			get
			{
				PlaneXYZ plane = getBasePlane();

				PointUV centerUV = plane.mapXYZtoUV(Center);
				PointUV startPtUV = plane.mapXYZtoUV(getStart());

				return centerUV.findAngle(startPtUV);
			}
		}

		/// <summary>
		/// Returns the ending angle of the Elliptical Arc.
		/// </summary>
		/// <returns> AngleUV object containing the ending angle of the Elliptical Arc. </returns>
		public virtual AngleUV EndAngle
		{
			get
			{
				PlaneXYZ plane = getBasePlane();

				PointUV centerUV = plane.mapXYZtoUV(Center);
				PointUV endPtUV = plane.mapXYZtoUV(getEnd());

				return centerUV.findAngle(endPtUV);
			}
		}

		/// <summary>
		/// Returns the included angle of the Elliptical Arc.  This is the number of degrees you would have to
		/// sweep either clockwise or counter-clockwise to get from the start angle to the ending angle.
		/// </summary>
		/// <returns> AngleUV object that contains the included angle of the Elliptical Arc. </returns>
		public virtual AngleUV IncludedAngle
		{
			get
			{
				PlaneXYZ plane = getBasePlane();

				PointUV StartPointUV = plane.mapXYZtoUV(getStart());
				PointUV EndPointUV = plane.mapXYZtoUV(getEnd());
				PointUV CenterUV = plane.mapXYZtoUV(Center);

				AngleUV EndAngle = CenterUV.findAngle(EndPointUV);
				AngleUV StartAngle = CenterUV.findAngle(StartPointUV);

				// The sign of the sweep follows the rotation direction; subtracting or adding 2 pi
				// relies on AngleUV normalising the result, so the sweep is measured in the chosen
				// direction.
				if (!rightHandRule)
				{
					return EndAngle.subtract(StartAngle).subtract(AngleUV.TWO_PI);
				}
				else
				{
					return EndAngle.subtract(StartAngle).add(AngleUV.TWO_PI);
				}
			}
		}

		/// <summary>
		/// Returns the List of closed figures contained inside the this figure.
		/// </summary>
		/// <returns> A Sequence of FigureXYZ objects each representing a closed
		/// figure contained withing this figure. </returns>
		public override Sequence ClosedFigures
		{
			get
			{
				Sequence closedFigures = new Array();

				 // The arc counts as closed only when the included angle equals exactly 2 pi, and
				 // OpenFigures uses the opposite test, so each arc falls in exactly one of the two
				 // lists.
				 if (IncludedAngle.Equals(AngleUV.TWO_PI))
				 {
					  closedFigures.add(this);
				 }

				 return closedFigures;
			}
		}

		/// <summary>
		/// Return a Sequence of all the Open Figures contained inside this
		/// figure.  An Open Figure is a figure that does not trace a closed
		/// path in space.  This is opposed to a closed figures which
		/// returns all the closed figures inside this figure.
		/// </summary>
		/// <returns> A Sequence of FigureXYZ objects each representing
		/// and open figure contained withing this figure. </returns>
		public override Sequence OpenFigures
		{
			get
			{
				Sequence openFigures = new Array();

				 if (!IncludedAngle.Equals(AngleUV.TWO_PI))
				 {
					  openFigures.add(this);
				 }

				 return openFigures;
			}
		}

		/// <summary>
		/// Calculates the Ellipse angle that corresponds to the drawn
		/// end angle.
		/// </summary>
		/// <returns> AngleUV containing the parametric end angle.  The
		/// parametric angle is always between 0 and 360 degrees or
		/// 0 - 2 pi radians. </returns>
		private AngleUV ParametricEndAngle
		{
			get
			{
				return calculateParametricAngle(EndAngle.subtract(MajorAxisAngle));
			}
		}

		/// <summary>
		/// Calculates the parametric included angle, based on the
		/// parametric start angle and the parametric end angle.
		/// </summary>
		/// <returns> AngleUV containing the parametric included angle.  The
		/// parametric angle is always between 0 and 360 degrees or
		/// 0 - 2 pi radians. </returns>
		private AngleUV ParametricIncludedAngle
		{
			get
			{
				// This follows the same direction rule as IncludedAngle but works in parameter
				// space, which the mesh needs because equal parameter steps are not equal drawn
				// angles.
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

		/// <summary>
		/// Calculates the Ellipse angle that corresponds to the drawn
		/// start angle.
		/// </summary>
		/// <returns> AngleUV containing the parametric start angle.  The
		/// parametric angle is always between 0 and 360 degrees or
		/// 0 - 2 pi radians. </returns>
		private AngleUV ParametricStartAngle
		{
			get
			{
				return calculateParametricAngle(StartAngle.subtract(MajorAxisAngle));
			}
		}

		/// <summary>
		/// Stores the rotation direction of the arc.
		/// </summary>
		private bool rightHandRule = true;

		private OwnedPointHolderXYZ startHolder;

		private OwnedPointHolderXYZ endHolder;

		/// <param name="centerPt">      the center of the elliptical arc. </param>
		/// <param name="majorAxisPt">      a point representing the length of the major radius </param>
		/// <param name="minorAxisPt">      a point representing the length of the minor radius </param>
		/// <param name="startPt">      the starting point of the Elliptical Arc </param>
		/// <param name="endPt">      the ending point of the Elliptical Arc </param>
		/// <param name="useRightHandRule">      true to use the right hand rule, false to use
		/// the left hand rule </param>
		public EllipticalArcXYZ(PointXYZ centerPt, PointXYZ majorAxisPt, PointXYZ minorAxisPt, PointXYZ startPt, PointXYZ endPt, bool useRightHandRule):base(centerPt, majorAxisPt, minorAxisPt)
		{
			InitBlock();
			this.rightHandRule = useRightHandRule;
			StartPoint = startPt;
			EndPoint = endPt;
		}

		/// <param name="basePlane">      Defines the base plane the elliptical arc is drawn on. </param>
		/// <param name="centerPt">      the center of the elliptical arc. </param>
		/// <param name="majorRadius">      the size of the major radius. </param>
		/// <param name="minorRadius">      the size of the minor radius. </param>
		/// <param name="startPt">      the starting point of the Elliptical Arc </param>
		/// <param name="endPt">      the ending point of the Elliptical Arc </param>
		public EllipticalArcXYZ(PlaneXYZ basePlane, PointXYZ centerPt, double majorRadius, double minorRadius, PointXYZ startPt, PointXYZ endPt):base(basePlane, centerPt, majorRadius, minorRadius)
		{
			// This constructor leaves rightHandRule at its default of true.
			InitBlock();
			StartPoint = startPt;
			EndPoint = endPt;
		}

		/// <summary>
		/// mirror.
		/// </summary>
		/// <seealso cref= FigureXYZ#mirror(PlaneXYZ) </seealso>
		public override FigureXYZ mirror(PlaneXYZ plane)
		{
			PlaneXYZ newPlane = getBasePlane().mirror(plane);
			TransformXYZ t = plane.mirrorAbout();
			// The mirrored base plane is set after construction, because the constructor builds
			// its own plane from the transformed points.
			EllipticalArcXYZ ellipse = new EllipticalArcXYZ(t.transform(Center), t.transform(MajorRadiusPoint), t.transform(MinorRadiusPoint), t.transform(startHolder.getPoint()), t.transform(endHolder.getPoint()), isRightHandRule());
			ellipse.setBasePlane(newPlane);
			return ellipse;
		}

		/// <summary>
		/// applies transform to EllipticalArc.
		/// </summary>
		/// <seealso cref= FigureXYZ#applyTransform(TransformXYZ transform) </seealso>
		public override void applyTransform(TransformXYZ transform)
		{
			// The base plane is transformed along with the points so that later UV mapping uses
			// the moved plane.
			setBasePlane(transform.transform(getBasePlane()));
			modifyEllipticalArc(transform.transform(Center), transform.transform(MajorRadiusPoint), transform.transform(MinorRadiusPoint), transform.transform(startHolder.getPoint()), transform.transform(endHolder.getPoint()), isRightHandRule());
		}

		/// <returns> true if the right hand rule is being used, else
		/// false is using the left hand rule. </returns>
		public virtual bool isRightHandRule()
		{
			return rightHandRule;
		}

		/// <param name="direction">      true to use the right hand rule, false
		/// to use the left hand rule </param>
		public virtual void setRightHandRule(bool direction)
		{
			this.rightHandRule = direction;
		}

		/// <returns> the ellipse </returns>
		public virtual EllipseXYZ asEllipse()
		{
			EllipseXYZ e = new EllipseXYZ(Center, MajorRadiusPoint, MinorRadiusPoint);
			e.setBasePlane(getBasePlane());
			return e;
		}

		/// <returns> the end point </returns>
		public override PointXYZ getEnd()
		{
			return endHolder.getPoint();
		}

		/// <returns> the end point holder </returns>
		public override IPointHolderXYZ getEndHolder()
		{
			return endHolder;
		}

		/// <returns> the start point </returns>
		public override PointXYZ getStart()
		{
			return startHolder.getPoint();
		}

		/// <returns> the start point holder </returns>
		public override IPointHolderXYZ getStartHolder()
		{
			return startHolder;
		}

		/// <param name="endHolder"> the new end point holder </param>
		public virtual void setEndHolder(OwnedPointHolderXYZ endHolder)
		{
			// The arc takes ownership of the supplied holder, and cached data is reset because the
			// end point may have changed.
			this.endHolder = endHolder;
			endHolder.Owner = this;
			resetCachedData();
		}

		/// <param name="startHolder"> the new start point holder </param>
		public virtual void setStartHolder(OwnedPointHolderXYZ startHolder)
		{
			this.startHolder = startHolder;
			startHolder.Owner = this;
			resetCachedData();
		}

		/// <seealso cref= FigureXYZ#reverse() </seealso>
		public override void reverse()
		{
			// Swapping the holders moves the owned holder objects themselves, not their points,
			// and flipping the rule keeps the same path traced in the opposite direction.
			OwnedPointHolderXYZ temp = startHolder;
			startHolder = endHolder;
			endHolder = temp;

			rightHandRule = !rightHandRule;
		}

		/// <seealso cref= FigureXYZ#copy() </seealso>
		public override FigureXYZ copy()
		{
			EllipticalArcXYZ copy = new EllipticalArcXYZ(Center, MajorRadiusPoint, MinorRadiusPoint, startHolder.getPoint(), endHolder.getPoint(), rightHandRule);
			copy.setBasePlane(getBasePlane());

			return copy;
		}

		/// <seealso cref= FigureXYZ#generateMeshData() </seealso>
		public override void generateMeshData()
		{
			// N segments need N + 1 vertices so that both the start and the end point are
			// included; each vertex takes three floats for x, y and z.
			int vertexCount = getSegmentCount() + 1;

			float[] vertexArray = new float[vertexCount * 3];

			double majorRadius = MajorRadius;
			double minorRadius = MinorRadius;

			PlaneXYZ basePlane = getBasePlane();

			PointUV centerUV = basePlane.mapXYZtoUV(Center);

			AngleUV parametricStartAngle = ParametricStartAngle;
			// This is the parameter step per segment rather than the whole included angle; for
			// example pi over 8 segments gives steps of pi/8.
			AngleUV parametricIncludedAngle = AngleUV.fromRadians(ParametricIncludedAngle.Radians / getSegmentCount());

			int ptIndex = 0;
			int arrayIndex = 0;

			while (ptIndex < vertexCount)
			{
				// The parameter is applied with separate radii, a cos t and b sin t, which places
				// the point on an ellipse whose axes lie along the U and V directions.
				double extX = centerUV.u + parametricStartAngle.Cosine * majorRadius;
				double extY = centerUV.v + parametricStartAngle.Sine * minorRadius;

				// scale it to fit on the ellipse
				double tanX = extX - centerUV.u;
				double tanY = extY - centerUV.v;
				// E is the distance of that point from the center, and it stays fixed while the
				// point is turned about the center to the actual major axis direction.
				double E = Math.Sqrt(tanX * tanX + tanY * tanY);

				AngleUV corAngle;

				// we should calculate the angle of the
				// ellipse now
				if (tanX != 0.0)
				{
					corAngle = AngleUV.fromTangent(tanY / tanX);
				}
				else
				{
					if (tanY >= 0)
					{
						corAngle = AngleUV.QUADRANT_II;
					}
					else
					{
						corAngle = AngleUV.QUADRANT_IV;
					}

				}

				// An arctangent covers only half the circle, so points left of the center move by
				// pi, and points below the center on the right move by 2 pi to stay positive.
				if (tanX < 0)
				{
					corAngle = corAngle.add(AngleUV.PI);
				}
				else if (tanY < 0)
				{
					corAngle = corAngle.add(AngleUV.TWO_PI);
				}

				// The axis-aligned angle is rotated by the major axis angle, which handles
				// ellipses whose major axis is not along U.
				corAngle = corAngle.add(MajorAxisAngle);

				double totX = centerUV.u + corAngle.Cosine * E;
				double totY = centerUV.v + corAngle.Sine * E;

				PointUV ellipsePointUV = new PointUV(totX, totY);

				PointXYZ xyzPt = basePlane.mapUVtoXYZ(ellipsePointUV);

				vertexArray[arrayIndex++] = (float)xyzPt.x;
				vertexArray[arrayIndex++] = (float)xyzPt.y;
				vertexArray[arrayIndex++] = (float)xyzPt.z;

				parametricStartAngle = parametricStartAngle.add(parametricIncludedAngle);
				ptIndex++;
			}

			buildSingleFaceMesh(vertexArray);
		}

		/// <summary>
		/// Calculates the Ellipse angle that corresponds to the
		/// inputAngle.
		/// </summary>
		/// <param name="inputAngle"> an AngleUV specifying the arc tangent angle to convert.
		/// </param>
		/// <returns> AngleUV containing the parametric angle.  The
		/// parametric angle is always between 0 and 360 degrees or
		/// 0 - 2 pi radians. </returns>
		private AngleUV calculateParametricAngle(AngleUV inputAngle)
		{
			// The input angle is the drawn (polar) angle from the center; this converts it to the
			// ellipse parameter t where x = a cos t, y = b sin t, so that points spaced evenly in
			// t land on the ellipse.
			double majorRadius = MajorRadius;
			double minorRadius = MinorRadius;

			double absTan = Math.Abs(inputAngle.Tangent);
			int quad = inputAngle.Quadrant;

			// With |tan| = m, the distance term is sqrt(b^2 + m^2 a^2); for a = 2, b = 1, m = 1 it
			// is sqrt(5), giving arcTan = 2 / sqrt(5) and beta = acos(1 / sqrt(5)), about 63.4
			// degrees.
			double distToEllipse = Math.Sqrt(minorRadius * minorRadius + absTan * absTan * majorRadius * majorRadius);

			double arcTan = (majorRadius * minorRadius) / distToEllipse;

			double beta;

			// When the ratio is within 1e-6 of 1 the parameter is snapped to zero, which keeps
			// rounding just above 1 from reaching Math.Acos, where it would yield NaN.
			if (Math.Abs((arcTan / majorRadius) - 1.0) < 0.000001)
			{
				beta = 0;
			}
			else
			{
				beta = Math.Acos(arcTan / majorRadius);
			}

			double retAngle = 0;

			// beta is the first-quadrant parameter; the quadrant of the input angle mirrors it
			// into the other three so the result stays within 0 to 2 pi.
			switch (quad)
			{
			case 1:
				retAngle = beta;
				break;

			case 2:
				retAngle = Math.PI - beta;
				break;

			case 3:
				retAngle = Math.PI + beta;
				break;

			case 4:
				retAngle = 2 * Math.PI - beta;
				break;
			}

			return AngleUV.fromRadians(retAngle);
		}

		/// <summary>
		/// modifies the Elliptical arc based upon the incoming parameters.
		/// </summary>
		/// <param name="centerPt"> new center point </param>
		/// <param name="majorAxisPt"> new point marking the major axis </param>
		/// <param name="minorAxisPt"> new point marking the minor axis </param>
		/// <param name="startPt"> the new starting point of the arc </param>
		/// <param name="endPt"> the new ending point of teh arc
		///  </param>
		private void modifyEllipticalArc(PointXYZ centerPt, PointXYZ majorAxisPt, PointXYZ minorAxisPt, PointXYZ startPt, PointXYZ endPt, bool useRightHandRule)
		{
			getCenterHolder().setPoint(centerPt);
			getMajorRadiusHolder().setPoint(majorAxisPt);
			getMinorRadiusHolder().setPoint(minorAxisPt);
			getStartHolder().setPoint(startPt);
			getEndHolder().setPoint(endPt);
			// The holders are updated in place rather than replaced, so any outside references to
			// them see the new points.
			rightHandRule = useRightHandRule;
		}
	}

}
