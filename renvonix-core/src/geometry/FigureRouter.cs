using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// Figure Visitor
	/// </summary>
	public class FigureRouter
	{

		#region FigureXYZ Visitors

		/// <summary>
		/// Helper function to execute appropriate function.
		/// </summary>
		/// <param name="figure">Figure.</param>
		public virtual System.Object execute(Figure figure)
		{
			try
			{
				// The call looks up a public internalExecute overload that takes exactly the
				// figure's runtime type. A subtype with no exact overload, or a null figure,
				// throws and falls through to executeDefault.
				return this.GetType().GetMethod("internalExecute", new System.Type[] { figure.GetType() }).Invoke(this, new System.Object[] { figure });
			}
			catch (System.Reflection.TargetInvocationException)
			{
				throw;
			}
			catch (System.Exception)
			{
				return executeDefault(figure);
			}
		}

		/// <summary>
		/// Visitor for CircleXYZ.
		/// </summary>
		protected internal virtual System.Object execute(CircleXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CircularArcXYZ.
		/// </summary>
		protected internal virtual System.Object execute(CircularArcXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for EllipseXYZ.
		/// </summary>
		protected internal virtual System.Object execute(EllipseXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for EllipticalArcXYZ.
		/// </summary>
		protected internal virtual System.Object execute(EllipticalArcXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CompositeFigureXYZ.
		/// </summary>
		protected internal virtual System.Object execute(CompositeFigureXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for LineXYZ.
		/// </summary>
		protected internal virtual System.Object execute(LineXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for NodeXYZ.
		/// </summary>
		protected internal virtual System.Object execute(NodeXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for PolyLineXYZ.
		/// </summary>
		protected internal virtual System.Object execute(PolyLineXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for BSplineCurveXYZ.
		/// </summary>
		protected internal virtual System.Object execute(BSplineCurveXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for SplineXYZ.
		/// </summary>
		protected internal virtual System.Object execute(SplineXYZ figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Default function for Figure - just return null.
		/// </summary>
		/// <param name="figure">Figure</param>
		protected internal virtual System.Object executeDefault(Figure figure)
		{
			return null;
		}

		#endregion FigureXYZ Visitors

		#region FigureXYZ internal execute

		/// <summary>
		/// Internal execute visitor for CircleXYZ.
		/// </summary>
		/// <param name="figure">CircleXYZ.</param>
		public System.Object internalExecute(CircleXYZ figure)
		{
			// Inside this overload the figure has its static concrete type, so this call binds to
			// the typed virtual execute handler. It does not bind back to execute(Figure).
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CircularArcXYZ.
		/// </summary>
		/// <param name="figure">CircularArcXYZ.</param>
		public System.Object internalExecute(CircularArcXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for EllipseXYZ.
		/// </summary>
		/// <param name="figure">EllipseXYZ.</param>
		public System.Object internalExecute(EllipseXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for EllipticalArcXYZ.
		/// </summary>
		/// <param name="figure">EllipticalArcXYZ.</param>
		public System.Object internalExecute(EllipticalArcXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CompositeFigureXYZ.
		/// </summary>
		/// <param name="figure">CompositeFigureXYZ.</param>
		public System.Object internalExecute(CompositeFigureXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for LineXYZ.
		/// </summary>
		/// <param name="figure">LineXYZ.</param>
		public System.Object internalExecute(LineXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for NodeXYZ.
		/// </summary>
		/// <param name="figure">NodeXYZ.</param>
		public System.Object internalExecute(NodeXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for PolyLineXYZ.
		/// </summary>
		/// <param name="figure">PolyLineXYZ.</param>
		public System.Object internalExecute(PolyLineXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for BSplineCurveXYZ.
		/// </summary>
		/// <param name="figure">BSplineCurveXYZ.</param>
		public System.Object internalExecute(BSplineCurveXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for SplineXYZ.
		/// </summary>
		/// <param name="figure">SplineXYZ.</param>
		public System.Object internalExecute(SplineXYZ figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute default visitor for FigureXYZ.
		/// </summary>
		/// <param name="figure">FigureXYZ.</param>
		public System.Object internalExecuteDefault(FigureXYZ figure)
		{
			return null;
		}

		#endregion FigureXYZ internal execute

		#region UV Visitors

		/// <summary>
		/// Visitor for CircleUV.
		/// </summary>
		protected internal virtual System.Object execute(CircleUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CircularArcUV.
		/// </summary>
		protected internal virtual System.Object execute(CircularArcUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CircularArrayFigureUV.
		/// </summary>
		protected internal virtual System.Object execute(CircularArrayFigureUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CircularFigureUV.
		/// </summary>
		protected internal virtual System.Object execute(CircularFigureUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for CompositeFigureUV.
		/// </summary>
		protected internal virtual System.Object execute(CompositeFigureUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for EllipseUV.
		/// </summary>
		protected internal virtual System.Object execute(EllipseUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for EllipticalArcUV.
		/// </summary>
		protected internal virtual System.Object execute(EllipticalArcUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for EqualPolygonUV.
		/// </summary>
		protected internal virtual System.Object execute(EqualPolygonUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for LineUV.
		/// </summary>
		protected internal virtual System.Object execute(LineUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for MirrorFigureUV.
		/// </summary>
		protected internal virtual System.Object execute(MirrorFigureUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for NodeUV.
		/// </summary>
		protected internal virtual System.Object execute(NodeUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for PolyLineUV.
		/// </summary>
		protected internal virtual System.Object execute(PolyLineUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for RectangleUV.
		/// </summary>
		protected internal virtual System.Object execute(RectangleUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for SplineUV.
		/// </summary>
		protected internal virtual System.Object execute(SplineUV figure)
		{
			return executeDefault(figure);
		}

		/// <summary>
		/// Visitor for BSplineCurveUV.
		/// </summary>
		protected internal virtual System.Object execute(BSplineCurveUV figure)
		{
			return executeDefault(figure);
		}

		#endregion UV Visitors

		#region UV internal execute

		/// <summary>
		/// Internal execute visitor for CircleUV.
		/// </summary>
		/// <param name="figure">CircleUV.</param>
		public System.Object internalExecute(CircleUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CircularArcUV.
		/// </summary>
		/// <param name="figure">CircularArcUV.</param>
		public System.Object internalExecute(CircularArcUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CircularArrayFigureUV.
		/// </summary>
		/// <param name="figure">CircularArrayFigureUV.</param>
		public System.Object internalExecute(CircularArrayFigureUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CircularFigureUV.
		/// </summary>
		/// <param name="figure">CircularFigureUV.</param>
		public System.Object internalExecute(CircularFigureUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for CompositeFigureUV.
		/// </summary>
		/// <param name="figure">CompositeFigureUV.</param>
		public System.Object internalExecute(CompositeFigureUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for EllipseUV.
		/// </summary>
		/// <param name="figure">EllipseUV.</param>
		public System.Object internalExecute(EllipseUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for EllipticalArcUV.
		/// </summary>
		/// <param name="figure">EllipticalArcUV.</param>
		public System.Object internalExecute(EllipticalArcUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for EqualPolygonUV.
		/// </summary>
		/// <param name="figure">EqualPolygonUV.</param>
		public System.Object internalExecute(EqualPolygonUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for LineUV.
		/// </summary>
		/// <param name="figure">LineUV.</param>
		public System.Object internalExecute(LineUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for MirrorFigureUV.
		/// </summary>
		/// <param name="figure">MirrorFigureUV.</param>
		public System.Object internalExecute(MirrorFigureUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for NodeUV.
		/// </summary>
		/// <param name="figure">NodeUV.</param>
		public System.Object internalExecute(NodeUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for PolyLineUV.
		/// </summary>
		/// <param name="figure">PolyLineUV.</param>
		public System.Object internalExecute(PolyLineUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for RectangleUV.
		/// </summary>
		/// <param name="figure">RectangleUV.</param>
		public System.Object internalExecute(RectangleUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for SplineUV.
		/// </summary>
		/// <param name="figure">SplineUV.</param>
		public System.Object internalExecute(SplineUV figure)
		{
			return execute(figure);
		}

		/// <summary>
		/// Internal execute visitor for BSplineCurveUV.
		/// </summary>
		/// <param name="figure">BSplineCurve.</param>
		public System.Object internalExecute(BSplineCurveUV figure)
		{
			return execute(figure);
		}

		#endregion UV internal execute

	}
}
