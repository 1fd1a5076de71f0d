using System;
using com.renvonix.utils;

namespace com.renvonix.geometry
{
	/// <summary>
	/// Works out whether a point lies within a line or arc or beyond its start or end. One instance
	/// holds the answer of the last query in a field, so concurrent queries on a shared instance
	/// overwrite each other.
	/// </summary>
	[Serializable]
	public class DomainFinder
	{
		public class CircularArcConnector : IRouteConnector
		{

			private DomainFinder enclosingInstance;
			public DomainFinder Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public CircularArcConnector(DomainFinder enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinder enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				PointUV point = (PointUV) argument;
				CircularArcUV arc = (CircularArcUV) instance;
				// Handedness must be set before findDomain, which reads it to choose which angular
				// range counts as inside.
				Enclosing_Instance.RightHanded = arc.isRightHandRule();
				Enclosing_Instance.findDomain(arc, point);
			}
		}
		public class EllipticalArcConnector : IRouteConnector
		{

			private DomainFinder enclosingInstance;
			public DomainFinder Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public EllipticalArcConnector(DomainFinder enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinder enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				PointUV point = (PointUV) argument;
				EllipticalArcUV arc = (EllipticalArcUV) instance;
				Enclosing_Instance.RightHanded = arc.isRightHandRule();
				
				// Gotta adjust the point into the plane coordinate space for the elliptical arc
				
				PointUV majorPoint = arc.MajorRadiusPoint;

				// Calculate the transform from a plane on the ellipse, whose origin is at the center,
				// x axis is parallel to the major axis.
				
				TransformUV t = Enclosing_Instance.getTransform(arc.Center, majorPoint);
				
				// Now transform all of the points from arc into this plane
				
				PointUV center = t.transform(arc.Center);
				PointUV majorAxisPoint = t.transform(majorPoint);
				PointUV minorAxisPoint = t.transform(arc.MinorRadiusPoint);
				// Start and end move with the ellipse frame, so the rebuilt arc keeps the same
				// endpoints relative to its axes.
				PointUV arcStart = t.transform(arc.Start);
				PointUV arcEnd = t.transform(arc.End);
				
				// Now that the ellipse is aligned with the parent figure (u v) plane, its a piece of cake.
				
				EllipticalArcUV arc2 = new EllipticalArcUV(center, majorAxisPoint,minorAxisPoint,arcStart,arcEnd, arc.isRightHandRule());
				
				// As for the point, longnote
				
				PointUV point2 = t.transform(point);
				
				Enclosing_Instance.findDomain(arc2, point2);
			}
		}
		public class LineConnector : IRouteConnector
		{

			private DomainFinder enclosingInstance;
			public DomainFinder Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public LineConnector(DomainFinder enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinder enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				PointUV point = (PointUV) argument;
				LineUV line = (LineUV) instance;
				// By the triangle inequality the two distances sum to the line's length only when
				// the point is on the segment. For a line from (0,0) to (4,0), the point (2,0)
				// gives 2+2-4 = 0.
				if (point.distance(line.Start) + point.distance(line.End) - line.Start.distance(line.End) < 1E-06) 
				{
					Enclosing_Instance.domain = DOMAIN_WITHIN;
				}
				else if (point.distance(line.Start) + line.Start.distance(line.End) - point.distance(line.End) < 1E-06) 
				{
					Enclosing_Instance.domain = DOMAIN_OUTSIDE_START_POINT;
				}
				else 
				{
					Enclosing_Instance.domain = DOMAIN_OUTSIDE_END_POINT;
				}
			}
		}
		/// <summary>
		/// Values returned by getDomain. Callers compare against these constants, so their numbers
		/// must not change.
		/// </summary>
		public const int DOMAIN_WITHIN = 0;
		public const int DOMAIN_OUTSIDE_START_POINT = 1;
		public const int DOMAIN_OUTSIDE_END_POINT = 2;
		private bool rightHanded;
		private int domain;

		private AngleUV endAngle;
		private AngleUV pointAngle;
		private AngleUV startAngle;
		private IRouteConnector circularArcConnector;
		private IRouteConnector ellipticalArcConnector;
		private IRouteConnector lineConnector;

		private Router router = new Router();

		
		public DomainFinder()
		{
			circularArcConnector = new CircularArcConnector(this);
			ellipticalArcConnector = new EllipticalArcConnector(this);
			lineConnector = new LineConnector(this);
			
			router.registerConnector(typeof(LineUV), lineConnector);
			router.registerConnector(typeof(CircularArcUV), circularArcConnector);
			router.registerConnector(typeof(EllipticalArcUV), ellipticalArcConnector);
		}
		

		/// <summary>
		/// Dispatches on the figure's runtime type through the router. The result is whatever the
		/// matching connector left in the domain field.
		/// </summary>
		public virtual int getDomain(FigureUV figure, PointUV point)
		{
			router.execute(figure, point);
			return getDomain();
		}
		
		/// <summary>
		/// After the transform, the start point sits at angle zero about the centroid, so "within"
		/// reduces to comparing the point's angle against the end angle.
		/// </summary>
		private void  findDomain(FigureUV arc, PointUV point)
		{
			PointUV center = arc.Centroid;

			PointUV pointOnArcStart = arc.Start;
			PointUV pointOnArcEnd = arc.End;
			
			// Exact endpoints return early, before any angle work, so they always count as within.
			if (point.Equals(pointOnArcStart) || point.Equals(pointOnArcEnd))
			{
				domain = DOMAIN_WITHIN;
				return ;
			}
			
			TransformUV t = getTransform(center, pointOnArcStart);
			
			PointUV centerP = t.transform(center);
			PointUV pointOnArcStartP = t.transform(pointOnArcStart);
			PointUV pointOnArcEndP = t.transform(pointOnArcEnd);
			PointUV pointP = t.transform(point);
			
			startAngle = centerP.findAngle(pointOnArcStartP);
			pointAngle = centerP.findAngle(pointP);
			endAngle = centerP.findAngle(pointOnArcEndP);
			
			
			// a and b are the angular distances from the start (the short way round) and the end.
			// Differences under 1E-09 treat the point as sitting on that end.
			double a = System.Math.Abs(System.Math.IEEERemainder(pointAngle.Radians - startAngle.Radians, AngleUV.TWO_PI.Radians));
			double b = System.Math.Abs(pointAngle.Radians - endAngle.Radians);
			
			
			if (RightHanded)
			{
				// Right-handed arcs run from 0 up to endAngle, so inside means 0 < pointAngle <
				// endAngle.
				bool c1 =  pointAngle.Radians >  AngleUV.ZERO.Radians;
				bool c2 =  pointAngle.Radians <  endAngle.Radians;
				if ((c1 && c2) || a < 1E-09 || b < 1E-09)
				{
					domain = DOMAIN_WITHIN;
					return ;
				}
				
				// A point outside the span is assigned to whichever end is angularly closer.
				domain = a < b?DOMAIN_OUTSIDE_START_POINT:DOMAIN_OUTSIDE_END_POINT;
				
			}
			else
			{
				// For the other handedness the arc covers endAngle up to 2π in the rotated frame.
				bool c1 =  pointAngle.Radians >  endAngle.Radians;
				bool c2 =  pointAngle.Radians <  AngleUV.TWO_PI.Radians;
				
				if ((c1 && c2) || a < 1E-09 || b < 1E-09)
				{
					domain = DOMAIN_WITHIN;
					return ;
				}
				
				domain = a < b?DOMAIN_OUTSIDE_START_POINT:DOMAIN_OUTSIDE_END_POINT;
			}
		}
		
		private int getDomain()
		{
			return domain;
		}


        //
        // Gets a transform that moves the center to the origin and rotates by the
        // angle of the line from the center to the start point.
        //

        private TransformUV getTransform(PointUV center, PointUV start)
		{
			AngleUV angle = center.findAngle(start);
			
			// The offset of -center is applied alongside the rotation built from the start
			// direction, so that the start ends up on the positive u axis about the origin.
			TransformUV t = new TransformUV(angle.Cosine,-angle.Sine,angle.Sine,angle.Cosine, -center.u, -center.v);
			
			t.transform(start);
			
			return t;
		}
		
		
		private bool RightHanded
		{
			get
			{
				return rightHanded;
			}
			
			set
			{
				rightHanded = value;
			}
		}
	} // end of class DomainFinder
} // end of namespace com.renvonix.geometry
