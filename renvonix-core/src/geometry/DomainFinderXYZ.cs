/*
 * Classifies a 3D point against a line or arc as lying within it, beyond its start or beyond its
 * end, returning one of the three DOMAIN_ constants. The constructor builds one connector per
 * figure kind and registers it with a Router keyed by figure type. getDomain hands the figure and
 * point to the router, whose connector writes the shared domain field, and then reads that field
 * back. The result therefore only exists in instance state, so each query must finish before the
 * next one starts.
 */
using System;

using com.renvonix.utils;

namespace com.renvonix.geometry
{
	[Serializable]
	public class DomainFinderXYZ
	{
		public class CircularArcConnector : IRouteConnector
		{

			private DomainFinderXYZ enclosingInstance;
			public DomainFinderXYZ Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public CircularArcConnector(DomainFinderXYZ enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinderXYZ enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			/// <summary>
			/// Copies the arc's handedness into the shared RightHanded flag before findDomain runs,
			/// so the classification uses this arc's sweep direction.
			/// </summary>
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				PointXYZ point = (PointXYZ) argument;
				CircularArcXYZ arc = (CircularArcXYZ) instance;
				Enclosing_Instance.RightHanded = arc.isRightHandRule();
				Enclosing_Instance.findDomain(arc, point);
			}
		}
		public class EllipticArcConnector : IRouteConnector
		{

			private DomainFinderXYZ enclosingInstance;
			public DomainFinderXYZ Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public EllipticArcConnector(DomainFinderXYZ enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinderXYZ enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				// Not implemented.
			}
		}
		public class LineConnector : IRouteConnector
		{

			private DomainFinderXYZ enclosingInstance;
			public DomainFinderXYZ Enclosing_Instance
			{
				get
				{

					return enclosingInstance;
				}

			}
			public LineConnector(DomainFinderXYZ enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void InitBlock(DomainFinderXYZ enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			/// <summary>
			/// Uses the triangle inequality with a 1E-06 tolerance. With start (0,0,0) and end
			/// (10,0,0): point (4,0,0) gives 4+6-10=0, so WITHIN; point (-3,0,0) fails the first
			/// test but gives 3+10-13=0, so OUTSIDE_START_POINT. Any other point falls through to
			/// OUTSIDE_END_POINT, including (13,0,0) and points off the line such as (5,1,0).
			/// </summary>
			public virtual void  execute(System.Object instance, System.Object argument)
			{
				PointXYZ point = (PointXYZ) argument;
				LineXYZ ola = (LineXYZ) instance;
				if (point.distance(ola.getStart()) + point.distance(ola.getEnd()) - ola.getStart().distance(ola.getEnd()) < 1E-06) 
				{
					Enclosing_Instance.domain = DOMAIN_WITHIN;
				}
				else if (point.distance(ola.getStart()) + ola.getStart().distance(ola.getEnd()) - point.distance(ola.getEnd()) < 1E-06) 
				{
					Enclosing_Instance.domain = DOMAIN_OUTSIDE_START_POINT;
				}
				else 
				{
					Enclosing_Instance.domain = DOMAIN_OUTSIDE_END_POINT;
				}
			}
		}
		public const int DOMAIN_WITHIN = 0;
		public const int DOMAIN_OUTSIDE_START_POINT = 1;
		public const int DOMAIN_OUTSIDE_END_POINT = 2;
		private bool rightHanded;
		/// <summary>
		/// Result slot that the connectors write and getDomain() reads; it starts at 0, which
		/// equals DOMAIN_WITHIN.
		/// </summary>
		private int domain;

		private AngleUV endAngle;
		private AngleUV pointAngle;
		private AngleUV startAngle;
		private IRouteConnector circularArcConnector;
		private IRouteConnector ellipticalArcConnector;
		private IRouteConnector lineConnector;

		private Router router = new Router();

		
		public DomainFinderXYZ()
		{
			circularArcConnector = new CircularArcConnector(this);
			ellipticalArcConnector = new EllipticArcConnector(this);
			lineConnector = new LineConnector(this);
			
			// Each figure class is paired with its connector, and the router picks the connector
			// from the runtime type of the figure passed to execute.
			router.registerConnector(typeof(LineXYZ), lineConnector);
			router.registerConnector(typeof(CircularArcXYZ), circularArcConnector);
			router.registerConnector(typeof(EllipticalArcXYZ), ellipticalArcConnector);
		}
		

		public virtual int getDomain(FigureXYZ figure, PointXYZ point)
		{
			// The routed connector stores its answer in domain as a side effect; the private
			// overload then returns it.
			router.execute(figure, point);
			return getDomain();
		}
		
		private void  findDomain(FigureXYZ arc, PointXYZ point)
		{

		}
		
		private int getDomain()
		{
			return domain;
		}

		private TransformXYZ getTransform(PointXYZ center, PointXYZ start)
		{
			return null;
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
	} // end class DomainFinderXYZ
} // end namespace com.renvonix.geometry
